using UnityEngine;

/// <summary>
/// A stat bar of the garage: a sprite filled to a value from 0 to 1.
/// </summary>
public class UICarDealerSlider : UISprite
{
    public float value
    {
        get { return fillAmount; }
        set { fillAmount = Mathf.Clamp01(value); }
    }
}
