/*
 * Runs a one-shot pike trap. When the object named "Player" enters the trigger while it is
 * enabled, `clawPlayer` freezes the player's controller, spawns a stabbing pike and vine dust at
 * the player, and bursts this object's dust emitters at the player's position. It also sets
 * `dieAboveGround` on the player's damage component, then pins the player ragdoll to a bone of the
 * pike. A timed sequence then stops the particles, destroys the pike, re-enables the trap and
 * sends `reactivate` to every object in `resetObjects`. `event1Enabled` is what blocks a second
 * trigger while the sequence runs; `Update` does nothing.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class pikeActions : MonoBehaviour
{
    private GameObject player;
    private GameObject mcCamera;
    private GameObject robotArm;
    /// <summary>
    /// Prefab cloned for each strike. When it is unset, the clone, its animation and the ragdoll
    /// pinning are all skipped.
    /// </summary>
    public Transform pike;
    private Transform stabbingPike;
    public Transform vineDust;
    private Transform vineDustParticles;
    private float eventDuration = 7f;
    private float event1Time;
    private bool event1Active;
    private bool event1Enabled = true;
    public float strikeSpeed = 2f;
    private int stage;
    private Vector3 origPosition;
    private Quaternion origRotation;
    /// <summary>
    /// Objects told to `reactivate` at the end of each strike. `rootBlast` defines a method with
    /// that name.
    /// </summary>
    public GameObject[] resetObjects;

    public virtual void Start()
    {
        mcCamera = GameObject.Find("/MasterCameraRig");
        robotArm = GameObject.Find("/Player/robotArm");
        player = GameObject.Find("/Player");
    }

    public virtual void Update()
    {
    }

    public virtual IEnumerator clawPlayer()
    {
        audio.Play();
        RuntimeServices.SetProperty(player.GetComponent("LPThirdPersonController"), "Frozen", true);
        if ((bool)pike)
        {
            stabbingPike = (Transform)UnityEngine.Object.Instantiate(
                    (pike),
                    player.transform.position,
                    player.transform.rotation);
            // Enumerating a Transform yields only its direct children, so the layer is set on the
            // pike root and one level below, not on deeper descendants.
            stabbingPike.gameObject.layer = 15;
            var childEnumerator = UnityRuntimeServices.GetEnumerator(stabbingPike.transform);
            while (childEnumerator.MoveNext())
            {
                var child = (Transform)childEnumerator.Current;
                {
                    child.gameObject.layer = 15;
                    UnityRuntimeServices.Update(childEnumerator, child);
                }
            }

            stabbingPike.gameObject.name = "stabbingPike";
            stabbingPike.transform.gameObject.animation["pikeStab1"].speed = 3f;
            // `ClampForever` holds the last frame, so the pike stays extended until it is
            // destroyed.
            stabbingPike.transform.gameObject.animation["pikeStab1"].wrapMode = WrapMode.ClampForever;
            stabbingPike.transform.gameObject.animation.Play("pikeStab1");
        }

        if ((bool)vineDust)
        {
            vineDustParticles = (Transform)UnityEngine.Object.Instantiate(
                    (vineDust),
                    player.transform.position,
                    player.transform.rotation);
            vineDustParticles.transform.particleEmitter.emit = true;
        }

        // Both dust emitters are children of this trap but are moved to the player before
        // emitting.
        transform.Find("DustParticles").position = player.transform.position;
        transform.Find("BigDustParticles").position = player.transform.position;
        transform.Find("DustParticles").particleEmitter.emit = true;
        event1Time = Time.time;
        event1Active = true;
        // The coroutine runs synchronously up to its first yield, so this flag is already false
        // before any further `OnTriggerEnter` can start a second strike.
        event1Enabled = false;
        transform.Find("BigDustParticles").particleEmitter.emit = true;
        RuntimeServices.SetProperty(player.GetComponent("characterDamage"), "dieAboveGround", true);
        yield return typeof(WaitForEndOfFrame);
        var thisZombie = transform.parent;
        var ragdoll = GameObject.Find("/PlayerRagdollFly(Clone)");
        var ragdollSpine = GameObject.Find(
                "/PlayerRagdollFly(Clone)/Armature_001/master/spine_base");
        if ((bool)pike)
        {
            // This relies on `stabbingPike` from the earlier `pike` branch; both blocks test the
            // same field.
            var vineBone = stabbingPike.transform.Find("Armature/Bone/Bone_001/Bone_002");
            // The spine is placed on the bone before the joint is connected, so the joint does not
            // drag it across the scene.
            ragdollSpine.transform.position = vineBone.transform.position;
            var configJoint = (ConfigurableJoint)vineBone.GetComponent(typeof(ConfigurableJoint));
            configJoint.connectedBody = ragdollSpine.rigidbody;
        }
        FadeInOrOut.FadeAndLoadLevel(true, new Color(0.2f, 0f, 0f, 0.5f), 0.5f, 0f);
        // Timeline after the frame wait: small and vine dust stop at 0.25 s, big dust at 1.25 s,
        // and the pike is destroyed at 5 s.
        yield return new WaitForSeconds(0.25f);
        transform.Find("DustParticles").particleEmitter.emit = false;
        if ((bool)vineDust)
            vineDustParticles.transform.particleEmitter.emit = false;
        // Big dust runs 1 s longer than the small dust.
        yield return new WaitForSeconds(1f);
        transform.Find("BigDustParticles").particleEmitter.emit = false;
        yield return new WaitForSeconds(3.75f);
        if ((bool)pike)
            UnityEngine.Object.Destroy(stabbingPike.gameObject);
        // Re-arms about 5 s after the strike, just after the pike is removed.
        event1Active = false;
        event1Enabled = true;
        var resetEnumerator = resetObjects.GetEnumerator();
        while (resetEnumerator.MoveNext())
        {
            var target = (GameObject)resetEnumerator.Current;
            {
                // `DontRequireReceiver` lets objects without a `reactivate` method be listed
                // without raising an error.
                target.SendMessage("reactivate", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player" && event1Enabled)
        {
            StartCoroutine_Auto(clawPlayer());
        }
    }

}
