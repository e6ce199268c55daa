/*
 * Exercises the in-race UI on a level built by RaceLevel, setting the racing kit's Race_Manager
 * state by hand and stepping the engine so components react. The Finish helper fakes a result and
 * reports it through GameUIMain.RaceFinished. That is where the tests look for the saved best
 * position and time, the rewards, the leaderboard score, the opponents' times and the return to
 * the main menu. The other tests cover the pause, resume, retry and exit buttons and their effect
 * on time scale, the escape key, recovering the car onto a waypoint, the tutorial's hints and the
 * startup panel with its music.
 */
using System.Collections.Generic;
using RacingGameKit;
using UnityEngine;
using Xunit;

/// <summary>
/// The race's lights and HUD, its finish and rewards, the pause menu, the
/// recover button, the tutorial and the music.
/// </summary>
public class RaceTests : World
{
    /// <summary>
    /// The player finishes at that standing, with 83.4567 s, among four racers.
    /// </summary>
    private static void Finish(GameUIMain ui, int standing)
    {
        // Racer 0 is the player. When the player is not first, the racer at the player's standing
        // index is made first so two racers never share a place; racer 1's 80.5 s later appears as
        // the fastest opponent time.
        List<Racer_Detail> racers = ui.RaceManager.RegisteredRacers;
        racers[0].RacerStanding = standing;
        racers[0].RacerBestTime = racers[0].RacerTotalTime = 83.4567f;
        if (standing > 1)
        {
            racers[standing - 1].RacerStanding = 1;
        }
        racers[1].RacerTotalTime = 80.5f;
        Engine.Step();
        ui.RaceFinished("SPRINT");
    }

    [Fact]
    public void TheLightsFadeInAndGoAndTheHudFollowsTheRace()
    {
        GameUIMain ui = RaceLevel();
        Race_Manager kit = ui.RaceManager;
        // A forward speed of 30 on the player's body is what the speed label is later expected to
        // show as 78.
        InGamePlayerSingleton.Instance.rigidbody.velocity = new Vector3(0, 0, 30);
        UISprite[] lights = { InGameRedLightSingleton.Instance.GetComponent<UISprite>(), InGameYellowLightSingleton.Instance.GetComponent<UISprite>(), InGameGreenLightSingleton.Instance.GetComponent<UISprite>() };

        // The countdown goes from 2 to 0: at 2 only the red light has faded in, and at 0 all three
        // have.
        ui.CurrentCount = 2;
        Engine.Step();
        Assert.Equal(new[] { 1f, 0f, 0f }, new[] { lights[0].alpha, lights[1].alpha, lights[2].alpha });
        ui.CurrentCount = 1;
        Engine.Step();
        ui.CurrentCount = 0;
        Engine.Step();
        Assert.Equal(new[] { 1f, 1f, 1f }, new[] { lights[0].alpha, lights[1].alpha, lights[2].alpha });

        // 83.4567 s is shown as minutes, seconds and hundredths with the rest cut off rather than
        // rounded, giving 01:23.45; standing 2 among four racers shows as "2 / 4".
        kit.TimeTotal = 83.4567f;
        kit.RegisteredRacers[0].RacerStanding = 2;
        Engine.Step(95);
        Assert.True(lights[0] && lights[1] && lights[2]);
        Assert.Equal("01:23.45", InGameTimerSingleton.Instance.TimerLabel.text);
        Assert.Equal("2 / 4", InGamePositionSingleton.Instance.Label.text);
        Assert.Equal("78", InGameSpeedSingleton.Instance.Label.text);
        Assert.Equal("1 / 3", InGameLapSingleton.Instance.Label.text);

        // Ten steps after the 95, the lights have been destroyed, so each Unity object compares
        // false.
        Engine.Step(10);
        Assert.False(lights[0] || lights[1] || lights[2]);
    }

