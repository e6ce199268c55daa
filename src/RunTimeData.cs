using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[System.Serializable]
public class RunTimeData : SingletonMonoBehaviour<RunTimeData>
{
    //Constant variable
    public const int RANK_COUNT = 3;
    //Save id for xp
    private const string _saveXpId = "SaveXp";
    //Save it for rank
    private const string _saveRankId = "RankSave";
    //Save it for coins
    private const string _saveCoinsId = "SaveCoins";
    //Save it for total coins
    private const string _saveTotalCoinsId = "SaveTotalCoins";
    //Save it for tokens
    private const string _saveTokenId = "SaveTokens";
    //Save it for control mode
    private const string _saveControlModeId = "SaceControlMode";
    //Save it for the number of time the game is started
    private const string _saveStartCountId = "SaveStartCount";
    //Save it for is the first time the game is started
    private const string _saveFirstStartupId = "SaveFirstStartup";
    //Save it if the game was rated
    private const string _saveDidReviewId = "SaveDidReview";


    //Save the max xp we can reach
    private int _xpMax;
    //Save it if the max xp has been reached
    private bool _xpMaxReached;

    //Save the current xp
    private int _xp;
    private int _realXp;
    private int _xpCache;

    //Save the current level
    private int _level;

    //Save the current rank
    private int _rank;

    //Save the total coins gained
    private int _totalCoins;
    //Save the current coins
    private int _coins;
    //Save the current tokens
    private int _tokens;

    //Get the current duel
    public RaceManager.Duel CurrentDuel;
    //Get the data of the current race
    public RaceData CurrentRace;

    //Get the data if the time of the round has beat the fastest time
    public bool IsNewBestTime;
    //Get the best player's time
    public float BestTime;
    //Get the total player's time
    public float TotalTime;
    //Get the position of the player at the finish line
	public int PlayerPositionFinish;
    public bool ShowScore;

    //Get the times of all the players
    public float[] PlayersTime;

    //Toke earned reward of the current race
    public int EarnedTokens;
    //Coins earned reward of the current race
    public int EarnedCoins;
    //Xp earned reward of the current race
    public int EarnedXp;

    //Get the current race index
    public int RaceIndex;

    //Save the infos about the current level
    [System.Serializable]
    public class XpData
    {
        [SerializeField]
        //Xp of the level
        public int xp;
        [SerializeField]
        //Reward of the level
        public int reward;
        [SerializeField]
        //Type of the reward
        public TelvevelEnum.ePriceType priceType;
        [SerializeField]
        //Save if the next rank will be unlock after this level xp max will be reached
        public bool unlockNextRank;
    }

    //Save the current control mode
    private TelvevelEnum.eControlMode _controlMode;

    //Save the number of times the game has been started
    private int _startCount;

    //Check or not if we must show the message that no score has been published
    public bool NoScoreMessage;

    //Save if the game has been rated
    private bool _didReview;

    //Save the xp data of every level
	public List<XpData> XpToNextLevel = new List<XpData>();

    //Save the status of the sounds
    private bool _soundEnabled = true;

    private bool _firstStartup = true;

    public static bool IsRunTimeDataInit = false;

    protected override void Awake()
    {
        // Read before Load runs, so the cache holds the default xp and not the saved one.
        _xpCache = Xp;

        // The xp cap is the sum of every level's xp, e.g. tables of 100, 200 and 300 give a cap of
        // 600.
        _xpMax = 0;

        for (int i = 0; i < XpToNextLevel.Count; ++i)
        {
            _xpMax += XpToNextLevel[i].xp;
        }

        // Load runs after the cap is computed. It writes _xp straight from the save, so a saved
        // value above the cap is kept as it is.
        Load();
    }

