/*
 * Persistent entry point for game services. Start picks the Android session, achievement and
 * leaderboard backends and initializes the session. The static Achievements and Leaderboards
 * properties then hand those backends to callers through the singleton instance. Login, Logout and
 * session checks go to the session backend, which reports authentication results back through the
 * public Raise methods to listeners of the three events.
 */
using UnityEngine;

public class GameServicesManager : SingletonMonoBehaviour<GameServicesManager> {

    ///////////////////////////////////////////////////////////
    #region Properties
    ///////////////////////////////////////////////////////////
    private AGameServicesInitializerImpl    _gameServicesInitializer;

    /// <summary>
    /// These fields are null until Start runs: the static properties return null and
    /// IsSessionValid, Login and Logout throw a NullReferenceException.
    /// </summary>
    private AAchievementsImpl               _achievements; 
    public static AAchievementsImpl         Achievements
    {
        get { return Instance._achievements; }
        // The private setter discards any value; the backend can only be replaced through the
        // field.
        private set { }
    }


    private ALeaderboardsImpl               _leaderboards;
    public static ALeaderboardsImpl         Leaderboards
    {
        get { return Instance._leaderboards; }
        private set { }
    }

    ///////////////////////////////////////////////////////////
    #endregion
    ///////////////////////////////////////////////////////////

    ///////////////////////////////////////////////////////////
    #region Events
    ///////////////////////////////////////////////////////////

    public event System.Action<string> onAuthentificationSucceeded;
    public event System.Action<string> onAuthentificationFailed;
    public event System.Action onUserSignedOut;

    ///////////////////////////////////////////////////////////
    #endregion
    ///////////////////////////////////////////////////////////


    ///////////////////////////////////////////////////////////
    #region MVCS
    ///////////////////////////////////////////////////////////

    
    void Start()
    {
        /*
         * Choose the device implementation
         */

        DontDestroyOnLoad(this);

        _gameServicesInitializer = new GameServicesInitializerAndroidImpl("YOUR_GOOGLE_PLAY_APP_ID");
        _achievements           = new AchievementsAndroidImpl();
        _leaderboards           = new LeaderboardsAndroidImpl();
        // Only the session backend is initialized here; the leaderboard backend subscribes to its
        // plugin events when constructed.
        _gameServicesInitializer.Init();
    }
    ///////////////////////////////////////////////////////////
    #endregion
    ///////////////////////////////////////////////////////////

    ///////////////////////////////////////////////////////////
    #region Public Methods
    ///////////////////////////////////////////////////////////
    public bool IsSessionValid()
    {
        return _gameServicesInitializer.IsSessionValid();
    }

    public void Logout()
    {
        GhettoDebug.Log("Logout", 0.5f);
        _gameServicesInitializer.Logout();
    }

    /// <summary>
    /// The login result arrives later through onAuthentificationSucceeded or
    /// onAuthentificationFailed, not as a return value.
    /// </summary>
    public void Login()
    {

        GhettoDebug.Log("Login", 0.5f);
        _gameServicesInitializer.Login();
    }


    ///////////////////////////////////////////////////////////
    #endregion
    ///////////////////////////////////////////////////////////

    ///////////////////////////////////////////////////////////
    #region Events Methods
    ///////////////////////////////////////////////////////////

    public void RaiseOnAuthentificationSucceeded(string obj)
    {
        // Each Raise method checks for subscribers first, so an event with no listener is simply
        // dropped.
        if (onAuthentificationSucceeded != null)
        {
            onAuthentificationSucceeded.Invoke(obj);
        }
    }

    public void RaiseOnAuthentificationFailed(string obj)
    {
        if (onAuthentificationFailed != null)
        {
            onAuthentificationFailed.Invoke(obj);
        }
    }

    public void RaiseOnUserSignedOut()
    {
        if (onUserSignedOut != null)
        {
            onUserSignedOut.Invoke();
        }
    }
    ///////////////////////////////////////////////////////////
    #endregion
    ///////////////////////////////////////////////////////////
}
