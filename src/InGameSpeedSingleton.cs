/*
 * Holds the HUD label that GameUIMain fills with the scaled speed.
 */
using UnityEngine;

public class InGameSpeedSingleton : SingletonMonoBehaviour<InGameSpeedSingleton>
{
    public UILabel Label;
}
