/*
 * Yellow start light, faded in by GameUIMain when the countdown reaches 1.
 */
using UnityEngine;

public class InGameYellowLightSingleton : SingletonMonoBehaviour<InGameYellowLightSingleton>
{
	
}
