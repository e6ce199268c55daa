/*
 * Green start light, found through Instance, faded in and then destroyed by GameUIMain.
 */
using UnityEngine;

public class InGameGreenLightSingleton : SingletonMonoBehaviour<InGameGreenLightSingleton>
{
	
}
