/*
 * Fills a list panel with high-score rows for one of two modes (classic or time trial) and one of
 * two scopes (local or global). Each setter or toggle changes one of those fields and calls
 * PopulateList, which clears the old rows and rebuilds them. Local rows come synchronously from
 * HighScores. Global rows arrive through two nested callbacks: the leaderboard load, then the
 * user-profile load. Each rebuild is stamped with a request number so that only the newest
 * callback writes rows, and every row is an instance of ListItem parented under contentPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class HighScoreScreen : MonoBehaviour
{
    public Transform contentPanel;
    public GameObject ListItem;

    /// <summary>
    /// Username colours: activeColor marks the signed-in player's row, normalColor every other row.
    /// </summary>
    public Color normalColor;
    public Color activeColor;

    public Text scopeButtonText;
    public Text modeButtonText;

    /// <summary>
    /// Any value other than "classic" selects time-trial data in PopulateList.
    /// </summary>
    private string gameMode;
    /// <summary>
    /// True shows the online leaderboard; false shows the scores saved on this device.
    /// </summary>
    private bool global;
    // Counts the PopulateList calls, so a global load that finishes after a newer call adds no rows.
    private int populateCount;

    // Use this for initialization
    void Start()
    {
        // Only the exact ModeName value "Time Trial" selects time trial; a missing key reads as an
        // empty string and gives classic. Scope always starts local.
        gameMode = "classic";
        if (PlayerPrefs.GetString("ModeName").Equals("Time Trial"))
        {
            gameMode = "time_trial";
        }
        global = false;

        PopulateList();
    }

    /// <summary>
    /// Unlike the toggles, the setters leave the button captions unchanged.
    /// </summary>
    public void SetScope(bool value)
    {
        global = value;
        PopulateList();
    }
    public void SetMode(string value)
    {
        gameMode = value;
        PopulateList();
    }

    public void ToggleScope()
    {
        global = !global;
        if (scopeButtonText != null)
        {
            if (global)
            {
                scopeButtonText.text = "GLOBAL";
            }
            else
            {
                scopeButtonText.text = "LOCAL";
            }
        }
        PopulateList();
    }

    public void ToggleMode()
    {
        if (gameMode == "classic")
        {
            gameMode = "time_trial";
            if (modeButtonText != null)
            {
                modeButtonText.text = "TIME TRIAL";
            }
        }
        else
        {
            gameMode = "classic";
            if (modeButtonText != null)
            {
                modeButtonText.text = "CLASSIC";
            }
        }
        PopulateList();
    }

    private Score[] sampleList()
    {
        Score[] list = new Score[10];
        return list;
    }

    /// <summary>
    /// The scores are handed to loaded once the user profiles have loaded.
    /// </summary>
    public static void createScoresFromLeaderboard(ILeaderboard lb, System.Action<Score[]> loaded)
    {
        // Expects lb to have loaded its scores already. Takes at most the top 10, pairs profile i
        // with score i by index, and uses "Unknown" for a null profile. Level is always 0, and
        // loaded runs only after LoadUsers answers.
        int numScores = Mathf.Min(lb.scores.Length, 10);

        Score[] scores = new Score[numScores];

        string[] userIds = new string[numScores];

        for (int i = 0; i < numScores; ++i)
        {
            userIds[i] = lb.scores[i].userID;
        }

        Social.LoadUsers(userIds, (users) =>
        {
            for (int i = 0; i < numScores; ++i)
            {
                IScore score = lb.scores[i];
                IUserProfile user = users[i];
                string userName = user != null ? user.userName : "Unknown";
                scores[i] = new Score(score.rank, score.value, 0, userName);
            }
            loaded(scores);
        });
    }

    public void PopulateList()
    {
        ClearList();
        // The pre-increment gives each call a number higher than the last; the callbacks below
        // keep their own copy and compare it with the field.
        int request = ++populateCount;

        HighScores scores = new HighScores();

        if (global)
        {
            if (Game.Instance.Services.IsAuthenticated)
            {
                ILeaderboard lb;
                if (gameMode == "classic")
                {
                    lb = scores.GetClassicGlobalScores();
                }
                else
                {
                    lb = scores.GetTimeTrialGlobalScores();
                }

                // Runs after the leaderboard answers. Up to 50 entries are shown here, against 10
                // in createScoresFromLeaderboard.
                lb.LoadScores(ok =>
                {
                    int numScores = Mathf.Min(lb.scores.Length, 50);

                    string[] userIds = new string[numScores];

                    for (int i = 0; i < numScores; ++i)
                    {
                        userIds[i] = lb.scores[i].userID;
                    }

                    // Read before LoadUsers so that the row whose id matches this player gets
                    // activeColor. The cast requires Play Games to be the active social platform.
                    PlayGamesLocalUser currentUser = (PlayGamesLocalUser)Social.localUser;
                    Social.LoadUsers(userIds, (users) =>
                    {
                        // A newer PopulateList has already cleared the panel and owns it, so these
                        // rows are dropped to keep two result sets from mixing.
                        if (request != populateCount)
                        {
                            return;
                        }
                        for (int i = 0; i < numScores; ++i)
                        {
                            IScore score = lb.scores[i];
                            IUserProfile user = users[i];
                            string userName = user != null ? user.userName : "Unknown";
                            // The profile name goes into Score.userID, which createHighScoreItem
                            // shows as the row's name.
                            createHighScoreItem(new Score(score.rank, score.value, 0, userName, user != null && user.id.Equals(currentUser.id)));
                        }
                    });
                });
            }
            else
            {
                // Cannot connect to server
                GameObject row = Instantiate(ListItem);
                // Built directly because createHighScoreItem would skip a row whose score value is
                // 0. Rank and score are left blank.
                HighScoreItem item = row.GetComponent<HighScoreItem>();
                item.RankLabel.text = string.Empty;
                item.UsernameLabel.text = "Cannot connect to server";
                item.ScoreLabel.text = string.Empty;
                item.transform.SetParent(contentPanel);
                // SetParent keeps the world transform, so scale and z are reset to make the row
                // sit flat in the panel's local space.
                item.GetTransform().localScale = new Vector3(1, 1, 1);
                item.GetTransform().localPosition = new Vector3(item.GetTransform().localPosition.x, item.GetTransform().localPosition.y, 0);
            }
        }
        else
        {
            Score[] s;
            if (gameMode == "classic")
            {
                s = scores.GetClassicLocalScores();
            }
            else
            {
                s = scores.GetTimeTrialLocalScores();
            }

            // A local list always has 10 entries, and empty slots hold 0. For example, three saved
            // scores produce three rows.
            for (int i = 0; i < s.Length; i++)
            {
                createHighScoreItem(s[i]);
            }
        }
    }

    private void ClearList()
    {
        // Only active children are destroyed. Destroy takes effect at the end of the frame, so
        // rows removed here still exist until then.
        foreach (Transform child in contentPanel)
        {
            GameObject item = child.gameObject;
            if (item.activeInHierarchy)
            {
                Destroy(item);
            }
        }
    }

    private void createHighScoreItem(Score s)
    {
        // A value of 0 marks an empty local slot, so no row is made for it.
        if (s.value == 0)
        {
            return;
        }
        GameObject row = Instantiate(ListItem);
        HighScoreItem item = row.GetComponent<HighScoreItem>();
        item.RankLabel.text = s.rank.ToString();
        item.UsernameLabel.text = s.userID;
        // Every local Score is flagged as the active user, so local "You" rows always use
        // activeColor.
        item.UsernameLabel.color = s.isActiveUser ? activeColor : normalColor;
        item.ScoreLabel.text = s.value.ToString();
        item.transform.SetParent(contentPanel);
        item.GetTransform().localScale = new Vector3(1, 1, 1);
        item.GetTransform().localPosition = new Vector3(item.GetTransform().localPosition.x, item.GetTransform().localPosition.y, 0);
    }
}
