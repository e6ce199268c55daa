/*
 * Sets the shared Right steering to 1 while pressed, 0 on release.
 */
using UnityEngine;

public class GameInputTouchRight : MonoBehaviour
{
	void OnPress(bool pressed)
	{
		if (pressed)
			GameInputTouchController.Instance.Right = 1;
		else
			GameInputTouchController.Instance.Right = 0;
	}
}
