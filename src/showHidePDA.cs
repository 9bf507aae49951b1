/*
 * Opens and closes a PDA overlay with doc, log and sci tabs. Update turns the Tablet button, or
 * the static openPDA and closePDA requests queued by showPDA and hidePDA, into the activatePDA or
 * deactivatePDA coroutine, and canInteract blocks a new toggle until that coroutine ends. While
 * pdaIsOpen is set, left and right input steps between the tabs with a 0.2 second gap. activatePDA
 * fades out, freezes the player, disables the camera scripts and flips the PDA open, and
 * deactivatePDA reverses each step. The static flags let other scripts read the open state,
 * request toggles and block them through disablePDA.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class showHidePDA : MonoBehaviour
{
    public GameObject pdaGuiCam;

    public GameObject pdaMeshCam;

    public GameObject pdaMesh;

    public GameObject docWindow;

    public GameObject logWindow;

    public GameObject sciWindow;

    /// <summary>
    /// Filled in Start from each window's SubPanel/Table child; the show*Window methods select the
    /// first row of these tables.
    /// </summary>
    [HideInInspector()]
    public Transform docTable;

    [HideInInspector()]
    public Transform logTable;

    [HideInInspector()]
    public Transform sciTable;

    [NonSerialized]
    public static bool pdaIsOpen;

    /// <summary>
    /// Records that MasterCamera was enabled when the PDA opened, so deactivatePDA turns the camera
    /// scripts back on only in that case.
    /// </summary>
    bool camEnabled;

    bool moveEnabled;

    GameObject mcCamera;

    GameObject player;

    [NonSerialized]
    public static bool openPDA;

    [NonSerialized]
    public static bool closePDA;

    /// <summary>
    /// Starts true, so no toggle is taken until another script clears it.
    /// </summary>
    [NonSerialized]
    public static bool disablePDA = true;

    /// <summary>
    /// Set by showPDA and cleared by activatePDA, so the alert sound plays only on openings
    /// requested through showPDA.
    /// </summary>
    [NonSerialized]
    public static bool playAlertSound;

    /// <summary>
    /// False while an open or close coroutine runs; each coroutine sets it back to true as its last
    /// step.
    /// </summary>
    bool canInteract = true;

    public AudioClip pdaAlertSound;

    public AudioClip pdaOpenSound;

    public AudioClip pdaCloseSound;
    public virtual void  Start ()
    {
        docTable = docWindow.transform.Find("SubPanel/Table").transform;
        logTable = logWindow.transform.Find("SubPanel/Table").transform;
        sciTable = sciWindow.transform.Find("SubPanel/Table").transform;
    }
    /// <summary>
    /// Time of the last tab switch attempt, used to keep switches at least 0.2 seconds apart.
    /// </summary>
    float lastTabTime;

    public virtual void  Update ()
    {
        // GetButtonDown is true only on the frame the button goes down, so holding it toggles once.
        // canInteract stays false until the coroutine ends, so only one open or close starts.
        // openPDA and closePDA do not pick the direction: either one toggles based on whether
        // pdaGuiCam is active, and both are consumed. A request made while disablePDA is set stays
        // pending until it is cleared.
        if (((Input.GetButtonDown("Tablet")) || (openPDA) || (closePDA)))
        {
            if (canInteract && !disablePDA)
            {
                canInteract = false;
                // Consume the requests so they fire once.
                openPDA = closePDA = false;
                if (!pdaGuiCam.active)
                {
                    StartCoroutine(activatePDA());
                }
                else
                {
                    StartCoroutine(deactivatePDA());
                }
            }
        }
        // A negative horizontal axis moves one tab left in the order doc, log, sci; a positive one
        // moves one tab right.
        float x = Input.GetAxis("Horizontal");
        if (Input.GetButton("Walk") || (x < 0))
        {
            // Example: with lastTabTime at 10.0, holding left at 10.15 does nothing and at 10.25
            // switches; the time is stamped even when no tab changes, such as at the leftmost tab.
            if (pdaIsOpen && !(Time.time <= (lastTabTime + 0.2f)))
            {
                // The log test must come before the sci test: from log it opens doc, which hides
                // sci, so the second test fails; in the reverse order a press on sci would go to
                // log and then on to doc in one step.
                if (logWindow.active)
                {
                    showDocWindow();
                }
                if (sciWindow.active)
                {
                    showLogWindow();
                }
                lastTabTime = Time.time;
            }
        }
        if (Input.GetButton("Headlamp") || (x > 0))
        {
            if (pdaIsOpen && !(Time.time <= (lastTabTime + 0.2f)))
            {
                // From log this opens sci, which hides doc, so the next test fails; from doc only
                // the second test matches and log opens.
                if (logWindow.active)
                {
                    showSciWindow();
                }
                if (docWindow.active)
                {
                    showLogWindow();
                }
                lastTabTime = Time.time;
            }
        }
    }

    /// <summary>
    /// Only queues a request; Update acts on it on a later frame once canInteract is true and
    /// disablePDA is false.
    /// </summary>
    public virtual void  showPDA ()
    {
        openPDA = true;
        playAlertSound = true;
    }

    public virtual void  hidePDA ()
    {
        closePDA = true;
    }

    public virtual void  showDocWindow ()
    {
        docWindow.SetActiveRecursively(true);
        logWindow.SetActiveRecursively(false);
        sciWindow.SetActiveRecursively(false);
        bool tabUsed = false;
        // Selects the ExpandBtn of the first row in the table for UICamera; tabUsed skips the
        // rest, and an empty table leaves the selection unchanged.
        foreach (Transform currentItem in docTable.transform)
        {
            if (!tabUsed)
            {
                UICamera.selectedObject = currentItem.Find("ExpandBtn").gameObject;
                tabUsed = true;
            }
        }
    }

    public virtual void  showLogWindow ()
    {
        docWindow.SetActiveRecursively(false);
        logWindow.SetActiveRecursively(true);
        sciWindow.SetActiveRecursively(false);
        bool tabUsed = false;
        foreach (Transform currentItem in logTable.transform)
        {
            if (!tabUsed)
            {
                UICamera.selectedObject = currentItem.Find("ExpandBtn").gameObject;
                tabUsed = true;
            }
        }
    }

    public virtual void  showSciWindow ()
    {
        docWindow.SetActiveRecursively(false);
        logWindow.SetActiveRecursively(false);
        sciWindow.SetActiveRecursively(true);
        bool tabUsed = false;
        foreach (Transform currentItem in sciTable.transform)
        {
            if (!tabUsed)
            {
                UICamera.selectedObject = currentItem.Find("ExpandBtn").gameObject;
                tabUsed = true;
            }
        }
    }

    /// <summary>
    /// Opening sequence: fade out and freeze the player at once; after 0.4 seconds play the open
    /// sound and flip animation; after another 0.4 seconds show the GUI and doc tab and light the
    /// PDA. canInteract returns only at the end, about 0.8 seconds after the request.
    /// </summary>
    public virtual IEnumerator  activatePDA ()
    {
        pdaIsOpen = true;
        FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0, 0.4f);
        if (playAlertSound)
        {
            AudioSource.PlayClipAtPoint(pdaAlertSound, this.transform.position, 0.7f);
            playAlertSound = false;
        }
        mcCamera = GameObject.Find("/MasterCameraRig");
        // The camera scripts are turned off only if they were on, and camEnabled notes that for
        // the close.
        if (((Behaviour)mcCamera.GetComponent("MasterCamera")).enabled)
        {
            ((Behaviour)mcCamera.GetComponent("MasterCamera")).enabled = false;
            ((Behaviour)mcCamera.GetComponent("MCScroll")).enabled = false;
            camEnabled = true;
        }
        player = GameObject.Find("Player");
        ((LPThirdPersonController)player.GetComponent("LPThirdPersonController")).Frozen = true;
        player.animation.Play("Standing");
        GameObject.Find("BootDust").particleEmitter.emit = false;
        inventory.disableArm = true;
        yield return new WaitForSeconds(0.4f);
        AudioSource.PlayClipAtPoint(pdaOpenSound, this.transform.position, 0.7f);
        if (Screen.lockCursor)
        {
            Screen.lockCursor = false;
        }
        pdaMeshCam.active = true;
        // Speed 1 plays the flip forward from the start; deactivatePDA plays the same clip at
        // speed -1 from its end to close the PDA.
        pdaMesh.animation["FlipOpen"].speed = 1;
        pdaMesh.animation.Play("FlipOpen");
        yield return new WaitForSeconds(0.4f);
        pdaGuiCam.SetActiveRecursively(true);
        showDocWindow();
        GameObject.Find("pdaLights/topLight").light.enabled = true;
        GameObject.Find("pdaLights/baseLight").light.enabled = true;
        ((ParticleSystem)GameObject.Find("pdaLights/topParticles").GetComponent("ParticleSystem")).Play();
        ((ParticleSystem)GameObject.Find("pdaLights/baseParticles").GetComponent("ParticleSystem")).Play();
        canInteract = true;
    }

    public virtual IEnumerator  deactivatePDA ()
    {
        pdaIsOpen = false;
        AudioSource.PlayClipAtPoint(pdaCloseSound, this.transform.position, 0.7f);
        pdaGuiCam.active = false;
        // All three windows are left active while hidden; showDocWindow narrows them to the doc
        // tab on the next open, so the tab logic again sees exactly one active window.
        docWindow.SetActiveRecursively(true);
        logWindow.SetActiveRecursively(true);
        sciWindow.SetActiveRecursively(true);
        if (!Screen.lockCursor)
        {
            Screen.lockCursor = true;
        }
        pdaMesh.animation["FlipOpen"].speed = -1;
        pdaMesh.animation["FlipOpen"].time = pdaMesh.animation["FlipOpen"].length;
        pdaMesh.animation.Play("FlipOpen");
        GameObject.Find("pdaLights/topLight").light.enabled = false;
        GameObject.Find("pdaLights/baseLight").light.enabled = false;
        ((ParticleSystem)GameObject.Find("pdaLights/topParticles").GetComponent("ParticleSystem")).Stop();
        ((ParticleSystem)GameObject.Find("pdaLights/topParticles").GetComponent("ParticleSystem")).Clear();
        ((ParticleSystem)GameObject.Find("pdaLights/baseParticles").GetComponent("ParticleSystem")).Stop();
        ((ParticleSystem)GameObject.Find("pdaLights/baseParticles").GetComponent("ParticleSystem")).Clear();
        // Closing waits 0.4 seconds for the flip, fades back in, and waits another 0.4 seconds
        // before giving control back to the player.
        yield return new WaitForSeconds(0.4f);
        pdaMeshCam.active = false;
        FadeInOrOut.FadeAndLoadLevel(true, Color.black, 0.5f, 0, 0.4f);
        yield return new WaitForSeconds(0.4f);
        mcCamera = GameObject.Find("/MasterCameraRig");
        if (camEnabled)
        {
            ((Behaviour)mcCamera.GetComponent("MasterCamera")).enabled = true;
            ((Behaviour)mcCamera.GetComponent("MCScroll")).enabled = true;
        }
        player = GameObject.Find("Player");
        ((LPThirdPersonController)player.GetComponent("LPThirdPersonController")).Frozen = false;
        ((LPThirdPersonController)player.GetComponent("LPThirdPersonController")).moveDirection = player.transform.TransformDirection(Vector3.forward);
        inventory.disableArm = false;
        // Cleared so the next opening records the camera state afresh.
        camEnabled = false;
        moveEnabled = false;
        canInteract = true;
    }
}
