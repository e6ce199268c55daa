/*
 * Manages the Play Games session: Init subscribes to the plugin's events and then starts the
 * plugin with the app id. Only the authentication-success callback sets the session flag true;
 * logout, sign-out and authentication failure clear it. Each of these callbacks is passed on to
 * GameServicesManager's matching event.
 */
using UnityEngine;

public class GameServicesInitializerAndroidImpl : AGameServicesInitializerImpl
{
    private string _appId;

    private bool _isSessionValid = false;

    public GameServicesInitializerAndroidImpl(string appId)
        : base()
    {
        _appId = appId;
    }

    public override void Init()
    {
        GPGManager.authenticationFailedEvent           += GPGManager_authenticationFailedEvent;
        GPGManager.authenticationSucceededEvent        += GPGManager_authenticationSucceededEvent;
        GPGManager.userSignedOutEvent                  += GPGManager_userSignedOutEvent;
        GPGManager.reloadDataForKeyFailedEvent         += GPGManager_reloadDataForKeyFailedEvent;
        GPGManager.reloadDataForKeySucceededEvent      += GPGManager_reloadDataForKeySucceededEvent;
        GPGManager.licenseCheckFailedEvent             += GPGManager_licenseCheckFailedEvent;

        // Handlers are attached first so plugin callbacks after this point reach them; a second
        // Init would attach them twice.
        PlayGameServices.init(_appId, true, true, true);
    }

    public override bool IsSessionValid()
    {
        return _isSessionValid;
    }


    public override void Login()
    {
        GhettoDebug.Log("Login+", 0.5f);
        // Only starts authentication; IsSessionValid stays false until the success callback
        // arrives.
        PlayGameServices.authenticate();
    }

    public override void Logout()
    {
        GhettoDebug.Log("Logout+", 0.5f);
        // Cleared before signing out so checks made right away already see no session.
        _isSessionValid = false;
        PlayGameServices.signOut();
    }

    void GPGManager_licenseCheckFailedEvent()
    {
        // This and the two reload callbacks below are only logged and change no state.
        GhettoDebug.Log("GPGManager_licenseCheckFailedEvent", 30);
    }

    void GPGManager_reloadDataForKeySucceededEvent(string obj)
    {
        GhettoDebug.Log("GPGManager_reloadDataForKeySucceededEvent", 30);
    }

    void GPGManager_reloadDataForKeyFailedEvent(string obj)
    {
        GhettoDebug.Log("GPGManager_reloadDataForKeyFailedEvent", 30);
    }

    void GPGManager_userSignedOutEvent()
    {
        _isSessionValid = false;
        GameServicesManager.Instance.RaiseOnUserSignedOut();
        GhettoDebug.Log("GPGManager_userSignedOutEvent", 30);
    }

    void GPGManager_authenticationSucceededEvent(string obj)
    {
        _isSessionValid = true;
        GameServicesManager.Instance.RaiseOnAuthentificationSucceeded(obj);
        GhettoDebug.Log("GPGManager_authenticationSucceededEvent", 30);
    }

    void GPGManager_authenticationFailedEvent(string obj)
    {
        _isSessionValid = false;
        GameServicesManager.Instance.RaiseOnAuthentificationFailed(obj);
        GhettoDebug.Log("GPGManager_authenticationFailedEvent: " + obj, 30);
    }
}
