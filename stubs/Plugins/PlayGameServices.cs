// Stand-in for the Play Games plug-in (PlayGameServices, GPGManager), not the service: sign-in,
// achievements and leaderboards are kept on this machine and answered on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPGLeaderboardTimeScope
{
    Unknown = -1,
    Today = 1,
    ThisWeek = 2,
    AllTime = 3
}

public class GPGScore
{
    public string avatarUrl;
    public string avatarUrlHiRes;
    public string formattedRank;
    public string formattedScore;
    public string playerId;
    public string displayName;
    public double rank;
    public double writeTimestamp;
    public long value;
}

public static class PlayGameServices
{
    /// <summary>
    /// The player signed in on the device; authenticate fails while it is null.
    /// </summary>
    public static string localPlayer = "Player";

    /// <summary>
    /// The unlocks and increments sent, for the host to show.
    /// </summary>
    public static readonly List<string> unlockedAchievements = new List<string>();
    public static readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();

    private static readonly Dictionary<string, List<GPGScore>> _scores = new Dictionary<string, List<GPGScore>>();

    static PlayGameServices()
    {
        Engine.Cleared += () =>
        {
            localPlayer = "Player";
            unlockedAchievements.Clear();
            achievementSteps.Clear();
            _scores.Clear();
        };
    }

    public static void init(string clientId, bool requestAppStateScope, bool requestCloudSaveScope, bool fetchMetadataAfterAuthentication)
    {
    }

    public static void authenticate()
    {
        string player = localPlayer;
        PluginDevice.Later(() => GPGManager.Authenticated(player));
    }

    public static void signOut()
    {
        PluginDevice.Later(GPGManager.SignedOut);
    }

    /// <summary>
    /// The notification flag is ignored and nothing is shown, while the service shows a completion
    /// banner when the flag is set.
    /// </summary>
    public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
    {
        if (!unlockedAchievements.Contains(achievementId))
        {
            unlockedAchievements.Add(achievementId);
        }
    }

    public static void incrementAchievement(string achievementId, int numSteps)
    {
        int steps;
        achievementSteps.TryGetValue(achievementId, out steps);
        // Steps add up without limit and never unlock the achievement, while the service stops at
        // the achievement's total and unlocks it there.
        achievementSteps[achievementId] = steps + numSteps;
    }

    public static void revealAchievement(string achievementId)
    {
    }

    public static void showAchievements()
    {
        Debug.Log("Play Games: achievements shown");
    }

    public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
    {
        Debug.Log("Play Games: leaderboard " + leaderboardId + " shown, " + timeScope);
    }

    public static void showLeaderboards()
    {
        Debug.Log("Play Games: leaderboards shown");
    }

    /// <summary>
    /// Every submission is kept as its own entry, while a service leaderboard keeps one best score
    /// per player.
    /// </summary>
    public static void submitScore(string leaderboardId, long score)
    {
        if (!_scores.ContainsKey(leaderboardId))
        {
            _scores[leaderboardId] = new List<GPGScore>();
        }
        GPGScore record = new GPGScore();
        record.playerId = localPlayer;
        record.displayName = localPlayer;
        record.value = score;
        record.formattedScore = score.ToString();
        record.writeTimestamp = (DateTime.UtcNow - DateTime.UnixEpoch).TotalMilliseconds;
        _scores[leaderboardId].Add(record);
    }

    /// <summary>
    /// Answers the scores written within the time scope, best first: the game's leaderboards hold
    /// race times, so the smallest is best. A leaderboard with none there, or an unknown scope,
    /// fails.
    /// </summary>
    public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow)
    {
        double now = (DateTime.UtcNow - DateTime.UnixEpoch).TotalMilliseconds;
        double days = timeScope == GPGLeaderboardTimeScope.Today ? 1 : timeScope == GPGLeaderboardTimeScope.ThisWeek ? 7 : double.MaxValue;
        List<GPGScore> scores = new List<GPGScore>();
        if (timeScope != GPGLeaderboardTimeScope.Unknown && _scores.ContainsKey(leaderboardId))
        {
            // Scopes are rolling windows counted back from now, not the service's daily and weekly
            // resets: a score written 30 hours ago gives 30 / 24 = 1.25 days, so it is outside
            // Today but inside ThisWeek. isSocial and personalWindow are ignored.
            scores = _scores[leaderboardId].FindAll(s => (now - s.writeTimestamp) / 86400000 < days);
        }
        scores.Sort((a, b) => a.value.CompareTo(b.value));
        for (int i = 0; i < scores.Count; ++i)
        {
            scores[i].rank = i + 1;
            scores[i].formattedRank = (i + 1).ToString();
        }
        PluginDevice.Later(() => GPGManager.ScoresLoaded(leaderboardId, scores));
    }
}

public class GPGManager
{
    public static event Action<string> authenticationSucceededEvent, authenticationFailedEvent, reloadDataForKeySucceededEvent, reloadDataForKeyFailedEvent;
    public static event Action userSignedOutEvent, licenseCheckFailedEvent;
    public static event Action<List<GPGScore>> loadScoresSucceededEvent;
    public static event Action<string, string> loadScoresFailedEvent;

    static GPGManager()
    {
        Engine.Cleared += () =>
        {
            authenticationSucceededEvent = authenticationFailedEvent = reloadDataForKeySucceededEvent = reloadDataForKeyFailedEvent = null;
            userSignedOutEvent = licenseCheckFailedEvent = null;
            loadScoresSucceededEvent = null;
            loadScoresFailedEvent = null;
        };
    }

    internal static void Authenticated(string player)
    {
        if (player == null && authenticationFailedEvent != null)
        {
            authenticationFailedEvent("No player is signed in on this device");
        }
        else if (player != null && authenticationSucceededEvent != null)
        {
            authenticationSucceededEvent(player);
        }
    }

    internal static void SignedOut()
    {
        if (userSignedOutEvent != null)
        {
            userSignedOutEvent();
        }
    }

    internal static void ScoresLoaded(string leaderboardId, List<GPGScore> scores)
    {
        if (scores.Count == 0 && loadScoresFailedEvent != null)
        {
            loadScoresFailedEvent(leaderboardId, "No scores to load");
        }
        else if (scores.Count > 0 && loadScoresSucceededEvent != null)
        {
            loadScoresSucceededEvent(scores);
        }
    }
}
