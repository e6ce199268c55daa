/*
 * Holds one race's inspector-set description (type, category, scene, prefab, unlock level, prize
 * pools for three places, leaderboard ids) together with three persisted records: best time, best
 * position and whether it was aced. Each record setter writes the new value straight to ES2 under
 * a key built from Identifier plus a fixed suffix. Load reads those same keys back into the
 * backing fields without going through the setters, so loading never re-saves or fires
 * achievements. Delete removes the three keys but leaves the in-memory values as they are.
 */
using UnityEngine;

[System.Serializable]
public class RaceData {
    public TelvevelEnum.eRaceType RaceType;
    public TelvevelEnum.eRaceCategory RaceCategory;

    /// <summary>
    /// Identifier prefixes every save key, so two races sharing an Identifier read and overwrite
    /// each other's records.
    /// </summary>
    public string Identifier;

    public string Scene;
    public GameObject RacePrefab;
    public int LevelToUnlock;
    public string RaceOverview = "01";

    /// <summary>
    /// float.MaxValue stands for no finish yet, so any real time counts as better.
    /// </summary>
    private float _bestTime = float.MaxValue;
    public float BestTime {
        get { return _bestTime; }
        // The value is stored as given with no comparison against the previous best, so callers
        // decide whether a time is an improvement.
        set { _bestTime = value; ES2.Save ( _bestTime, Identifier + "SaveBestTime" ); }
    }

    /// <summary>
    /// Like _bestTime, starts at a sentinel (99) that stays until Load finds a saved value or the
    /// setter is used.
    /// </summary>
    private int _bestPosition = 99;
    public int BestPosition {
        get { return _bestPosition; }
        set { _bestPosition = value; ES2.Save ( _bestPosition, Identifier + "SaveBestPosition" ); }
    }

    private bool _aced;
    public bool Aced {
        get { return _aced; }
        set {
            // Report achievement
            if ( !_aced && value == true ) {
                // Every aced race counts toward these three general achievements; RIVAL and
                // CHALLENGE races also count toward their own three, while the RACE category adds
                // nothing more.
                var risingStar = AchievementsManager.Instance.Get ( "risingStar" );
                var champion = AchievementsManager.Instance.Get ( "champion" );
                var legend = AchievementsManager.Instance.Get ( "legend" );
                AchievementsManager.Instance.IncrementAchievement ( risingStar, 1 );
                AchievementsManager.Instance.IncrementAchievement ( champion, 1 );
                AchievementsManager.Instance.IncrementAchievement ( legend, 1 );
                if ( RaceCategory == TelvevelEnum.eRaceCategory.RIVAL ) {
                    var newChallenger= AchievementsManager.Instance.Get ( "newChallenger" );
                    var unstoppable = AchievementsManager.Instance.Get ( "unstoppable" );
                    var unbeatable = AchievementsManager.Instance.Get ( "unbeatable" );
                    AchievementsManager.Instance.IncrementAchievement ( newChallenger, 1 );
                    AchievementsManager.Instance.IncrementAchievement ( unstoppable, 1 );
                    AchievementsManager.Instance.IncrementAchievement ( unbeatable, 1 );
                } else if ( RaceCategory == TelvevelEnum.eRaceCategory.CHALLENGE ) {
                    var skilledUnderdog = AchievementsManager.Instance.Get ( "skilledUnderdog" );
                    var highProfileRacer = AchievementsManager.Instance.Get ( "highProfileRacer" );
                    var superstar = AchievementsManager.Instance.Get ( "superstar" );
                    AchievementsManager.Instance.IncrementAchievement ( skilledUnderdog, 1 );
                    AchievementsManager.Instance.IncrementAchievement ( highProfileRacer, 1 );
                    AchievementsManager.Instance.IncrementAchievement ( superstar, 1 );
                }
            }
            // Saving happens after the achievement calls and on every assignment, including
            // repeats and false.
            _aced = value; ES2.Save ( _aced, Identifier + "SaveRaceAced" ); 
        }
    }

    public int FirstPrizePoolInCoins;
    public int SecondPrizePoolInCoins;
    public int ThirdPrizePoolInCoins;

    public int FirstPrizePoolInTokens;
    public int SecondPrizePoolInTokens;
    public int ThirdPrizePoolInTokens;

    public int FirstPrizePoolInXp;
    public int SecondPrizePoolInXp;
    public int ThirdPrizePoolInXp;

    /// <summary>
    /// A key missing from storage leaves its field at the current value, so a never-played race
    /// keeps float.MaxValue, 99 and false.
    /// </summary>
    public void Load () {
        if ( ES2.Exists ( Identifier + "SaveBestTime" ) ) {
            _bestTime = ES2.Load<float> ( Identifier + "SaveBestTime" );
        }
        if ( ES2.Exists ( Identifier + "SaveBestPosition" ) ) {
            _bestPosition = ES2.Load<int> ( Identifier + "SaveBestPosition" );
        }
        if ( ES2.Exists ( Identifier + "SaveRaceAced" ) ) {
            _aced = ES2.Load<bool> ( Identifier + "SaveRaceAced" );
        }
    }

    /// <summary>
    /// Only storage is cleared; the fields keep their values until they are set again or a new
    /// RaceData is made.
    /// </summary>
    public void Delete () {
        ES2.Delete ( Identifier + "SaveBestTime" );
        ES2.Delete ( Identifier + "SaveBestPosition" );
        ES2.Delete ( Identifier + "SaveRaceAced" );
    }

    public string IOsLeaderboardId;
    public string PlayGameLeaderboardId;
    public string AmazonLeaderboardId;

    /// <summary>
    /// Returns PlayGameLeaderboardId; the iOS and Amazon ids are not consulted by this property.
    /// </summary>
    public string LeaderboardId {
		get {
			return PlayGameLeaderboardId;
		}
		private set {}
	}
}
