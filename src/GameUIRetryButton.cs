/*
 * Restarts the current scene after showing a loading popup and restoring normal time scale.
 */
using UnityEngine;
using RacingGameKit.Events;

public class GameUIRetryButton : MonoBehaviour
{
	private void OnClick ()
	{
		PopupManager.CreateLoadingPopup();
		Time.timeScale = 1f;
		Application.LoadLevel(Application.loadedLevel);
	}
}
