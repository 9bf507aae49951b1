/*
 * Plays a scripted cutscene when the object named "Player" enters this object's trigger.
 * startEvent1 fades the screen, freezes the player, turns off the rig's MasterCamera and MCScroll
 * scripts, poses the player and astronautTwo, and records event1Time. LateUpdate then moves stage
 * from 0 to 5 at 12, 22, 24, 25 and 27 seconds after event1Time. Each stage moves the rig between
 * waypoints, shakes or drifts its look target, and changes the field of view and image effects.
 * After 31 seconds endEvent1 gives control back to the player and the normal camera, turns on the
 * follow-up objects and removes this component.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class cutsceneSkeleton : MonoBehaviour {
	
//this is a special third-person camera rig that replaces the MasterCameraRig for some parts of the game.
//nearly everything in it is hardcoded - if you want to change the camera speed or distance from the player,
//you have to change it directly in the script.

	private GameObject mcCamera;
	/// <summary>
	/// The MC.Camera under the rig: this script changes its field of view, depth texture mode and
	/// image-effect components directly.
	/// </summary>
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
	private float slewSpeed = 1.0f;
	/// <summary>
	/// Time.time taken in startEvent1 after its first wait; every stage threshold in LateUpdate is
	/// measured from it.
	/// </summary>
	private float event1Time;
	private bool event1Active;
	/// <summary>
	/// Cleared as soon as startEvent1 begins, so a second trigger entry cannot restart the
	/// cutscene.
	/// </summary>
	private bool event1Enabled = true;
	
	/// <summary>
	/// Only goes up. Each transition checks both elapsed time and the current stage, so each one
	/// runs once.
	/// </summary>
	private int stage;
	private Vector3 lookTarget;
	private bool endingNow;
	
	/// <summary>
	/// Fixed centre of the current shake, taken from waypoint4 at stage 3 and from waypoint2 at
	/// stage 4. The jitter is applied to this centre each time instead of adding up on the
	/// waypoint.
	/// </summary>
	private float camPosx;
	private float camPosy;
	private float camPosz;
	
	/// <summary>
	/// Limits the shake to one jitter every 0.04 s at stage 3 and every 0.03 s at stage 4.
	/// </summary>
	public float lastShakeTime;
	

	
	/// <summary>
	/// Objects are found by absolute hierarchy path, so every later method expects these objects to
	/// exist when the scene starts.
	/// </summary>
	public void Start () {
		mcCamera = GameObject.Find("/MasterCameraRig");
		camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
		rotationObject = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
		scroller = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
	
			player = GameObject.Find ("/Player");
			astronautTwo = GameObject.Find ("/astronautTwo");
			robotArm = GameObject.Find("/Player/robotArm");
			dustDevil = GameObject.Find("/dustDevil");
 		
	}
	
	/// <summary>
	/// The stage blocks are separate ifs, not else-ifs. The frame that makes a transition also runs
	/// the new stage's per-frame block.
	/// </summary>
	public void LateUpdate () {
	
	if (event1Active)
	{
		if (stage == 0)
		{
			// The waypoint itself drifts 0.1 units per second along z, about 1.2 units over the 12
			// seconds of stage 0, and the rig follows it.
			Vector3 waypointPos = cameraWaypoint.transform.position;
			waypointPos.z += 0.1f * Time.deltaTime;
			cameraWaypoint.transform.position = waypointPos;
			mcCamera.transform.position = cameraWaypoint.transform.position;
			mcCamera.transform.LookAt(cameraWaypoint2);
		}
		// At 12 s the rig cuts to waypoint5 with a narrow 20-degree view.
		if (Time.time > event1Time + 12 && stage == 0)
		{
			mcCamera.transform.position = cameraWaypoint5.transform.position;
			camera1.camera.fieldOfView = 20;
			stage = 1;
		}
		if (stage == 1)
		{
			mcCamera.transform.position = cameraWaypoint5.transform.position;
			// Random walk of the look target: each axis moves at most 0.2 × deltaTime per frame,
			// under 0.004 units at 60 fps. The steps add up on waypoint6 itself.
			Vector3 wanderPos = cameraWaypoint6.transform.position;
			wanderPos.x += Random.Range(-0.2f, 0.2f) * Time.deltaTime;
			wanderPos.y += Random.Range(-0.2f, 0.2f) * Time.deltaTime;
			wanderPos.z += Random.Range(-0.2f, 0.2f) * Time.deltaTime;
			cameraWaypoint6.transform.position = wanderPos;
			mcCamera.transform.LookAt(cameraWaypoint6.transform.position);
		}
		// At 22 s: cut to waypoint3, return to a 60-degree view, crossfade both characters into
		// clips that hold their last frame, and play the drag sound at the camera spot.
		if (Time.time > event1Time + 22 && stage == 1)
		{
			mcCamera.transform.position = cameraWaypoint3.transform.position;
			camera1.camera.fieldOfView = 60;
			astronautTwo.animation["lyingThenKilled"].wrapMode = WrapMode.ClampForever;
			astronautTwo.animation["lyingThenKilled"].speed = 1.25f;
			astronautTwo.animation.CrossFade("lyingThenKilled");
			player.animation["KneelReactToDanger"].wrapMode = WrapMode.ClampForever;
			player.animation["KneelReactToDanger"].speed = 1.25f;
			player.animation.CrossFade("KneelReactToDanger");
			AudioSource.PlayClipAtPoint(dragUnderSound, cameraWaypoint3.transform.position);
			stage = 2;
		}
		if (stage == 2)
		{
			mcCamera.transform.position = cameraWaypoint3.transform.position;
			mcCamera.transform.LookAt(cameraWaypoint4);
		}
		// At 24 s the dust starts and waypoint4's current position becomes the shake centre.
		if (Time.time > event1Time + 24 && stage == 2)
		{
			DustParticles.particleEmitter.emit = true;
			
			camPosx = cameraWaypoint4.transform.position.x;
			camPosy = cameraWaypoint4.transform.position.y;
			camPosz = cameraWaypoint4.transform.position.z;
			
			stage = 3;
		}
		if (stage == 3)
			{
			// The rig position stays fixed and only the look target jitters, within ±0.1 per axis
			// of the captured centre.
			mcCamera.transform.position = cameraWaypoint3.transform.position;
			if (Time.time > lastShakeTime + 0.04f)
					{
					Vector3 shakePos = cameraWaypoint4.transform.position;
					shakePos.x = camPosx + Random.Range(-0.1f, 0.1f);
					shakePos.y = camPosy + Random.Range(-0.1f, 0.1f);
					shakePos.z = camPosz + Random.Range(-0.1f, 0.1f);
					cameraWaypoint4.transform.position = shakePos;
					lastShakeTime = Time.time;
					}
			
			mcCamera.transform.LookAt(cameraWaypoint4);
			}
		// At 25 s this undoes the sun shafts and SSAO that startEvent1 turned on, lowers bloom
		// from 3 to 1.5, narrows the view to 30 degrees and starts the big dust. fastDust then
		// adds the second emitter 0.6 s later.
		if (Time.time > event1Time + 25 && stage == 3)
		{
			(camera1.GetComponent("SunShafts") as MonoBehaviour).enabled = false;
			(camera1.GetComponent("BloomAndLensFlares") as BloomAndLensFlares).bloomIntensity = 1.5f;
			(camera1.GetComponent("SSAOEffect") as MonoBehaviour).enabled = false;
					
					camera1.camera.depthTextureMode = DepthTextureMode.Depth;
		
			camera1.camera.fieldOfView = 30;
			BigDustParticles.particleEmitter.emit = true;
			StartCoroutine(fastDust());
			
			// A single fixed move of the waypoint, 0.3 back on z and 0.2 down. The rig stays here
			// through stage 4 because stage 4 never moves it.
			Vector3 waypointPos = cameraWaypoint.transform.position;
			waypointPos.z -= 0.3f;
			waypointPos.y -= 0.2f;
			cameraWaypoint.transform.position = waypointPos;
			mcCamera.transform.position = cameraWaypoint.transform.position;
			
			camPosx = cameraWaypoint2.transform.position.x;
			camPosy = cameraWaypoint2.transform.position.y;
			camPosz = cameraWaypoint2.transform.position.z;
			
			stage = 4;
		}
		
		// Stronger shake than stage 3: ±0.3 per axis around waypoint2, every 0.03 s.
		if (stage == 4)
			{
			if (Time.time > lastShakeTime + 0.03f)
					{
					Vector3 shakePos = cameraWaypoint2.transform.position;
					shakePos.x = camPosx + Random.Range(-0.3f, 0.3f);
					shakePos.y = camPosy + Random.Range(-0.3f, 0.3f);
					shakePos.z = camPosz + Random.Range(-0.3f, 0.3f);
					cameraWaypoint2.transform.position = shakePos;
					lastShakeTime = Time.time;
					}
			
			mcCamera.transform.LookAt(cameraWaypoint2);
			}
		
		// At 27 s both waypoints move by the same x and z amounts, so their horizontal offset
		// stays the same. waypoint3 also rises by 2, and waypoint4 keeps whatever shake offset it
		// last had.
		if (Time.time > event1Time + 27 && stage == 4)
		{
			camera1.camera.fieldOfView = 60;
					
			Vector3 waypoint3Pos = cameraWaypoint3.transform.position;
			waypoint3Pos.y += 2;
			waypoint3Pos.z -= 1.5f;
			cameraWaypoint3.transform.position = waypoint3Pos;
			
			Vector3 waypoint4Pos = cameraWaypoint4.transform.position;
			waypoint4Pos.z -= 1.5f;
			cameraWaypoint4.transform.position = waypoint4Pos;
			
			waypoint3Pos = cameraWaypoint3.transform.position;
			waypoint3Pos.x += 1;
			cameraWaypoint3.transform.position = waypoint3Pos;
			waypoint4Pos = cameraWaypoint4.transform.position;
			waypoint4Pos.x += 1;
			cameraWaypoint4.transform.position = waypoint4Pos;
			
			stage = 5;
		}
		
		
		if (stage == 5)
		{		
		// Rises 0.7 units per second, about 2.8 units between 27 s and 31 s.
		Vector3 risePos = cameraWaypoint3.transform.position;
		risePos.y += 0.7f * Time.deltaTime;
		cameraWaypoint3.transform.position = risePos;
			mcCamera.transform.position = cameraWaypoint3.transform.position;
			mcCamera.transform.LookAt(cameraWaypoint4);
		}
		// Checks time only, not stage. endingNow stops a new endEvent1 from starting every frame
		// during its 0.5 s wait.
		if (Time.time > event1Time + 31 && !endingNow)
		{
			StartCoroutine(endEvent1());
		}
	}
	}
	
	//define starting the event, this is where the player is shut off and the camera set up, and other things
	public IEnumerator startEvent1()
		{
		(dustDevil.GetComponent("dustDevilActions") as dustDevilActions).killDevil = true;
		audio.Play();
		cutsceneMusic.audio.Play();
		// Cleared before the first yield, so a trigger entry during the fade cannot start a second
		// copy.
		event1Enabled = false;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).Frozen = true;
		player.animation.Play("Standing");
		GameObject.Find("BootDust").particleEmitter.emit = false;
		
		FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0.0f);
		yield return new WaitForSeconds(0.5f);
		if (GameObject.Find("/FadeInOut"))
		Destroy(GameObject.Find("/FadeInOut"));
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0.0f);
		
		event1Active = true;
		(camera1.GetComponent("SunShafts") as MonoBehaviour).enabled = true;
		(camera1.GetComponent("SSAOEffect") as MonoBehaviour).enabled = true;
		(camera1.GetComponent("BloomAndLensFlares") as BloomAndLensFlares).bloomIntensity = 3;
		// Stamped after the wait, so stage timings count from here, not from the trigger entry.
		event1Time = Time.time;
		(mcCamera.GetComponent("MasterCamera") as MonoBehaviour).enabled = false;
		(mcCamera.GetComponent("MCScroll") as MonoBehaviour).enabled = false;
		// MasterCamera and MCScroll were just turned off so they cannot move the rig again. The
		// rotation point is zeroed and the scroller set 5 back.
		mcCamera.transform.position = cameraWaypoint.transform.position;
		rotationObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		Vector3 scrollerPos = scroller.transform.localPosition;
		scrollerPos.z = -5;
		scroller.transform.localPosition = scrollerPos;
		player.transform.position = playerWaypoint.transform.position;
		player.transform.rotation = Quaternion.Euler(0, 78, 0);
		player.animation["KneelAndHelp"].wrapMode = WrapMode.ClampForever;
		player.animation["KneelAndHelp"].speed = 1.25f;
		player.animation.Play("KneelAndHelp");
		astronautTwo.animation["lyingInPain"].wrapMode = WrapMode.ClampForever;
		astronautTwo.animation["lyingInPain"].speed = 1.25f;
		astronautTwo.animation.Play("lyingInPain");
		// 40-degree view for stage 0.
		camera1.camera.fieldOfView = 40;
 		}
		
		
		
	//and define how it ends - here the camera and everything are sent back to normal
	public IEnumerator endEvent1()
		{
		// Set before the first yield so the 31-second check in LateUpdate does not start this
		// again during the fade.
		endingNow = true;
		FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0.0f);
		yield return new WaitForSeconds(0.5f);
		if (GameObject.Find("/FadeInOut"))
		Destroy(GameObject.Find("/FadeInOut"));
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0.0f);
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).Frozen = false;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).moveDirection = player.transform.TransformDirection(Vector3.forward);
		// The rig snaps back to the player, keeps only its yaw, and gets the scroller distance of
		// 5 before MasterCamera is turned on again.
		mcCamera.transform.position = player.transform.position;
    	mcCamera.transform.localEulerAngles = new Vector3(0, mcCamera.transform.localEulerAngles.y, 0);
		Vector3 scrollerPos = scroller.transform.localPosition;
		scrollerPos.z = -5;
		scroller.transform.localPosition = scrollerPos;
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).enabled = true;
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).hRotation = 0;
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).vRotation = rotationObject.transform.eulerAngles.x;
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).preferredDistance = 8;
		(mcCamera.GetComponent("MCScroll") as MonoBehaviour).enabled = true;
		// logFile, exitMusic and lowOxygen are turned on only when the cutscene ends.
		logFile.SetActiveRecursively(true);
		exitMusic.active = true;
		lowOxygen.active = true;
		event1Active = false;
		// Removes only this component, not its GameObject, so the trigger can never start the
		// cutscene again.
		Destroy(this);
 		}
	
	public void OnTriggerEnter(Collider other)//trigger to start event
	{
		// Matches by GameObject name; event1Enabled blocks any entry after the first start.
		if (other.gameObject.name == "Player" && event1Enabled == true)//be sure the player is hitting, to prevent nasty accidents
			{
			StartCoroutine(startEvent1());
			}
	}
	
	/// <summary>
	/// Second big-dust emitter, about 25.6 s after event1Time.
	/// </summary>
	public IEnumerator fastDust()
	{
	yield return new WaitForSeconds(0.6f);
	BigDustParticles2.particleEmitter.emit = true;

	}
}
