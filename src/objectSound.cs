/*
 * Drives the attached audio source's volume from the rigidbody's speed, so a moving object is
 * heard and a slowing one fades out; with no rigidbody nothing changes.
 */
using System;
using UnityEngine;

[Serializable]
public class objectSound : MonoBehaviour
{
    public float maxVolume;
    public float accelDamping;

    public objectSound()
    {
        maxVolume = 1f;
        accelDamping = 1f;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if ((bool)transform.rigidbody)
        {
            if (transform.rigidbody.velocity.magnitude >= 0.3f)
            {
                if (audio.volume >= maxVolume)
                {
                    audio.volume = maxVolume;
                }
                else
                {
                    // Volume follows speed: 1 unit/s with accelDamping 1 gives 0.5. Once the
                    // volume reaches maxVolume it is held there while speed stays at or above 0.3.
                    audio.volume = transform.rigidbody.velocity.magnitude * 0.5f * accelDamping;
                }
            }
            else if (audio.volume > 0)
            {
                // Below 0.3 units/s the volume drops by 1 per second and snaps to 0 under 0.1.
                audio.volume = audio.volume - Time.deltaTime;
                if (audio.volume < 0.1f)
                {
                    audio.volume = 0;
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
