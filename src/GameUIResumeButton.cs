/*
 * Unpauses by setting time scale to 1, on click or on Escape while time is stopped.
 */
using UnityEngine;
using RacingGameKit.Events;

public class GameUIResumeButton : MonoBehaviour
{
	private void OnClick ()
	{
		Time.timeScale = 1f;
	}

	private void Update()
	{
		// Escキーでポーズ解除
		if (Input.GetKeyDown(KeyCode.Escape) && Time.timeScale == 0)
		{
			gameObject.SendMessage("OnClick");
		}
	}
}
