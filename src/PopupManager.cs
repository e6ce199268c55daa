using System.Collections;
using UnityEngine;

/// <summary>
/// Creates the game's popups: a message, the loading popup and the confirmation popup. None is kept
/// across scene loads, so loading the next level clears them.
/// </summary>
public class PopupManager
{
    /// <summary>
    /// Shows the message for that many seconds.
    /// </summary>
    public static void CreatePopup(string message, float seconds)
    {
        UILabel popup = CreateLabel("Popup", message);
        popup.StartCoroutine(Close(popup.gameObject, seconds));
    }

    public static void CreateLoadingPopup()
    {
        CreateLabel("LoadingPopup", "Loading...");
    }

    public static UIConfirmationPopup CreateConfirmationPopup(string message)
    {
        UILabel label = CreateLabel("ConfirmationPopup", message);
        UIConfirmationPopup popup = label.gameObject.AddComponent<UIConfirmationPopup>();
        popup.Label = label;
        popup.ConfirmButton = CreateButton(popup, "ConfirmButton", true);
        popup.CancelButton = CreateButton(popup, "CancelButton", false);
        return popup;
    }

    private static UILabel CreateLabel(string name, string text)
    {
        UILabel label = new GameObject(name).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    private static GameObject CreateButton(UIConfirmationPopup popup, string name, bool confirm)
    {
        UIConfirmationPopup.Button button = new GameObject(name).AddComponent<UIConfirmationPopup.Button>();
        button.transform.parent = popup.transform;
        button.Popup = popup;
        button.Confirm = confirm;
        return button.gameObject;
    }

    static IEnumerator Close(GameObject popup, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Object.Destroy(popup);
    }
}
