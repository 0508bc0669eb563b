/*
 * Starts an asynchronous scene load and shows its progress as a ring of nodes that light one by
 * one, while the ring and an outer circle spin in opposite directions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class LoadingScreen : MonoBehaviour
{
	public string level;
	public float spinSpeed;
	public GameObject progressBar;
	public GameObject outerCircle;
	public GameObject loadText;

	/// <summary>
	/// Children of progressBar in child order. Each node's first child is the part switched on as
	/// progress grows.
	/// </summary>
	private List<Transform> nodes = new List<Transform>();
	private AsyncOperation async;
	private int activeNodes;

	// Use this for initialization
	void Start()
	{
		int numberOfNodes = progressBar.transform.childCount;

		// The circles' y is the camera's orthographic size times the text's lower anchor, minus
		// 1.25 circle heights. For example, size 5, anchor 0.4 and height 1 give y = 0.75.
		Vector2 loadTextAnchorMin = loadText.GetComponent<RectTransform> ().anchorMin;
		// Place the circles above the text
		Vector3 circlesLocation = new Vector3 (0,
		                                       GameObject
		                                       .Find("Main Camera")
		                                       .GetComponent<Camera>()
		                                       .orthographicSize * loadTextAnchorMin.y - 
		                                       outerCircle
		                                       .GetComponent<SpriteRenderer> ()
		                                       .bounds.size.y*1.25f,
		                                       0);		


		outerCircle.transform.position = circlesLocation;
		progressBar.transform.position = circlesLocation;

		for (int i = 0; i < numberOfNodes; i++)
		{
			nodes.Add(progressBar.transform.GetChild(i));
		}

		// A saved TutorialOn of 0 loads the scene named by ModeName, and any other value loads
		// "tutorial". Without the key, the inspector's level is used.
		if (PlayerPrefs.HasKey("TutorialOn")) {
			if (PlayerPrefs.GetInt("TutorialOn") == 0)
				async = SceneManager.LoadSceneAsync (PlayerPrefs.GetString ("ModeName"));
			else
				async = SceneManager.LoadSceneAsync ("tutorial");
		}
		else
			async = SceneManager.LoadSceneAsync (level);
	}

	void Update()
	{
		spin ();
		// Lights at most one node per frame while progress × 10 exceeds the lit count. For
		// example, at progress 0.35 nodes 0–3 light over four frames.
		if (async.progress*10 > activeNodes)
		{
			nodes[activeNodes].GetChild(0).gameObject.SetActive(true);
			activeNodes++;
		}
	}

	private void spin()
	{
		progressBar.transform.Rotate(0, 0, Time.deltaTime * spinSpeed);
		outerCircle.transform.Rotate(0, 0, -Time.deltaTime * spinSpeed);
	}
}
