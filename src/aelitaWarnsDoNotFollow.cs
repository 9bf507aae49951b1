/*
 * Runs a one-shot cutscene when the player walks into this object's trigger, or right after Start
 * when testOnStart is set. The aelitaWarning coroutine owns the sequence. It freezes the player,
 * disables the rig's MasterCamera and MCScroll scripts, places the rig and the player, and then
 * sets event1Active and event1Time. From that moment LateUpdate moves the camera on a clock
 * measured from event1Time. Meanwhile the coroutine keeps waiting, calls Aelita's AI, starts the
 * music and finally hands the rig and the player back to gameplay. The two run side by side and
 * share only event1Active, event1Time and stage.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class aelitaWarnsDoNotFollow : MonoBehaviour
{
    public aelitaWarnsDoNotFollow()
    {
        event1Enabled = true;
        slewSpeed = 1f;
    }

    public virtual void Start()
    {
        // These lookups come before the testOnStart call because aelitaWarning reads the player
        // and the rig parts as soon as it runs.
        player = GameObject.Find("/Player");
        mcCamera = GameObject.Find("/MasterCameraRig");
        camera1 = GameObject.Find(
            "/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
        rotationObject = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
        scroller = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
        aelita = GameObject.Find("/Aelita");
        
        if (testOnStart)
        {
            StartCoroutine(aelitaWarning());
        }
    }

    public virtual void LateUpdate()
    {
        if (event1Active)
        {
            if (stage == 0)
            {
                // In stage 0 the cameraWaypoint transform itself moves toward the player at one
                // unit per second, since MoveTowards never overshoots. The rig follows the
                // waypoint while facing the player, and the waypoint keeps its new position
                // afterwards.
                cameraWaypoint.position = Vector3.MoveTowards(cameraWaypoint.position, player.transform.position,
                    Time.deltaTime);
                mcCamera.transform.position = cameraWaypoint.position;
                mcCamera.transform.LookAt(player.transform.position);
            }

            // Six seconds after event1Time the shot cuts once to cameraWaypoint2, facing
            // cameraWaypoint3, with a wider 70° lens. Stage 1 does no per-frame work, and the
            // coroutine re-enables the gameplay camera at about 12 s, well before the 20 s
            // switch-off.
            if (Time.time > event1Time + 6 && stage == 0)
            {
                mcCamera.transform.position = cameraWaypoint2.position;
                mcCamera.transform.LookAt(cameraWaypoint3.position);
                camera1.camera.fieldOfView = 70;
                stage = 1;
            }

            if (Time.time > event1Time + 20 && stage == 1)
            {
                event1Active = false;
            }
        }
    }

    /// <summary>
    /// Only a collider whose object is named exactly Player starts the sequence.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            StartCoroutine(aelitaWarning());
        }
    }

    public virtual IEnumerator aelitaWarning()
    {
        // Removing this object's collider first keeps the trigger from starting the sequence
        // again.
        Destroy(collider);
        // Each cut below uses the same pattern: a call with false and 0.5, a 0.5 s wait, removal
        // of any /FadeInOut object, then a call with true and 1.5. The setup runs in the gap
        // between the two calls.
        FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        ((LPThirdPersonController) player.GetComponent("LPThirdPersonController")).Frozen = true;
        player.animation.Play("Standing");
        GameObject.Find("BootDust").particleEmitter.emit = false;
        if (GameObject.Find("/FadeInOut"))
        {
            Destroy(GameObject.Find("/FadeInOut"));
        }

        ((MasterCamera) mcCamera.GetComponent("MasterCamera")).enabled = false;
        ((MCScroll) mcCamera.GetComponent("MCScroll")).enabled = false;
        mcCamera.transform.position = cameraWaypoint.position;
        // Clearing the inner rotation and setting the scroller to z = -5 means that aiming the rig
        // root in LateUpdate also aims the camera child.
        rotationObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
        scroller.transform.localPosition = new Vector3
        {
            x = scroller.transform.localPosition.x,
            y = scroller.transform.localPosition.y,
            z = -5f
        };
        camera1.camera.fieldOfView = 50;
        // In test mode the player stays where they stood at Start instead of moving to
        // playerWaypoint.
        if (!testOnStart)
        {
            player.transform.position = playerWaypoint.position;
        }

        player.transform.rotation = Quaternion.Euler(0, 338, 0);
        // event1Time is taken after the setup, so every LateUpdate threshold and every wait below
        // counts from this frame.
        event1Active = true;
        event1Enabled = false;
        event1Time = Time.time;
        FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0);
        // Timeline from event1Time: the AI call at 7 s, music at 9 s, the fade-out at 11.5 s and
        // gameplay restored at 12 s.
        yield return new WaitForSeconds(7);
        ((AI) aelita.GetComponent("AI")).StartCoroutine(((AI) aelita.GetComponent("AI")).TellPlayerDontFollow(5f, "Run"));
        yield return new WaitForSeconds(2);
        // A Unity object converts to false when it is unassigned or destroyed, so the music step
        // is optional.
        if ((bool) targetMusic)
        {
            ((playMusic) targetMusic.GetComponent("playMusic")).playFromRemote = true;
        }

        yield return new WaitForSeconds(2.5f);
        FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        if (GameObject.Find("/FadeInOut"))
        {
            Destroy(GameObject.Find("/FadeInOut"));
        }
        ((LPThirdPersonController) player.GetComponent("LPThirdPersonController")).Frozen = false;
        ((LPThirdPersonController) player.GetComponent("LPThirdPersonController")).moveDirection = player.transform.TransformDirection(Vector3.forward);
        // The rig returns to the player with zero local rotation, a 60° lens and the scroller at
        // -5. MasterCamera then gets hRotation 0, the rotation point's current pitch as vRotation
        // and a distance of 8 before both scripts are re-enabled.
        mcCamera.transform.position = player.transform.position;
        mcCamera.transform.localEulerAngles = new Vector3(0, 0, 0);
        camera1.camera.fieldOfView = 60;
        scroller.transform.localPosition = new Vector3
        {
            x = scroller.transform.localPosition.x,
            y = scroller.transform.localPosition.y,
            z = -5f
        };
        ((MasterCamera) mcCamera.GetComponent("MasterCamera")).enabled = true;
        ((MasterCamera) mcCamera.GetComponent("MasterCamera")).hRotation = 0;
        ((MasterCamera) mcCamera.GetComponent("MasterCamera")).vRotation = rotationObject.transform.eulerAngles.x;
        ((MasterCamera) mcCamera.GetComponent("MasterCamera")).preferredDistance = 8f;
        ((MCScroll) mcCamera.GetComponent("MCScroll")).enabled = true;
        FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0);
        yield return new WaitForSeconds(2);
        // A white call at alpha 0.2 follows two seconds after the black one.
        FadeInOrOut.FadeAndLoadLevel(true, new Color(1, 1, 1, 0.2f), 0.5f, 0);
        yield return new WaitForSeconds(8);
        // This object's own AudioSource plays at roughly 22 s after event1Time.
        audio.Play();
    }

    private GameObject player;

    private GameObject mcCamera;

    private GameObject camera1;

    private GameObject rotationObject;

    private GameObject scroller;

    public Transform targetMusic;

    /// <summary>
    /// LateUpdate moves this transform at runtime, so its scene position changes once the cutscene
    /// has run.
    /// </summary>
    public Transform cameraWaypoint;

    public Transform cameraWaypoint2;

    public Transform cameraWaypoint3;

    public Transform playerWaypoint;

    private float slewSpeed;

    private float event1Time;

    private bool event1Active;

    private bool event1Enabled;

    /// <summary>
    /// It is 0 while the camera glides toward the player and 1 after the cut, and it is never
    /// reset.
    /// </summary>
    private int stage;
    private GameObject aelita;
    private bool endingNow;

    /// <summary>
    /// When this is set, Start runs the sequence at once and the player is not moved to
    /// playerWaypoint.
    /// </summary>
    public bool testOnStart;
}
