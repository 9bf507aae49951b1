/*
 * Gives the player the robot arm in a short cutscene that starts when they enter this trigger.
 * GiveArm saves the camera's near clip plane and location offset, freezes and places the player,
 * disables MasterCamera and MCScroll, and sets event1Active. While that flag is up, LateUpdate
 * glides cameraWaypoint toward cameraWaypoint2 and aims the rig at cameraWaypoint3. After five
 * seconds GiveArm clears the flag, restores the saved values and destroys the standalone arm
 * object. It then enables the arm renderers cached in Start and finally sets inventory.hasArm and
 * an alert.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class cutsceneRobotArm : MonoBehaviour
{
    public cutsceneRobotArm()
    {
        event1Enabled = true;
    }

    public virtual void Start()
    {
        player = GameObject.Find("/Player");
        mcCamera = GameObject.Find("/MasterCameraRig");
        camera1 = GameObject.Find(
            "/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
        rotationObject = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
        scroller = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
        // Without a leading slash this matches an object of that name anywhere in the scene, not
        // only the child of the rig.
        locationAdjustment = GameObject.Find("MC.LocationAdjustment");
        armAnimated = GameObject.Find("/Player/Armature_001/master/spine_base/robotArmAnimated");
        // Every Renderer under armAnimated is cached here, and GiveArm enables them all near its
        // end.
        propRenderers = armAnimated.GetComponentsInChildren(typeof(Renderer));
    }

    public virtual void LateUpdate()
    {
        if (event1Active && stage == 0)
        {
            // Lerp by 0.35 × deltaTime covers a fixed fraction of the remaining distance each
            // frame, so the waypoint eases in without quite arriving. At 60 fps that is about
            // 0.58% a frame, roughly 30% of the gap per second. It moves the waypoint object
            // itself, along a straight line.
            cameraWaypoint.position = Vector3.Lerp(cameraWaypoint.position, cameraWaypoint2.position,
                Time.deltaTime*0.35f);
            mcCamera.transform.position = cameraWaypoint.position;
            mcCamera.transform.LookAt(cameraWaypoint3.position);
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player" && event1Enabled)
        {
            StartCoroutine(GiveArm());
        }
    }

    public virtual IEnumerator GiveArm()
    {
        // Cleared before the first yield, so re-entering the trigger starts no second run.
        event1Enabled = false;
        FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        // From here until the second fade-out, LateUpdate drives the rig each frame. event1Time is
        // recorded, but the timing below comes from the waits.
        event1Active = true;
        event1Time = Time.time;
        ((LPThirdPersonController) player.GetComponent("LPThirdPersonController")).Frozen = true;
        player.animation.Play("Standing");
        GameObject.Find("BootDust").particleEmitter.emit = false;
        player.transform.position = playerWaypoint.position;
        player.transform.rotation = Quaternion.Euler(0, 270f, 0);
        // The offset and the near clip are saved before they are overwritten, and the restore near
        // the end depends on this order. Only the y of the offset is zeroed; x and z are kept.
        origLocationPoint = locationAdjustment.transform.localPosition;
        locationAdjustment.transform.localPosition = new Vector3
        {
            x = locationAdjustment.transform.localPosition.x,
            y = 0f,
            z = locationAdjustment.transform.localPosition.z
        };
        origNearClip = camera1.camera.nearClipPlane;
        // A 0.1 near plane keeps geometry very close to the camera visible.
        camera1.camera.nearClipPlane = 0.1f;
        ((MasterCamera) mcCamera.GetComponent("MasterCamera")).enabled = false;
        ((MCScroll) mcCamera.GetComponent("MCScroll")).enabled = false;
        // The rig starts at cameraWaypoint with zero inner rotation and the scroller at z = 0, so
        // the camera sits on the rotation point rather than at the -5 restored afterwards.
        mcCamera.transform.position = cameraWaypoint.position;
        rotationObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
        scroller.transform.localPosition = new Vector3
        {
            x = scroller.transform.localPosition.x,
            y = scroller.transform.localPosition.y,
            z = 0
        };
        if (GameObject.Find("/FadeInOut"))
        {
            Destroy(GameObject.Find("/FadeInOut"));
        }

        FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0);
        // The shot lasts 5 s. At about 30% of the gap per second, the waypoint covers roughly 1 −
        // e^(−0.35×5) ≈ 83% of the way to cameraWaypoint2.
        yield return new WaitForSeconds(5);
        FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        // Clearing the flag stops the glide before the rig is moved back. cameraWaypoint keeps the
        // position it reached.
        event1Active = false;
        if (GameObject.Find("/FadeInOut"))
        {
            Destroy(GameObject.Find("/FadeInOut"));
        }
        mcCamera.transform.position = player.transform.position;
        // The rig returns to the player facing local yaw 199 with a 60° lens, and the saved offset
        // and near clip are put back.
        mcCamera.transform.localEulerAngles = new Vector3(0, 199, 0);
        camera1.camera.fieldOfView = 60;
        locationAdjustment.transform.localPosition = origLocationPoint;
        camera1.camera.nearClipPlane = origNearClip;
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
        // The separate arm object is destroyed and this trigger's collider is removed, and then
        // the arm renderers on the player are enabled.
        Destroy(robotArmObject);
        Destroy(collider);
        // Each entry is stored as a Component and cast to Renderer by the foreach.
        foreach (Renderer propRenderer in propRenderers)
        {
            propRenderer.enabled = true;
        }
        FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0);
        // The player stays frozen for 1.6 s, covering the 1.5 fade call, before control returns.
        yield return new WaitForSeconds(1.6f);
        ((LPThirdPersonController) player.GetComponent("LPThirdPersonController")).Frozen = false;
        ((LPThirdPersonController) player.GetComponent("LPThirdPersonController")).moveDirection =
            player.transform.TransformDirection(Vector3.forward);
        FadeInOrOut.FadeAndLoadLevel(true, new Color(1, 1, 1, 0.2f), 0.5f, 0);
        // Marks the arm as owned and shows an alert whose text comes from Language.Get with the
        // key robotarm_acquired and alerts.
        inventory.hasArm = true;
        alertMsg.alertMessage = Language.Get("robotarm_acquired", "alerts");
        alertMsg.showAlert = true;
    }

    private GameObject player;

    private GameObject mcCamera;

    private GameObject camera1;

    private GameObject rotationObject;

    private GameObject scroller;
    private GameObject locationAdjustment;
    /// <summary>
    /// Saved in GiveArm before it changes the camera and restored after the shot.
    /// </summary>
    private float origNearClip;
    private Vector3 origLocationPoint;

    public Transform cameraWaypoint;

    public Transform cameraWaypoint2;

    public Transform cameraWaypoint3;

    public Transform playerWaypoint;
    public GameObject robotArmObject;

    private GameObject armAnimated;
    /// <summary>
    /// Filled in Start and typed as Component because the Type-based GetComponentsInChildren call
    /// returns that type.
    /// </summary>
    private Component[] propRenderers;

    private float event1Time;

    private bool event1Active;

    private bool event1Enabled;

    private float stage;
}
