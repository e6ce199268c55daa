using System;
using UnityEngine;

/// <summary>
/// A popup that asks the player to confirm. Its confirm and cancel buttons raise OnConfirm or
/// OnCancel, then close it.
/// </summary>
public class UIConfirmationPopup : MonoBehaviour
{
    public UILabel Label;
    public GameObject ConfirmButton;
    public GameObject CancelButton;

    public event Action OnConfirm;
    public event Action OnCancel;

    /// <summary>
    /// Sits on each of the two buttons and answers its click.
    /// </summary>
    public class Button : MonoBehaviour
    {
        public UIConfirmationPopup Popup;
        public bool Confirm;

        void OnClick()
        {
            Popup.Close(Confirm);
        }
    }

    private void Close(bool confirmed)
    {
        Action answer = confirmed ? OnConfirm : OnCancel;

        Destroy(gameObject);

        if (answer != null)
        {
            answer();
        }
    }
}
