/*
 * Sets the shared Left steering value to -1 while pressed and 0 on release.
 */
using UnityEngine;

public class GameInputTouchLeft : MonoBehaviour
{
    void OnPress(bool pressed)
    {
        if ( pressed )
            GameInputTouchController.Instance.Left = -1;
        else
            GameInputTouchController.Instance.Left = 0;
    }
}
