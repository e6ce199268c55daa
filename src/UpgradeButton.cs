/*
 * Shows and prices the next upgrade stage of one type (engine, turbo, transmission, wheel or
 * nitro) for the current vehicle. Focus makes this button the static CurrentUpgradeButton and runs
 * the matching type method. That method looks up the next Upgrade in the vehicle's tier list,
 * writes the stage label and CurrentUpgradeName, and refreshes UpgradeStatsPanel. SetPricePanel
 * then fades in one of three price panels and stores the prices in static fields. The buy buttons
 * read those static fields when a purchase is confirmed, and they call Focus(true) and
 * CheckAchievements afterwards.
 */
using UnityEngine;

public class UpgradeButton : MonoBehaviour
{
    /// <summary>
    /// Shared selection state: the button last focused, read by the buy buttons to know which level
    /// to raise.
    /// </summary>
    public static UpgradeButton CurrentUpgradeButton;
    /// <summary>
    /// Written only when the chosen upgrade has a coin price; otherwise the value from an earlier
    /// focus stays.
    /// </summary>
    public static int CurrentPriceInCoins;
    /// <summary>
    /// Written only when the chosen upgrade has a token price; otherwise the value from an earlier
    /// focus stays.
    /// </summary>
    public static int CurrentPriceInTokens;
    public static string CurrentUpgradeName;
    
    /// <summary>
    /// Captured once in Awake; the buy buttons increment level fields on this same object.
    /// </summary>
    public VehicleData VehicleData;
    /// <summary>
    /// Stays null when the type is already at its last stage, or when UpgradeType matches no case;
    /// SetPricePanel then shows no price.
    /// </summary>
    public Upgrade CurrentUpgrade;
    
    public TelvevelEnum.eUpgradeType UpgradeType;
    /// <summary>
    /// Blocks repeated Focus calls until Unfocus clears it or force is passed.
    /// </summary>
    bool _focus;
    
    void Awake()
    {
        VehicleData = VehicleManager.Instance.CurrentVehicle;
    }
    
    /// <summary>
    /// Pass force after a purchase: _focus is still true then, so without force the label, stats
    /// and price would not refresh.
    /// </summary>
    public void Focus(bool force = false)
    {
        if (!_focus || force == true)
        {
            CurrentUpgradeButton = this;
            _focus = true;
            // Cleared first so the max-stage path leaves it null, which keeps every price panel
            // hidden.
            CurrentUpgrade = null;
            
            switch (UpgradeType)
            {
                case TelvevelEnum.eUpgradeType.ENGINE:
                    Engine();
                    break;
                    
                    case TelvevelEnum.eUpgradeType.TURBO:
                    Turbo();
                    break;
                    
                    case TelvevelEnum.eUpgradeType.TRANSMISSION:
                    Transmission();
                    break;
                    
                    case TelvevelEnum.eUpgradeType.WHEEL:
                    Wheel();        
                    break;
                    
                    case TelvevelEnum.eUpgradeType.NITRO:
                    Nitro();
                    break;
                
                default:
                    break;
            }
            
            // Must run after the switch because it reads the CurrentUpgrade just chosen.
            SetPricePanel();
        }
    }
    
    /// <summary>
    /// A level of -1 means no stage bought yet, and the next upgrade is at index level+1 in the
    /// tier's EngineUpgrade list. For example, with 3 entries, level 1 gives index 2 and shows
    /// Stage 3, while level 2 gives index 3, which is not below 3, so the label reads "Stage Max".
    /// </summary>
    private void Engine()
    {  
        Upgrade oldUpgrade = null;
        if (VehicleData.SpeedUpgradeLevel + 1 < UpgradeManager.Instance.Upgrades[VehicleData.TiersToUnlock].EngineUpgrade.Count)
        {
            // The stage number shown is the level plus 2: -1 shows 1, 0 shows 2, and 3 shows 5.
            UpgradeAccessor.Instance.UpgradeLabel.text = "Engine\nStage " + (VehicleData.SpeedUpgradeLevel == -1 ? 1 : VehicleData.SpeedUpgradeLevel == 0 ? 2 : VehicleData.SpeedUpgradeLevel + 2).ToString();
            CurrentUpgrade = UpgradeManager.Instance.Upgrades[VehicleData.TiersToUnlock].EngineUpgrade[VehicleData.SpeedUpgradeLevel + 1];
            // This is the label with its line break turned into " - ", for example "Engine - Stage
            // 2", which the buy confirmation popups embed.
            CurrentUpgradeName = UpgradeAccessor.Instance.UpgradeLabel.text.Replace("\n", " - ");
            
            if (VehicleData.SpeedUpgradeLevel >= 0)
            {
                oldUpgrade = UpgradeManager.Instance.Upgrades[VehicleData.TiersToUnlock].EngineUpgrade[VehicleData.SpeedUpgradeLevel];
            }

        }
        else
        {
            UpgradeAccessor.Instance.UpgradeLabel.text = "Engine\nStage Max";
        }
        
        // CurrentUpgrade may be null here, and SetVehicle then draws only the base and max bars.
        UpgradeStatsPanel.Instance.SetVehicle(VehicleData, CurrentUpgrade, UpgradeType);
    }
    
