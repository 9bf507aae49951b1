/*
 * Runs a carnivorous-flower trap that kills the player if they stay inside its trigger too long.
 * When the object named "Player" enters while the trap is enabled and idle, the flower records the
 * entry time, plays an alert animation and sound, and fades the `_Blend` value of its child
 * skinned meshes from 1 to 0. If the player is still inside after `triggerTimeout` seconds,
 * `Update` starts `clawPlayer`, which strikes, pins the player ragdoll to the flower and then
 * resets. Leaving earlier fades `_Blend` back up instead. The trigger callbacks, `Update` and the
 * coroutine coordinate only through the `playerInFlower`, `strikingNow` and `event1Active` flags.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class flowerActions : MonoBehaviour
{
    private GameObject player;
    private GameObject mcCamera;
    private GameObject robotArm;
    private float eventDuration = 7f;
    private float event1Time;
    private bool event1Active;
    private bool event1Enabled = true;
    private int stage;
    private Vector3 origPosition;
    private Quaternion origRotation;

    public AudioClip alertedSound;
    public AudioClip strikeSound;

    /// <summary>
    /// Time stamps for the two fades: `enterTime` drives the fall of `_Blend` and `exitTime` drives
    /// its rise.
    /// </summary>
    private float enterTime;
    private float exitTime;

    /// <summary>
    /// Seconds the player may stay inside before the strike starts.
    /// </summary>
    private float triggerTimeout = 4f;

    private bool playerInFlower;

    /// <summary>
    /// Current `_Blend` value pushed to every child skinned mesh; 1 at entry, 0 when fully faded.
    /// </summary>
    private float matLerp;

    private bool strikingNow;

    public virtual void Start()
    {
        mcCamera = GameObject.Find("/MasterCameraRig");
        robotArm = GameObject.Find("/Player/robotArm");
        player = GameObject.Find("/Player");
        animation["FlowerAttacking"].wrapMode = WrapMode.ClampForever;
        animation["FlowerReady"].wrapMode = WrapMode.Loop;
    }

    public virtual void Update()
    {
        // Fires once per stay. For example, entering at t=10 with the 4 s timeout strikes on the
        // first frame after t=14. Clearing `playerInFlower` and setting `event1Active` stops this
        // branch from firing again and makes `OnTriggerEnter` ignore the player until `clawPlayer`
        // finishes.
        if (!event1Active && playerInFlower && !(Time.time - enterTime <= triggerTimeout))
        {
            StartCoroutine_Auto(clawPlayer());
            playerInFlower = false;
            event1Active = true;
            strikingNow = true;
        }

        Component[] components;

        // Fade-out runs while the player is inside or a strike is underway, and stops once
        // `matLerp` reaches 0. `Mathf.Lerp` clamps its factor, so 0.5 s after entry gives 0.5 and
        // anything past 1 s gives 0.
        if ((playerInFlower || strikingNow) && !(matLerp <= 0f))
        {
            matLerp = Mathf.Lerp(1f, 0f, (Time.time - enterTime) / 1f);
            // Renderers are fetched again on every frame of the fade, so meshes added or removed
            // under the flower are picked up.
            components = transform.gameObject.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
            var rendererEnumerator = components.GetEnumerator();
            while (rendererEnumerator.MoveNext())
            {
                var col = (SkinnedMeshRenderer)rendererEnumerator.Current;
                {
                    col.gameObject.renderer.material.SetFloat("_Blend", matLerp);
                }
            }
        }

        // Fade-in after leaving lasts 2 s and is computed from `exitTime` alone, not from the
        // current `matLerp`. For example, 1 s after leaving, `_Blend` is 0.5.
        if (!playerInFlower && !strikingNow && !(matLerp >= 1f))
        {
            matLerp = Mathf.Lerp(0f, 1f, (Time.time - exitTime) / 2f);
            components = transform.gameObject.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
            var rendererEnumerator = components.GetEnumerator();
            while (rendererEnumerator.MoveNext())
            {
                var col = (SkinnedMeshRenderer)rendererEnumerator.Current;
                {
                    col.gameObject.renderer.material.SetFloat("_Blend", matLerp);
                }
            }
        }
    }

    public virtual IEnumerator clawPlayer()
    {
        animation.Play("FlowerAttacking");
        if ((bool)strikeSound)
        {
            AudioSource.PlayClipAtPoint(strikeSound, transform.position);
        }

        // The ragdoll is looked up by name only after the following yield, so it must exist by the
        // time the coroutine resumes.
        RuntimeServices.SetProperty(player.GetComponent("characterDamage"), "dieAboveGround", true);
        yield return typeof(WaitForEndOfFrame);
        var thisFlower = transform;
        var ragdoll = GameObject.Find("/PlayerRagdollFly(Clone)");
        var ragdollSpine = GameObject.Find(
                "/PlayerRagdollFly(Clone)/Armature_001/master/spine_base");
        var flowerCenter = thisFlower.Find("anchorPoint");
        // The spine is moved onto the anchor before it is connected to the joint, so the joint
        // starts at rest on the flower's centre.
        ragdollSpine.transform.position = flowerCenter.transform.position;
        ragdollSpine.transform.rotation = flowerCenter.transform.rotation;
        var configJoint = (ConfigurableJoint)flowerCenter.GetComponent(typeof(ConfigurableJoint));
        configJoint.connectedBody = ragdollSpine.rigidbody;
        yield return new WaitForSeconds(0.25f);
        FadeInOrOut.FadeAndLoadLevel(true, new Color(0.2f, 0f, 0f, 0.5f), 0.5f, 0f);
        yield return new WaitForSeconds(1f);
        // After 0.25 + 1 + 3.5 s the attack plays backward at ten times speed. `strikingNow` is
        // cleared here, which lets the fade-in branch in `Update` take over.
        yield return new WaitForSeconds(3.5f);
        animation["FlowerAttacking"].speed = -10f;
        animation.Play("FlowerAttacking");
        strikingNow = false;
        yield return new WaitForSeconds(1f);
        animation["FlowerAttacking"].speed = 1f;
        animation.Play("FlowerReady");
        // Re-arms the trap about 5.75 s after the strike began.
        event1Active = false;
        event1Enabled = true;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player" && event1Enabled && !event1Active)
        {
            playerInFlower = true;
            enterTime = Time.time;
            // Resets to 1 so the fade-out condition in `Update`, `matLerp > 0`, holds again.
            matLerp = 1f;
            animation.CrossFade("FlowerAlerted");
            if ((bool)alertedSound)
            {
                AudioSource.PlayClipAtPoint(
                    alertedSound,
                    transform.position,
                    0.3f);
            }
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            playerInFlower = false;
            animation.CrossFade("FlowerReady");
            // Starts the 2 s fade-in clock. A strike already in progress is not cancelled by
            // leaving.
            exitTime = Time.time;
        }
    }

}
