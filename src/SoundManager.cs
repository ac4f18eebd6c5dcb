/*
 * Plays a list of music clips one after another across six audio sources, crossfading each new
 * clip in as the previous one nears its end. Start silences all but the first source and waits for
 * startPlaying, Play starts the first clip, and FadeOver then loops while SoundRunning is true,
 * advancing the track index and the active source number together. Interrupt swaps in another
 * clip, and EndInterrupt fades back to the paused music; both share the Interrupted flag and the
 * current source number. One instance is kept across scene loads.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
    public AudioClip[] Soundtracks; //List of soundtracks to play
    public GameObject[] gameobject;

    public float FadeLength = 2.0f; //How long to crossfade between tracks for

    public bool startPlaying = false; //Whether the music can start to play

    /// <summary>
    /// Numbered 1 to 6, as getGameObject expects; FadeOver advances it with each track and wraps it
    /// back to 1.
    /// </summary>
    private int CurrentSourceActive = 1; //The currently active audio source
    private bool SoundRunning = true; //If the entire sound mechanism is running 

    public GameObject Source1; //The first audio source
    public GameObject Source2; //The second audio source


    public GameObject Source3; //The third audio source


    public GameObject Source4; //The fourth audio source


    public GameObject Source5; //The fifth audio source


    public GameObject Source6; //The sixth audio source

    private int CurrentTrack = 0;

    private bool Interrupted = false;


    /// <summary>
    /// Awake keeps the first instance and destroys later copies, so the getter normally returns
    /// that one; it searches the scene only if none has woken yet.
    /// </summary>
    private static SoundManager _instance;
    public static SoundManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SoundManager>();
                DontDestroyOnLoad(_instance.gameObject);
            }

            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }

        else if (this != _instance)
        {
            Destroy(gameObject);
        }
    }


    IEnumerator Start()
    {

        if (Soundtracks.Length == 0)
        {
            yield break;
        }

        Source1.audio.volume = 1;

        Source2.audio.volume = 0;

        Source3.audio.volume = 0;

        Source4.audio.volume = 0;

        Source5.audio.volume = 0;

        Source6.audio.volume = 0;


        while (startPlaying == false)
        {
            yield return null;
        }

        StartCoroutine(Play(CurrentTrack));
    }


    IEnumerator Play(int curTrack)
    {
        Source1.audio.PlayOneShot(Soundtracks[curTrack]);

        // Waits until FadeLength seconds before the clip ends. With a 60 second clip and the
        // default of 2, FadeOver begins at 58 seconds, so the next clip overlaps the last 2
        // seconds.
        yield return new WaitForSeconds(Soundtracks[curTrack].length - FadeLength);

        StartCoroutine(FadeOver());
    }

    IEnumerator FadeOver()
    {
        while (SoundRunning)
        {
            CurrentTrack += 1;

            Debug.Log(CurrentTrack);


            // After the last track the list restarts at track 0, and the source count restarts at
            // Source1.
            if (CurrentTrack >= Soundtracks.Length)
            {
                CurrentTrack = 0;
                CurrentSourceActive = 1;

            }

            GameObject S1 = getGameObject(CurrentSourceActive);
            // If CurrentSourceActive reaches 6 this asks for 7, which getGameObject maps back to
            // Source1; the count then starts again at 1, so more than six tracks per loop reuse
            // sources in turn.
            GameObject S2 = getGameObject(CurrentSourceActive + 1);

            Debug.Log("Playing " + S1);
            Debug.Log("Switching to "+S2);

            // PlayOneShot lets the new clip start on a source that may still be sounding.
            S2.audio.PlayOneShot(Soundtracks[CurrentTrack]);

            CurrentSourceActive += 1;
            if (CurrentSourceActive > 6)
                CurrentSourceActive = 1;

            StartCoroutine(FadeUpDown(S2.audio, S1.audio, FadeLength));

            yield return new WaitForSeconds(Soundtracks[CurrentTrack].length - FadeLength);
        }
    }


    IEnumerator Interrupt(AudioClip with)
    {
        Debug.Log("Interrupting");

        GameObject S1 = getGameObject(CurrentSourceActive);
        GameObject S2 = getGameObject(CurrentSourceActive + 1);
        Debug.Log(S1);
        Debug.Log(S2);

        // Only one interruption runs at a time; a second call returns here without touching the
        // sources.
        if (Interrupted == true)
            yield break;

        Interrupted = true;
        S2.audio.PlayOneShot(with);

        StartCoroutine(FadeUpDown(S2.audio, S1.audio, 1));

        yield return new WaitForSeconds(1);


        // The 1 second fade-in is already over and EndInterrupt's fade back takes 1 more. A 10
        // second clip therefore waits 8 seconds here and ends as the music returns to full volume.
        float waitfor = with.length - 2;
        // Pausing rather than stopping lets EndInterrupt resume the music where it left off.
        S1.audio.Pause();
        if (waitfor > 0)
        {
            yield return new WaitForSeconds(waitfor);
        }
        StartCoroutine(EndInterrupt());
    }


    /// <summary>
    /// Maps the numbers 1 to 6 to their sources, and any other number falls back to Source1.
    /// </summary>
    GameObject getGameObject(int source)
    {
        if (source == 1)
            return Source1;

        if (source == 2)
            return Source2;

        if (source == 3)
            return Source3;

        if (source == 4)
            return Source4;

        if (source == 5)
            return Source5;

        if (source == 6)
            return Source6;

        return Source1;

    }

    IEnumerator EndInterrupt()
    {
        GameObject S1 = getGameObject(CurrentSourceActive);
        GameObject S2 = getGameObject(CurrentSourceActive + 1);

        // Acts only after Interrupt has set the flag, so an extra call does nothing.
        if (Interrupted == false)
            yield break;

        Interrupted = false;

        S1.audio.Play();

        StartCoroutine(FadeUpDown(S1.audio, S2.audio, 1));

        yield return new WaitForSeconds(1);

        S2.audio.Stop();
    }

    IEnumerator FadeUpDown(AudioSource up, AudioSource down, float duration)
    {

        float Volume = 0;

        // Each step adds the elapsed time divided by duration, so steps of 0.02 seconds with a
        // duration of 2 take 100 steps. The assignments after the loop then set the volumes to
        // exactly 1 and 0, removing any overshoot.
        while (Volume < 1)
        {
            Volume += Time.deltaTime / duration;
            up.volume = Volume;
            down.volume = 1 - Volume;
            yield return new WaitForFixedUpdate();
        }

        up.volume = 1;
        down.volume = 0;

    }
}
