/*
 * On click, unpauses time, shows a loading popup and loads the main menu.
 */
using UnityEngine;

public class GameUIExitButton : MonoBehaviour
{

    void OnClick()
    {
        Time.timeScale = 1;
        PopupManager.CreateLoadingPopup();
        Application.LoadLevel("MainMenu");
    }
}
