/*
 * Keeps a top-ten list of scores and levels per mode in PlayerPrefs, under keys built from the
 * mode string, and forwards each new score to Game.Instance.Services for achievements and the
 * online leaderboard. The two arrays are shared working state: every read or save first reloads
 * them from PlayerPrefs for the requested mode, so they hold whichever mode was touched last. A
 * value of 0 marks an empty slot.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class HighScores
{
    /// <summary>
    /// Sorted highest first, with filled slots before any 0 slots.
    /// </summary>
    private int[] scores;
    private int[] levels;

    private int numScores = 10;

    public HighScores()
    {
        scores = new int[numScores];
        levels = new int[numScores];
    }

    /// <summary>
    /// Returns the live array, not a copy.
    /// </summary>
    public int[] Scores
    {
        get
        {
            return scores;
        }
    }

    public int[] Levels
    {
        get
        {
            return levels;
        }
    }

    public int AddClassicScore(int score, int level)
    {
        // The thresholds are checked independently, so a score of 1500 unlocks both the 100 and
        // the 1000 achievement, and every qualifying call reports them again.
        if (score >= 100)
        {
            Game.Instance.Services.UnlockProtostarAchievement();
        }

        if (score >= 1000)
        {
            Game.Instance.Services.UnlockMainSequenceAchievement();
        }

        if (score >= 10000)
        {
            Game.Instance.Services.UnlockNeutronStarAchievement();
        }

        Game.Instance.Services.AddClassicScore(score);
        // Returns the 0-based slot the score landed in, or -1 if it missed the top ten.
        return SaveScores("classic", score, level);
    }

    public int AddTimeTrialScore(int score, int level)
    {
        if (score >= 100)
        {
            Game.Instance.Services.UnlockNebulaAchievement();
        }

        if (score >= 1000)
        {
            Game.Instance.Services.UnlockRedGiantAchievement();
        }

        if (score >= 10000)
        {
            Game.Instance.Services.UnlockSupernovaAchievement();
        }

        Game.Instance.Services.AddTimeTrialScore(score);
        return SaveScores("time_trial", score, level);
    }

    public ILeaderboard GetClassicGlobalScores()
    {
        return Game.Instance.Services.GetClassicLeaderboad();
    }

    public ILeaderboard GetTimeTrialGlobalScores()
    {
        return Game.Instance.Services.GetTimeTrialLeaderboad();
    }

    public Score[] GetClassicLocalScores()
    {
        LoadScores("classic");
        return GetScoreList();
    }

    public Score[] GetTimeTrialLocalScores()
    {
        LoadScores("time_trial");
        return GetScoreList();
    }

    /// <summary>
    /// Ranks run 1 to 10 by slot; every entry is named "You" and flagged as the active user.
    /// </summary>
    private Score[] GetScoreList()
    {
        Score[] list = new Score[numScores];
        for (int i = 0; i < numScores; i++)
        {
            list[i] = new Score(i + 1, Scores[i], Levels[i], "You", true);
        }
        return list;
    }

    private void LoadScores(string mode)
    {

        // A missing key reads as 0, meaning an empty slot.
        for (int i = 0; i < numScores; i++)
        {
            if (PlayerPrefs.HasKey(mode + "_score_" + i))
            {
                scores[i] = PlayerPrefs.GetInt(mode + "_score_" + i);
            }
            else
            {
                scores[i] = 0;
            }

            if (PlayerPrefs.HasKey(mode + "_level_" + i))
            {
                levels[i] = PlayerPrefs.GetInt(mode + "_level_" + i);
            }
            else
            {
                levels[i] = 0;
            }
        }
    }

    /// <summary>
    /// Inserts by carrying a value down the list: where the carried score beats a slot, the two
    /// swap and the displaced score moves on. For example, [500,300,0,...] plus 400 puts 400 in
    /// slot 1 (ret 1) and carries 300 into empty slot 2. Ties do not displace, and the old tenth
    /// score drops off.
    /// </summary>
    private int SaveScores(string mode, int score, int level)
    {
        LoadScores(mode);

        int i = 0;
        bool isNewScore = false;
        int ret = -1;

        while (i < numScores)
        {
            // The first empty slot ends the walk. ret keeps the earlier slot if the new score has
            // already displaced an entry.
            if (scores[i] == 0)
            {
                scores[i] = score;
                levels[i] = level;
                ret = isNewScore ? ret : i;
                break;
            }
            if (score > scores[i])
            {
                int savedScore = scores[i];
                int savedLevel = levels[i];

                scores[i] = score;
                levels[i] = level;

                level = savedLevel;
                score = savedScore;

                if (!isNewScore)
                {
                    ret = i;
                    isNewScore = true;
                }
            }
            i++;
        }

        // Only positive values are written, so a 0 slot leaves its key absent or unchanged.
        for (int j = 0; j < numScores; j++)
        {
            if (scores[j] > 0)
            {
                PlayerPrefs.SetInt(mode + "_score_" + j, scores[j]);
            }

            if (levels[j] > 0)
            {
                PlayerPrefs.SetInt(mode + "_level_" + j, levels[j]);
            }
        }

        PlayerPrefs.Save();

        return ret;
    }

    public void ClearScores()
    {
        // Deletes every PlayerPrefs key, not only scores, including ModeName, TutorialOn and
        // TimeTrial_Purchased, which other files read.
        PlayerPrefs.DeleteAll();
        scores = new int[numScores];
        levels = new int[numScores];
    }
}
