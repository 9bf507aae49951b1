using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

// Token: 0x020001A4 RID: 420
[Serializable]
public class cutsceneDiscoverSkeleton : MonoBehaviour
{
    // Token: 0x06000B00 RID: 2816 RVA: 0x00004EEA File Offset: 0x000030EA
    public cutsceneDiscoverSkeleton()
    {
        event1Enabled = true;
        slewSpeed = 1f;
    } // constructor

    // Token: 0x06000B01 RID: 2817 RVA: 0x0002D83C File Offset: 0x0002BA3C
    public virtual void Start()
    {
        mcCamera = GameObject.Find("/MasterCameraRig");
        camera2 = GameObject.Find(
            "/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
        player = GameObject.Find("/Player");
    } // Start

    // Token: 0x06000B03 RID: 2819 RVA: 0x0002D890 File Offset: 0x0002BA90
    public virtual void LateUpdate()
    {
        // The stage checks run in order within one frame, so after a long frame several stages can
        // advance at once. Thresholds are 12, 22, 24, 25 and 27 s after event1Time.
        if (event1Active)
        {
            if (stage == 0)
            {
                if (Time.time > event1Time + 12 && stage == 0)
                {
                    stage = 1;
                } // if
            } // if

            if (stage == 1)
            {
                if (Time.time > event1Time + 22 && stage == 1)
                {
                    stage = 2;
                } // if
            } // if

            if (stage == 2)
            {
                if (Time.time > event1Time + 24 && stage == 2)
                {
                    stage = 3;
                } // if
            } // if

            if (stage == 3)
            {
                if (Time.time > event1Time + 25 && stage == 3)
                {
                    stage = 4;
                } // if
            } // if

            if (stage == 4)
            {
                if (Time.time > event1Time + 27 && stage == 4)
                {
                    stage = 5;
                } // if
            } // if

            // endEvent1 sets endingNow before its first yield, so this starts the ending exactly
            // once even though LateUpdate keeps running through the 0.5 s fade.
            if (Time.time > event1Time + 31 && !endingNow)
            {
                StartCoroutine(endEvent1());
            } // if
        } // if
    } // LateUpdate

    // Token: 0x06000B05 RID: 2821 RVA: 0x0002DB64 File Offset: 0x0002BD64
    public virtual IEnumerator startEvent1()
    {
        audio.Play();
        cutsceneMusic.audio.Play();
        // Cleared before the first yield, so re-entering the trigger during the fade does not
        // start a second run.
        event1Enabled = false;
        // Components and properties are addressed by name through Boo late binding, so a renamed
        // member fails only at run time.
        RuntimeServices.SetProperty(player.GetComponent("LPThirdPersonController"), "Frozen", true);
        player.animation.Play("Standing");
        GameObject.Find("BootDust").particleEmitter.emit = false;
        FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        if (GameObject.Find("/FadeInOut"))
        {
            Destroy(GameObject.Find("/FadeInOut"));
        } // if

        FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0);
        event1Active = true;
        // Timing starts after the 0.5 s fade-out, so the ending at 31 s falls about 31.5 s after
        // the trigger.
        event1Time = Time.time;
        RuntimeServices.SetProperty(camera2.GetComponent("SunShafts"), "enabled", true);
        RuntimeServices.SetProperty(camera2.GetComponent("SSAOEffect"), "enabled", true);
        RuntimeServices.SetProperty(camera2.GetComponent("BloomAndLensFlares"), "bloomIntensity", 3f);
        RuntimeServices.SetProperty(mcCamera.GetComponent("MasterCamera"), "enabled", false);
        RuntimeServices.SetProperty(mcCamera.GetComponent("MCScroll"), "enabled", false);
        // The player is placed at the start of the 1.5 s fade-in, while the screen is still dark.
        // Yaw is 78°.
        player.transform.position = playerWaypoint.position;
        player.transform.rotation = Quaternion.Euler(0, 78, 0);
        camera2.camera.fieldOfView = 40;
    } // startEvent1

    // Token: 0x06000B07 RID: 2823 RVA: 0x0002DB98 File Offset: 0x0002BD98
    public virtual IEnumerator endEvent1()
    {
        // Set first; see the check in LateUpdate.
        endingNow = true;
        FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        if (GameObject.Find("/FadeInOut"))
        {
            Destroy(GameObject.Find("/FadeInOut"));
        } // if

        FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0);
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
        event1Active = false;
        // Removing this component ends LateUpdate polling and trigger handling; the collider
        // itself stays in the scene.
        Destroy(this);
    } // endEvent1

    // Token: 0x06000B09 RID: 2825 RVA: 0x0002DBD8 File Offset: 0x0002BDD8
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player" && event1Enabled)
        {
            StartCoroutine(startEvent1());
        } // if
    } // OnTriggerEnter

    // Token: 0x04000811 RID: 2065
    private GameObject mcCamera;

    // Token: 0x04000812 RID: 2066
    private GameObject camera2;

    // Token: 0x04000813 RID: 2067
    private GameObject player;

    // Token: 0x04000815 RID: 2069
    public Transform cameraWaypoint;

    // Token: 0x04000816 RID: 2070
    public Transform cameraWaypoint2;

    // Token: 0x04000817 RID: 2071
    public Transform cameraWaypoint3;

    // Token: 0x04000818 RID: 2072
    public Transform cameraWaypoint4;

    // Token: 0x04000819 RID: 2073
    public Transform cameraWaypoint5;

    // Token: 0x0400081A RID: 2074
    public Transform cameraWaypoint6;

    // Token: 0x0400081B RID: 2075
    public Transform playerWaypoint;

    // Token: 0x0400081F RID: 2079
    public GameObject logFile;

    // Token: 0x04000821 RID: 2081
    public GameObject cutsceneMusic;

    // Token: 0x04000823 RID: 2083
    private float slewSpeed;

    // Token: 0x04000824 RID: 2084
    private float event1Time;

    // Token: 0x04000825 RID: 2085
    private bool event1Active;

    // Token: 0x04000826 RID: 2086
    private bool event1Enabled;

    // Token: 0x04000827 RID: 2087
    private int stage;

    // Token: 0x0400082D RID: 2093
    private Vector3 lookTarget;
    private bool endingNow;
} // cutsceneDiscoverSkeleton
