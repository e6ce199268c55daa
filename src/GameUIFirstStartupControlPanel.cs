/*
 * Freezes game time while this panel exists and restores normal speed when it is destroyed.
 */
using UnityEngine;

public class GameUIFirstStartupControlPanel : MonoBehaviour
{

    void Start()
    {
        Time.timeScale = 0;
    }
    
    void OnDestroy()
    {
        Time.timeScale = 1;
    }
}
