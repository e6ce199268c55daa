/*
 * Checks the achievement manager on a booted game: unlocking by name, by the object from Get or by
 * index, incrementing toward a target, and what reaches the local ES2 save and the
 * PlayGameServices record. Each test starts from Boot. The last test then calls Restart to show
 * that saved progress comes back without being reported again, and that DeleteAll removes the
 * saved keys.
 */
using Xunit;

/// <summary>
/// Achievements saved locally and sent to the game services once.
/// </summary>
public class AchievementsTests : World
{
    [Fact]
    public void UnlocksAndIncrementsAreSavedAndSentOnce()
    {
        Boot();
        AchievementsManager achievements = AchievementsManager.Instance;

        Assert.True(achievements.UnlockAchievement("recognizedRacer"));
        // A second unlock of an achievement that is already unlocked gives false, here by passing
        // the object from Get.
        Assert.False(achievements.UnlockAchievement(achievements.Get("recognizedRacer")));
        Assert.True(achievements.UnlockAchievement(0));
        Assert.True(achievements.IncrementAchievement("pimpMyRide", 5));

        // The exact list shows that the refused unlock sent nothing; each service id is the
        // achievement name with an ach_ prefix, in call order.
        Assert.Equal(new[] { "ach_recognizedRacer", "ach_worldClassMechanic", "ach_pimpMyRide" }, PlayGameServices.unlockedAchievements);
        Assert.Equal(5, PlayGameServices.achievementSteps["ach_pimpMyRide"]);
        Assert.True(ES2.Load<bool>("recognizedRacerSaveUnlocked"));
        Assert.Equal(5, ES2.Load<int>("pimpMyRideSaveCurrentValue"));
    }

    [Fact]
    public void AnIncrementPastTheTargetUnlocksOnceAndOthersAreRefused()
    {
        Boot();
        AchievementsManager achievements = AchievementsManager.Instance;

        // 8 steps give false and leave desertMechanic locked; 5 more make 13, which unlocks it, so
        // true marks the unlocking increment.
        Assert.False(achievements.IncrementAchievement(6, 8));
        Assert.True(achievements.IncrementAchievement(6, 5));
        Assert.False(achievements.IncrementAchievement(achievements.Get(6), 1));
        Assert.False(achievements.IncrementAchievement("recognizedRacer", 1));

        Assert.Equal(13, achievements.Get("desertMechanic").currentValue);
        Assert.Equal(0, achievements.Get("recognizedRacer").currentValue);
        Assert.Equal(new[] { "ach_desertMechanic" }, PlayGameServices.unlockedAchievements);
        Assert.Equal(13, PlayGameServices.achievementSteps["ach_desertMechanic"]);
    }

    [Fact]
    public void ALoadedUnlockIsNotSentAgainAndDeleteAllForgetsIt()
    {
        Boot();
        AchievementsManager.Instance.UnlockAchievement("legend");
        AchievementsManager.Instance.IncrementAchievement("pimpMyRide", 5);

        Restart();

        AchievementsManager achievements = AchievementsManager.Instance;
        Assert.True(achievements.Get("legend").unlocked);
        Assert.Equal(5, achievements.Get("pimpMyRide").currentValue);
        Assert.False(achievements.UnlockAchievement("legend"));
        // The unlock loaded from the save is not sent to the services again.
        Assert.Empty(PlayGameServices.unlockedAchievements);

        AchievementsManager.DeleteAll();

        Assert.False(ES2.Exists("legendSaveUnlocked"));
    }
}
