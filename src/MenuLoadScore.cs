/*
 * Fills this object's Text with one row of the local classic high-score table each time it is
 * enabled, reading fresh scores so the row shows the current saved values.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuLoadScore : MonoBehaviour {

    // Which rank number you're displaying
    public int rank;

    // Level or score version
    public bool showLevel;
	
	// Called whenever the object is enabled
	private void OnEnable () {

        HighScores scores = new HighScores();
        scores.GetClassicLocalScores();
        // Rank is 1-based, so rank 1 reads index 0.
        int index = rank - 1;

        if (showLevel)
        {
            if (scores.Levels[index] == 0)
            {
                gameObject.GetComponent<Text>().text = string.Empty;
            }
            else
            {
                gameObject.GetComponent<Text>().text = "LV " + scores.Levels[index].ToString();
            }
        }
        else
        {
            // A zero score still shows the rank number, whereas a zero level blanks the row.
            if (scores.Scores[index] == 0)
            {
                gameObject.GetComponent<Text>().text = (index + 1).ToString();
            }
            else
            {
                gameObject.GetComponent<Text>().text = (index + 1) + "\t\t\t" + scores.Scores[index].ToString();
            }
        }

    }
}
