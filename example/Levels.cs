using System.Collections.Generic;
using System.Reflection;
using RacingGameKit;
using UnityEngine;

/// <summary>
/// The game's levels as Unity would load them. The scenes are not written, so each level's objects
/// are made here inactive, given their inspector values, then activated in order.
/// </summary>
public static class Levels
{
    public static readonly string[] Names = { "Boot", "MainMenu", "Race" };

    private static readonly List<GameObject> _made = new List<GameObject>();

    /// <summary>
    /// The boot level: the managers and the saved progress. Unity then runs its Starts, which load
    /// "MainMenu".
    /// </summary>
    public static void Boot()
    {
        Engine.Levels.Clear();
        Engine.Levels.AddRange(Names);
        Application.LoadLevel(Names[0]);
        Engine.Step();

        UpgradeManager upgrades = Make<UpgradeManager>("UpgradeManager", null);
        UpgradeSet tier = new UpgradeSet();
        // Stage 1 for coins, stage 2 for coins or tokens, stage 3 for tokens; the turbo trades a
        // little speed for acceleration.
        foreach (List<Upgrade> stages in new[] { tier.EngineUpgrade, tier.TurboUpgrade, tier.TransmissionUpgrade, tier.WheelUpgrade, tier.NitroUpgrade })
        {
            stages.Add(new Upgrade { Speed = 5, RealSpeed = 5, Transmission = 2, Wheel = 2, Nitro = 2, RealNitro = 2, PricePercentage = 7 });
            stages.Add(new Upgrade { Speed = 5, RealSpeed = 5, Acceleration = 5, RealAcceleration = 5, PricePercentage = 20, PriceInTokens = 5 });
            stages.Add(new Upgrade { Speed = 10, RealSpeed = 10, Nitro = 10, RealNitro = 10, PriceInTokens = 10 });
        }
        tier.TurboUpgrade[0] = new Upgrade { Speed = -2, RealSpeed = -2, Acceleration = 10, RealAcceleration = 10, PricePercentage = 7 };
        upgrades.Upgrades.Add(tier);

        VehicleManager vehicles = Make<VehicleManager>("VehicleManager", null);
        vehicles.Vehicles.Add(new VehicleData { Identifier = "car1", PriceInCoins = 1250, Speed = 50, MaxSpeed = 100, Acceleration = 40, MaxAcceleration = 100, Transmission = 30, MaxTransmission = 100, Wheel = 30, MaxWheel = 100, Nitro = 20, MaxNitro = 100 });
        vehicles.CurrentVehicleIdentifier = "car1";

        RaceManager races = Make<RaceManager>("RaceManager", null);
        RaceManager.RaceSet set = new RaceManager.RaceSet();
        set.ClassicList.Add(Race("race1", TelvevelEnum.eRaceCategory.RACE, TelvevelEnum.eRaceType.SPRINT));
        set.ChallengeList.Add(Race("race2", TelvevelEnum.eRaceCategory.CHALLENGE, TelvevelEnum.eRaceType.LAP_KNOCKOUT));
        races.RaceSets.Add(set);

        AchievementsManager achievements = Make<AchievementsManager>("AchievementsManager", null);
        achievements.Achievements = new List<AchievementsManager.Achievement>();
        string[] oneOff = { "worldClassMechanic", "recognizedRacer", "professionalRacer", "worldClassRacer" };
        string[] counted = { "risingStar", "pimpMyRide", "desertMechanic", "carConnoisseur", "collector", "goToHaveThemAll", "champion", "legend", "newChallenger", "unstoppable", "unbeatable", "skilledUnderdog", "highProfileRacer", "superstar" };
        int[] needed = { 1, 5, 10 };
        foreach (string key in oneOff)
        {
            achievements.Achievements.Add(new AchievementsManager.Achievement { name_key = key, id_android = "ach_" + key });
        }
        for (int i = 0; i < counted.Length; ++i)
        {
            achievements.Achievements.Add(new AchievementsManager.Achievement { name_key = counted[i], id_android = "ach_" + counted[i], isIncrementable = true, valueNeeded = needed[i % 3] });
        }

        Make<GameServicesManager>("GameServicesManager", null);
        Make<AdManager>("AdManager", null).Placements = new[] { "Default" };
        Make<InAppPurchaseInitializer>("InAppPurchase", null).AndroidProducts = new[] { "coins_small", "tokens_small" };

        RunTimeData data = Make<RunTimeData>("RunTimeData", null);
        foreach (int xp in new[] { 100, 200, 300 })
        {
            data.XpToNextLevel.Add(new RunTimeData.XpData { xp = xp, reward = xp / 10, priceType = TelvevelEnum.ePriceType.COINS });
        }

        Activate();
    }

    /// <summary>
    /// The garage of the main menu: the upgrade screen with its label, stat bars, price panels,
    /// engine upgrade button and buy buttons, and the shop's plus button beside it.
    /// </summary>
    public static UpgradeButton Garage()
    {
        UpgradeAccessor screen = Make<UpgradeAccessor>("UpgradeScreen", null);
        screen.UpgradeLabel = Make<UILabel>("UpgradeLabel", screen);

        UpgradeStatsPanel stats = Make<UpgradeStatsPanel>("UpgradeStatsPanel", screen);
        foreach (FieldInfo bar in typeof(UpgradeStatsPanel).GetFields())
        {
            bar.SetValue(stats, Make<UICarDealerSlider>(bar.Name, stats));
        }

        UpgradeCoinsBuyPanel coins = Make<UpgradeCoinsBuyPanel>("CoinsPanel", screen);
        coins.CoinsLabel = Make<UILabel>("CoinsLabel", coins);
        UpgradeCoinsOrTokensBuyPanel either = Make<UpgradeCoinsOrTokensBuyPanel>("CoinsOrTokensPanel", screen);
        either.CoinsLabel = Make<UILabel>("CoinsLabel", either);
        either.TokensLabel = Make<UILabel>("TokensLabel", either);
        UpgradeTokensBuyPanel tokens = Make<UpgradeTokensBuyPanel>("TokensPanel", screen);
        tokens.TokensLabel = Make<UILabel>("TokensLabel", tokens);

        UpgradeButton engine = Make<UpgradeButton>("EngineButton", screen);
        engine.UpgradeType = TelvevelEnum.eUpgradeType.ENGINE;
        Make<UpgradeBuyForCoinsButton>("BuyForCoinsButton", screen);
        Make<UpgradeBuyForTokensButton>("BuyForTokensButton", screen);

        Make<PlusButtonAccessor>("PlusButton", null).gameObject.AddComponent<ShopButton>();

        Activate();
        return engine;
    }

