using UnityEngine;

/// <summary>
/// Times the score multiplier.
/// </summary>
public class ScoreManager : MonoBehaviour
{
	public static ScoreManager Instance { get; private set; }

	/// <summary>
	/// Seconds the multiplier lasts.
	/// </summary>
	public float MultiplierTimeLimit;

	/// <summary>
	/// Seconds left on the multiplier, counting down from the limit to 0.
	/// </summary>
	public float MultiplierTime { get; private set; }

	void Awake()
	{
		Instance = this;
		MultiplierTime = MultiplierTimeLimit;
	}

	void Update()
	{
		MultiplierTime -= Time.deltaTime;
		if (MultiplierTime < 0)
		{
			MultiplierTime = 0;
		}
	}
}
