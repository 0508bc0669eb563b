/*
 * Holds one high-score row: its rank, score value, level, a display name, and whether the row
 * belongs to the local player.
 */
using UnityEngine;

public class Score
{
    public Score(int rank, long value, int level, string userID = "", bool isActiveUser = false)
    {
        this.rank = rank;
        this.value = value;
        this.level = level;
        this.userID = userID;
        this.isActiveUser = isActiveUser;
    }

    public int rank { get; set; }

    /// <summary>
    /// Callers store a display name here, such as a profile's userName or "You".
    /// </summary>
    public string userID { get; set; }

    public long value { get; set; }

    public int level { get; set; }

    public bool isActiveUser { get; set; }
}
