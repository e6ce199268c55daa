/*
 * Starts the in-game music track at scene start when sound is enabled.
 */
using UnityEngine;

public class GameUIPlayMusic : MonoBehaviour
{
	void Start () 
	{
		if (RunTimeData.Instance.SoundEnabled)
		{
			AudioController.Play("In-game");
		}
	}

}
