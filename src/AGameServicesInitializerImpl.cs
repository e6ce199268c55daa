/*
 * Abstract session contract: initialization, login, logout and session-validity check.
 */
using UnityEngine;

public abstract class AGameServicesInitializerImpl {


    public abstract void Init();

    public abstract bool IsSessionValid();
    public abstract void Login();
    public abstract void Logout();
}
