/*
 * Holds the HUD label showing the player's standing over the racer count.
 */
using UnityEngine;

public class InGamePositionSingleton : SingletonMonoBehaviour<InGamePositionSingleton>
{
    public UILabel Label;
}
