using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Wrapper for the Google Play Games services.
/// </summary>
public class OnlineGameServices
{
    public OnlineGameServices()
    {
        // Enable debugging in case we need it
        PlayGamesPlatform.DebugLogEnabled = true;

        // Activate to Google Play Games
        PlayGamesPlatform.Activate();

        // Mark this thing as unauthenticated by default
        IsAuthenticated = false;
    }

    /// <summary>
    /// Only ever set to true, by a successful Authenticate. It never goes back to false.
    /// </summary>
    public bool IsAuthenticated
    {
        get;
        private set;
    }

    /// <summary>
    /// Authenticate the user with Google Play Games.
    /// </summary>
    public void Authenticate()
    {
        // Authenticate the local user.
        Social.localUser.Authenticate((bool success) =>
                                      {
            if(success)
            {
                IsAuthenticated = true;
            }
            else
            {
                // Could not authenticate so just play offline.
            }
        });
    }

    /// <summary>
    /// Adds the classic score to Google Play Games.
    /// </summary>
    /// <param name="score">Score.</param>
    public void AddClassicScore(int score)
    {
        // Scores are dropped while signed out and are not queued.
        if (IsAuthenticated)
        {
            Social.ReportScore(score, "CLASSIC_LEADERBOARD_ID",  delegate(bool success) {});
        }
    }

    /// <summary>
    /// Adds the time trial score to Google Play Games.
    /// </summary>
    /// <param name="score">Score.</param>
    public void AddTimeTrialScore(int score)
    {
        if (IsAuthenticated)
        {
            Social.ReportScore(score, "TIME_TRIAL_LEADERBOARD_ID", delegate(bool success) {});
        }
    }

    /// <summary>
    /// Gets the classic leaderboad.
    /// </summary>
    /// <returns>The classic leaderboad.</returns>
    public ILeaderboard GetClassicLeaderboad()
    {
        // Returns a leaderboard with no scores yet. Callers must run LoadScores before reading
        // scores.
        ILeaderboard lb = PlayGamesPlatform.Instance.CreateLeaderboard();
        lb.id = "CLASSIC_LEADERBOARD_ID";
        return lb;
    }

    /// <summary>
    /// Gets the time trial leaderboad.
    /// </summary>
    /// <returns>The time trial leaderboad.</returns>
    public ILeaderboard GetTimeTrialLeaderboad()
    {
        ILeaderboard lb = PlayGamesPlatform.Instance.CreateLeaderboard();
        lb.id = "TIME_TRIAL_LEADERBOARD_ID";
        return lb;
    }

    /// <summary>
    /// Unlocks the protostar achievement.
    /// </summary>
    public void UnlockProtostarAchievement()
    {
        // Progress is a percentage, so 100.0 fully unlocks the achievement. Unlike scores, this is
        // sent even when not authenticated.
        Social.ReportProgress("PROTOSTAR_ACHIEVEMENT_ID", 100.0, delegate(bool success) {});
    }

    /// <summary>
    /// Unlocks the main sequence achievement.
    /// </summary>
    public void UnlockMainSequenceAchievement()
    {
        Social.ReportProgress("MAIN_SEQUENCE_ACHIEVEMENT_ID", 100.0, delegate(bool success) {});
    }

    /// <summary>
    /// Unlocks the neutron star achievement.
    /// </summary>
    public void UnlockNeutronStarAchievement()
    {
        Social.ReportProgress("NEUTRON_STAR_ACHIEVEMENT_ID", 100.0, delegate(bool success) {});
    }

    /// <summary>
    /// Unlocks the nebula achievement.
    /// </summary>
    public void UnlockNebulaAchievement()
    {
        Social.ReportProgress("NEBULA_ACHIEVEMENT_ID", 100.0, delegate(bool success) {});
    }

    /// <summary>
    /// Unlocks the red giant achievement.
    /// </summary>
    public void UnlockRedGiantAchievement()
    {
        Social.ReportProgress("RED_GIANT_ACHIEVEMENT_ID", 100.0, delegate(bool success) {});
    }

    /// <summary>
    /// Unlocks the supernova achievement.
    /// </summary>
    public void UnlockSupernovaAchievement()
    {
        Social.ReportProgress("SUPERNOVA_ACHIEVEMENT_ID", 100.0, delegate(bool success) {});
    }
}
