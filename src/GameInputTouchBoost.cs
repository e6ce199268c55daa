/*
 * Turns the touch boost button into a toggle: each press flips boost on or off and raises
 * BoostDown or BoostUp, which LateUpdate clears at the end of the frame. Releases are ignored.
 * Each physics step copies the player vehicle's boost into the button's fill and switches boost
 * off once that amount reaches zero.
 */
using UnityEngine;

public class GameInputTouchBoost : MonoBehaviour
{
    
    public UISprite BoostBackground;

    private static bool _boost = false;
    public static bool BoostDown = false;
    public static bool BoostUp = false;

    public static bool Boost
    {
        get { return _boost; }
        private set	{ }
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            if (!_boost)
            {
                _boost = true;
                BoostDown = true;
            }
            else
            {
                BoostUp = true;
                _boost = false;
            }
        }
    }

    void FixedUpdate()
    {
        InGamePlayerSingleton playerSingleton = InGamePlayerSingleton.Instance;

        BoostBackground.fillAmount = playerSingleton.VehicleParent.boost;
        if (_boost && playerSingleton.VehicleParent.boost == 0) _boost = false;
    }

    void LateUpdate()
    {
        if (BoostDown) BoostDown = false;
        if (BoostUp) BoostUp = false;
    }
}