    /// <summary>
    /// Same lookup as Engine, but it uses AccelerationUpgradeLevel and the TurboUpgrade list.
    /// </summary>
    private void Turbo()
    {
        Upgrade oldUpgrade = null;
        if (VehicleData.AccelerationUpgradeLevel + 1 < UpgradeManager.Instance.Upgrades[VehicleData.TiersToUnlock].TurboUpgrade.Count)
        {
            UpgradeAccessor.Instance.UpgradeLabel.text = "Turbo\nStage " + (VehicleData.AccelerationUpgradeLevel == -1 ? 1 : VehicleData.AccelerationUpgradeLevel == 0 ? 2 : VehicleData.AccelerationUpgradeLevel + 2).ToString();
            CurrentUpgrade = UpgradeManager.Instance.Upgrades[VehicleData.TiersToUnlock].TurboUpgrade[VehicleData.AccelerationUpgradeLevel + 1];
            CurrentUpgradeName = UpgradeAccessor.Instance.UpgradeLabel.text.Replace("\n", " - ");
            
            if (VehicleData.AccelerationUpgradeLevel >= 0)
            {
                oldUpgrade = UpgradeManager.Instance.Upgrades[VehicleData.TiersToUnlock].TurboUpgrade[VehicleData.AccelerationUpgradeLevel];
            }
        }
        else
        {
            UpgradeAccessor.Instance.UpgradeLabel.text = "Turbo\nStage Max";
        }
        
        UpgradeStatsPanel.Instance.SetVehicle(VehicleData, CurrentUpgrade, UpgradeType);
    }
    
    /// <summary>
    /// Same lookup as Engine, using TransmissionUpgradeLevel and the TransmissionUpgrade list.
    /// </summary>
    private void Transmission()
    {
        Upgrade oldUpgrade = null;
        if (VehicleData.TransmissionUpgradeLevel + 1 < UpgradeManager.Instance.Upgrades[VehicleData.TiersToUnlock].TransmissionUpgrade.Count)
        {
            UpgradeAccessor.Instance.UpgradeLabel.text = "Transmission\nStage " + (VehicleData.TransmissionUpgradeLevel == -1 ? 1 : VehicleData.TransmissionUpgradeLevel == 0 ? 2 : VehicleData.TransmissionUpgradeLevel + 2).ToString();
            CurrentUpgrade = UpgradeManager.Instance.Upgrades[VehicleData.TiersToUnlock].TransmissionUpgrade[VehicleData.TransmissionUpgradeLevel + 1];
            CurrentUpgradeName = UpgradeAccessor.Instance.UpgradeLabel.text.Replace("\n", " - ");
            
            if (VehicleData.TransmissionUpgradeLevel >= 0)
            {
                oldUpgrade = UpgradeManager.Instance.Upgrades[VehicleData.TiersToUnlock].TransmissionUpgrade[VehicleData.TransmissionUpgradeLevel];
            }
        }
        else
        {
            UpgradeAccessor.Instance.UpgradeLabel.text = "Transmission\nStage Max";
        }
        
        UpgradeStatsPanel.Instance.SetVehicle(VehicleData, CurrentUpgrade, UpgradeType);
    }

