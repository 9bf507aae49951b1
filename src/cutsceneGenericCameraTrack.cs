/*
 * Runs a one-time scripted camera shot when the Player enters the trigger. StartCutscene fades
 * out, freezes the player if asked, saves and overrides camera-rig settings, and parks the rig at
 * a waypoint. While event1Active is set, Update keeps aiming the rig at lookTarget and drifts its
 * zoom and height. After eventDuration it fades out again, restores the rig and player control,
 * and fades back in.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class cutsceneGenericCameraTrack : MonoBehaviour {
    /// <summary>
    /// These rig parts are looked up by hierarchy path in Start, so renaming or moving them in the
    /// scene leaves these fields null.
    /// </summary>
    GameObject player;
    GameObject mcCamera;  
    GameObject camera1;
    GameObject rotationObject;
    GameObject scroller;
    GameObject locationAdjustment;
    float origNearClip;
    Vector3 origLocationPoint;
    public Transform targetMusic;
    
    public Transform cameraWaypoint;
    public Transform lookTarget;
    public float eventDuration = 5;
    float event1Time = 0;
    bool event1Active = false;
    bool event1Enabled = true;
    float stage = 0;
    /// <summary>
    /// Field-of-view change applied per eventDuration seconds; zero leaves the zoom untouched.
    /// </summary>
    public float fadeFOV = 0;
    public float verticalJib = 0;
    
    bool endingNow = false;
    
    
    
    
    
    public bool repositionPlayer = false;
    public Transform playerLocation;
    public float playerRotation = 0;
    public bool playerCanMove = false;
	// Use this for initialization
	void Start () {
        player = GameObject.Find("/Player");
        mcCamera = GameObject.Find("/MasterCameraRig");
        camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
        rotationObject = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
        scroller = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller"); 
        locationAdjustment = GameObject.Find("MC.LocationAdjustment");
	}
	
	// Update is called once per frame
	void Update () {
        if (event1Active == true) {



            mcCamera.transform.LookAt(lookTarget.transform.position);
            
            
            
            if (fadeFOV != 0) {
           		// The rate is fadeFOV/eventDuration degrees per second. For example, fadeFOV 20
           		// with eventDuration 5 adds 4 degrees each second for as long as event1Active
           		// stays set.
           		camera1.camera.fieldOfView += (fadeFOV / eventDuration) * Time.deltaTime;
            }
            
            
            
            
            if (verticalJib != 0) {
        		// Raises the rig by verticalJib/eventDuration units per second, scaled per second
        		// the same way as the zoom.
        		float newY = mcCamera.transform.position.y + (verticalJib / eventDuration) * Time.deltaTime;
				Vector3 v3Pos = mcCamera.transform.position;
	    		v3Pos.y = newY;
	    		mcCamera.transform.position = v3Pos;	       
            }	
        }
	
	}

            
   void OnTriggerEnter (Collider other) {
        if (other.gameObject.name == "Player" && event1Enabled == true)
        {

        // Cleared at once, before the coroutine's first wait, so re-entering the trigger cannot
        // start a second cutscene; nothing here sets it back.
        event1Enabled = false;

        StartCoroutine(StartCutscene());
        }
    }
    
    
    public virtual  IEnumerator StartCutscene () {
           //Wait in case the player is falling or hopping
        yield return new WaitForSeconds(.25f);
           //Begin black fadeout
        FadeInOrOut.FadeAndLoadLevel(false, Color.black, .5f, 0f);
           //Wait half a second
        yield return new WaitForSeconds(.5f);
           //Begin camera cutscene
        event1Active = true;
        event1Enabled = false;
        event1Time = Time.time;
           //Freeze player (if requested)
        if (playerCanMove == false) {
        	(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).Frozen = true;
        	player.animation.Play("Standing");
        	GameObject.Find("BootDust").particleEmitter.emit = false;
        }
           //Store camera information for later
		origLocationPoint = locationAdjustment.transform.localPosition;
		// Local y is zeroed so the rig's height comes from the waypoint alone; the position saved
		// on the line above is restored at the end.
		locationAdjustment.transform.localPosition = new Vector3 (locationAdjustment.transform.localPosition.x, 0, locationAdjustment.transform.localPosition.z);
		origNearClip = camera1.camera.nearClipPlane;
		camera1.camera.nearClipPlane = .1f;
		mcCamera.transform.position = cameraWaypoint.transform.position;
		mcCamera.transform.LookAt(lookTarget.transform.position);
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).enabled = false;
		(mcCamera.GetComponent("MCScroll") as MCScroll).enabled = false;
		// Clearing the pivot rotation and the scroller's z puts the camera at the rig origin,
		// facing along the rig's LookAt direction.
		rotationObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		scroller.transform.localPosition = new Vector3 (scroller.transform.localPosition.x, scroller.transform.localPosition.y, 0);
		//Adjust player position (if requested)
		if (repositionPlayer == true) {
			player.transform.position = playerLocation.transform.position;
			player.transform.rotation = Quaternion.Euler(0, playerRotation, 0);
		}
        FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0f);
        // This wait overlaps the fade-in, and eventDuration is counted from after it. In all, the
        // rig is aimed and drifting for about eventDuration plus 1.5 seconds.
        yield return new WaitForSeconds(1);
		// Plays this object's AudioSource only when one is attached.
		if (audio) {
		    	audio.Play();
				Debug.Log(Time.time);
		}
		yield return new WaitForSeconds(eventDuration);
		//Fade Out and reset camera
        FadeInOrOut.FadeAndLoadLevel(false, Color.black, .5f, 0f);
		yield return new WaitForSeconds(.5f);
		// Field of view, rig yaw and scroller z are reset to fixed values (60, 199 degrees and
		// -5), not to saved ones, so a rig set up differently will not come back as it was.
		camera1.camera.fieldOfView = 60;
		event1Active = false;
		mcCamera.transform.position = player.transform.position;
		mcCamera.transform.localEulerAngles = new Vector3(0, 199, 0);
		camera1.camera.fieldOfView = 60;
		locationAdjustment.transform.localPosition = origLocationPoint;
		camera1.camera.nearClipPlane = origNearClip;
		scroller.transform.localPosition = new Vector3 (scroller.transform.localPosition.x, scroller.transform.localPosition.y, -5);
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).enabled = true;
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).hRotation = 0;
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).vRotation = rotationObject.transform.eulerAngles.x;
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).preferredDistance = 8;
		(mcCamera.GetComponent("MCScroll") as MCScroll).enabled = true;
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0f);
		// Control returns only after this fade-in wait, and moveDirection is then set to the
		// player's world forward vector.
		yield return new WaitForSeconds(1.5f);
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).Frozen = false;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).moveDirection = player.transform.TransformDirection(Vector3.forward);
		FadeInOrOut.FadeAndLoadLevel(true, new Color(1, 1, 1, .2f), .5f, 0f);
		// targetMusic is optional; when it is set, playFromRemote is raised on its playMusic
		// component.
		if (targetMusic)
		(targetMusic.GetComponent("playMusic") as playMusic).playFromRemote = true;
	

	}
}
