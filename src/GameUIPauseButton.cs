/*
 * A click or Escape pauses by zeroing the time scale; Escape only acts at normal speed.
 */
using UnityEngine;

public class GameUIPauseButton : MonoBehaviour
{

	void OnClick()
	{
		Time.timeScale = 0;
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && Time.timeScale == 1)
		{
			gameObject.SendMessage("OnClick");
		}
	}
}