    private void Load()
    {
        // Each key is read only if it exists, so on a first launch every field keeps its default.
        if (ES2.Exists(_saveFirstStartupId))
        {
            _firstStartup = ES2.Load<bool>(_saveFirstStartupId);
        }

        if (ES2.Exists(_saveControlModeId))
        {
            _controlMode = (TelvevelEnum.eControlMode)ES2.Load<int>(_saveControlModeId);
        }

        if (ES2.Exists(_saveRankId))
        {
            _rank = ES2.Load<int>(_saveRankId);
        }
		
		if (ES2.Exists(_saveXpId))
		{
			_xp = ES2.Load<int>(_saveXpId);
			_xpMaxReached = _xp >= _xpMax;
		}
		
		if (ES2.Exists(_saveCoinsId))
		{
			_coins = ES2.Load<int>(_saveCoinsId);
		}

		if (ES2.Exists(_saveTotalCoinsId))
		{
			_totalCoins = ES2.Load<int>(_saveTotalCoinsId);
		}
		
		if (ES2.Exists(_saveTokenId))
		{
			_tokens = ES2.Load<int>(_saveTokenId);
		}

        if (ES2.Exists("SaveSoundEnabled"))
        {
            _soundEnabled = ES2.Load<bool>("SaveSoundEnabled");
        }

        if (ES2.Exists(_saveDidReviewId))
        {
            _didReview = ES2.Load<bool>(_saveDidReviewId);
        }

        if (ES2.Exists(_saveStartCountId))
        {
            _startCount = ES2.Load<int>(_saveStartCountId);
        }

        // The vehicle and race data load after the player data.
        VehicleManager.Load();
        RaceManager.Load();
    }
	
	private void Start ()
    {
        // Kept alive across scenes; it is flagged as ready before the main menu loads.
        DontDestroyOnLoad(this);
		IsRunTimeDataInit = true;

		Application.LoadLevel("MainMenu");
	}
	
    /// <summary>
    /// Returns the xp earned inside the current level. A level's xp is subtracted only when the
    /// remainder is strictly greater than it, so an exact boundary stays in the lower level: with
    /// levels of 100 and 200, xp 100 gives 100, and xp 150 gives 50.
    /// </summary>
    public int GetRealXp(int xp)
    {
        int tmpXp = 0;
        int tmpLevel = 0;

        for(int i = 0; i < XpToNextLevel.Count; ++i)
        {
            if(xp - tmpXp > XpToNextLevel[i].xp)
            {
                tmpXp += XpToNextLevel[i].xp;
                tmpLevel++;
            }
        }

        int result = xp - tmpXp;

        return result;
    }

    /// <summary>
    /// Walks the table the same way as GetRealXp and returns the xp size of the level reached. Once
    /// every entry has been passed, the index equals Count and the indexer throws.
    /// </summary>
    public int GetXpToNextLevel(int xp)
    {
		int tmpXp = 0;
		int tmpLevel = 0;

		for(int i = 0; i < XpToNextLevel.Count; ++i)
		{
            if (xp - tmpXp > XpToNextLevel[i].xp)
            {
                tmpXp += XpToNextLevel[i].xp;
				tmpLevel++;
			}
		}

		return XpToNextLevel[tmpLevel].xp;
	}

    //Set the max xp reached as reached
    public bool XpMaxReached { get { return _xpMaxReached; } set { _xpMaxReached = value; } }

    //Get and set the current xp and verify if the xp max has been reached
    public int Xp
    {
        get
        {
            return _xp;
        }

        set
        {
            // Xp is clamped to the cap, and reaching the cap exactly sets the max-reached flag.
            // The flag is never cleared here.
            _xp = Mathf.Min(value, _xpMax);
			// The Level getter refreshes _level and _xpCache as a side effect.
			_level = Level;
			
			if (_xp == _xpMax)
			{
				_xpMaxReached = true;
			}

            ES2.Save(_xp, _saveXpId);
            // Each save is followed by ES8.Synchronize.
            ES8.Synchronize();
		}
	}

    //Get and set the current xp and verify if the xp max has been reached, this function does not save
    public int XpNoSave
	{
		get
		{
			return _xp;
		}
		
		set
		{
			_xp = Mathf.Min (value, _xpMax);
			_level = Level;
			
			if(_xp == _xpMax)
			{
				_xpMaxReached = true;
			}
		}
	}

