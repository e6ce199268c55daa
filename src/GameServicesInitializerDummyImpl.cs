/*
 * Inactive session backend: the session is never valid and Login and Logout do nothing, so
 * GameServicesManager's authentication events are never raised by it.
 */
using UnityEngine;

public class GameServicesInitializerDummyImpl : AGameServicesInitializerImpl {

    ///////////////////////////////////////////////////////////
    #region MVCS
    ///////////////////////////////////////////////////////////

    
    public GameServicesInitializerDummyImpl() : base()
    {
    }

    ///////////////////////////////////////////////////////////
    #endregion
    ///////////////////////////////////////////////////////////

    public override void Init()
    {
    }

    public override bool IsSessionValid()
    {
        return false;
        
    }

    public override void Login()
    {
    }

    public override void Logout()
    {
        
    }
}