    /// <summary>
    /// The race level: the racing kit's manager with the HUD, the start lights, four racers, the
    /// player's car with the chase camera on it, the touch controls, the pause, resume and recover
    /// buttons, the music and a waypoint set.
    /// </summary>
    public static GameUIMain Race()
    {
        GameUIMain ui = Make<GameUIMain>("RaceManager", null);
        Race_Manager kit = ui.GetComponent<Race_Manager>();
        // The racing kit counts down from 3 before the first physics step.
        ui.CurrentCount = 3;
        kit.RaceLaps = 3;
        kit.RaceActiveLap = 1;
        for (int i = 1; i <= 4; ++i)
        {
            kit.RegisteredRacers.Add(new Racer_Detail { RacerStanding = i, IsPlayer = i == 1 });
        }
        kit.Waypoints = new GameObject("Waypoints");
        for (int i = 0; i < 3; ++i)
        {
            Transform waypoint = new GameObject("Waypoint" + i).transform;
            waypoint.parent = kit.Waypoints.transform;
            waypoint.position = new Vector3(0, 0, 100 * i);
            waypoint.localEulerAngles = new Vector3(0, 30 * i, 0);
        }

        Make<InGameTimerSingleton>("Timer", null).TimerLabel = Make<UILabel>("TimerLabel", null);
        Make<InGamePositionSingleton>("Position", null).Label = Make<UILabel>("PositionLabel", null);
        Make<InGameSpeedSingleton>("Speed", null).Label = Make<UILabel>("SpeedLabel", null);
        Make<InGameLapSingleton>("Lap", null).Label = Make<UILabel>("LapLabel", null);
        Make<InGameRedLightSingleton>("RedLight", null).gameObject.AddComponent<UISprite>().alpha = 0;
        Make<InGameYellowLightSingleton>("YellowLight", null).gameObject.AddComponent<UISprite>().alpha = 0;
        Make<InGameGreenLightSingleton>("GreenLight", null).gameObject.AddComponent<UISprite>().alpha = 0;

        InGamePlayerSingleton player = Make<InGamePlayerSingleton>("PlayerCar", null);
        GameCoreVehicleParent vehicle = player.gameObject.AddComponent<GameCoreVehicleParent>();
        player.gameObject.AddComponent<Rigidbody>();
        Transform body = new GameObject("Body").transform;
        body.parent = player.transform;
        vehicle.norm = body;
        vehicle.boost = 1;

        Make<Camera>("Camera", null).gameObject.AddComponent<RandomationCameraIRGKCameraImpl>().TargetVehicle = body;

        Make<GameInputTouchController>("TouchControls", null);
        Make<GameInputTouchLeft>("LeftButton", null);
        Make<GameInputTouchRight>("RightButton", null);
        Make<GameInputTouchBoost>("BoostButton", null).BoostBackground = Make<UISprite>("BoostMeter", null);
        Make<GameInputTouchBrake>("BrakeButton", null);
        Make<GameUIPauseButton>("PauseButton", null);
        Make<GameUIResumeButton>("ResumeButton", null);
        Make<GameUIRecoverButton>("RecoverButton", null);
        Make<GameUIPlayMusic>("Music", null);

        Activate();
        return ui;
    }

    /// <summary>
    /// A behaviour on a new inactive object, under the parent's object when there is one.
    /// </summary>
    public static T Make<T>(string name, Component parent) where T : Component
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        else
        {
            go.SetActive(false);
            _made.Add(go);
        }
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The first component of that type on an active object, or null.
    /// </summary>
    public static T Find<T>() where T : Object
    {
        return (T)Object.FindObjectOfType(typeof(T));
    }

    /// <summary>
    /// Activates the objects made since the last call, in the order they were made.
    /// </summary>
    public static void Activate()
    {
        foreach (GameObject go in _made)
        {
            go.SetActive(true);
        }
        _made.Clear();
    }

    private static RaceData Race(string identifier, TelvevelEnum.eRaceCategory category, TelvevelEnum.eRaceType type)
    {
        return new RaceData
        {
            Identifier = identifier, RaceCategory = category, RaceType = type, PlayGameLeaderboardId = "lb_" + identifier,
            FirstPrizePoolInCoins = 250, SecondPrizePoolInCoins = 125, ThirdPrizePoolInCoins = 50,
            FirstPrizePoolInTokens = 3, SecondPrizePoolInTokens = 2, ThirdPrizePoolInTokens = 1,
            FirstPrizePoolInXp = 100, SecondPrizePoolInXp = 50, ThirdPrizePoolInXp = 20
        };
    }
}

/// <summary>
/// The shop's plus button. The shop is outside the game's scripts, so a click is only counted.
/// </summary>
public class ShopButton : MonoBehaviour
{
    public static int Clicks;

    void OnClick()
    {
        Clicks++;
    }
}