    //Get and set the current xp and verify if the xp max has been reached, this function only save
    public int XpOnlySave
    {
        get
        {
            return _xp;
        }

        set
        {
            ES2.Save(Mathf.Min(value, _xpMax), _saveXpId);
            ES8.Synchronize();
        }
    }
	
    //Get the xp for the next level
    public int CurrentXpToNextLevel { get { return XpToNextLevel[Level].xp; } private set { } }

    //Get the current level
	public int Level
	{
        get
        {
			int tmpLevel = 0;
            int tmp = 0;
			
            for(int i = 0; i < XpToNextLevel.Count; ++i)
            {
                tmp += XpToNextLevel[i].xp;
                // Strict comparison: xp equal to a running total still counts as the lower level.
                // With levels of 100 and 200, xp 100 gives level 0 and xp 101 gives level 1.
                if (_xp > tmp)
				{
                    tmpLevel = i + 1;
				}
			}
			
            _level = tmpLevel;
            _xpCache = _xp;

            return tmpLevel;
        }
		private set
		{
			
		}
	}

    //Get and set the current rank
	public int Rank
	{
		get
		{
			return _rank;
		}
		
		set
		{
			_rank = value;
			
			ES2.Save(_rank, _saveRankId);
			ES8.Synchronize();
		}
	}

    //Get the total coins
    public int TotalCoins
    {
		get
		{
			return _totalCoins;
		}
		
		set
		{
			_totalCoins = value;
			
			ES2.Save(_totalCoins, _saveTotalCoinsId);
			ES8.Synchronize();

            // Passing a threshold unlocks every lower tier again on each set, so UnlockAchievement
            // runs on every change past 5000.
            AchievementsManager.Achievement recognizedRacer = AchievementsManager.Instance.Get("recognizedRacer");
            AchievementsManager.Achievement professionalRacer = AchievementsManager.Instance.Get("professionalRacer");
            AchievementsManager.Achievement worldClassRacer = AchievementsManager.Instance.Get("worldClassRacer");

            if (_totalCoins >= 5000)
            {
                AchievementsManager.Instance.UnlockAchievement(recognizedRacer);
            }

            if (_totalCoins >= 10000)
            {
                AchievementsManager.Instance.UnlockAchievement(professionalRacer);
            }

            if (_totalCoins >= 20000)
            {
                AchievementsManager.Instance.UnlockAchievement(worldClassRacer);
            }

        }
    }
	
    //Get and set the current coins if they are max with 0
    public int Coins
    {
		get
		{
			return _coins;
		}
		
		// Only a gain adds its difference to TotalCoins, so spending leaves it alone. Going from
		// 300 to 500 adds 200.
		set
		{
            if (value > _coins)
            {
                TotalCoins += (value - _coins);
            }

			// TotalCoins is updated before the clamp, so it works from the unclamped value.
			_coins = Mathf.Max(value, 0);
			
			ES2.Save(_coins, _saveCoinsId);
			ES8.Synchronize();
		}
	}

    //Get and set the current coins if they are max with 0, this function does not save
    public int CoinsNoSave
    {
		get
		{
			return _coins;
		}
		
		// Memory only. The coins must be saved later through Coins or CoinsOnlySave.
		set
		{
			_coins = Mathf.Max(value, 0);
		}
	}

    //Get and set the current coins if they are max with 0, this function only save
    public int CoinsOnlySave
    {
        get
        {
            return _coins;
        }

        set
        {
            // Writes the given value unclamped and leaves _coins as it is.
            ES2.Save(value, _saveCoinsId);
            ES8.Synchronize();
        }
    }

    //Get and set the current tokens if they are max with 0
    public int Tokens
    {
		get
		{
			return _tokens;
		}
		
		set
		{
			_tokens = Mathf.Max(value, 0);
			
			ES2.Save(_tokens, _saveTokenId);
			ES8.Synchronize();
		}
	}
    
    //Get and set the current tokens if they are max with 0, this function does not save
    public int TokensNoSave
    {
		get
		{
			return _tokens;
		}
		
		set
		{
			_tokens = Mathf.Max(value,0);
		}
	}

