/*
 * Keeps one persistent background-music object across scene loads, plays its tracks in turn, and
 * mutes them while paused. The first instance registers in the static field and survives loads;
 * later copies destroy themselves. Update moves to the next track when the current one stops while
 * unpaused, and stores, zeroes and later restores volumes around a pause. Other scripts drive it
 * through the public paused flag or ChangePause.
 */
using UnityEngine;

public class BGMSingleton : MonoBehaviour
{
    public static BGMSingleton bGMSingleton;
    public AudioSource[] bgm;

    public int trackNumber;
    public bool paused;
    /// <summary>
    /// Volumes saved when a pause starts; null means none are saved, so the snapshot is taken once
    /// per pause.
    /// </summary>
    float[] volumes;


    private void Start()
    {
        if (bGMSingleton == null)
        {
            DontDestroyOnLoad(this.gameObject);
            bGMSingleton = this;

            if (!paused)
            {
                bgm[trackNumber].Play();
            }
        }
        else if (bGMSingleton != this)
        {
            Destroy(this.gameObject);
        }
    }

    private void Update()
    {
        if (!bgm[trackNumber].isPlaying && !paused)
        {
            if (trackNumber < bgm.Length)
            {
                // Example: with three tracks and track 2 ending, this gives 3, which wraps to 0.
                trackNumber++;
                if (trackNumber == bgm.Length)
                {
                    trackNumber = 0;
                }
            }

            if (!paused)
            {
                bgm[trackNumber].Play();
            }
        }

        // Pausing keeps each source's volume and zeroes it; unpausing gives the volumes back and
        // holds bgm[0] at 0.4.
        if (paused)
        {
            if (volumes == null)
            {
                volumes = new float[bgm.Length];
                for (int i = 0; i < bgm.Length; i++)
                {
                    volumes[i] = bgm[i].volume;
                }
            }
            foreach(AudioSource bg in bgm)
            {
                bg.volume = 0;
            }
        }
        else
        {
            if (volumes != null)
            {
                for (int i = 0; i < bgm.Length; i++)
                {
                    bgm[i].volume = volumes[i];
                }
                volumes = null;
            }
            bgm[0].volume = 0.4f;
        }
    }

    public void ChangePause()
    {
        if (bgm[trackNumber].isPlaying)
        {
            bgm[trackNumber].Pause();
            paused = true;
            
        }
        else if (!bgm[trackNumber].isPlaying)
        {
            bgm[trackNumber].Play();
            paused = false;
        }
    }
}
