/*
 * Leaderboard backend that does nothing: show, submit and load calls are ignored. A load never
 * raises success or failure, so anyone waiting on those events gets no reply. IsAvailable still
 * consults GameServicesManager's session.
 */
using UnityEngine;

public class LeaderboardsDummyImpl : ALeaderboardsImpl
{

    ///////////////////////////////////////////////////////////
    #region MVCS
    ///////////////////////////////////////////////////////////

    public LeaderboardsDummyImpl()
        : base()
    {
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

    }

    public override void ShowLeaderboards()
    {

    }

    public override void SubmitScore(
        string leaderboardId, 
        long score)
    {
    }

    public override void LoadScoresForLeaderboard(
        string leaderboardId,
        eLeaderboardTimeScore timeScope, bool isSocial, bool personalWindows)
    {
    }
}
