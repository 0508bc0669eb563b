using UnityEngine;

/// <summary>
/// The player, orbiting a centre while the game is playing.
/// </summary>
public class PlayerCharacter : MonoBehaviour
{
	public static PlayerCharacter instance;

	/// <summary>
	/// The child object whose SpriteRenderer colour is the player's.
	/// </summary>
	public GameObject BodyComponent;

	public Vector3 orbitCenter;

	/// <summary>
	/// Radians per second.
	/// </summary>
	public float orbitSpeed;

	private bool orbiting = true;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		if (orbiting && Game.Instance.State == GameState.Playing)
		{
			// Turns the offset from the centre by this frame's angle.
			Vector3 offset = transform.position - orbitCenter;
			float angle = orbitSpeed * Time.deltaTime;
			transform.position = orbitCenter + new Vector3(offset.x * Mathf.Cos(angle) - offset.y * Mathf.Sin(angle),
			                                               offset.x * Mathf.Sin(angle) + offset.y * Mathf.Cos(angle),
			                                               offset.z);
		}
	}

	public void StopOrbit()
	{
		orbiting = false;
	}
}
