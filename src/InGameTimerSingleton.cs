/*
 * Holds the HUD label that shows the formatted total race time.
 */
using UnityEngine;

public class InGameTimerSingleton : SingletonMonoBehaviour<InGameTimerSingleton>
{
    public UILabel TimerLabel;
}