    /// <summary>
    /// Same lookup as Engine, using WheelUpgradeLevel and the WheelUpgrade list.
    /// </summary>
    private void Wheel()
    {
        Upgrade oldUpgrade = null;
        if (VehicleData.WheelUpgradeLevel + 1 < UpgradeManager.Instance.Upgrades[VehicleData.TiersToUnlock].WheelUpgrade.Count)
        {
            UpgradeAccessor.Instance.UpgradeLabel.text = "Wheel\nStage " + (VehicleData.WheelUpgradeLevel == -1 ? 1 : VehicleData.WheelUpgradeLevel == 0 ? 2 : VehicleData.WheelUpgradeLevel + 2).ToString();
            CurrentUpgrade = UpgradeManager.Instance.Upgrades[VehicleData.TiersToUnlock].WheelUpgrade[VehicleData.WheelUpgradeLevel + 1];
            CurrentUpgradeName = UpgradeAccessor.Instance.UpgradeLabel.text.Replace("\n", " - ");
            
            if (VehicleData.WheelUpgradeLevel >= 0)
            {
                oldUpgrade = UpgradeManager.Instance.Upgrades[VehicleData.TiersToUnlock].WheelUpgrade[VehicleData.WheelUpgradeLevel];
            }
        }
        else
        {
            UpgradeAccessor.Instance.UpgradeLabel.text = "Wheel\nStage Max";
        }
        
        UpgradeStatsPanel.Instance.SetVehicle(VehicleData, CurrentUpgrade, UpgradeType);
    }

    /// <summary>
    /// Same lookup as Engine, using NitroUpgradeLevel and the NitroUpgrade list.
    /// </summary>
    private void Nitro()
    {
        Upgrade oldUpgrade = null;
        if (VehicleData.NitroUpgradeLevel + 1 < UpgradeManager.Instance.Upgrades[VehicleData.TiersToUnlock].NitroUpgrade.Count)
        {
            UpgradeAccessor.Instance.UpgradeLabel.text = "Nitro\nStage " + (VehicleData.NitroUpgradeLevel == -1 ? 1 : VehicleData.NitroUpgradeLevel == 0 ? 2 : VehicleData.NitroUpgradeLevel + 2).ToString();
            CurrentUpgrade = UpgradeManager.Instance.Upgrades[VehicleData.TiersToUnlock].NitroUpgrade[VehicleData.NitroUpgradeLevel + 1];
            CurrentUpgradeName = UpgradeAccessor.Instance.UpgradeLabel.text.Replace("\n", " - ");
            
            if (VehicleData.NitroUpgradeLevel >= 0)
            {
                oldUpgrade = UpgradeManager.Instance.Upgrades[VehicleData.TiersToUnlock].NitroUpgrade[VehicleData.NitroUpgradeLevel];
            }
        }
        else
        {
            UpgradeAccessor.Instance.UpgradeLabel.text = "Nitro\nStage Max";
        }
        
        UpgradeStatsPanel.Instance.SetVehicle(VehicleData, CurrentUpgrade, UpgradeType);
    }
    