    [Fact]
    public void AFinishRecordsTheResultPaysTheRewardsAndReturnsToTheMenu()
    {
        GameUIMain ui = RaceLevel();
        RunTimeData data = RunTimeData.Instance;
        List<ALeaderboardsImpl.LeaderboardScore> scores = null;
        // Scores loaded later are captured to check what the finish submitted.
        GameServicesManager.Leaderboards.onLoadScoresSucceededEvent += loaded => scores = loaded;

        // Finishing second records the best position and time, leaves the race not aced, and pays
        // 3 tokens, 125 coins and 50 xp, which are both earned and saved; no disqualification
        // popup appears and the race camera is switched off.
        Finish(ui, 2);

        Assert.Equal(2, data.PlayerPositionFinish);
        Assert.Equal(2, data.CurrentRace.BestPosition);
        Assert.False(data.CurrentRace.Aced);
        Assert.True(data.IsNewBestTime);
        Assert.Equal(83.4567f, data.CurrentRace.BestTime);
        Assert.Equal(new[] { 3, 125, 50 }, new[] { data.EarnedTokens, data.EarnedCoins, data.EarnedXp });
        Assert.Equal(new[] { 3, 125, 50 }, new[] { ES2.Load<int>("SaveTokens"), ES2.Load<int>("SaveCoins"), ES2.Load<int>("SaveXp") });
        Assert.False(RandomationCameraIRGKCameraImpl.Instance.enabled);
        Assert.Null(GameObject.Find("Popup"));
        GameServicesManager.Leaderboards.LoadScoresForLeaderboard("lb_race1", ALeaderboardsImpl.eLeaderboardTimeScore.ALLTIME, false, false);

        // PlayersTime is filled only after some steps, so the loop steps until it exists.
        while (data.PlayersTime == null)
        {
            Engine.Step();
        }
        // The submitted score is the time in milliseconds with the fraction dropped, so 83.4567 s
        // becomes 83456.
        Assert.Equal(83456, scores[0].value);
        // Times run fastest first: racer 1's 80.5, then the player, with each later opponent 3 to
        // 10 seconds behind the one before.
        Assert.Equal(new[] { 80.5f, 83.4567f }, new[] { data.PlayersTime[0], data.PlayersTime[1] });
        Assert.InRange(data.PlayersTime[2] - data.PlayersTime[1], 3, 10);
        Assert.InRange(data.PlayersTime[3] - data.PlayersTime[2], 3, 10);
        // A loading popup is up while the scene is still Race, and ten more steps reach the main
        // menu.
        Assert.NotNull(GameObject.Find("LoadingPopup"));
        Assert.Equal("Race", Application.loadedLevelName);

        Engine.Step(10);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(1, 4, 6, 250, 100)]
    [InlineData(1, 1, 0, 125, 50)]
    [InlineData(2, 3, 2, 125, 50)]
    [InlineData(3, 2, 0, 25, 10)]
    [InlineData(4, 99, 0, 0, 0)]
    public void RewardsBeatThePreviousBestOrPayHalf(int standing, int previousBest, int tokens, int coins, int xp)
    {
        GameUIMain ui = RaceLevel();
        RunTimeData data = RunTimeData.Instance;
        data.CurrentRace.BestPosition = previousBest;

        Finish(ui, standing);

        Assert.Equal(new[] { tokens, coins, xp }, new[] { data.EarnedTokens, data.EarnedCoins, data.EarnedXp });
        // With no tokens earned the key may never be written, so a missing key counts as 0.
        Assert.Equal(tokens, ES2.Exists("SaveTokens") ? ES2.Load<int>("SaveTokens") : 0);
        // The best position only improves, and only a win marks the race aced and unlocks the
        // champion achievement.
        Assert.Equal(System.Math.Min(standing, previousBest), data.CurrentRace.BestPosition);
        Assert.Equal(standing == 1, data.CurrentRace.Aced);
        Assert.Equal(standing == 1, AchievementsManager.Instance.Get("champion").unlocked);
    }

