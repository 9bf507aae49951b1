/*
 * Runs a root trap that stabs a pike up out of the ground once, then stays spent until
 * `reactivate` is called. Either the object named "Player" entering the trigger or another script
 * setting `activate` starts `doBlast`, and both paths clear `event1Enabled` first. `doBlast` waits
 * `startDelay`, starts three dust systems, the pike animation and audio. One second later it makes
 * the pike colliders solid and optionally lets `Update` fade the root meshes' `_Blend` from 0 to 1
 * over `duration`. `reactivate` undoes this: it turns the colliders back into triggers, retracts
 * the pike, resets `_Blend` to 0 and re-arms the trap.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class rootBlast : MonoBehaviour
{
    private bool event1Enabled = true;
    private GameObject player;
    private Transform particles1;
    private Transform particles2;
    private Transform particles3;
    public float startDelay = 1f;
    private Transform pike1;
    private Transform rootsWiggling;
    public Material livingMaterial;
    public Material deadMaterial;
    /// <summary>
    /// Refilled with every child skinned mesh renderer each time it is used.
    /// </summary>
    private Component[] rootMeshes;
    /// <summary>
    /// Length of the blend fade in seconds, measured from `startTime`.
    /// </summary>
    private float duration = 3f;
    private float lerp;
    private float startTime;
    private bool fadeMaterials;
    public bool fadeToDead = true;
    /// <summary>
    /// Set by other code to fire the trap without a trigger. It is cleared only when the trap
    /// actually fires.
    /// </summary>
    [HideInInspector]
    public bool activate;
    public bool hideWiggleRoots;
    public bool destroyOnFire = true;
    public bool slowMotion;

    public virtual void Start()
    {
        player = GameObject.Find("/Player");
        particles1 = transform.Find("rootDust1");
        particles2 = transform.Find("rootDust2");
        particles3 = transform.Find("rootDust3");
        pike1 = transform.Find("pikeBig1");
        rootsWiggling = transform.Find("rootsWiggling1");
        if (hideWiggleRoots)
        {
            // Destroyed up front. `doBlast` checks the same flag before touching `rootsWiggling`,
            // so the destroyed object is never used there.
            UnityEngine.Object.Destroy(rootsWiggling.gameObject);
        }
    }

    public virtual void Update()
    {
        if (fadeMaterials)
        {
            rootMeshes = transform.gameObject.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
            // `Mathf.Lerp` clamps, so with `duration` 3, 1.5 s in gives 0.5 and the value lands
            // exactly on 1f, which ends the fade below.
            lerp = Mathf.Lerp(0f, 1f, (Time.time - startTime) / duration);
            var meshEnumerator = rootMeshes.GetEnumerator();
            while (meshEnumerator.MoveNext())
            {
                var mesh = (SkinnedMeshRenderer)meshEnumerator.Current;
                {
                    mesh.gameObject.renderer.material.SetFloat("_Blend", lerp);
                }
            }

            if (lerp == 1f)
            {
                fadeMaterials = false;
            }
        }

        // A request made while the trap is spent stays set, so it fires on the first frame after
        // `reactivate` re-enables the trap.
        if (activate && event1Enabled)
        {
            StartCoroutine_Auto(doBlast());
            event1Enabled = false;
            activate = false;
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player" && event1Enabled)
        {
            StartCoroutine_Auto(doBlast());
            event1Enabled = false;
        }
    }

    public virtual IEnumerator doBlast()
    {
        yield return new WaitForSeconds(startDelay);
        particles1.transform.particleSystem.Play();
        particles2.transform.particleSystem.Play();
        particles3.transform.particleSystem.Play();
        // `Once` lets the stab play a single time.
        pike1.gameObject.animation["pikeStab1"].wrapMode = WrapMode.Once;
        if (!slowMotion)
        {
            // Normal stab speed is 1.5. `slowMotion` drops it to 0.25.
            pike1.gameObject.animation["pikeStab1"].speed = 1.5f;
        }
        else
        {
            pike1.gameObject.animation["pikeStab1"].speed = 0.25f;
        }

        pike1.gameObject.animation.Play("pikeStab1");
        audio.Play();
        yield return new WaitForSeconds(1f);
        // After the 1 s wait, each of the pike's colliders stops being a trigger so the raised
        // pike blocks movement physically.
        var pikeColliders = pike1.gameObject.GetComponentsInChildren(typeof(Collider));
        var colliderEnumerator = pikeColliders.GetEnumerator();
        while (colliderEnumerator.MoveNext())
        {
            var col = (Collider)colliderEnumerator.Current;
            {
                col.gameObject.collider.isTrigger = false;
            }
        }

        if (!hideWiggleRoots)
        {
            rootsWiggling.gameObject.collider.isTrigger = false;
            rootsWiggling.gameObject.animation.Stop();
        }

        // `startTime` is taken here, so the fade begins 1 s after the blast rather than at the
        // trigger.
        startTime = Time.time;
        if (fadeToDead)
        {
            fadeMaterials = true;
        }
    }

    public virtual void reactivate()
    {
        var pikeColliders = pike1.gameObject.GetComponentsInChildren(typeof(Collider));
        var colliderEnumerator = pikeColliders.GetEnumerator();
        while (colliderEnumerator.MoveNext())
        {
            var col = (Collider)colliderEnumerator.Current;
            {
                // Undoes `doBlast`, making the pike colliders triggers again.
                col.gameObject.collider.isTrigger = true;
            }
        }

        // Negative speed plays the stab backward at ten times speed, retracting the pike.
        pike1.gameObject.animation["pikeStab1"].speed = -10f;
        pike1.gameObject.animation.Play("pikeStab1");
        // The fade is stopped before `_Blend` is reset, so `Update` cannot overwrite the reset
        // with a higher value.
        fadeMaterials = false;
        rootMeshes = transform.gameObject.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
        var meshEnumerator = rootMeshes.GetEnumerator();
        while (meshEnumerator.MoveNext())
        {
            var mesh = (SkinnedMeshRenderer)meshEnumerator.Current;
            {
                mesh.gameObject.renderer.material.SetFloat("_Blend", 0f);
            }
        }

        event1Enabled = true;
    }

}
