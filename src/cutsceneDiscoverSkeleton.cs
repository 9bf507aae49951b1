/*
 * Plays a timed skeleton-discovery cutscene the first time the player enters this trigger.
 * startEvent1 freezes the player, starts two audio sources, turns the camera effects on, disables
 * the rig's MasterCamera and MCScroll scripts and stamps event1Time. LateUpdate then steps a stage
 * counter against that time and, after 31 s, starts endEvent1. endEvent1 reverses those changes
 * and removes this component. Components are reached through Boo's RuntimeServices.SetProperty by
 * member name, not through typed casts.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class cutsceneDiscoverSkeleton : MonoBehaviour
{
    public cutsceneDiscoverSkeleton()
    {
        event1Enabled = true;
        slewSpeed = 1f;
    }

    public virtual void Start()
    {
        // These are cached once; startEvent1 and endEvent1 both dereference them without checks.
        mcCamera = GameObject.Find("/MasterCameraRig");
        camera2 = GameObject.Find(
            "/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
        player = GameObject.Find("/Player");
    }

    public virtual void LateUpdate()
    {
        if (event1Active)
        {
            // Stages advance from 0 to 1 at 12 s, to 2 at 22 s, to 3 at 24 s, to 4 at 25 s and to
            // 5 at 27 s after event1Time. The blocks run in order within one frame, so a single
            // long frame can pass several thresholds.
            if (stage == 0)
            {
                if (Time.time > event1Time + 12 && stage == 0)
                {
                    stage = 1;
                }
            }

            if (stage == 1)
            {
                if (Time.time > event1Time + 22 && stage == 1)
                {
                    stage = 2;
                }
            }

            if (stage == 2)
            {
                if (Time.time > event1Time + 24 && stage == 2)
                {
                    stage = 3;
                }
            }

            if (stage == 3)
            {
                if (Time.time > event1Time + 25 && stage == 3)
                {
                    stage = 4;
                }
            }

            if (stage == 4)
            {
                if (Time.time > event1Time + 27 && stage == 4)
                {
                    stage = 5;
                }
            }

            // This fires about 31.5 s after the trigger, because event1Time is stamped after the
            // first 0.5 s wait.
            if (Time.time > event1Time + 31 && !endingNow)
            {
                StartCoroutine(endEvent1());
            }
        }
    }

    public virtual IEnumerator startEvent1()
    {
        // Both sounds start at trigger time, before the fade. event1Enabled is cleared in the same
        // frame, so later trigger entries do nothing.
        audio.Play();
        cutsceneMusic.audio.Play();
        event1Enabled = false;
        // SetProperty looks up the member by name when this line runs, not at compile time.
        RuntimeServices.SetProperty(player.GetComponent("LPThirdPersonController"), "Frozen", true);
        player.animation.Play("Standing");
        GameObject.Find("BootDust").particleEmitter.emit = false;
        FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        if (GameObject.Find("/FadeInOut"))
        {
            Destroy(GameObject.Find("/FadeInOut"));
        }

        FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0);
        event1Active = true;
        // The LateUpdate clock starts here, half a second after the trigger.
        event1Time = Time.time;
        // The cutscene turns the post effects on and raises bloomIntensity to 3.
        RuntimeServices.SetProperty(camera2.GetComponent("SunShafts"), "enabled", true);
        RuntimeServices.SetProperty(camera2.GetComponent("SSAOEffect"), "enabled", true);
        RuntimeServices.SetProperty(camera2.GetComponent("BloomAndLensFlares"), "bloomIntensity", 3f);
        RuntimeServices.SetProperty(mcCamera.GetComponent("MasterCamera"), "enabled", false);
        RuntimeServices.SetProperty(mcCamera.GetComponent("MCScroll"), "enabled", false);
        // The player is placed at playerWaypoint facing yaw 78, with a 40° lens. Nothing in this
        // class moves the camera rig itself.
        player.transform.position = playerWaypoint.position;
        player.transform.rotation = Quaternion.Euler(0, 78, 0);
        camera2.camera.fieldOfView = 40;
    }

    public virtual IEnumerator endEvent1()
    {
        // endingNow is set before the first yield, so LateUpdate's 31 s check cannot start a
        // second copy during the 0.5 s wait.
        endingNow = true;
        FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        if (GameObject.Find("/FadeInOut"))
        {
            Destroy(GameObject.Find("/FadeInOut"));
        }

        FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0);
        // Unfreezes the player, points their movement along their facing, and gives the rig back
        // to MasterCamera and MCScroll.
        RuntimeServices.SetProperty(player.GetComponent("LPThirdPersonController"), "Frozen", false);
        RuntimeServices.SetProperty(player.GetComponent("LPThirdPersonController"), "moveDirection",
            player.transform.TransformDirection(Vector3.forward));
        RuntimeServices.SetProperty(mcCamera.GetComponent("MasterCamera"), "enabled", true);
        RuntimeServices.SetProperty(mcCamera.GetComponent("MCScroll"), "enabled", true);
        // The lens and the effects set in startEvent1 go back to gameplay values, as the skeleton
        // cutscene leaves them.
        RuntimeServices.SetProperty(camera2.GetComponent("SunShafts"), "enabled", false);
        RuntimeServices.SetProperty(camera2.GetComponent("SSAOEffect"), "enabled", false);
        RuntimeServices.SetProperty(camera2.GetComponent("BloomAndLensFlares"), "bloomIntensity", 1.5f);
        camera2.camera.fieldOfView = 60;
        // Destroying this component ends LateUpdate and trigger handling for good.
        event1Active = false;
        Destroy(this);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // event1Enabled is true from construction until startEvent1 clears it.
        if (other.gameObject.name == "Player" && event1Enabled)
        {
            StartCoroutine(startEvent1());
        }
    }

    private GameObject mcCamera;

    private GameObject camera2;

    private GameObject player;

    public Transform cameraWaypoint;

    public Transform cameraWaypoint2;

    public Transform cameraWaypoint3;

    public Transform cameraWaypoint4;

    public Transform cameraWaypoint5;

    public Transform cameraWaypoint6;

    public Transform playerWaypoint;

    public GameObject logFile;

    public GameObject cutsceneMusic;

    private float slewSpeed;

    private float event1Time;

    /// <summary>
    /// This is true from just after the first fade wait in startEvent1 until endEvent1 finishes.
    /// </summary>
    private bool event1Active;

    private bool event1Enabled;

    private int stage;

    private Vector3 lookTarget;
    private bool endingNow;
}
