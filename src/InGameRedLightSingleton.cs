/*
 * Red start light, faded in by GameUIMain when the countdown reaches 2.
 */
using UnityEngine;

public class InGameRedLightSingleton : SingletonMonoBehaviour<InGameRedLightSingleton>
{
	
}
