/*
 * Checks RunTimeData's persistence and wallet rules. Values set after Boot go through ES2 and come
 * back from Restart, while the NoSave setters change only the running value. The experience tests
 * pin down Level, GetRealXp, GetXpToNextLevel and the cap. The coin tests pin down the floor at
 * zero and TotalCoins, which rises only on increases and unlocks three achievements. The last test
 * shows DeleteAll removing every listed key, so a following Restart starts from defaults.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The saved progress, the wallet and experience rules, and the full reset.
/// </summary>
public class ProgressTests : World
{
    [Fact]
    public void BootLoadsTheProgressSavedInTheLastRunAndThenTheMainMenu()
    {
        RunTimeData data = Boot();
        // Boot ends in the main menu scene, and a new save reports a first startup.
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(data.FirstStartup);
        VehicleManager.Instance.CurrentVehicle.Bought = true;
        RaceManager.Instance.RaceSets[0].ClassicList[0].BestPosition = 2;
        data.ControlMode = TelvevelEnum.eControlMode.GYRO;
        data.SoundEnabled = false;
        data.FirstStartup = false;
        data.Coins = 300;
        data.Tokens = 4;
        data.Xp = 150;

        // Restart must bring back each value set above; TotalCoins follows Coins from 0 up to 300,
        // and 150 xp falls in level 1.
        data = Restart();

        Assert.True(RunTimeData.IsRunTimeDataInit);
        Assert.Equal(new[] { 300, 300, 4, 150, 1 }, new[] { data.Coins, data.TotalCoins, data.Tokens, data.Xp, data.Level });
        Assert.Equal(TelvevelEnum.eControlMode.GYRO, data.ControlMode);
        Assert.False(data.SoundEnabled);
        Assert.False(data.FirstStartup);
        Assert.True(VehicleManager.Instance.CurrentVehicle.Unlocked);
        Assert.Equal(2, RaceManager.Instance.RaceSets[0].ClassicList[0].BestPosition);
    }

    [Fact]
    public void ValuesNotSavedAreLostWithTheRun()
    {
        RunTimeData data = Boot();
        // CoinsNoSave is never written, so it is gone after Restart, while TokensOnlySave is
        // written, so the 7 survives.
        data.CoinsNoSave = 50;
        data.TokensOnlySave = 7;

        data = Restart();

        Assert.Equal(0, data.Coins);
        Assert.Equal(7, data.Tokens);
    }

    [Theory]
    [InlineData(100, 0, 100, 100)]
    [InlineData(101, 1, 1, 200)]
    [InlineData(300, 1, 200, 200)]
    [InlineData(450, 2, 150, 300)]
    public void LevelAndRealXpKeepAnExactBoundaryInTheLowerLevel(int xp, int level, int realXp, int toNextLevel)
    {
        RunTimeData data = Boot();
        data.Xp = xp;

        Assert.Equal(level, data.Level);
        Assert.Equal(realXp, data.GetRealXp(xp));
        Assert.Equal(toNextLevel, data.GetXpToNextLevel(xp));
    }

    [Fact]
    public void XpIsCappedAtTheSumOfTheTable()
    {
        RunTimeData data = Boot();
        // 599 is one below the cap of 600, the sum of 100 + 200 + 300, so the max is not yet
        // reached; 1000 is clamped to 600, and the clamped value is the one saved.
        data.XpNoSave = 599;
        Assert.False(data.XpMaxReached);

        data.Xp = 1000;

        Assert.Equal(600, data.Xp);
        Assert.True(data.XpMaxReached);
        Assert.Equal(600, ES2.Load<int>("SaveXp"));
    }

    [Fact]
    public void CoinsAndTokensNeverGoBelowZero()
    {
        RunTimeData data = Boot();
        // Negative amounts floor at 0, and that drop does not lower TotalCoins.
        data.Coins = -5;
        data.TokensNoSave = -3;

        Assert.Equal(0, data.Coins);
        Assert.Equal(0, data.Tokens);
        Assert.Equal(0, data.TotalCoins);
    }

    [Fact]
    public void TotalCoinsCountsEarningButNotSpending()
    {
        RunTimeData data = Boot();
        // TotalCoins grows only by increases: 0 to 500 adds 500, 500 to 300 adds nothing, and 300
        // to 400 adds 100 for a total of 600.
        data.Coins = 500;
        Assert.Equal(500, data.TotalCoins);

        data.Coins = 300;
        Assert.Equal(500, data.TotalCoins);

        data.Coins = 400;
        Assert.Equal(600, data.TotalCoins);
    }

    [Theory]
    [InlineData(4999, false, false, false)]
    [InlineData(5000, true, false, false)]
    [InlineData(10000, true, true, false)]
    [InlineData(20000, true, true, true)]
    public void TotalCoinsUnlockTheCoinAchievementsAtTheirThresholds(int total, bool recognized, bool professional, bool worldClass)
    {
        RunTimeData data = Boot();
        data.TotalCoins = total;

        AchievementsManager achievements = AchievementsManager.Instance;
        Assert.Equal(recognized, achievements.Get("recognizedRacer").unlocked);
        Assert.Equal(professional, achievements.Get("professionalRacer").unlocked);
        Assert.Equal(worldClass, achievements.Get("worldClassRacer").unlocked);
    }

    [Fact]
    public void DelayedAddsWaitForScaledTime()
    {
        RunTimeData data = Boot();
        // The second argument is a delay: 0 adds the xp at once and 1 holds the coins and tokens
        // back. With timeScale at 0, a hundred steps pass no scaled time, so the coins stay at 0;
        // at scale 1, 51 steps cover the delay.
        data.AddXpNoSave(20, 0);
        data.AddCoinsNoSave(10, 1);
        data.AddTokensNoSave(2, 1);
        Assert.Equal(20, data.Xp);

        Time.timeScale = 0;
        Engine.Step(100);
        Assert.Equal(0, data.Coins);

        Time.timeScale = 1;
        Engine.Step(51);
        Assert.Equal(10, data.Coins);
        Assert.Equal(2, data.Tokens);
    }

    [Fact]
    public void RacesKeepTheirProgressUntilDeleteAllRemovesEveryKey()
    {
        RunTimeData data = Boot();
        RaceData race = RaceManager.Instance.RaceSets[0].ChallengeList[0];
        race.BestTime = 71.5f;
        race.BestPosition = 3;
        race.Aced = true;
        VehicleManager.Instance.CurrentVehicle.SpeedUpgradeLevel = 1;
        data.FirstStartup = false;
        data.ControlMode = TelvevelEnum.eControlMode.TOUCH;
        data.Coins = 10;

        data = Restart();
        race = RaceManager.Instance.RaceSets[0].ChallengeList[0];
        Assert.Equal(71.5f, race.BestTime);
        Assert.Equal(3, race.BestPosition);
        Assert.True(race.Aced);

        // These keys cover the wallet, the startup flag, a car upgrade, a race's records and an
        // achievement; each must exist before DeleteAll and none after.
        string[] keys = { "SaveCoins", "SaveTotalCoins", "SaveFirstStartup", "car1SaveSpeedUpgradeLevel", "race2SaveBestTime", "race2SaveBestPosition", "race2SaveRaceAced", "risingStarSaveCurrentValue" };
        Assert.All(keys, key => Assert.True(ES2.Exists(key), key));

        RunTimeData.DeleteAll();

        Assert.All(keys, key => Assert.False(ES2.Exists(key), key));

        // After the wipe, Restart falls back to defaults: 0 coins, an unset control mode, -1 for
        // no upgrade bought, float.MaxValue as the unset best time, and no achievement progress.
        data = Restart();

        Assert.Equal(new[] { 0, 0 }, new[] { data.Coins, data.TotalCoins });
        Assert.Equal(TelvevelEnum.eControlMode.UNSET, data.ControlMode);
        Assert.Equal(-1, VehicleManager.Instance.CurrentVehicle.SpeedUpgradeLevel);
        Assert.Equal(float.MaxValue, RaceManager.Instance.RaceSets[0].ChallengeList[0].BestTime);
        Assert.Equal(0, AchievementsManager.Instance.Get("risingStar").currentValue);
    }
}
