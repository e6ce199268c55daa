/*
 * Declares the achievement operations a backend must provide; GameServicesManager exposes the
 * chosen one and AchievementsManager calls it.
 */
using UnityEngine;

public abstract class AAchievementsImpl {

    public abstract bool IsAvailable();

    public abstract void Unlock(string achievementId);

    public abstract void IncrementAchievement(string achievementId, int numSteps, AchievementsManager.Achievement achievement);

    public abstract void RevealAchievement(string achievementId);

    public abstract void ShowAchievements();

}
