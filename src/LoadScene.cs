using UnityEngine;

/// <summary>
/// Switches to the named scene as soon as this object starts. The scene must be in the build.
/// </summary>
public class LoadScene : MonoBehaviour
{
	public string scene;

	// Use this for initialization
	void Start()
	{
		Application.LoadLevel(scene);
	}

	// Update is called once per frame
	void Update()
	{

	}
}
