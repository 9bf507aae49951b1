/*
 * When the object named "Player" first enters, fades out a set of objects, lights and sounds.
 * fadeOut starts iTween alpha tweens on fadeObject and on the direct children of fadeObject2 to
 * fadeObject5. These tweens name destroy as their completion call, and their colliders are removed
 * at once. fadeOut also sets flags that Update reads each frame to dim up to three lights and two
 * sounds, and each flag clears when its level reaches zero. canFade keeps the whole sequence to
 * one run.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class fadeOutObject : MonoBehaviour
{
    public GameObject fadeObject;
    public GameObject fadeObject2;
    public GameObject fadeObject3;
    public GameObject fadeObject4;
    public GameObject fadeObject5;
    public GameObject fadeLight1;
    public GameObject fadeLight2;
    public GameObject fadeLight3;
    public GameObject fadeSound;
    public GameObject fadeSound2;
    public Transform particleObject;
    public float fadeOutTime = 3f;
    /// <summary>
    /// Cleared on the first player entry, so later entries do nothing.
    /// </summary>
    bool canFade = true;
    /// <summary>
    /// These flags are set by fadeOut and cleared by Update once their light or sound is at 0.05 or
    /// below.
    /// </summary>
    bool doFade1;
    bool doFade2;
    bool doFade3;
    bool doSoundFade;
    bool doSoundFade2;

    public void Start()
    {
    }

    public void Update()
    {
        if (doFade1)
        {
            // Each frame removes half the intensity per second, an exponential decay. Example:
            // from 1.0, reaching 0.05 takes about ln(20)/0.5 ≈ 6 s.
            if (!(fadeLight1.light.intensity <= 0.05f))
            {
                fadeLight1.light.intensity = fadeLight1.light.intensity - (fadeLight1.light.intensity * 0.5f * Time.deltaTime);
            }
            else
            {
                // The decay never reaches zero on its own, so the threshold snaps it to 0 and ends
                // the fade.
                fadeLight1.light.intensity = 0;
                doFade1 = false;
            }
        }
        if (doFade2)
        {
            if (!(fadeLight2.light.intensity <= 0.05f))
            {
                fadeLight2.light.intensity = fadeLight2.light.intensity - (fadeLight2.light.intensity * 0.5f * Time.deltaTime);
            }
            else
            {
                fadeLight2.light.intensity = 0;
                doFade2 = false;
            }
        }
        if (doFade3)
        {
            if (!(fadeLight3.light.intensity <= 0.05f))
            {
                fadeLight3.light.intensity = fadeLight3.light.intensity - (fadeLight3.light.intensity * 0.5f * Time.deltaTime);
            }
            else
            {
                fadeLight3.light.intensity = 0;
                doFade3 = false;
            }
        }
        if (doSoundFade)
        {
            if (!(fadeSound.audio.volume <= 0.05f))
            {
                // Volume falls linearly at 1 per second, so a volume of 1 reaches the threshold
                // after about 0.95 s, and the source is then stopped.
                fadeSound.audio.volume = fadeSound.audio.volume - Time.deltaTime;
            }
            else
            {
                fadeSound.audio.volume = 0;
                fadeSound.audio.Stop();
                doSoundFade = false;
            }
        }
        if (doSoundFade2)
        {
            if (!(fadeSound2.audio.volume <= 0.05f))
            {
                fadeSound2.audio.volume = fadeSound2.audio.volume - Time.deltaTime;
            }
            else
            {
                fadeSound2.audio.volume = 0;
                fadeSound2.audio.Stop();
                doSoundFade2 = false;
            }
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player" && canFade)
        {
            fadeOut();
            canFade = false;
            // Optional effect; the referenced object needs a ParticleSystem component.
            if (particleObject)
            {
                particleObject.particleSystem.Play();
            }
            if (this.audio)
            {
                this.audio.Play();
            }
        }
    }

    public void fadeOut()
    {
        // fadeObject is used without a null check, unlike the other slots, so it must be assigned.
        // The tween asks for a method named destroy when it completes.
        iTween.FadeTo(fadeObject, new Hashtable { { "alpha", 0 }, { "time", fadeOutTime }, { "onComplete", "destroy" } });
        // The collider goes at once, so the fading object stops blocking and triggering while it
        // is still visible.
        if (fadeObject.collider)
        {
            Destroy(fadeObject.collider);
        }
        if (fadeObject2)
        {
            // Only the direct children of fadeObject2 get a tween and lose their collider here;
            // the parent object itself does not.
            var i = UnityRuntimeServices.GetEnumerator(fadeObject2.transform);
            while (i.MoveNext())
            {
                var child = (i.Current as Transform);
                iTween.FadeTo(child.gameObject, new Hashtable { { "alpha", 0 }, { "time", fadeOutTime }, { "onComplete", "destroy" } });
                UnityRuntimeServices.Update(i, child);
                if (child.gameObject.collider)
                {
                    Destroy(child.gameObject.collider);
                    UnityRuntimeServices.Update(i, child);
                }
            }
        }
        if (fadeObject3)
        {
            var i3 = UnityRuntimeServices.GetEnumerator(fadeObject3.transform);
            while (i3.MoveNext())
            {
                var child3 = (i3.Current as Transform);
                iTween.FadeTo(child3.gameObject, new Hashtable { { "alpha", 0 }, { "time", fadeOutTime }, { "onComplete", "destroy" } });
                UnityRuntimeServices.Update(i3, child3);
                if (child3.gameObject.collider)
                {
                    Destroy(child3.gameObject.collider);
                    UnityRuntimeServices.Update(i3, child3);
                }
            }
        }
        if (fadeObject4)
        {
            var i4 = UnityRuntimeServices.GetEnumerator(fadeObject4.transform);
            while (i4.MoveNext())
            {
                var child4 = (i4.Current as Transform);
                iTween.FadeTo(child4.gameObject, new Hashtable { { "alpha", 0 }, { "time", fadeOutTime }, { "onComplete", "destroy" } });
                UnityRuntimeServices.Update(i4, child4);
                if (child4.gameObject.collider)
                {
                    Destroy(child4.gameObject.collider);
                    UnityRuntimeServices.Update(i4, child4);
                }
            }
        }
        if (fadeObject5)
        {
            var i5 = UnityRuntimeServices.GetEnumerator(fadeObject5.transform);
            while (i5.MoveNext())
            {
                var child5 = (i5.Current as Transform);
                iTween.FadeTo(child5.gameObject, new Hashtable { { "alpha", 0 }, { "time", fadeOutTime }, { "onComplete", "destroy" } });
                UnityRuntimeServices.Update(i5, child5);
                if (child5.gameObject.collider)
                {
                    Destroy(child5.gameObject.collider);
                    UnityRuntimeServices.Update(i5, child5);
                }
            }
        }
        // Light and sound fades only start for assigned slots; Update picks them up from the next
        // frame.
        if (fadeLight1)
        {
            doFade1 = true;
        }
        if (fadeLight2)
        {
            doFade2 = true;
        }
        if (fadeLight3)
        {
            doFade3 = true;
        }
        if (fadeSound)
        {
            doSoundFade = true;
        }
        if (fadeSound2)
        {
            doSoundFade2 = true;
        }
    }

    /// <summary>
    /// Completion target named in the tweens; it removes the whole GameObject this component is on.
    /// </summary>
    public void destroy()
    {
        Destroy(gameObject);
    }
}
