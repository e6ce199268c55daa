/*
 * No-op achievement backend: every action does nothing except an increment log. IsAvailable still
 * reports GameServicesManager's session state, so that manager's instance must exist.
 */
using UnityEngine;

public class AchievementsDummyImpl : AAchievementsImpl {

    ///////////////////////////////////////////////////////////
    #region MVCS
    ///////////////////////////////////////////////////////////

    
    public AchievementsDummyImpl() : base()
    {
    }

    ///////////////////////////////////////////////////////////
    #endregion
    ///////////////////////////////////////////////////////////


    public override void Unlock(string achievementId)
    {
    }

    public override void IncrementAchievement(string achievementId, int numSteps, AchievementsManager.Achievement achievement)
    {
        // Logs only the method name; the id and step count are not recorded.
        GhettoDebug.Log("IncrementAchievement", 30);
    }

    public override void RevealAchievement(string achievementId)
    {
    }

    public override void ShowAchievements()
    {
    }

    public override bool IsAvailable()
    {

        return GameServicesManager.Instance.IsSessionValid();
    }
}
