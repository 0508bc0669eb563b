/*
 * Runs the end-of-level sequence. StartEndAnimation stops the player's orbit, keeps the camera and
 * "EndObjects" across scene loads, hides the level UI, fades the music and plays the particles.
 * From then on, Update pans and zooms the camera toward the target, and after a third of the first
 * particle system's duration it ends the game with the game-over scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameOverDirector : MonoBehaviour {

	public static GameOverDirector instance;
	public List<ParticleSystem> particles;
	public Camera mainCamera;
	public string gameOverScene;
	public GameObject levelIndicator;
    public GameObject progressBubble;
    public GameObject endObs;

	private bool end;
	private float speed;
	private float time;
	private Vector3 targetPosition;

	// Use this for initialization
	void Start () {
		instance = this;
		time = 0;
	}

	static GameOverDirector Instance {
		get {
			return instance;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (mainCamera == null) {
			mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        }

		if (end) {
			// Speed tracks the current orthographic size, so the pan and zoom slow down as the
			// size shrinks toward 0.5.
			speed = mainCamera.orthographicSize;
			mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, targetPosition , (Time.deltaTime * speed * 2) );
			mainCamera.orthographicSize = Mathf.Lerp(mainCamera.orthographicSize, 0.5f, Time.deltaTime * speed);
			time += Time.deltaTime;

			// This needs at least one particle system. It stays true on every later frame, but
			// Game.EndGame only loads the scene while the state is still Playing.
			if (time >= particles[0].duration / 3) {
				mainCamera.GetComponent<CameraBehavior>().enabled = false;
				mainCamera.gameObject.GetComponent<AudioListener>().enabled = false;
				Game.Instance.EndGame(gameOverScene);
			}
		}
	}

	public void StartEndAnimation(float mass, Vector3 target) {
        PlayerCharacter.instance.StopOrbit ();
		end = true;
		// A z of -20 keeps the camera in front of the end objects, which are placed at z -10.
		targetPosition = new Vector3 (target.x, target.y, -20);
        mainCamera.transform.position = new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y, -20);
        GameObject.DontDestroyOnLoad(GameObject.Find ("EndObjects"));
		GameObject.DontDestroyOnLoad (mainCamera.gameObject);
		levelIndicator.SetActive (false);
        progressBubble.SetActive (false);
        endObs.transform.position = new Vector3 (target.x, target.y, -10);
        mainCamera.gameObject.GetComponent<CameraBehavior> ().setGameOver (true);
		MusicController.Instance.FadeOut (1.2f);

		for (int i = 0; i < particles.Count; i++) {
			particles[i].Play();
		}
	}
}
