/*
 * Runs the race HUD and the end-of-race bookkeeping on top of Race_Manager. Awake loads the chosen
 * vehicle prefab into the manager and starts a coroutine that reads the player's rigidbody after
 * the first frame. Until then, FixedUpdate only animates the start lights from CurrentCount; after
 * that it also refreshes the timer, position, speed and lap labels and finds the player's
 * Racer_Detail again. RaceFinished runs once. It records placing and times and pays tokens, coins
 * and XP measured against the race's best position. A coroutine then fills in missing times and
 * returns to the main menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using RacingGameKit;
using RacingGameKit.Interfaces;

/// <summary>
/// Unity adds a Race_Manager if none is present, so the GetComponent in Awake finds one.
/// </summary>
[RequireComponent(typeof(Race_Manager))]
public class GameUIMain : SingletonMonoBehaviour<GameUIMain>, IRGKUI
{
    [HideInInspector]
    public Race_Manager RaceManager;
    private Racer_Detail PlayerDetails;

    private List<Racer_Detail> RacerList;

    private float currentCount = 0;
    public float CurrentCount
    {
        get { return currentCount; }
        set { currentCount = value; }
    }


    private bool _finished = false;
    private bool _showCountdownWindows = false;
    private bool _showWrongWayWindow;
    private bool _did2;
    private bool _did1;
    private bool _did0;

	private Rigidbody PlayerRigidbody;
	/// <summary>
	/// Stays true until the rigidbody has been read; FixedUpdate skips the HUD labels meanwhile
	/// because the speed label uses PlayerRigidbody.
	/// </summary>
	bool _delayOnFrame = true;

    protected override void Awake()
    {
        base.Awake();

        // Marks in the shared run data that the first startup has passed.
        RunTimeData.Instance.FirstStartup = false;

        RaceManager = GetComponent(typeof(Race_Manager)) as Race_Manager;

        // The prefab path is Vehicles/ plus the current vehicle identifier; Resources.Load returns
        // null if no such asset exists.
        RaceManager.HumanRacerPrefab = (GameObject)Resources.Load("Vehicles/" + VehicleManager.Instance.CurrentVehicleIdentifier);
        RacerList = RaceManager.RegisteredRacers;

		StartCoroutine(GetPlayerRigidbody());
    }
	
	IEnumerator GetPlayerRigidbody()
	{
		// Reads the player's rigidbody only after the first frame has finished, then unblocks the
		// HUD updates.
		yield return new WaitForEndOfFrame();
        PlayerRigidbody = InGamePlayerSingleton.Instance.rigidbody;
		_delayOnFrame = false;
    }

    public void PlayerCheckPointPassed(CheckPointItem PassedCheckpoint)
    {
				
    }
    public void RaceFinished(string RaceType)
    {
        // Later calls return at once, so rewards and the leaderboard score are applied only once
        // per scene.
        if (_finished) return;
        _finished = true;

        // Relies on FixedUpdate having already found the player's Racer_Detail.
        RunTimeData.Instance.PlayerPositionFinish = (int)PlayerDetails.RacerStanding;

        if (RunTimeData.Instance.PlayerPositionFinish == 1)
        {
            RunTimeData.Instance.CurrentRace.Aced = true;
        }
        else if (RunTimeData.Instance.CurrentRace.RaceType == TelvevelEnum.eRaceType.LAP_KNOCKOUT)
        {
            PopupManager.CreatePopup("Too slow !\nYou've been disqualified", 3f);
        }

        // Turns off the race camera component once the result is known.
        RandomationCameraIRGKCameraImpl.Instance.enabled = false;

        RunTimeData.Instance.ShowScore = true;
        // A lower time is better: the race's stored best is replaced only when strictly beaten.
        if (PlayerDetails.RacerBestTime < RunTimeData.Instance.CurrentRace.BestTime)
        {
            RunTimeData.Instance.IsNewBestTime = true;
            RunTimeData.Instance.CurrentRace.BestTime = PlayerDetails.RacerBestTime;
        }
        else
        {
            RunTimeData.Instance.IsNewBestTime = false;
        }

        // Unlike CurrentRace.BestTime, these hold this run's own times whether or not a record
        // fell.
        RunTimeData.Instance.BestTime = PlayerDetails.RacerBestTime;
        RunTimeData.Instance.TotalTime = PlayerDetails.RacerTotalTime;

        if (RunTimeData.Instance.CurrentRace.RaceCategory == TelvevelEnum.eRaceCategory.RACE)
        {
            // Seconds become whole milliseconds, truncated by the cast: 83.4567 s is submitted as
            // 83456.
            long ms = (long)(PlayerDetails.RacerTotalTime * 1000);
            GameServicesManager.Leaderboards.SubmitScore(RunTimeData.Instance.CurrentRace.LeaderboardId, ms);
        }


        // Tokens are paid only for placings better than the race's previous best, and each pool
        // only once. With BestPosition 4, a second place earns the third and second pools, and a
        // later first place earns only the first pool.
        int earnedTokensInRace = 0;
        if (RunTimeData.Instance.PlayerPositionFinish == 1)
        {
            if (RunTimeData.Instance.CurrentRace.BestPosition > 3)
            {
                earnedTokensInRace += RunTimeData.Instance.CurrentRace.ThirdPrizePoolInTokens;
            }
            if (RunTimeData.Instance.CurrentRace.BestPosition > 2)
            {
                earnedTokensInRace += RunTimeData.Instance.CurrentRace.SecondPrizePoolInTokens;
            }
            if (RunTimeData.Instance.CurrentRace.BestPosition > 1)
            {
                earnedTokensInRace += RunTimeData.Instance.CurrentRace.FirstPrizePoolInTokens;
            }
        }
        else if (RunTimeData.Instance.PlayerPositionFinish == 2)
        {
            if (RunTimeData.Instance.CurrentRace.BestPosition > 3)
            {
                earnedTokensInRace += RunTimeData.Instance.CurrentRace.ThirdPrizePoolInTokens;
            }
            if (RunTimeData.Instance.CurrentRace.BestPosition > 2)
            {
                earnedTokensInRace += RunTimeData.Instance.CurrentRace.SecondPrizePoolInTokens;
            }
        }
        else if (RunTimeData.Instance.PlayerPositionFinish == 3)
        {
            if (RunTimeData.Instance.CurrentRace.BestPosition > 3)
            {
                earnedTokensInRace += RunTimeData.Instance.CurrentRace.ThirdPrizePoolInTokens;
            }
        }

        // The pools are saved once, as their sum: TokensOnlySave adds to the tokens in memory, so a
        // save per pool would keep only the last one.
        if (earnedTokensInRace > 0)
        {
            RunTimeData.Instance.TokensOnlySave += earnedTokensInRace;
        }

        // Coins and XP pay the pool for the placing reached. The pool is halved with integer
        // division if that placing or a better one was already achieved: a FirstPrizePoolInCoins
        // of 101 with BestPosition 1 gives 50 for another win.
        int earnedCoinsInRace = 0;
        if (RunTimeData.Instance.PlayerPositionFinish == 1)
        {
            if (RunTimeData.Instance.CurrentRace.BestPosition <= 1)
            {
                RunTimeData.Instance.CoinsOnlySave += (RunTimeData.Instance.CurrentRace.FirstPrizePoolInCoins / 2);
                earnedCoinsInRace = (RunTimeData.Instance.CurrentRace.FirstPrizePoolInCoins / 2);
            }
            else
            {
                RunTimeData.Instance.CoinsOnlySave += RunTimeData.Instance.CurrentRace.FirstPrizePoolInCoins;
                earnedCoinsInRace = RunTimeData.Instance.CurrentRace.FirstPrizePoolInCoins;
            }
        }
        else if (RunTimeData.Instance.PlayerPositionFinish == 2)
        {
            if (RunTimeData.Instance.CurrentRace.BestPosition <= 2)
            {
                RunTimeData.Instance.CoinsOnlySave += (RunTimeData.Instance.CurrentRace.SecondPrizePoolInCoins / 2);
                earnedCoinsInRace = (RunTimeData.Instance.CurrentRace.SecondPrizePoolInCoins / 2);
            }
            else
            {
                RunTimeData.Instance.CoinsOnlySave += RunTimeData.Instance.CurrentRace.SecondPrizePoolInCoins;
                earnedCoinsInRace = RunTimeData.Instance.CurrentRace.SecondPrizePoolInCoins;
            }
        }
        else if (RunTimeData.Instance.PlayerPositionFinish == 3)
        {
            if (RunTimeData.Instance.CurrentRace.BestPosition <= 3)
            {
                RunTimeData.Instance.CoinsOnlySave += (RunTimeData.Instance.CurrentRace.ThirdPrizePoolInCoins / 2);
                earnedCoinsInRace = (RunTimeData.Instance.CurrentRace.ThirdPrizePoolInCoins / 2);
            }
            else
            {
                RunTimeData.Instance.CoinsOnlySave += RunTimeData.Instance.CurrentRace.ThirdPrizePoolInCoins;
                earnedCoinsInRace = RunTimeData.Instance.CurrentRace.ThirdPrizePoolInCoins;
            }
        }

        int earnedXpInRace = 0;
        if (RunTimeData.Instance.PlayerPositionFinish == 1)
        {
            if (RunTimeData.Instance.CurrentRace.BestPosition <= 1)
            {
                RunTimeData.Instance.XpOnlySave += (RunTimeData.Instance.CurrentRace.FirstPrizePoolInXp / 2);
                earnedXpInRace = (RunTimeData.Instance.CurrentRace.FirstPrizePoolInXp / 2);
            }
            else
            {
                RunTimeData.Instance.XpOnlySave += RunTimeData.Instance.CurrentRace.FirstPrizePoolInXp;
                earnedXpInRace = RunTimeData.Instance.CurrentRace.FirstPrizePoolInXp;
            }
        }
        else if (RunTimeData.Instance.PlayerPositionFinish == 2)
        {
            if (RunTimeData.Instance.CurrentRace.BestPosition <= 2)
            {
                RunTimeData.Instance.XpOnlySave += (RunTimeData.Instance.CurrentRace.SecondPrizePoolInXp / 2);
                earnedXpInRace = (RunTimeData.Instance.CurrentRace.SecondPrizePoolInXp / 2);
            }
            else
            {
                RunTimeData.Instance.XpOnlySave += RunTimeData.Instance.CurrentRace.SecondPrizePoolInXp;
                earnedXpInRace = RunTimeData.Instance.CurrentRace.SecondPrizePoolInXp;
            }
        }
        else if (RunTimeData.Instance.PlayerPositionFinish == 3)
        {
            if (RunTimeData.Instance.CurrentRace.BestPosition <= 3)
            {
                RunTimeData.Instance.XpOnlySave += (RunTimeData.Instance.CurrentRace.ThirdPrizePoolInXp / 2);
                earnedXpInRace = (RunTimeData.Instance.CurrentRace.ThirdPrizePoolInXp / 2);
            }
            else
            {
                RunTimeData.Instance.XpOnlySave += RunTimeData.Instance.CurrentRace.ThirdPrizePoolInXp;
                earnedXpInRace = RunTimeData.Instance.CurrentRace.ThirdPrizePoolInXp;
            }
        }

        // BestPosition is lowered only after the reward checks above, which must compare against
        // the previous best.
        if (RunTimeData.Instance.PlayerPositionFinish < RunTimeData.Instance.CurrentRace.BestPosition)
        {
            RunTimeData.Instance.CurrentRace.BestPosition = RunTimeData.Instance.PlayerPositionFinish;
        }

        RunTimeData.Instance.EarnedTokens = earnedTokensInRace;
        RunTimeData.Instance.EarnedCoins = earnedCoinsInRace;
        RunTimeData.Instance.EarnedXp = earnedXpInRace;

        // The menu return runs as a coroutine, so ES8.Synchronize below executes before it.
        StartCoroutine(GoBackToMenu());

        ES8.Synchronize();
    }

    public bool ShowCountdownWindow
    {
        get { return _showCountdownWindows; }
        set { _showCountdownWindows = value; }
    }

    public void ShowResultsWindow()
    {
          
    }

    public bool ShowWrongWayWindow
    {
        get { return _showWrongWayWindow; }
        set { _showWrongWayWindow = value; }
    }

    IEnumerator DeleteStartLights()
    {
        yield return new WaitForSeconds(2);
        DestroyObject(InGameRedLightSingleton.Instance.gameObject);
        DestroyObject(InGameYellowLightSingleton.Instance.gameObject);
        DestroyObject(InGameGreenLightSingleton.Instance.gameObject);
    }

    void FixedUpdate()
    {
		// Each light fades in once as CurrentCount reaches 2, 1 and 0; the _did flags stop a
		// repeat tween while the count stays on a value.
		if (currentCount == 2 && !_did2)
		{
			_did2 = true;
			TweenAlpha.Begin(InGameRedLightSingleton.Instance.gameObject, 0.2f, 1).method = UITweener.Method.EaseOut;
		}
		if (currentCount == 1 && !_did1)
		{

			_did1 = true;
			TweenAlpha.Begin(InGameYellowLightSingleton.Instance.gameObject, 0.2f, 1).method = UITweener.Method.EaseOut;
		}
		if (currentCount == 0 && !_did0)
		{	
			_did0 = true;
			TweenAlpha.Begin(InGameGreenLightSingleton.Instance.gameObject, 0.2f, 1).method = UITweener.Method.EaseOut;
			// The green step also schedules the removal of all three lights two seconds later.
			StartCoroutine(DeleteStartLights());
		}
		
		if (_delayOnFrame) return;



        InGameTimerSingleton.Instance.TimerLabel.text = MiscHelper.FormatTime(RaceManager.TimeTotal);

        // The player's Racer_Detail is searched for every step; the last racer flagged IsPlayer
        // wins.
        for (int i = 0; i < RacerList.Count; i++)
        {
            if (RacerList[i].IsPlayer)
                PlayerDetails = RacerList[i];
        }

        if (PlayerDetails != null)
            InGamePositionSingleton.Instance.Label.text = PlayerDetails.RacerStanding.ToString() + " / " + RacerList.Count.ToString();

		// Speed is the rigidbody's velocity magnitude times 2.6, rounded to a whole number by the
		// format: 10 gives 26.
		InGameSpeedSingleton.Instance.Label.text = string.Format("{0:0}", PlayerRigidbody.velocity.magnitude * 2.6f);
		InGameLapSingleton.Instance.Label.text = RaceManager.RaceActiveLap.ToString() + " / " + RaceManager.RaceLaps.ToString();

    }

    IEnumerator GoBackToMenu()
    {
        // WaitForSeconds follows Time.timeScale, so this waits two scaled seconds.
        yield return new WaitForSeconds(2);

        RunTimeData.Instance.PlayersTime = new float[RacerList.Count];
        List<Racer_Detail> leaders = new List<Racer_Detail>();
        for (int i = 0; i < RacerList.Count; i++)
        {
            leaders.Add(RacerList[i]);
            if (RacerList[i].IsPlayer)
                PlayerDetails = RacerList[i];
        }
        // Sorting by ascending standing puts first place at index 0, so PlayersTime follows
        // finishing order.
        leaders.Sort(delegate(Racer_Detail a, Racer_Detail b)
        {
            return a.RacerStanding.CompareTo(b.RacerStanding);
        });

        for (int i = 0; i < leaders.Count; i++)
        {
            Racer_Detail rd = leaders[i];

            // A zero total time is filled from the racer ahead, so PlayersTime keeps rising down
            // the order; index 0 has no one ahead and keeps its value.
            if (rd.RacerTotalTime == 0 && i > 0)
            {
                rd.RacerTotalTime = leaders[i - 1].RacerTotalTime + Random.Range(3f, 10f); // 3-10 seconds later than the previous racer
            }

            RunTimeData.Instance.PlayersTime[i] = rd.RacerTotalTime;
        }

        PopupManager.CreateLoadingPopup();
        StartCoroutine(GoBackToMenuTrick());
    }

    IEnumerator GoBackToMenuTrick()
    {
        yield return new WaitForSeconds(.15f);
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Scans the Instance's racer list for the first player entry and returns null when no racer is
    /// flagged.
    /// </summary>
    public static Racer_Detail GetPlayerDetail()
    {
        for (int i = 0; i < Instance.RacerList.Count; i++)
        {
            if (Instance.RacerList[i].IsPlayer)
                return Instance.RacerList[i];
        }
        return null;
    }
}
