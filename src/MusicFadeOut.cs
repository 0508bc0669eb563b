using UnityEngine;

public class MusicFadeOut : MonoBehaviour {

    public float fadeSpeed;
    private bool fade;

    // The music source on this object
    private AudioSource music;

    void Start()
    {
        music = gameObject.GetComponent<AudioSource>();
    }


    // Update is called once per frame
    void Update () {
		
        if (fade)
        {
            // Each frame removes a deltaTime*fadeSpeed fraction of the current volume. The volume
            // approaches zero but never exactly reaches it.
            music.volume = Mathf.Lerp(music.volume, 0f, Time.deltaTime * fadeSpeed);
        }

    }

    public void fadeout()
    {
        fade = true;
    }
}
