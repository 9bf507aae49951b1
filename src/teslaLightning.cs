/*
 * While lightActive is set, this flickers a light in cycles of maxFlickerSpeed seconds. It starts
 * the particle system and the sound at the start of each cycle, and eases the light intensity
 * toward maxLightIntensity while on and toward minLightIntensity while off.
 */
using System;
using UnityEngine;

[Serializable]
public class teslaLightning : MonoBehaviour
{
    public bool lightActive;
    public float minFlickerSpeed;
    public float maxFlickerSpeed;
    public float minLightIntensity;
    public float maxLightIntensity;
    private float lastChange;
    private bool lightOn;

    public teslaLightning()
    {
        minFlickerSpeed = 0.05f;
        maxFlickerSpeed = 0.1f;
        maxLightIntensity = 1.5f;
    }

    public virtual void Update()
    {
        if (lightActive)
        {
            // The lightOn check makes the particles and the sound start only once per cycle. With
            // the defaults, the light counts as on for the first 0.05 s of each 0.1 s cycle.
            if ((Time.time < (lastChange + minFlickerSpeed)) && (lightOn == false))
            {
                particleSystem.Play();
                audio.Play();
                lightOn = true;
            }
            if (Time.time > (lastChange + minFlickerSpeed))
            {
                lightOn = false;
            }
            if (Time.time > (lastChange + maxFlickerSpeed))
            {
                lastChange = Time.time;
            }
            if (lightOn && (light.intensity < maxLightIntensity))
            {
                // Each frame closes 3.75 × deltaTime of the remaining gap, which is about 6% at 60
                // frames per second.
                light.intensity = light.intensity + ((maxLightIntensity - light.intensity) * 0.25f * Time.deltaTime * 15);
            }
            if ((lightOn == false) && (light.intensity > minLightIntensity))
            {
                light.intensity = light.intensity - ((light.intensity - minLightIntensity) * 0.25f * Time.deltaTime * 15);
            }
        }
    }

    public virtual void Main()
    {
    }
}
