using UnityEngine;

/// <summary>
/// The upgrade screen of the garage; UpgradeButton writes the stage of the focused upgrade on its
/// label.
/// </summary>
public class UpgradeAccessor : SingletonMonoBehaviour<UpgradeAccessor>
{
    public UILabel UpgradeLabel;
}
