using System;
using System.Collections;
using UnityEngine;

// Token: 0x020001B5 RID: 437
[Serializable]
public class cutsceneRobotArm : MonoBehaviour
{
    // Token: 0x06000B3F RID: 2879 RVA: 0x0000523D File Offset: 0x0000343D
    public cutsceneRobotArm()
    {
        event1Enabled = true;
    } // constructor

    // Token: 0x06000B40 RID: 2880 RVA: 0x0002E4EC File Offset: 0x0002C6EC
    public virtual void Start()
    {
        player = GameObject.Find("/Player");
        mcCamera = GameObject.Find("/MasterCameraRig");
        camera1 = GameObject.Find(
            "/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
        rotationObject = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
        scroller = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
        // Found by name alone, not by full path, so any object named MC.LocationAdjustment can
        // match.
        locationAdjustment = GameObject.Find("MC.LocationAdjustment");
        armAnimated = GameObject.Find("/Player/Armature_001/master/spine_base/robotArmAnimated");
        // Renderers under the arm on the player's armature are collected once here and switched on
        // when the scene ends.
        propRenderers = armAnimated.GetComponentsInChildren(typeof(Renderer));
    } // Start

    // Token: 0x06000B42 RID: 2882 RVA: 0x0002E560 File Offset: 0x0002C760
    public virtual void LateUpdate()
    {
        // stage is never changed in this class, so this runs for as long as event1Active is true.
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
        } // if
    } // LateUpdate

    // Token: 0x06000B44 RID: 2884 RVA: 0x000316A0 File Offset: 0x0002F8A0
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player" && event1Enabled)
        {
            StartCoroutine(GiveArm());
        } // if
    } // OnTriggerEnter

    // Token: 0x06000B45 RID: 2885 RVA: 0x0002E638 File Offset: 0x0002C838
    public virtual IEnumerator GiveArm()
    {
        // Cleared before the first yield, so re-entering the trigger starts no second run.
        event1Enabled = false;
        FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        event1Active = true;
        event1Time = Time.time;
        ((LPThirdPersonController) player.GetComponent("LPThirdPersonController")).Frozen = true;
        player.animation.Play("Standing");
        GameObject.Find("BootDust").particleEmitter.emit = false;
        player.transform.position = playerWaypoint.position;
        player.transform.rotation = Quaternion.Euler(0, 270f, 0);
        // The original local position and near clip are saved before being overwritten and are
        // restored when the scene ends.
        origLocationPoint = locationAdjustment.transform.localPosition;
        locationAdjustment.transform.localPosition = new Vector3
        {
            x = locationAdjustment.transform.localPosition.x,
            y = 0f,
            z = locationAdjustment.transform.localPosition.z
        };
        origNearClip = camera1.camera.nearClipPlane;
        camera1.camera.nearClipPlane = 0.1f;
        ((MasterCamera) mcCamera.GetComponent("MasterCamera")).enabled = false;
        ((MCScroll) mcCamera.GetComponent("MCScroll")).enabled = false;
        mcCamera.transform.position = cameraWaypoint.position;
        rotationObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
        // Scroller z is 0 for the shot and is set back to -5 on exit.
        scroller.transform.localPosition = new Vector3
        {
            x = scroller.transform.localPosition.x,
            y = scroller.transform.localPosition.y,
            z = 0
        };
        if (GameObject.Find("/FadeInOut"))
        {
            Destroy(GameObject.Find("/FadeInOut"));
        } // if

        FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0);
        // The shot lasts 5 s from the start of the 1.5 s fade-in, and LateUpdate moves the camera
        // for that whole time.
        yield return new WaitForSeconds(5);
        FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        event1Active = false;
        if (GameObject.Find("/FadeInOut"))
        {
            Destroy(GameObject.Find("/FadeInOut"));
        } // if
        // Yaw 199° on the rig goes with hRotation 0 below; vRotation is read from the current
        // pitch.
        mcCamera.transform.position = player.transform.position;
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
        // The standalone prop is removed and the armature's arm is shown while the screen is
        // black.
        Destroy(robotArmObject);
        // The collider is removed only after the scene, so the trigger cannot start it again
        // afterwards.
        Destroy(collider);
        foreach (Renderer propRenderer in propRenderers)
        {
            propRenderer.enabled = true;
        }
        FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0);
        // 1.6 s outlasts the 1.5 s fade-in, so the player regains control only once the screen has
        // cleared.
        yield return new WaitForSeconds(1.6f);
        ((LPThirdPersonController) player.GetComponent("LPThirdPersonController")).Frozen = false;
        ((LPThirdPersonController) player.GetComponent("LPThirdPersonController")).moveDirection =
            player.transform.TransformDirection(Vector3.forward);
        FadeInOrOut.FadeAndLoadLevel(true, new Color(1, 1, 1, 0.2f), 0.5f, 0);
        // The arm is granted and the notice shown only after control returns. The text comes from
        // key "robotarm_acquired" in the "alerts" section.
        inventory.hasArm = true;
        alertMsg.alertMessage = Language.Get("robotarm_acquired", "alerts");
        alertMsg.showAlert = true;
    } // GiveArm

    // Token: 0x0400087B RID: 2171
    private GameObject player;

    // Token: 0x0400087C RID: 2172
    private GameObject mcCamera;

    // Token: 0x0400087D RID: 2173
    private GameObject camera1;

    // Token: 0x0400087F RID: 2175
    private GameObject rotationObject;

    // Token: 0x04000880 RID: 2176
    private GameObject scroller;
    private GameObject locationAdjustment;
    private float origNearClip;
    private Vector3 origLocationPoint;

    // Token: 0x04000882 RID: 2178
    public Transform cameraWaypoint;

    // Token: 0x04000883 RID: 2179
    public Transform cameraWaypoint2;

    // Token: 0x04000884 RID: 2180
    public Transform cameraWaypoint3;

    // Token: 0x04000888 RID: 2184
    public Transform playerWaypoint;
    public GameObject robotArmObject;

    // Token: 0x0400088B RID: 2187
    private GameObject armAnimated;
    private Component[] propRenderers;

    // Token: 0x0400088D RID: 2189
    private float event1Time;

    // Token: 0x0400088E RID: 2190
    private bool event1Active;

    // Token: 0x0400088F RID: 2191
    private bool event1Enabled;

    // Token: 0x04000890 RID: 2192
    private float stage;
} // cutsceneRobotArm
