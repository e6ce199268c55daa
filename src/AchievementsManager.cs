/**
 * Class to declare/manage all achievements in the game
 **/

using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class AchievementsManager : SingletonMonoBehaviour<AchievementsManager>
{

    /// <summary>
    /// Serializable so the achievement list can be filled in the Unity inspector; currentValue and
    /// unlocked are also persisted per name_key through ES2.
    /// </summary>
    [System.Serializable]
    public class Achievement
    {
        //identifier in the achievementTable that correspond to an achievement
        public string id_android;
        public string id_ios;

        //the name key of the achievement
        public string name_key;

        //the description key of the achievement
        public string description_key;

        //Is the achievement incremental?
        public bool isIncrementable;

        public int currentValue;

        //how much step need to be unlock the achievemnt
        public int valueNeeded;

        //true if achievement is unlocked
        public bool unlocked;

        /// <summary>
        /// Always returns the Android id; id_ios is not read by this property, and the private
        /// setter discards any value.
        /// </summary>
        public string Id
        {
            get { return id_android; }
            private set { }
        }

        /// <summary>
        /// Storage keys are derived from name_key, so two achievements with the same name_key would
        /// overwrite each other's saved state.
        /// </summary>
        public void Save() {
            ES2.Save(currentValue, name_key + "SaveCurrentValue");
            ES2.Save(unlocked, name_key + "SaveUnlocked");      
        }

        public void Load() {
            if (ES2.Exists(name_key + "SaveCurrentValue")) {
                currentValue = ES2.Load<int>(name_key + "SaveCurrentValue");
            }

            if (ES2.Exists(name_key + "SaveUnlocked")) {
                unlocked = ES2.Load<bool>(name_key + "SaveUnlocked");
            }

            if (unlocked)
                AchievementsManager.Instance._unlockAchievement(this);
        }
        public void Delete() {
            ES2.Delete(name_key + "SaveCurrentValue");
            ES2.Delete(name_key + "SaveUnlocked");
        
        }


    }

    [SerializeField]
    private List<Achievement> _achievements;
    public List<Achievement> Achievements
    {
        get{return _achievements;}
        set{_achievements = value;}
    }

    /// <summary>
    /// Restores each achievement's saved progress at startup; Load calls back into
    /// AchievementsManager.Instance for unlocked entries.
    /// </summary>
    void Start() {
        foreach (Achievement ach in _achievements) {
            ach.Load();
        }
        DontDestroyOnLoad(this);
    }


    //always retrieve achievement given his id in the achievementTable
    public Achievement Get(int id)
    {
        // Uses list position, not a service id. An index outside the list throws rather than
        // returning null, so UnlockAchievement(int) and IncrementAchievement(int) throw too.
        return _achievements[id];
    }

    //always retrieve achievement given his name_key
    public Achievement Get(string name_key)
    {
        return _achievements.Find(p => p.name_key == name_key);
    }

    private bool _unlockAchievement(Achievement achievement)
    {
        // Returns false for null or already unlocked entries, so repeated calls here do not
        // contact the service again.
        if (achievement == null || achievement.unlocked)
            return false;

        // The flag is set and saved right after the service call, without waiting for any reply
        // from it.
        GameServicesManager.Achievements.Unlock(achievement.Id);
        achievement.unlocked = true;

        achievement.Save();

        return true;

    }

    public bool UnlockAchievement(int id)
    {
        return _unlockAchievement(Get(id));
    }

    public bool UnlockAchievement(string name_key)
    {
        return _unlockAchievement(Get(name_key));
    }

    public bool UnlockAchievement(Achievement ach)
    {
        if (ach == null)
            return false;
        return _unlockAchievement(ach);
    }


    private bool _incrementAchievement(Achievement achievement, int step)
    {

        if (achievement == null)
        {
            return false;
        }

        // Non-incremental achievements must go through UnlockAchievement; here they only log a
        // warning and return false.
        if (achievement.isIncrementable == false)
        {
            Debug.LogWarning(string.Format("WARNING: {0} is not incrementable, you should only increment incrementable achievement", achievement.name_key));
            return false;
        }

        if (achievement.unlocked)
        {
            Debug.LogWarning(string.Format("{0} is already unlocked", achievement.name_key));
            return false;
        }

        // Progress is saved locally before the service is told, and the service receives the step,
        // not the new total.
        achievement.currentValue += step;
        achievement.Save();

        GameServicesManager.Achievements.IncrementAchievement(achievement.Id, step, achievement);
        //PARLER AU SERVICES GOOGLE

        if (achievement.currentValue >= achievement.valueNeeded)
        {
            // Example: currentValue 8, valueNeeded 10 and step 3 give 11, so the achievement is
            // unlocked and true is returned; true means this call completed it.
            GameServicesManager.Achievements.Unlock(achievement.Id);
            achievement.unlocked = true;
            achievement.Save();
            return true;
        }
        return false;
    }


    public bool IncrementAchievement(int id, int step)
    {
        return (_incrementAchievement(Get(id), step));
    }

    public bool IncrementAchievement(string name_key, int step)
    {
        return (_incrementAchievement(Get(name_key), step));
    }

    public bool IncrementAchievement(Achievement ach, int step)
    {
        if (ach == null) {
            return (false);
        }
        return (_incrementAchievement(ach, step));
    }

    //reset all achievement to their starting value
    public static void DeleteAll()
    {
        // Removes only stored keys: a distance total and each achievement's two entries. Fields
        // already in memory keep their values until the next Load.
        ES2.Delete("SaveDistanceTotal");
        foreach (Achievement ach in AchievementsManager.Instance._achievements)
        {
            ach.Delete();
        }
    }
}
