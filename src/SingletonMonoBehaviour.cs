using UnityEngine;

/// <summary>
/// Base of the behaviours that exist once. Instance is the object registered by Awake or, when it
/// is read before that or by a class whose own Awake hides this one, the live object of type T.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
            }
            return _instance;
        }
    }

    protected virtual void Awake()
    {
        _instance = this as T;
    }
}
