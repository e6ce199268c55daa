/*
 * Base for leaderboard backends. Subclasses show leaderboard screens, submit scores and request
 * score pages. They later report results as provider-independent LeaderboardScore lists, or a
 * failure, through two events. The Raise helpers are protected, so only a subclass can fire them,
 * and each checks for subscribers first.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class ALeaderboardsImpl {

    /// <summary>
    /// Plain data holder filled field by field from the provider's score; numeric values such as
    /// rank and timestamp are kept as double.
    /// </summary>
    public class LeaderboardScore
    {
        public double rank;
        public double writeTimestamp;
        public string avatarUrl;
        public string avatarUrlHiRes;
        public string formattedRank;
        public double value;
        public string playerId;
        public string formattedScore;
        public string displayName;
    }

    /// <summary>
    /// Time windows a score query can cover; each backend maps every value to a provider scope.
    /// </summary>
    public enum eLeaderboardTimeScore {
        ALLTIME,
        WEEK,
        DAY,
        UNKNOWN,
    }

    ///////////////////////////////////////////////////////////
    #region Public Methods
    ///////////////////////////////////////////////////////////
    public abstract bool IsAvailable();

    public abstract void ShowLeaderboard(string leaderboardId);

    public abstract void ShowLeaderboards();

    public abstract void SubmitScore(
        string leaderboardId, 
        long score);

    public abstract void LoadScoresForLeaderboard(
        string leaderboardId, 
        eLeaderboardTimeScore timeScope, 
        bool isSocial, 
        bool personalWindows);
    ///////////////////////////////////////////////////////////
    #endregion
    ///////////////////////////////////////////////////////////

    ///////////////////////////////////////////////////////////
    #region Events
    ///////////////////////////////////////////////////////////
    public event System.Action<List<LeaderboardScore>> onLoadScoresSucceededEvent;
    /// <summary>
    /// Both strings come from the provider's failure callback without change.
    /// </summary>
    public event System.Action<string /*arg1*/, string /*arg2*/> onLoadScoresFailedEvent;


    protected void RaiseOnLoadScoresFailedEvent(string arg1, string arg2)
    {
        if (onLoadScoresFailedEvent != null)
        {
            onLoadScoresFailedEvent.Invoke(arg1, arg2);
        }
    }
    
    protected void RaiseOnLoadScoresSucceededEvent(List<LeaderboardScore> obj)
    {
        if (onLoadScoresSucceededEvent != null)
        {
            onLoadScoresSucceededEvent.Invoke(obj);
        }
    }
    ///////////////////////////////////////////////////////////
    #endregion
    ///////////////////////////////////////////////////////////
}
