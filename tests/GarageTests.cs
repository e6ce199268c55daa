/*
 * Drives the garage upgrade screen through the World base class, with every test calling Boot
 * first. The screen tests take the engine upgrade button from Levels.Garage and focus it. They
 * then read the stage label, the stat sliders and the three price panels that focusing fills in.
 * Buying is a Click on a buy button followed by Confirm on its popup, after which the wallet, the
 * car's upgrade level, the ES2 save keys and the achievements are checked. The last tests call
 * VehicleData directly to check stat sums, clamped stage offsets and how Bought and Unlocked set
 * each other.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Inspecting and buying upgrades in the garage, and the car's data.
/// </summary>
public class GarageTests : World
{
    /// <summary>
    /// Reads the alpha the panel's TweenAlpha is heading to rather than its current alpha, so 1
    /// means the panel is being shown and 0 hidden, whatever point the tween has reached.
    /// </summary>
    private static float Alpha(Component panel)
    {
        return panel.GetComponent<TweenAlpha>().to;
    }

    [Fact]
    public void FocusShowsTheStageTheStatBarsAndOnePricePanel()
    {
        Boot();
        UpgradeButton engine = Levels.Garage();

        engine.Focus();

        Assert.Equal("Engine\nStage 1", UpgradeAccessor.Instance.UpgradeLabel.text);
        UpgradeStatsPanel stats = UpgradeStatsPanel.Instance;
        // The engine bars expect a base of 0.5 and an upgraded value of 0.55, so this stage adds
        // 0.05, with the outer bars at 1 and 0; the turbo upgrade bar stays at 0 because an engine
        // stage does not change it.
        Assert.Equal(new[] { 1f, 0.5f, 0.55f, 0f }, new[] { stats.EngineSliderMax.value, stats.EngineSliderBase.value, stats.EngineSliderUpgrade.value, stats.EngineSliderMin.value });
        Assert.Equal(new[] { 0.3f, 0.32f }, new[] { stats.TransmissionSliderBase.value, stats.TransmissionSliderUpgrade.value });
        Assert.Equal(0f, stats.TurboSliderUpgrade.value);
        // At stage 1 only the coins panel is shown; the coins-or-tokens and tokens-only panels
        // stay hidden.
        Assert.Equal(new[] { 1f, 0f, 0f }, new[] { Alpha(UpgradeCoinsBuyPanel.Instance), Alpha(UpgradeCoinsOrTokensBuyPanel.Instance), Alpha(UpgradeTokensBuyPanel.Instance) });
        // 7 percent of the car's 1250 coins is 87.5, charged as 87.
        Assert.Equal("87", UpgradeCoinsBuyPanel.Instance.CoinsLabel.text);
    }

    /// <summary>
    /// SpeedUpgradeLevel counts bought engine stages from -1, so level 0 shows stage 2, level 1
    /// stage 3 and level 2 the max. Stage 2 is paid either way (250 coins or 5 tokens), stage 3
    /// only with 10 tokens, and at max no panel is shown and both price labels are null.
    /// </summary>
    [Theory]
    [InlineData(0, "Engine\nStage 2", 0, 1, 0, "250", "5")]
    [InlineData(1, "Engine\nStage 3", 0, 0, 1, null, "10")]
    [InlineData(2, "Engine\nStage Max", 0, 0, 0, null, null)]
    public void EachStageShowsItsLabelAndThePanelOfItsPrice(int level, string label, float coins, float either, float tokens, string coinsPrice, string tokensPrice)
    {
        Boot();
        UpgradeButton engine = Levels.Garage();
        engine.VehicleData.SpeedUpgradeLevel = level;

        engine.Focus();

        Assert.Equal(label, UpgradeAccessor.Instance.UpgradeLabel.text);
        Assert.Equal(new[] { coins, either, tokens }, new[] { Alpha(UpgradeCoinsBuyPanel.Instance), Alpha(UpgradeCoinsOrTokensBuyPanel.Instance), Alpha(UpgradeTokensBuyPanel.Instance) });
        Assert.Equal(coinsPrice, UpgradeCoinsOrTokensBuyPanel.Instance.CoinsLabel.text);
        // The token price is read from the either-currency panel at stage 2 and from the
        // tokens-only panel after it, matching the panel each level shows.
        Assert.Equal(tokensPrice, level == 0 ? UpgradeCoinsOrTokensBuyPanel.Instance.TokensLabel.text : UpgradeTokensBuyPanel.Instance.TokensLabel.text);
    }

    [Fact]
    public void ALoweredStatKeepsTheOldValueOnTheMinimumBar()
    {
        Boot();
        UpgradeButton turbo = Levels.Garage();
        // Retyping the same button as turbo makes the engine base bar drop to 0.48 while the
        // minimum bar keeps the old 0.5, so a turbo stage lowers engine output; the turbo bar
        // rises to 0.5.
        turbo.UpgradeType = TelvevelEnum.eUpgradeType.TURBO;

        turbo.Focus();

        UpgradeStatsPanel stats = UpgradeStatsPanel.Instance;
        Assert.Equal("Turbo\nStage 1", UpgradeAccessor.Instance.UpgradeLabel.text);
        Assert.Equal(new[] { 0.5f, 0.48f, 0f }, new[] { stats.EngineSliderMin.value, stats.EngineSliderBase.value, stats.EngineSliderUpgrade.value });
        Assert.Equal(0.5f, stats.TurboSliderUpgrade.value);
    }

    [Fact]
    public void BuyingForCoinsTakesThePriceRaisesTheLevelAndFocusesTheNextStage()
    {
        RunTimeData data = Boot();
        data.Coins = 200;
        UpgradeButton engine = Levels.Garage();
        engine.Focus();

        // Click only opens the confirmation popup, so the coins stay at 200 until Confirm.
        Click(Levels.Find<UpgradeBuyForCoinsButton>());
        Assert.Equal(200, data.Coins);
        Confirm();

        // 200 - 87 = 113, the stage 1 price from the first test; the level goes from -1 to 0, is
        // saved under the car's key, and focus moves on to stage 2, whose coin price is 250.
        Assert.Equal(113, data.Coins);
        Assert.Equal(0, engine.VehicleData.SpeedUpgradeLevel);
        Assert.Equal(0, ES2.Load<int>("car1SaveSpeedUpgradeLevel"));
        Assert.Equal("Engine\nStage 2", UpgradeAccessor.Instance.UpgradeLabel.text);
        Assert.Equal(250, UpgradeButton.CurrentPriceInCoins);
        Assert.True(AchievementsManager.Instance.Get("risingStar").unlocked);
        Assert.Equal(1, AchievementsManager.Instance.Get("pimpMyRide").currentValue);
        Assert.Null(Levels.Find<UIConfirmationPopup>());
    }

    [Fact]
    public void BuyingForTokensTakesTheTokenPrice()
    {
        RunTimeData data = Boot();
        data.Tokens = 6;
        UpgradeButton engine = Levels.Garage();
        // Level 0 makes stage 2 current, whose token price is 5, so 6 tokens are enough.
        engine.VehicleData.SpeedUpgradeLevel = 0;
        engine.Focus();

        Click(Levels.Find<UpgradeBuyForTokensButton>());
        Confirm();

        // 6 - 5 leaves 1 token, and the level rises to 1.
        Assert.Equal(1, data.Tokens);
        Assert.Equal(1, engine.VehicleData.SpeedUpgradeLevel);
        Assert.Equal("Engine\nStage 3", UpgradeAccessor.Instance.UpgradeLabel.text);

        // Restart reloads from the save, so the purchase must already have written both the tokens
        // and the level.
        data = Restart();

        Assert.Equal(1, data.Tokens);
        Assert.Equal(1, VehicleManager.Instance.CurrentVehicle.SpeedUpgradeLevel);
    }

    [Fact]
    public void TheLastStageOfTheLastSlotUnlocksWorldClassMechanic()
    {
        RunTimeData data = Boot();
        data.Tokens = 10;
        UpgradeButton engine = Levels.Garage();
        VehicleData car = engine.VehicleData;
        car.SpeedUpgradeLevel = 1;
        // Every other slot is already at level 2, the max, and the engine is one stage short, so
        // this 10-token purchase finishes the car and must unlock the achievement both locally and
        // in PlayGameServices.
        car.AccelerationUpgradeLevel = car.TransmissionUpgradeLevel = car.WheelUpgradeLevel = car.NitroUpgradeLevel = 2;
        engine.Focus();

        Click(Levels.Find<UpgradeBuyForTokensButton>());
        Confirm();

        Assert.Equal("Engine\nStage Max", UpgradeAccessor.Instance.UpgradeLabel.text);
        Assert.True(AchievementsManager.Instance.Get("worldClassMechanic").unlocked);
        Assert.Contains("ach_worldClassMechanic", PlayGameServices.unlockedAchievements);
    }

    [Theory]
    [InlineData(typeof(UpgradeBuyForCoinsButton), "coins")]
    [InlineData(typeof(UpgradeBuyForTokensButton), "tokens")]
    public void WithoutTheFundsConfirmingTheShopOfferClosesTheUpgradeScreenAndOpensTheShop(Type button, string currency)
    {
        Boot();
        UpgradeButton engine = Levels.Garage();
        engine.VehicleData.SpeedUpgradeLevel = 0;
        engine.Focus();

        // FindObjectOfType takes the button type from the test data, so one body covers both
        // currencies.
        Click((Component)UnityEngine.Object.FindObjectOfType(button));
        Confirm();
        Assert.Equal("Do you want to visit the shop to get more " + currency + " ?", Levels.Find<UIConfirmationPopup>().Label.text);
        Confirm();

        Assert.False(UpgradeAccessor.Instance);
        Assert.Equal(1, ShopButton.Clicks);
        Assert.Equal(0, engine.VehicleData.SpeedUpgradeLevel);
    }

    [Fact]
    public void CarStatsSumTheBoughtUpgradesOfItsTier()
    {
        Boot();
        VehicleData car = VehicleManager.Instance.CurrentVehicle;
        car.SpeedUpgradeLevel = 0;
        car.AccelerationUpgradeLevel = 0;

        // With engine and acceleration at level 0, the car's real speed, acceleration and nitro
        // are expected to be 53, 50 and 22; GetSpeed with an engine offset of 1 also gives 53, and
        // GetTransmission with a nitro offset gives 34.
        Assert.Equal(new[] { 53, 50, 22 }, new[] { car.GetRealSpeed(), car.GetRealAcceleration(), car.GetRealNitro() });
        Assert.Equal(53, car.GetSpeed(TelvevelEnum.eUpgradeType.ENGINE, 1));
        Assert.Equal(34, car.GetTransmission(TelvevelEnum.eUpgradeType.NITRO, 1));

        // Setting Bought also unlocks the car, saves the unlocked flag and feeds both car
        // achievements.
        car.Bought = true;

        Assert.True(car.Unlocked);
        Assert.True(ES2.Load<bool>("car1SaveUnlocked"));
        Assert.True(AchievementsManager.Instance.Get("carConnoisseur").unlocked);
        Assert.Equal(1, AchievementsManager.Instance.Get("collector").currentValue);
    }

    [Theory]
    [InlineData(5, 60)]
    [InlineData(-5, 50)]
    public void AnOffsetStopsAtTheFirstAndLastStage(int offset, int speed)
    {
        Boot();
        VehicleData car = VehicleManager.Instance.CurrentVehicle;
        car.SpeedUpgradeLevel = 0;

        Assert.Equal(speed, car.GetSpeed(TelvevelEnum.eUpgradeType.ENGINE, offset));
    }

    [Fact]
    public void LockingACarClearsBought()
    {
        Boot();
        VehicleData car = VehicleManager.Instance.CurrentVehicle;
        car.Bought = true;

        // Locking clears Bought as well, and both saved flags read false.
        car.Unlocked = false;

        Assert.False(car.Bought);
        Assert.False(ES2.Load<bool>("car1SaveBought"));
        Assert.False(ES2.Load<bool>("car1SaveUnlocked"));
    }
}
