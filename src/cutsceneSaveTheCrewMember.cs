/*
 * Plays a one-time cutscene when the object named "Player" enters this trigger. startEvent1 fades
 * to black, freezes the player and takes the camera rig away from its usual controller scripts. It
 * then poses the player and astronautTwo with animations. LateUpdate runs a timed stage machine (0
 * to 5) measured from event1Time, which moves the rig between waypoints, changes field of view,
 * shakes waypoints and starts dust emitters. After 31 seconds endEvent1 fades out, gives control
 * back to MasterCamera and MCScroll, unfreezes the player, turns on the follow-up objects and
 * removes this component. Start must cache the scene objects before the trigger fires.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cutsceneSaveTheCrewMember : MonoBehaviour {
	
	private GameObject mcCamera;
	private GameObject camera1;
	private GameObject rotationObject;
	private GameObject scroller;
	private GameObject player;
	private GameObject astronautTwo;
	private GameObject robotArm;
	private GameObject dustDevil;
	public GameObject lowOxygen;
	public GameObject exitMusic;
	
	public Transform cameraWaypoint;
	public Transform cameraWaypoint2;
	public Transform cameraWaypoint3;
	public Transform cameraWaypoint4;
	public Transform cameraWaypoint5;
	public Transform cameraWaypoint6;
	
	public Transform playerWaypoint;
	public Transform DustParticles;
	public Transform BigDustParticles;
	public Transform BigDustParticles2;
	public GameObject logFile;
	public AudioClip dragUnderSound;
	public GameObject cutsceneMusic;
	
	private float slewSpeed = 1;
	/// <summary>
	/// Time.time when the cutscene went live, after the first fade. Every stage threshold in
	/// LateUpdate is counted from it.
	/// </summary>
	private float event1Time;
	/// <summary>
	/// Stays true from the end of startEvent1's first wait until endEvent1 begins. LateUpdate does
	/// nothing while it is false.
	/// </summary>
	private bool event1Active;
	/// <summary>
	/// Cleared at the start of startEvent1, so entering the trigger again does not restart the
	/// cutscene.
	/// </summary>
	private bool event1Enabled = true;
	/// <summary>
	/// Current step of the LateUpdate sequence. It is only given whole values 0 to 5, and each
	/// advance needs both a time threshold and the previous stage, so steps happen once and in
	/// order.
	/// </summary>
	private float stage;
	/// <summary>
	/// Set by endEvent1 so LateUpdate cannot start the ending coroutine a second time.
	/// </summary>
	private bool endingNow;
	/// <summary>
	/// Rest position of the waypoint being shaken: cameraWaypoint4 in stage 3, cameraWaypoint2 in
	/// stage 4. Each jitter is an offset from this point, so the shake never drifts.
	/// </summary>
	private float camPosx;
	private float camPosy;
	private float camPosz;
	
	/// <summary>
	/// Time of the last jitter. It limits the shake to one new offset every 0.04 s (stage 3) or
	/// 0.03 s (stage 4) instead of one per frame.
	/// </summary>
	public float lastShakeTime;
	

/// <summary>
/// Finds the camera rig parts, the player, the second astronaut and the dust devil by absolute
/// hierarchy path. A renamed or moved object leaves its field null.
/// </summary>
public virtual void Start () {
	 //Mid-Cutscene Camera
	mcCamera = GameObject.Find("/MasterCameraRig");
	 //Cutscene camera
	camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
	 //Rotation piece of MC camera
	rotationObject = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
	 scroller = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
	 player = GameObject.Find("/Player");
	 astronautTwo = GameObject.Find("/astronautTwo");
	 robotArm = GameObject.Find("/Player/robotArm");
	 dustDevil = GameObject.Find("/dustDevil");
}


/// <summary>
/// Running in LateUpdate lets these camera moves override anything set during Update. Elapsed time
/// since event1Time is checked against 12, 21.5, 24, 25, 27 and 31 s.
/// </summary>
public virtual void LateUpdate () {
	if (event1Active == true) {
		Vector3 pos;
		if (stage == 0) {
		 pos = cameraWaypoint.transform.position;
		 // Stage 0 moves the opening waypoint itself forward at 0.1 units per second, and the rig
		 // rides on it. The shift stays on the waypoint for later stages.
		 pos.z = cameraWaypoint.transform.position.z + 0.1f * Time.deltaTime;
		 cameraWaypoint.transform.position = pos;
		mcCamera.transform.position = cameraWaypoint.transform.position;
		mcCamera.transform.LookAt(cameraWaypoint2);
		}
				
		// At 12 s the shot cuts to waypoint 5 with a narrow 20 degree view.
		if (Time.time > event1Time + 12) {
			if (stage == 0) {
			mcCamera.transform.position = cameraWaypoint5.transform.position;
			camera1.camera.fieldOfView = 20;
			stage = 1;
			}
		}
		
		
		if (stage == 1) {
				mcCamera.transform.position = cameraWaypoint5.transform.position;
			 pos = cameraWaypoint6.transform.position;
			 // Each axis of the look target gets a random nudge of at most 0.2 units per second.
			 // The nudges are never reset, so the target wanders slowly.
			 pos.x = cameraWaypoint6.transform.position.x + Random.Range(-0.2f, 0.2f) * Time.deltaTime;
			 cameraWaypoint6.transform.position = pos;
			 pos = cameraWaypoint6.transform.position;
			 pos.y = cameraWaypoint6.transform.position.y + Random.Range(-0.2f, 0.2f) * Time.deltaTime;
			 cameraWaypoint6.transform.position = pos;
			 pos = cameraWaypoint6.transform.position;
			 pos.z = cameraWaypoint6.transform.position.z + Random.Range(-0.2f, 0.2f) * Time.deltaTime;
			 cameraWaypoint6.transform.position = pos;
			mcCamera.transform.LookAt(cameraWaypoint6.transform.position);
			}
			
			// At 21.5 s: cut to waypoint 3, and crossfade both characters into ClampForever clips,
			// which hold their last frame. The sound plays at the camera's position.
			if (Time.time > event1Time + 21.5f) {
				if (stage == 1) {
					mcCamera.transform.position = cameraWaypoint3.transform.position;
					camera1.camera.fieldOfView = 60;
					astronautTwo.animation["lyingThenKilled"].wrapMode = WrapMode.ClampForever;
					astronautTwo.animation["lyingThenKilled"].speed = 0.9f;
					astronautTwo.animation.CrossFade("lyingThenKilled");
					player.animation["KneelReactToDanger"].wrapMode = WrapMode.ClampForever;
					player.animation["KneelReactToDanger"].speed = 0.85f;
					player.animation.CrossFade("KneelReactToDanger");
					AudioSource.PlayClipAtPoint(dragUnderSound, cameraWaypoint3.transform.position, 1);
					stage = 2;
				}
			}
			
			
		
		if (stage == 2) {
				mcCamera.transform.position = cameraWaypoint3.transform.position;
				mcCamera.transform.LookAt(cameraWaypoint4);
			}
			
	// At 24 s dust starts, and waypoint 4's current position is saved as the rest point for the
	// stage 3 shake.
	if (Time.time > event1Time + 24) {
			if (stage == 2) {
				DustParticles.particleEmitter.emit = true;
				camPosx = cameraWaypoint4.transform.position.x;
				camPosy = cameraWaypoint4.transform.position.y;
				camPosz = cameraWaypoint4.transform.position.z;
				stage = 3;
			}
		}
		
		if (stage == 3) {
			mcCamera.transform.position = cameraWaypoint3.transform.position;
				 // At 60 fps a new offset comes about every third frame. Each axis sits within
				 // ±0.1 of the saved rest point.
				 if (Time.time > lastShakeTime + 0.04f) {
					 pos = cameraWaypoint4.transform.position;
					 pos.x = camPosx + Random.Range(-0.1f, 0.1f);
					 cameraWaypoint4.transform.position = pos;
					 pos = cameraWaypoint4.transform.position;
					 pos.y = camPosy + Random.Range(-0.1f, 0.1f);
					 cameraWaypoint4.transform.position = pos;
					 pos = cameraWaypoint4.transform.position;
					 pos.z = camPosz + Random.Range(-0.1f, 0.1f);
					 cameraWaypoint4.transform.position = pos;
					 lastShakeTime = Time.time; 
				 }
				mcCamera.transform.LookAt(cameraWaypoint4);
			}
			
			
			// At 25 s: sun shafts off, bloom halved, view narrowed to 30 degrees. The big dust
			// starts, and fastDust adds a second emitter 0.3 s later. The rig drops to the opening
			// waypoint, moved 0.3 back and 0.2 down. Stage 4 never moves the rig, so it stays
			// there.
			if (Time.time > event1Time + 25) {
			if (stage == 3) {
		((Behaviour) (camera1.GetComponent("SunShafts"))).enabled = false;
		((BloomAndLensFlares) (camera1.GetComponent("BloomAndLensFlares"))).bloomIntensity = 0.5f;
					camera1.camera.fieldOfView = 30;
					BigDustParticles.particleEmitter.emit = true;
					StartCoroutine( fastDust());
					pos = cameraWaypoint.transform.position;
					pos.z = cameraWaypoint.transform.position.z - 0.3f;
					cameraWaypoint.transform.position = pos;
					pos = cameraWaypoint.transform.position;
					pos.y = cameraWaypoint.transform.position.y - 0.2f;
					 cameraWaypoint.transform.position = pos;
					mcCamera.transform.position = cameraWaypoint.transform.position;
					camPosx = cameraWaypoint2.transform.position.x;
					camPosy = cameraWaypoint2.transform.position.y;
					camPosz = cameraWaypoint2.transform.position.z;
					stage = 4;
				}
			}
			
		if (stage == 4) {
				 // A stronger, faster shake of ±0.3 every 0.03 s around waypoint 2's saved
				 // position.
				 if (Time.time > lastShakeTime + 0.03f) {
					 pos = cameraWaypoint2.transform.position;
					 pos.x = camPosx + Random.Range(-0.3f, 0.3f);
					 cameraWaypoint2.transform.position = pos;
					 pos = cameraWaypoint2.transform.position;
					 pos.y = camPosy + Random.Range(-0.3f, 0.3f);
					 cameraWaypoint2.transform.position = pos;
					 pos = cameraWaypoint2.transform.position;
					 pos.z = camPosz + Random.Range(-0.3f, 0.3f);
					 cameraWaypoint2.transform.position = pos;
					 lastShakeTime = Time.time; 
				 }
				mcCamera.transform.LookAt(cameraWaypoint2);
			}
			
			// At 27 s waypoints 3 and 4 both shift 1.5 back in z and 1 across in x. Waypoint 3
			// also rises 2, so the camera gets higher while keeping about the same heading.
			if (Time.time > event1Time + 27) {
			if (stage == 4) {
					camera1.camera.fieldOfView = 60;
					pos = cameraWaypoint3.transform.position;
					pos.y = cameraWaypoint3.transform.position.y + 2;
					 cameraWaypoint3.transform.position = pos;
					pos = cameraWaypoint3.transform.position;
					pos.z = cameraWaypoint3.transform.position.z - 1.5f;
					 cameraWaypoint3.transform.position = pos;
					pos = cameraWaypoint4.transform.position;
					pos.z = cameraWaypoint4.transform.position.z - 1.5f;
					 cameraWaypoint4.transform.position = pos;
					pos = cameraWaypoint3.transform.position;
					pos.x = cameraWaypoint3.transform.position.x + 1;
					 cameraWaypoint3.transform.position = pos;
					pos = cameraWaypoint4.transform.position;
					pos.x = cameraWaypoint4.transform.position.x + 1;
					 cameraWaypoint4.transform.position = pos;
					
					
					stage = 5;
				}
			}
			
			if (stage == 5) {
				pos = cameraWaypoint3.transform.position;
				// Stage 5 raises the camera at 0.7 units per second while it looks at waypoint 4.
				// This lasts until the 31 s ending.
				pos.y = cameraWaypoint3.transform.position.y + 0.7f * Time.deltaTime;
				 cameraWaypoint3.transform.position = pos;
				mcCamera.transform.position = cameraWaypoint3.transform.position;
				mcCamera.transform.LookAt(cameraWaypoint4);
			}

			
		if (Time.time > event1Time + 31) {
			if (!endingNow) StartCoroutine(endEvent1());
		}
	}
	
}

/// <summary>
/// Stops the dust devil and fades to black over half a second. The whole scene is then set up while
/// the screen is dark.
/// </summary>
public virtual IEnumerator startEvent1 (){
	
((dustDevilActions) (dustDevil.GetComponent("dustDevilActions"))).killDevil = true;
// Cleared before the yield, so entering the trigger again during the fade cannot start a second
// copy.
event1Enabled = false;
	FadeInOrOut.FadeAndLoadLevel(false,Color.black, 0.5f, 0);
	audio.Play();
	cutsceneMusic.audio.Play();
	yield return new WaitForSeconds(0.5f);
	
	((LPThirdPersonController) (player.GetComponent("LPThirdPersonController"))).Frozen = true;
	player.animation.Play("Standing");
	
	GameObject.Find("BootDust").particleEmitter.emit = false;
	
	FadeInOrOut.FadeAndLoadLevel(true,Color.black,1.5f, 0);
	event1Active = true;
	// Set after the wait, so stage timings count from the fade-in and not from the trigger.
	event1Time = Time.time;
	((Behaviour) (camera1.GetComponent("SunShafts"))).enabled = true;
		((BloomAndLensFlares) (camera1.GetComponent("BloomAndLensFlares"))).bloomIntensity = 1;
		((Behaviour) (mcCamera.GetComponent("MasterCamera"))).enabled = false;
		((Behaviour) (mcCamera.GetComponent("MCScroll"))).enabled = false;
		// MasterCamera and MCScroll are off at this point, so this placement is not overwritten
		// while the waypoints drive the rig.
		mcCamera.transform.position = cameraWaypoint.transform.position;
		rotationObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		Vector3 scrollerPos = scroller.transform.localPosition;
		// Pushes the scroller 5 units back along local z. endEvent1 sets the same value when it
		// hands the camera back.
		scrollerPos.z = -5;
		scroller.transform.localPosition = scrollerPos;
		player.transform.position = playerWaypoint.transform.position;
		// Turns the player to a fixed yaw of 78 degrees on the waypoint, to face the scene.
		player.transform.rotation = Quaternion.Euler(0, 78, 0);
		player.animation["KneelAndHelp"].wrapMode = WrapMode.ClampForever;
		player.animation["KneelAndHelp"].speed = 1.15f;
		player.animation.Play("KneelAndHelp");
		
		astronautTwo.animation["lyingInPain"].wrapMode = WrapMode.ClampForever;
		astronautTwo.animation["lyingInPain"].speed = 1.15f;
		astronautTwo.animation.Play("lyingInPain");
		camera1.camera.fieldOfView = 40;
}

/// <summary>
/// Cleared before the yield, so LateUpdate stops moving the camera during the fade-out.
/// </summary>
public virtual IEnumerator endEvent1 (){	
	endingNow = true;
	event1Active = false;
	FadeInOrOut.FadeAndLoadLevel(false,Color.black, 1, 0);
	yield return new WaitForSeconds(1);
	((LPThirdPersonController) (player.GetComponent("LPThirdPersonController"))).Frozen = false;
			((LPThirdPersonController) (player.GetComponent("LPThirdPersonController"))).moveDirection = player.transform.TransformDirection(Vector3.forward);
			// Puts the rig on the player and keeps only its yaw, so the restored camera starts
			// level behind the player.
			mcCamera.transform.position = player.transform.position;
			mcCamera.transform.localEulerAngles = new Vector3(0, mcCamera.transform.localEulerAngles.y, 0);
			Vector3 scrollerPos = scroller.transform.localPosition;
			scrollerPos.z = -5;
			scroller.transform.localPosition = scrollerPos;
		((Behaviour) (mcCamera.GetComponent("MasterCamera"))).enabled = true;
			((MasterCamera) (mcCamera.GetComponent("MasterCamera"))).hRotation = 0;
			((MasterCamera) (mcCamera.GetComponent("MasterCamera"))).vRotation = rotationObject.transform.eulerAngles.x;
			((MasterCamera) (mcCamera.GetComponent("MasterCamera"))).preferredDistance = 8f;
			((Behaviour) (mcCamera.GetComponent("MCScroll"))).enabled = true;
			// These objects are turned on only after the camera has been restored, while the
			// screen is still black.
			logFile.SetActiveRecursively(true);
			exitMusic.active = true;
			this.lowOxygen.active = true;
		yield return new WaitForSeconds(1.5f);
		FadeInOrOut.FadeAndLoadLevel(true,Color.black,1.5f, 0);
		yield return new WaitForSeconds(2);
		// Removes only this component, not its GameObject, so the trigger cannot start the
		// cutscene again.
		Object.Destroy(this);
	}


public virtual void OnTriggerEnter (Collider other) {
	// Matches by GameObject name, so any other collider named "Player" would also start it.
	if (other.gameObject.name == "Player" && event1Enabled == true) StartCoroutine( startEvent1());
}


/// <summary>
/// Starts the second big-dust emitter 0.3 s after the first, so the two bursts are staggered.
/// </summary>
public virtual IEnumerator  fastDust (){
yield return new WaitForSeconds(0.3f);
BigDustParticles2.particleEmitter.emit = true;
}

public virtual void Main () {}
}