    /// <summary>
    /// Fades all three price panels to transparent over 0.3 s, then fades at most one back in. The
    /// combined panel is used when there is both a token price and a percentage, the coins panel
    /// for a percentage only, and the tokens panel for tokens only. None is shown when both are
    /// zero or below.
    /// </summary>
    private void SetPricePanel()
    {
        TweenAlpha.Begin(UpgradeCoinsOrTokensBuyPanel.Instance.gameObject, 0.3f, 0).method = UITweener.Method.EaseOut;
        TweenAlpha.Begin(UpgradeCoinsBuyPanel.Instance.gameObject, 0.3f, 0).method = UITweener.Method.EaseOut;
        TweenAlpha.Begin(UpgradeTokensBuyPanel.Instance.gameObject, 0.3f, 0).method = UITweener.Method.EaseOut;
        
        if (CurrentUpgrade != null)
        {
            if (CurrentUpgrade.PriceInTokens > 0 && CurrentUpgrade.PricePercentage > 0)
            {
                TweenAlpha.Begin(UpgradeCoinsOrTokensBuyPanel.Instance.gameObject, 0.3f, 1).method = UITweener.Method.EaseOut;
                // The coin price is a percentage of the vehicle's coin price, truncated by the int
                // cast. For example, 15 / 100 × 2999 = 449.85, which becomes 449.
                CurrentPriceInCoins = (int)(CurrentUpgrade.PricePercentage / 100.0f * VehicleData.PriceInCoins);
                CurrentPriceInTokens = CurrentUpgrade.PriceInTokens;
                
                UpgradeCoinsOrTokensBuyPanel.Instance.CoinsLabel.text = CurrentPriceInCoins.ToString();
                UpgradeCoinsOrTokensBuyPanel.Instance.TokensLabel.text = CurrentUpgrade.PriceInTokens.ToString();

            }
            else if (CurrentUpgrade.PricePercentage > 0)
            {
                TweenAlpha.Begin(UpgradeCoinsBuyPanel.Instance.gameObject, 0.3f, 1).method = UITweener.Method.EaseOut;
                CurrentPriceInCoins = (int)(CurrentUpgrade.PricePercentage / 100.0f * VehicleData.PriceInCoins);
                UpgradeCoinsBuyPanel.Instance.CoinsLabel.text = CurrentPriceInCoins.ToString();
            }
            else if (CurrentUpgrade.PriceInTokens > 0)
            {
                TweenAlpha.Begin(UpgradeTokensBuyPanel.Instance.gameObject, 0.3f, 1).method = UITweener.Method.EaseOut;
                CurrentPriceInTokens = CurrentUpgrade.PriceInTokens;
                UpgradeTokensBuyPanel.Instance.TokensLabel.text = CurrentUpgrade.PriceInTokens.ToString();
            }
        }
    }
    
    /// <summary>
    /// Only clears the flag, so the next Focus call on this button runs in full.
    /// </summary>
    public void Unfocus()
    {
        _focus = false;
    }
    
    /// <summary>
    /// Each call adds 1 to three progress achievements, so it is meant to run once per purchase. It
    /// reads VehicleManager's current vehicle rather than a button's VehicleData.
    /// </summary>
    internal static void CheckAchievements()
    {
        AchievementsManager.Achievement risingStar = AchievementsManager.Instance.Get("risingStar");
        AchievementsManager.Achievement pimpMyRide = AchievementsManager.Instance.Get("pimpMyRide");
        AchievementsManager.Achievement desertMechanic = AchievementsManager.Instance.Get("desertMechanic");
        
        AchievementsManager.Instance.IncrementAchievement(risingStar, 1);
        AchievementsManager.Instance.IncrementAchievement(pimpMyRide, 1);
        AchievementsManager.Instance.IncrementAchievement(desertMechanic, 1);
        
        VehicleData vehicleCurrentlyUpgraded = VehicleManager.Instance.CurrentVehicle;
        
        // Every level must equal its list's last index (Count - 1), meaning all five types are at
        // their final stage in the vehicle's tier.
        if (vehicleCurrentlyUpgraded.SpeedUpgradeLevel == UpgradeManager.Instance.Upgrades[vehicleCurrentlyUpgraded.TiersToUnlock].EngineUpgrade.Count - 1 && 
            vehicleCurrentlyUpgraded.AccelerationUpgradeLevel == UpgradeManager.Instance.Upgrades[vehicleCurrentlyUpgraded.TiersToUnlock].TurboUpgrade.Count - 1 &&
            vehicleCurrentlyUpgraded.TransmissionUpgradeLevel == UpgradeManager.Instance.Upgrades[vehicleCurrentlyUpgraded.TiersToUnlock].TransmissionUpgrade.Count - 1 &&
            vehicleCurrentlyUpgraded.WheelUpgradeLevel == UpgradeManager.Instance.Upgrades[vehicleCurrentlyUpgraded.TiersToUnlock].WheelUpgrade.Count - 1 &&
            vehicleCurrentlyUpgraded.NitroUpgradeLevel == UpgradeManager.Instance.Upgrades[vehicleCurrentlyUpgraded.TiersToUnlock].NitroUpgrade.Count - 1)
        {
            AchievementsManager.Achievement worldClassMechanic = AchievementsManager.Instance.Get("worldClassMechanic");
            AchievementsManager.Instance.UnlockAchievement(worldClassMechanic);
        }
    }
}
