/*
 * Forwards achievement calls to the Play Games plugin and bases availability on
 * GameServicesManager's session state.
 */
using UnityEngine;

public class AchievementsAndroidImpl : AAchievementsImpl {

    ///////////////////////////////////////////////////////////
    #region MVCS
    ///////////////////////////////////////////////////////////

    
    public AchievementsAndroidImpl() : base()
    {
    }

    ///////////////////////////////////////////////////////////
    #endregion
    ///////////////////////////////////////////////////////////



    public override void Unlock(string achievementId)
    {
        PlayGameServices.unlockAchievement(achievementId, true);
    }

    public override void IncrementAchievement(string achievementId, int numSteps, AchievementsManager.Achievement achievement)
    {
        // Only the id and step count reach the service; the Achievement argument is not used here.
        PlayGameServices.incrementAchievement(achievementId, numSteps);
    }


    public override void RevealAchievement(string achievementId)
    {
        PlayGameServices.revealAchievement(achievementId);
    }

    public override void ShowAchievements()
    {
        // Login only starts authentication, so the achievements screen is requested right after
        // without waiting for the result.
        if (!GameServicesManager.Instance.IsSessionValid()) {
            GameServicesManager.Instance.Login();
        }

        PlayGameServices.showAchievements();
    }

    public override bool IsAvailable()
    {
        return GameServicesManager.Instance.IsSessionValid();
    }

}
