/*
 * Starts an audio source, either when the player enters the trigger or when another script sets
 * playFromRemote. It can then fade the sound in and, after loopTime seconds, fade it out and stop
 * it. musicPlaying is never reset, so each object plays its music at most once.
 */
using System;
using UnityEngine;

[Serializable]
public class playMusic : MonoBehaviour
{
    public int loopTime;
    public float fadeInTime;
    public float fadeInVolume;
    public float fadeOutTime;
    private bool musicPlaying;
    private float startTime;
    [HideInInspector]
    public bool musicDone;
    [HideInInspector]
    public bool playFromRemote;

    public playMusic()
    {
        fadeInVolume = 1f;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (musicPlaying && (fadeInTime > 0))
        {
            if (audio.volume < fadeInVolume)
            {
                audio.volume = audio.volume + (Time.deltaTime / fadeInTime);
            }
            else
            {
                // Zeroing fadeInTime ends the fade-in for good. With fadeInTime 2, the volume
                // rises 0.5 per second until it reaches fadeInVolume.
                fadeInTime = 0;
            }
        }
        if ((loopTime > 0) && musicPlaying && !musicDone)
        {
            if (Time.time > (startTime + loopTime))
            {
                if (audio.volume > 0)
                {
                    audio.volume = audio.volume - (Time.deltaTime / fadeOutTime);
                }
                else
                {
                    audio.Stop();
                    // musicDone marks the fade-out as finished so this branch stops running.
                    musicDone = true;
                }
            }
        }
        if (playFromRemote)
        {
            playManually();
            // Cleared so that one remote request is handled once.
            playFromRemote = false;
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player" && !musicPlaying)
        {
            audio.Play();
            musicPlaying = true;
            startTime = Time.time;
        }
    }

    public virtual void playManually()
    {
        if (!musicPlaying)
        {
            audio.Play();
            musicPlaying = true;
            startTime = Time.time;
        }
    }

    public virtual void Main()
    {
    }
}
