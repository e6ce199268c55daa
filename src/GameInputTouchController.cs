/*
 * Holds touch steering: Left is -1 or 0, Right is 1 or 0.
 */
using UnityEngine;

public class GameInputTouchController : SingletonMonoBehaviour<GameInputTouchController>
{
	[HideInInspector]
	public float Left = 0;
	[HideInInspector]
	public float Right = 0;
}
