using UnityEngine;

/// <summary>
/// Keeps the main camera over the player until the game is over.
/// </summary>
public class CameraBehavior : MonoBehaviour
{
	private bool gameOver;

	void Update()
	{
		if (!gameOver && Game.Instance.State == GameState.Playing)
		{
			Vector3 player = PlayerCharacter.instance.transform.position;
			transform.position = new Vector3(player.x, player.y, transform.position.z);
		}
	}

	/// <summary>
	/// At game over the camera stops following, so the end animation can move it.
	/// </summary>
	public void setGameOver(bool value)
	{
		gameOver = value;
	}
}
