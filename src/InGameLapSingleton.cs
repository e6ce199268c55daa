/*
 * Holds the HUD label showing the active lap over the total laps.
 */
using UnityEngine;

public class InGameLapSingleton : SingletonMonoBehaviour<InGameLapSingleton>
{
    public UILabel Label;
}
