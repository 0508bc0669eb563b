/*
 * Row view for one high-score entry: three text labels, plus its RectTransform, fetched once and
 * cached.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreItem : MonoBehaviour
{
	public Text RankLabel;
	public Text UsernameLabel;
	public Text ScoreLabel;
	
	private RectTransform trans;
	
	public RectTransform GetTransform()
	{
		if (trans == null) {
			trans = GetComponent<RectTransform> ();
		}
		return trans;
	}
}
