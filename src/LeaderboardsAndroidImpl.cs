/*
 * Play Games leaderboard backend. Showing, submitting and loading go to the plugin, with the
 * neutral time window mapped to the plugin's scope. Loaded scores arrive later through plugin
 * events, are copied into LeaderboardScore objects and re-raised through the base class events.
 * The score handlers are attached in the constructor, so every instance created adds its own pair
 * and receives every result.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaderboardsAndroidImpl : ALeaderboardsImpl
{

    ///////////////////////////////////////////////////////////
    #region MVCS
    ///////////////////////////////////////////////////////////

    public LeaderboardsAndroidImpl()
        : base()
    {
        GPGManager.loadScoresSucceededEvent += GPGManager_loadScoresSucceededEvent;
        GPGManager.loadScoresFailedEvent += GPGManager_loadScoresFailedEvent;
    }


    ///////////////////////////////////////////////////////////
    #endregion
    ///////////////////////////////////////////////////////////


    public override bool IsAvailable()
    {
        return GameServicesManager.Instance.IsSessionValid();
    }

    public override void ShowLeaderboard(string leaderboardId)
    {

        // Always opens the all-time view and does not check the session first, unlike
        // ShowLeaderboards.
        PlayGameServices.showLeaderboard(leaderboardId, GPGLeaderboardTimeScope.AllTime);
    }

    public override void ShowLeaderboards()
    {

        // Login only starts authentication; the leaderboards screen is requested immediately after
        // without waiting for it.
        if (!GameServicesManager.Instance.IsSessionValid())
        {
            GameServicesManager.Instance.Login();
        }

        PlayGameServices.showLeaderboards();
    }

    public override void SubmitScore(
        string leaderboardId, 
        long score)
    {
        // The score is sent as given; there is no session check or result callback here.
        PlayGameServices.submitScore(
            leaderboardId,
            score);
    }

    public override void LoadScoresForLeaderboard(
        string leaderboardId,
        eLeaderboardTimeScore timeScope, bool isSocial, bool personalWindow)
    {
        GPGLeaderboardTimeScope gpgTimeScope;
        switch (timeScope)
        {
            case eLeaderboardTimeScore.ALLTIME:
                gpgTimeScope = GPGLeaderboardTimeScope.AllTime;
                break;
            case eLeaderboardTimeScore.WEEK:
                gpgTimeScope = GPGLeaderboardTimeScope.ThisWeek;
                break;
            case eLeaderboardTimeScore.DAY:
                gpgTimeScope = GPGLeaderboardTimeScope.Today;
                break;
            case eLeaderboardTimeScore.UNKNOWN:
                gpgTimeScope = GPGLeaderboardTimeScope.Unknown;
                break;
            // Reached only by values outside the four enum members, such as an int cast to the
            // enum; those fall back to all-time.
            default:
                gpgTimeScope = GPGLeaderboardTimeScope.AllTime;
                break;
        }

        PlayGameServices.loadScoresForLeaderboard(
            leaderboardId,
            gpgTimeScope,
            isSocial,
            personalWindow);
    }

    private void GPGManager_loadScoresSucceededEvent(List<GPGScore> obj)
    {

        // An empty result yields an empty list, which is still raised as success.
        List<LeaderboardScore> leaderboardScores = new List<LeaderboardScore>();
        foreach (var gpgScore in obj)
        {
            LeaderboardScore tmp = new LeaderboardScore();
            tmp.avatarUrl    = gpgScore.avatarUrl;
            tmp.avatarUrlHiRes = gpgScore.avatarUrlHiRes;
            tmp.formattedRank = gpgScore.formattedRank;
            tmp.formattedScore = gpgScore.formattedScore;
            tmp.playerId     = gpgScore.playerId;
            tmp.rank         = gpgScore.rank;
            tmp.value        = gpgScore.value;
            tmp.writeTimestamp = gpgScore.writeTimestamp;
            tmp.displayName = gpgScore.displayName;
            
            leaderboardScores.Add(tmp);
        }

        RaiseOnLoadScoresSucceededEvent(leaderboardScores);
    }

    private void GPGManager_loadScoresFailedEvent(string arg1, string arg2)
    {
        RaiseOnLoadScoresFailedEvent(arg1, arg2);
    }
}
