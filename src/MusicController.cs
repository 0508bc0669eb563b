/*
 * Plays one track from Tracks, moves to the next or previous track as levels change while carrying
 * over the playback position, and fades the current track's volume. Start plays track 0 and sets
 * the static Instance; FadeIn and FadeOut set a rate that Update applies each frame until volume
 * reaches 1 or 0.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {
    public AudioSource[] Tracks;
    public int levelsPerTrack;
    protected int CurrentTrack; // Leave so that we can inherit from this
    protected int currentLevel;

    protected bool fadingIn;   // Fading in volume
    protected bool fadingOut;  // Fading out volume

    protected float factor;    // Factor for fading in/out
    protected bool soundOn = true;

    public static MusicController Instance { get; private set; }

    protected void Start()
    {
        CurrentTrack = 0;
        currentLevel = 0;
        Tracks[CurrentTrack].Play();
        Instance = this;

        AudioSource[] aSources = GetComponentsInChildren<AudioSource>();
        // GetInt returns 0 when the key is missing, so music starts off unless MusicOn was saved
        // as nonzero; with soundOn false, switching and fading stop.
        if (PlayerPrefs.GetInt("MusicOn") == 0)
        {
            foreach (AudioSource source in aSources)
            {
                source.enabled = false;
                soundOn = false;
            }
        }
    }

    void Update()
    {
        if (soundOn)
        {
            if (fadingIn || fadingOut)
            {
                Tracks[CurrentTrack].volume += factor * Time.deltaTime;

                if (fadingIn && Tracks[CurrentTrack].volume >= 1)
                {
                    fadingIn = false;
                }

                if (fadingOut && Tracks[CurrentTrack].volume <= 0)
                {
                    fadingOut = false;
                }
            }
        }

    }

    public virtual void LevelUp()
    {
        currentLevel++;
        // With levelsPerTrack 3, levels 3 and 6 each advance one track, never past the last one;
        // currentLevel still counts while sound is off.
        if (soundOn && currentLevel % levelsPerTrack == 0 && CurrentTrack < Tracks.Length - 1)
        {
            float time = Tracks[CurrentTrack].time;
            Tracks[CurrentTrack].Stop();
            CurrentTrack++;
            Tracks[CurrentTrack].time = time;
            Tracks[CurrentTrack].Play();
        }
    }

    public virtual void LevelDown()
    {
        if (CurrentTrack > 0 && soundOn)
        {
            float time = Tracks[CurrentTrack].time;
            Tracks[CurrentTrack].Stop();
            CurrentTrack--;
            Tracks[CurrentTrack].time = time;
            Tracks[CurrentTrack].Play();
        }
    }

    public void FadeOut(float time)
    {
        fadingOut = true;
        // A time of 2 gives a factor of -0.5, so full volume reaches 0 in 2 seconds.
        factor = -1f / time;
    }

    public void FadeIn(float time)
    {
        fadingIn = true;
        factor = 1f / time;
    }
}
