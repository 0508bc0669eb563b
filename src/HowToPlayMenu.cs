/*
 * After a set number of seconds this panel pauses the game, shows itself and stores TutorialOn as
 * 0; its buttons hide it, resume play, and either load the loading screen or start the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToPlayMenu : MonoBehaviour
{
    public float time;
    private float elapsedTime;

    // Use this for initialization
    void Start ()
    {
        elapsedTime = 0;
    }
	
    public void SkipTutorial()
    {
        HidePanel();
        Game.Instance.Resume();
        Application.LoadLevel("loadingScreen");
    }
    public void PlayTutorial()
    {
        HidePanel();
        TutorialController.Instance.ShowEvent("ActivateGravity");
        Game.Instance.Resume();
    }

    void ShowPanel()
    {
        gameObject.SetActive(true);
    }
    void HidePanel()
    {
        gameObject.SetActive(false);
    }

    void Update ()
    {
        // Once reached, this branch repeats every frame until a button deactivates the object,
        // which stops Update.
        if (elapsedTime >= time)
        {
            Game.Instance.Pause();
            ShowPanel();
            PlayerPrefs.SetInt("TutorialOn", 0);
        }
        else
        {
            elapsedTime += Time.deltaTime;
        }
    }
}
