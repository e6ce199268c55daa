/*
 * Base class for ad sources. Subclasses implement Init, Fetch and Show, and report outcomes by
 * calling the Raise methods, which fire static events shared by every provider instance. Because
 * the events are static, one subscriber hears all providers at once. The receive and
 * finished-video events add the raising provider's _priority so the listener can tell the sources
 * apart. _priority stays 0 until a subclass's Init sets it.
 */
using System;
using System.Collections;

public abstract class AAdProvider {

    #region [Implementable Functions]
    public static event Action<string> DismissEvent;
    public static event Action<string> CloseEvent;
    public static event Action<string> WillLeaveApplicationEvent;
    public static event Action<Hashtable> RewardEvent;
    public static event Action<string> ClickEvent;
    public static event Action<string> FailToShowEvent;
    public static event Action<string> FailToReceiveAdEvent;

    /// <summary>
    /// Only these three events carry the priority; the failure, close, click and reward events pass
    /// on just what the provider supplied.
    /// </summary>
    public static event Action<string, int> ReceiveAdEvent;
    public static event Action<string, int> ReceiveVideoAdEvent;
    public static event Action<string, int> FinishedVideoAdEvent;
    public static event Action<string> FailedVideoAdEvent;
    #endregion

    protected bool ReadyToShow = false;
    /// <summary>
    /// Set by Init from the provider's position in its manager list, where 0 is the most preferred;
    /// it is passed unchanged to listeners.
    /// </summary>
    protected int _priority = 0;


    public abstract void Init(int priority);
    public abstract void Fetch(string placement = "");
    public abstract void Show(string placement = "");

    /// <summary>
    /// Each Raise method does nothing when no handler is attached to its event.
    /// </summary>
    public void RaiseDismissEvent(string obj)
    {
        if (DismissEvent != null)
            DismissEvent(obj);
    }
    public void RaiseCloseEvent(string obj)
    {
        if (CloseEvent != null)
            CloseEvent(obj);
    }
    public void RaiseWillLeaveApplicationEvent(string obj)
    {
        if (WillLeaveApplicationEvent != null)
            WillLeaveApplicationEvent(obj);
    }
    public void RaiseRewardEvent(Hashtable obj)
    {
        if (RewardEvent != null)
            RewardEvent(obj);
    }
    public void RaiseClickEvent(string obj)
    {
        if (ClickEvent != null)
            ClickEvent(obj);
    }
    public void RaiseFailToShowEvent(string obj)
    {
        if (FailToShowEvent != null)
            FailToShowEvent(obj);
    }
    public void RaiseFailToReceiveAdEvent(string obj)
    {
        if (FailToReceiveAdEvent != null)
            FailToReceiveAdEvent(obj);
    }
    public void RaiseReceiveAdEvent(string obj)
    {
        if (ReceiveAdEvent != null)
            ReceiveAdEvent(obj, _priority);
    }
    public void RaiseReceiveVideoAdEvent(string obj)
    {
        if (ReceiveVideoAdEvent != null)
            ReceiveVideoAdEvent(obj, _priority);
    }
    public void RaiseFinishedVideoAdEvent(string obj)
    {
        if (FinishedVideoAdEvent != null)
            FinishedVideoAdEvent(obj, _priority);
    }
    public void RaiseFailedVideoAdEvent(string obj)
    {
        if (FailedVideoAdEvent != null)
            FailedVideoAdEvent(obj);
    }
}