    //Get and set the current tokens if they are max with 0, this function only save
    public int TokensOnlySave
    {
        get
        {
            return _tokens;
        }

        set
        {
            // Writes the given value unclamped and leaves _tokens as it is.
            ES2.Save(value, _saveTokenId);
            ES8.Synchronize();
        }
    }

    //Get and set the sound status, on or off
    public bool SoundEnabled
    {
        get
        {
            return _soundEnabled;
        }

        set
        {
            _soundEnabled = value;
            ES2.Save(_soundEnabled, "SaveSoundEnabled");
            ES8.Synchronize();
        }
    }

    //Get and set the control mode
    public TelvevelEnum.eControlMode ControlMode
    {
        get
        {
            return _controlMode;
        }

        set
        {
            _controlMode = value;
            ES2.Save((int)_controlMode, _saveControlModeId);
            ES8.Synchronize();
        }
    }

    //Get and set the number of times the game has been started
    public int StartCount
    {
        get
        {
            return _startCount;
        }
        set
        {
            _startCount = value;
            ES2.Save(_startCount, _saveStartCountId);
            ES8.Synchronize();
        }
    }

    //Get and set if the game is started for the first time
    public bool FirstStartup
    {
        get
        {
            return _firstStartup;
        }

        set
        {
            _firstStartup = value;
            ES2.Save(_firstStartup, _saveFirstStartupId);
            ES8.Synchronize();
        }
    }

    //Get and set the did review
    public bool DidReview
    {
        get
        {
            return _didReview;
        }

        set
        {
            _didReview = value;
            ES2.Save(_didReview, _saveDidReviewId);
            ES8.Synchronize();
        }
    }

    //Delete all the datas
    public static void DeleteAll()
    {
        ES2.Delete(_saveRankId);
        ES2.Delete(_saveCoinsId);
        ES2.Delete(_saveTotalCoinsId);
        ES2.Delete(_saveTokenId);
        ES2.Delete(_saveXpId);
        ES2.Delete(_saveDidReviewId);
        ES2.Delete(_saveControlModeId);
        ES2.Delete(_saveFirstStartupId);
        ES2.Delete("ReviewCountSave");

        // In the editor, outside play mode, three keys are deleted a second time.
        if (Application.isEditor && !Application.isPlaying)
        {
            ES2.Delete(_saveCoinsId);
            ES2.Delete(_saveTokenId);
            ES2.Delete(_saveXpId);
        }

        VehicleManager.DeleteAll();
        RaceManager.DeleteAll();
        AchievementsManager.DeleteAll();
    }

    //Add no save coins with a delay
    public void AddCoinsNoSave(int coins, float delay)
    {
        // A zero delay applies the reward at once. Any other delay waits on a coroutine tied to
        // this object, and the reward is lost if the object is destroyed first.
        if (delay == 0)
        {
            CoinsNoSave += coins;
        }
        else
        {
            StartCoroutine(IEAddCoinsNoSave(coins, delay));
        }
    }

    //Add no save coins
    IEnumerator IEAddCoinsNoSave(int coins, float delay)
    {
        // WaitForSeconds uses scaled time, so a time scale of 0 holds the reward back.
        yield return new WaitForSeconds(delay);

        CoinsNoSave += coins;
    }

    //Add no save tokens with a delay
    public void AddTokensNoSave(int tokens, float delay)
    {
        if (delay == 0)
        {
            TokensNoSave += tokens;
        }
        else
        {
            StartCoroutine(IEAddTokensNoSave(tokens, delay));
        }
    }

    //Add no save tokens
    IEnumerator IEAddTokensNoSave(int tokens, float delay = 0)
    {
        yield return new WaitForSeconds(delay);

        TokensNoSave += tokens;
    }

    //Add no save xp with a delay
    public void AddXpNoSave(int xp, float delay)
    {
        if (delay == 0)
        {
            XpNoSave += xp;
        }
        else
        {
            StartCoroutine(IEAddXpNoSave(xp, delay));
        }
    }

    //Add no save xp
    IEnumerator IEAddXpNoSave(int xp, float delay = 0)
    {
        yield return new WaitForSeconds(delay);

        XpNoSave += xp;
    }
}
