/*
 * Runs a zombie arm that grabs the object named "Player" or a "glowRock" entering its trigger.
 * `OnTriggerEnter` sets `eatGlowRock` to pick the path and calls `clawPlayer`, which plays the
 * strike, starts dust and, for the player, freezes the controller and spawns vines and vine dust.
 * `clawPlayer` also stamps `event1Time`. `Update` then walks `stage` from 0 to 6, each step firing
 * once its time offset (divided by `strikeSpeed`) has passed. Along the way the arm kills the
 * player or grabs the rock, pins the ragdoll or rock to the arm's joint, and finally destroys this
 * zombie. On the player path it first spawns a replacement from `zombiePrefab` at the saved pose.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class zombieActions : MonoBehaviour
{
    private GameObject player;
    private GameObject mcCamera;
    private GameObject robotArm;
    public Transform vines;
    private Transform entanglingVines;
    public Transform vineDust;
    private Transform vineDustParticles;
    public Transform zombiePrefab;
    private Transform newZombie;
    private float eventDuration = 7f;
    private float event1Time;
    private bool event1Active;
    private bool event1Enabled = true;
    public float strikeSpeed = 2f;
    private int stage;
    private Vector3 origPosition;
    private Quaternion origRotation;
    /// <summary>
    /// Fingers `_Blend` starts at 1 and falls to 0 over 2 s after a strike.
    /// </summary>
    private float matLerp = 1f;
    private GameObject fingersMesh;
    private bool eatGlowRock;
    private GameObject targetRock;
    private GameObject rootsMesh;
    /// <summary>
    /// Set at stage 4, after which `rootsWiggling1` sinks each frame until the zombie is destroyed.
    /// </summary>
    private bool wiggleDrop;
    private float origRootsPos;

    public virtual void Start()
    {
        mcCamera = GameObject.Find("/MasterCameraRig");
        robotArm = GameObject.Find("/Player/robotArm");
        player = GameObject.Find("/Player");
        // The animations live on the parent; this object is a child carrying the trigger and dust
        // emitters.
        transform.parent.gameObject.animation["Waiting"].wrapMode = WrapMode.Loop;
        transform.parent.gameObject.animation["Strike"].wrapMode = WrapMode.Once;
        transform.parent.gameObject.animation["Strike"].speed = strikeSpeed;
        transform.parent.gameObject.animation.Play("Waiting");
        player.animation["Entangled"].speed = 2f;
        // The parent's starting pose, later used to place the replacement zombie.
        origPosition = transform.parent.transform.position;
        origRotation = transform.parent.transform.rotation;
    }

    public virtual void Update()
    {
        if (event1Active)
        {
            if (wiggleDrop)
            {
                rootsMesh = GameObject.Find("rootsWiggling1");
                var pos = rootsMesh.transform.position;
                // Sinks at 3 units per second, independent of frame rate.
                pos.y = rootsMesh.transform.position.y - Time.deltaTime * 3;
                rootsMesh.transform.position = pos;
            }

            if (!(matLerp <= 0f))
            {
                fingersMesh = GameObject.Find("FingersMesh");
                // For example, 1 s after the strike `_Blend` is 0.5. It stops updating once it
                // reaches 0.
                matLerp = Mathf.Lerp(1f, 0f, (Time.time - event1Time) / 2f);
                fingersMesh.gameObject.renderer.material.SetFloat("_Blend", matLerp);
            }

            // Each step needs the previous `stage` and then advances it, so steps run in order,
            // and a long frame can run several in one `Update`. With `strikeSpeed` 2 the steps
            // fire at 0.2, 0.875, 1.075, 1.275, 1.4 and 1.45 s, and the last at 6.45 s.
            if (event1Active && !(Time.time <= event1Time + 0.4f / strikeSpeed) && stage == 0)
            {
                transform.Find("DustParticles").particleEmitter.emit = false;
                stage++;
            }

            if (event1Active && !(Time.time <= event1Time + 1.75f / strikeSpeed) && stage == 1)
            {
                transform.Find("DustParticles").particleEmitter.emit = true;
                stage++;
            }

            if (event1Active && !(Time.time <= event1Time + 2.15f / strikeSpeed) && stage == 2)
            {
                transform.Find("BigDustParticles").particleEmitter.emit = true;
                if (!eatGlowRock)
                {
                    vineDustParticles.transform.particleEmitter.emit = false;
                }

                stage++;
            }

            if (event1Active && !(Time.time <= event1Time + 2.55f / strikeSpeed) && stage == 3)
            {
                if (!eatGlowRock)
                {
                    // On the player path, death is handed to the damage component here; the
                    // ragdoll it provides is used at the next stage.
                    RuntimeServices.SetProperty(player.GetComponent("characterDamage"), "dieThroughGround", true);
                }

                stage++;
            }

            if (event1Active && !(Time.time <= event1Time + 2.8f / strikeSpeed) && stage == 4)
            {
                var thisZombie = transform.parent;
                // The arm's tip bone carries the joint that holds whatever is grabbed.
                var zombieArm = thisZombie.transform.Find("ZombieArm/Bone_019/Bone_020/Bone_021/Bone_022/Bone_023/Bone_024/Bone_025/Bone_026/Bone_027");
                var configJoint = (ConfigurableJoint)zombieArm.GetComponent(typeof(ConfigurableJoint));
                if (!eatGlowRock)
                {
                    var ragdoll = GameObject.Find("/PlayerRagdollSink(Clone)");
                    var ragdollSpine = GameObject.Find(
                            "/PlayerRagdollSink(Clone)/Armature_001/master/spine_base");
                    // The spine is moved onto the bone before it is connected, so the joint starts
                    // at rest.
                    ragdollSpine.transform.position = zombieArm.transform.position;
                    configJoint.connectedBody = ragdollSpine.rigidbody;
                }
                else
                {
                    targetRock.transform.position = zombieArm.transform.position;
                    configJoint.connectedBody = targetRock.rigidbody;
                    targetRock.layer = 11;
                }

                if (!eatGlowRock)
                {
                    // Plays the vine entangle backward at speed 3, pulling the vines away.
                    entanglingVines.transform.gameObject.animation["EntangleFromBelow"].speed = -3f;
                    entanglingVines.transform.gameObject.animation.Play("EntangleFromBelow");
                }

                wiggleDrop = true;
                rootsMesh = GameObject.Find("rootsWiggling1");
                // The roots' height is recorded as sinking begins, so the player path can restore
                // it at stage 6.
                origRootsPos = rootsMesh.transform.position.y;
                stage++;
            }

            if (event1Active && !(Time.time <= event1Time + 2.9f / strikeSpeed) && stage == 5)
            {
                if (!eatGlowRock)
                {
                    FadeInOrOut.FadeAndLoadLevel(true, new Color(0.2f, 0f, 0f, 0.5f), 0.5f, 0f);
                }

                transform.Find("DustParticles").particleEmitter.emit = false;
                transform.Find("BigDustParticles").particleEmitter.emit = false;
                stage = 6;
            }

            // Stage 6 does not advance `stage`. Destroying the parent, which contains this object,
            // ends further updates.
            if (event1Active && !(Time.time <= event1Time + 2.9f / strikeSpeed + 5f) && stage == 6)
            {
                fingersMesh.gameObject.renderer.material.SetFloat("_Blend", 1f);
                if (!eatGlowRock)
                {
                    // Only the player path restores the sunken roots and spawns a replacement
                    // zombie. The rock path just removes this one.
                    var pos = rootsMesh.transform.position;
                    pos.y = origRootsPos;
                    rootsMesh.transform.position = pos;
                    newZombie = (Transform)UnityEngine.Object.Instantiate(
                            (zombiePrefab),
                            origPosition,
                            origRotation);
                    // Named "zombie" so the new copy matches the one being replaced.
                    newZombie.gameObject.name = "zombie";
                    UnityEngine.Object.Destroy(entanglingVines.gameObject);
                    UnityEngine.Object.Destroy(vineDustParticles.gameObject);
                    UnityEngine.Object.Destroy(transform.parent.gameObject);
                }
                else
                {
                    UnityEngine.Object.Destroy(transform.parent.gameObject);
                }
            }
        }
    }

    public virtual void clawPlayer()
    {
        // Plays on both paths; only the player path below freezes and entangles the player.
        transform.parent.gameObject.animation.Play("Strike");
        audio.Play();
        if (!eatGlowRock)
        {
            RuntimeServices.SetProperty(player.GetComponent("LPThirdPersonController"), "Frozen", true);
            player.animation.Play("Entangled");
            if ((bool)vines)
            {
                entanglingVines = (Transform)UnityEngine.Object.Instantiate(
                        (vines),
                        player.transform.position,
                        player.transform.rotation);
                entanglingVines.gameObject.layer = 15;
                // Parented to the player, so the vines follow the player's transform.
                entanglingVines.gameObject.transform.parent = player.transform;
                // Speed 3 is set here; stage 4 later plays the same clip at -3 to retract it.
                entanglingVines.transform.gameObject.animation["EntangleFromBelow"].speed = 3f;
            }

            if ((bool)vineDust)
            {
                vineDustParticles = (Transform)UnityEngine.Object.Instantiate(
                        (vineDust),
                        player.transform.position,
                        player.transform.rotation);
                vineDustParticles.transform.particleEmitter.emit = true;
            }
        }

        transform.Find("DustParticles").particleEmitter.emit = true;
        // Starting the timeline is the last step. `event1Enabled` is not set back to true in the
        // shown code, so each zombie strikes at most once before it is replaced.
        event1Time = Time.time;
        event1Active = true;
        event1Enabled = false;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // A player hit while the zombie is active or disabled is ignored and does not fall through
        // to the rock branch.
        if (other.gameObject.name == "Player" && !event1Active)
        {
            if (event1Enabled)
            {
                eatGlowRock = false;
                clawPlayer();
            }
        }
        else if (other.gameObject.name == "glowRock" && !event1Active && event1Enabled)
        {
            // The rock is remembered so stage 4 can attach it to the arm.
            eatGlowRock = true;
            targetRock = other.gameObject;
            clawPlayer();
        }
    }

    /// <summary>
    /// Copies world position and rotation from `src` to `dst`, then recurses into each direct child
    /// of `dst` that has a direct child of the same name under `src`. Children without such a match
    /// keep their transforms.
    /// </summary>
    static public void CopyTransformsRecurse(Transform src, Transform dst)
    {
        dst.position = src.position;
        dst.rotation = src.rotation;
        var childEnumerator = UnityRuntimeServices.GetEnumerator(dst);
        while (childEnumerator.MoveNext())
        {
            var child = (Transform)childEnumerator.Current;
            {
                var curTarget = src.Find(child.name);
                UnityRuntimeServices.Update(childEnumerator, child);
                if ((bool)curTarget)
                {
                    CopyTransformsRecurse(curTarget, child);
                    UnityRuntimeServices.Update(childEnumerator, child);
                }
            }
        }
    }

}
