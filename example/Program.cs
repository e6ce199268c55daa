/*
 * Drives the game the way Unity would. It boots the managers, steps into the main menu, and tries
 * to buy the engine upgrade through the confirmation popup. It then loads and runs a sprint race
 * from the countdown to the rewards. Each stage builds its objects through Levels and then calls
 * Engine.Step, so the game's callbacks run before the results are read from the singletons and the
 * ES2 save file.
 */
using System;
using RacingGameKit;
using RacingGameKit.Interfaces;
using UnityEngine;

/// <summary>
/// Plays Unity's part: loads the boot level into the main menu, buys an engine upgrade in the
/// garage, then runs one race from the lights to the rewards, printing what the game shows. The
/// saves go to the folder given as argument, or the current one, so a second run starts from them.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // This has to be set before anything reaches ES2, whose save file path is built from it.
        Application.persistentDataPath = args.Length > 0 ? args[0] : Environment.CurrentDirectory;

        Levels.Boot();
        // The extra steps let the boot objects' Starts run and the MainMenu load take effect
        // before RunTimeData.Instance is read.
        Engine.Step(3);
        RunTimeData data = RunTimeData.Instance;
        Console.WriteLine("Level loaded: " + Application.loadedLevelName);
        Console.WriteLine("Wallet: " + Wallet(data));

        UpgradeButton engine = Levels.Garage();
        engine.Focus();
        Console.WriteLine("Garage: " + UpgradeAccessor.Instance.UpgradeLabel.text.Replace("\n", " ") + ", price " + UpgradeCoinsBuyPanel.Instance.CoinsLabel.text + " coins");
        // Buying goes through a confirmation popup, so clicking buy only opens it, and the next
        // line confirms it.
        Levels.Find<UpgradeBuyForCoinsButton>().gameObject.SendMessage("OnClick");
        Levels.Find<UIConfirmationPopup>().ConfirmButton.SendMessage("OnClick");
        // The confirmed popup destroys itself, and Unity's Destroy is deferred. This step lets it
        // go, so any popup Find returns next is a new one: the offer shown when coins run short.
        Engine.Step();
        UIConfirmationPopup shopOffer = Levels.Find<UIConfirmationPopup>();
        if (shopOffer != null)
        {
            Console.WriteLine("Not enough coins: \"" + shopOffer.Label.text + "\"");
            shopOffer.ConfirmButton.SendMessage("OnClick");
            Engine.Step();
            // A destroyed Unity object converts to false, so this prints True once the upgrade
            // screen has closed.
            Console.WriteLine("Upgrade screen closed: " + !UpgradeAccessor.Instance + ", shop opened " + ShopButton.Clicks + " time(s)");
        }
        else
        {
            Console.WriteLine("Bought: " + UpgradeAccessor.Instance.UpgradeLabel.text.Replace("\n", " ") + " is next; wallet " + Wallet(data));
        }

        // The race must be chosen before the Race level loads.
        data.CurrentRace = RaceManager.Instance.RaceSets[0].ClassicList[0];
        Application.LoadLevel("Race");
        Engine.Step();
        // The race objects are made after the load step, because loading a level destroys the
        // objects that are not kept across loads.
        IRGKUI ui = Levels.Race();
        Race_Manager kit = ((GameUIMain)ui).RaceManager;
        InGamePlayerSingleton.Instance.rigidbody.velocity = new Vector3(0, 0, 30);
        // Levels.Race starts the count at 3, so this steps through 2, 1 and 0, and the lights
        // update on each step.
        for (int count = 2; count >= 0; --count)
        {
            ui.CurrentCount = count;
            Engine.Step();
        }
        Console.WriteLine("Lights: red " + InGameRedLightSingleton.Instance.GetComponent<UISprite>().alpha + ", yellow " + InGameYellowLightSingleton.Instance.GetComponent<UISprite>().alpha + ", green " + InGameGreenLightSingleton.Instance.GetComponent<UISprite>().alpha);

        kit.IsRaceStarted = true;
        Levels.Find<GameInputTouchRight>().gameObject.SendMessage("OnPress", true);
        Levels.Find<GameInputTouchBoost>().gameObject.SendMessage("OnPress", true);
        for (int frame = 0; frame < 150; ++frame)
        {
            // The timer label shows TimeTotal, which advances by Time.deltaTime on each of the 150
            // frames.
            kit.TimeTotal += Time.deltaTime;
            Engine.Step();
        }
        Console.WriteLine("Controls: right " + GameInputTouchController.Instance.Right + ", boost " + GameInputTouchBoost.Boost);
        Levels.Find<GameInputTouchRight>().gameObject.SendMessage("OnPress", false);
        Console.WriteLine("HUD: time " + InGameTimerSingleton.Instance.TimerLabel.text + ", position " + InGamePositionSingleton.Instance.Label.text + ", speed " + InGameSpeedSingleton.Instance.Label.text + ", lap " + InGameLapSingleton.Instance.Label.text);

        // The player finishes second, behind racer two: 83.456 seconds formats as 01:23.45 and
        // 80.5 as 01:20.50.
        Racer_Detail player = kit.RegisteredRacers[0];
        kit.RegisteredRacers[1].RacerStanding = 1;
        kit.RegisteredRacers[1].RacerTotalTime = 80.5f;
        player.RacerStanding = 2;
        player.RacerBestTime = player.RacerTotalTime = 83.456f;
        Engine.Step();
        ui.RaceFinished("SPRINT");
        Console.WriteLine("Finished " + data.PlayerPositionFinish + " of " + kit.RegisteredRacers.Count + ", best time " + MiscHelper.FormatTime(data.CurrentRace.BestTime) + (data.IsNewBestTime ? " (new best)" : "") + ", earned " + data.EarnedCoins + " coins, " + data.EarnedTokens + " tokens, " + data.EarnedXp + " xp");
        // These steps let whatever the finish starts on later frames, such as the level load
        // printed below, run.
        Engine.Step(120);
        Console.WriteLine("Times: " + string.Join(", ", Array.ConvertAll(data.PlayersTime, MiscHelper.FormatTime)));
        Console.WriteLine("Level loaded: " + Application.loadedLevelName);
        // ES2.Load throws KeyNotFoundException for a key that was never saved.
        Console.WriteLine("Saved wallet: " + ES2.Load<int>("SaveCoins") + " coins, " + ES2.Load<int>("SaveTokens") + " tokens, " + ES2.Load<int>("SaveXp") + " xp");
        Console.WriteLine("Achievements sent: " + string.Join(", ", PlayGameServices.unlockedAchievements));
    }

    private static string Wallet(RunTimeData data)
    {
        return data.Coins + " coins, " + data.Tokens + " tokens, " + data.Xp + " xp (level " + data.Level + ")";
    }
}