    [Theory]
    [InlineData(2, true)]
    [InlineData(1, false)]
    public void OnlyAKnockoutDisqualifiesAndOnlyTheRaceCategorySubmitsAScore(int standing, bool disqualified)
    {
        GameUIMain ui = RaceLevel();
        // Switching to a challenge race means finishing second disqualifies with a popup, while a
        // win counts toward the underdog achievement; loading that race's board afterwards fails
        // in both cases, so no score was submitted for it.
        RunTimeData.Instance.CurrentRace = RaceManager.Instance.RaceSets[0].ChallengeList[0];
        string failed = null;
        GameServicesManager.Leaderboards.onLoadScoresFailedEvent += (board, error) => failed = board;

        Finish(ui, standing);

        GameObject popup = GameObject.Find("Popup");
        Assert.Equal(disqualified, popup != null);
        Assert.Equal(disqualified ? "Too slow !\nYou've been disqualified" : null, popup ? popup.GetComponent<UILabel>().text : null);
        Assert.Equal(standing == 1, AchievementsManager.Instance.Get("skilledUnderdog").currentValue == 1);
        GameServicesManager.Leaderboards.LoadScoresForLeaderboard("lb_race2", ALeaderboardsImpl.eLeaderboardTimeScore.ALLTIME, false, false);
        Engine.Step();
        Assert.Equal("lb_race2", failed);
    }

    [Fact]
    public void ASecondFinishReportPaysNothingMoreAndASlowerTimeKeepsTheBest()
    {
        GameUIMain ui = RaceLevel();
        RunTimeData data = RunTimeData.Instance;
        // A preset best of 80 s beats the 83.4567 s finish, so the best time stays and no new best
        // is reported; the second RaceFinished call leaves the saved coins at the single 125
        // payout.
        data.CurrentRace.BestTime = 80;

        Finish(ui, 2);
        ui.RaceFinished("SPRINT");

        Assert.Equal(125, ES2.Load<int>("SaveCoins"));
        Assert.False(data.IsNewBestTime);
        Assert.Equal(80, data.CurrentRace.BestTime);
    }

    [Fact]
    public void PauseResumeExitAndRetryHandleTimeAndLevels()
    {
        RaceLevel();
        // Exit and retry buttons are added to the race level, and Activate starts them.
        Levels.Make<GameUIExitButton>("ExitButton", null);
        Levels.Make<GameUIRetryButton>("RetryButton", null);
        Levels.Activate();

        // Pause sets the time scale to 0 and resume sets it back to 1; retry and exit also restore
        // 1 before loading. Retry reloads Race behind a loading popup that is gone a step later,
        // and exit goes to MainMenu.
        Click(Levels.Find<GameUIPauseButton>());
        Assert.Equal(0, Time.timeScale);
        Click(Levels.Find<GameUIResumeButton>());
        Assert.Equal(1, Time.timeScale);

        Time.timeScale = 0;
        Click(Levels.Find<GameUIRetryButton>());
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(GameObject.Find("LoadingPopup"));
        Engine.Step();
        Assert.Equal("Race", Application.loadedLevelName);
        Assert.Null(GameObject.Find("LoadingPopup"));

        Levels.Race();
        Levels.Make<GameUIExitButton>("ExitButton", null);
        Levels.Activate();
        Time.timeScale = 0;
        Click(Levels.Find<GameUIExitButton>());
        Assert.Equal(1, Time.timeScale);
        Engine.Step();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(false, 1, 0)]
    [InlineData(false, 0, 0)]
    [InlineData(true, 0, 1)]
    [InlineData(true, 1, 1)]
    public void EscapeActsOnlyAtTheMatchingTimeScale(bool resume, float scale, float expected)
    {
        if (resume)
        {
            Levels.Make<GameUIResumeButton>("ResumeButton", null);
        }
        else
        {
            Levels.Make<GameUIPauseButton>("PauseButton", null);
        }
        Levels.Activate();
        Time.timeScale = scale;

        Input.PressKey(KeyCode.Escape);
        Engine.Step();

        Assert.Equal(expected, Time.timeScale);
    }

    [Fact]
    public void RecoverPutsTheCarAboveTheNearestWaypointOnceTheRaceHasStarted()
    {
        GameUIMain ui = RaceLevel();
        Transform car = InGamePlayerSingleton.Instance.transform;
        Rigidbody body = InGamePlayerSingleton.Instance.rigidbody;
        car.position = new Vector3(5, 0, 120);
        body.velocity = new Vector3(0, 0, 30);
        body.angularVelocity = new Vector3(1, 0, 0);

        // Before IsRaceStarted is set, recovering leaves the car where it is.
        Click(Levels.Find<GameUIRecoverButton>());
        Assert.Equal(new Vector3(5, 0, 120), car.position);

        ui.RaceManager.IsRaceStarted = true;
        Click(Levels.Find<GameUIRecoverButton>());

        // Once started, the car at (5, 0, 120) is placed at (0, 10, 100) above the nearest
        // waypoint, turned to a 30 degree yaw, and stopped both linearly and angularly.
        Assert.Equal(new Vector3(0, 10, 100), car.position);
        Assert.Equal(30, car.localEulerAngles.y, 3);
        Assert.Equal(Vector3.zero, body.velocity);
        Assert.Equal(Vector3.zero, body.angularVelocity);
    }

    [Fact]
    public void TheTutorialFreezesPlayAndStepsThroughItsHints()
    {
        // Gyro mode selects the tilting hint text for the label chosen by ControlModeLabel.
        Boot().ControlMode = TelvevelEnum.eControlMode.GYRO;
        GameUITuto tutorial = Levels.Make<GameUITuto>("Tutorial", null);
        tutorial.Labels = new UILabel[3];
        for (int i = 0; i < 3; ++i)
        {
            tutorial.Labels[i] = Levels.Make<UILabel>("Hint" + i, tutorial);
        }
        tutorial.Darkener = Levels.Make<UISprite>("Darkener", tutorial);
        // The darkener starts at depth 10, the DarkenerBringFront indices mark the hints at which
        // it moves, and it is expected at 8 and then at 6.
        tutorial.Darkener.depth = 10;
        tutorial.DarkenerBringFront1 = 1;
        tutorial.DarkenerBringFront2 = 2;
        tutorial.ControlModeLabel = 1;
        Levels.Activate();

        // After 51 steps the tutorial has frozen time and filled in the hint text, but hint 1 is
        // still inactive.
        Engine.Step(51);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Steer your car by tilting your device", tutorial.Labels[1].text);
        Assert.False(tutorial.Labels[1].gameObject.activeSelf);

        // Each click moves on one hint: the first fades hint 0 out and hint 1 in, the second
        // lowers the darkener again, and the third restores time and destroys the tutorial.
        Click(tutorial);
        Assert.Equal(new[] { 0f, 1f }, new[] { tutorial.Labels[0].alpha, tutorial.Labels[1].alpha });
        Assert.True(tutorial.Labels[1].gameObject.activeSelf);
        Assert.Equal(8, tutorial.Darkener.depth);
        Click(tutorial);
        Assert.Equal(6, tutorial.Darkener.depth);
        Assert.Equal(0, Time.timeScale);

        Click(tutorial);
        Assert.Equal(1, Time.timeScale);
        Assert.False(tutorial);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheStartupPanelFreezesTimeUntilItGoesAndMusicNeedsSound(bool sound)
    {
        // The control panel holds time at 0 while it exists, and the music plays only with sound
        // on; once the panel is destroyed, time runs again a step later.
        Boot().SoundEnabled = sound;
        GameUIFirstStartupControlPanel panel = Levels.Make<GameUIFirstStartupControlPanel>("ControlPanel", null);
        Levels.Make<GameUIPlayMusic>("Music", null);
        Levels.Activate();

        Engine.Step();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(sound, AudioController.Played.Contains("In-game"));

        Object.Destroy(panel.gameObject);
        Engine.Step();
        Assert.Equal(1, Time.timeScale);
    }
}
