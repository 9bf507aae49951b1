/*
 * Plays a one-time cutscene when the player enters this trigger: the root girl assembles while the
 * camera watches her from a fixed waypoint. The rootGirlTransform coroutine freezes the player,
 * disables the headlamp and takes over the camera rig. It then steps stage on a timetable while
 * LateUpdate aims the rig at a point camElevation above her and changes the field of view for each
 * stage. At the end the coroutine restores the saved rig values, re-enables the headlamp and the
 * camera scripts, unfreezes the player and destroys the collider.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cutsceneRootGirlTransform : MonoBehaviour {
	private GameObject player;
	private GameObject mcCamera;
	private GameObject camera1;
	private GameObject rotationObject;
	private GameObject scroller;
	private GameObject locationAdjustment;
	private float origNearClip;
	private Vector3 origLocationPoint;
	private GameObject rootGirl;
	private GameObject dustParticles;
	public Transform targetMusic;
	private float slewSpeed = 1.0f;
	private float event1Time = 0.0f;
	private bool event1Active = false;
	private bool event1Enabled = true;
	private float stage;
	public Transform cameraWaypoint;
	public Transform playerWaypoint;
	private bool endingNow = false;
	private Transform lookTarget;
	/// <summary>
	/// Height above the root girl's origin that the camera aims at; stage 3 lowers it.
	/// </summary>
	private float camElevation = 1.5f;
	
	public void Start ()
		{
			player = GameObject.Find ("/Player");
			mcCamera = GameObject.Find ("/MasterCameraRig");
			camera1 = GameObject.Find ("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
			rotationObject = GameObject.Find ("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
			scroller = GameObject.Find ("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
			rootGirl = GameObject.Find ("/rootGirl");
			dustParticles = GameObject.Find ("/rootGirl/DustParticles");
			locationAdjustment = GameObject.Find ("MC.LocationAdjustment");
			// Animation settings for the root girl clips are set once at load. Assembly plays at
			// 1.1 speed, and the walking and standing clips loop.
			rootGirl.gameObject.animation ["RootGirlAssemble"].speed = 1.1f;
			rootGirl.gameObject.animation ["RootGirlComeSlowly"].wrapMode = WrapMode.Loop;
			rootGirl.gameObject.animation ["RootGirlStanding"].wrapMode = WrapMode.Loop;
		}

	/// <summary>
	/// The field of view changes across the stages as follows. Stage 0 lasts about 4.4 s at -4 per
	/// second, about -17.6 degrees. Stage 1 lasts 0.15 s at +90 per second, +13.5. Stage 2 lasts
	/// 4.85 s at +1 per second, +4.85. Stage 4 lasts 3.5 s at +2 per second, +7. Starting at 60,
	/// the view ends near 67.8 before the reset to 60.
	/// </summary>
	public void LateUpdate ()
		{
			if (event1Active) {
					
				if (stage == 0) {
					camera1.camera.fieldOfView = camera1.camera.fieldOfView - 4 * Time.deltaTime;
					mcCamera.transform.LookAt (new Vector3 (rootGirl.transform.position.x, (rootGirl.transform.position.y + camElevation), rootGirl.transform.position.z));
				}

				if (stage == 1) {
					camera1.camera.fieldOfView = camera1.camera.fieldOfView + 90 * Time.deltaTime;	
					mcCamera.transform.LookAt (new Vector3 (rootGirl.transform.position.x, (rootGirl.transform.position.y + camElevation), rootGirl.transform.position.z));
				}
				
				if (stage == 2) {
					camera1.camera.fieldOfView = camera1.camera.fieldOfView + 1 * Time.deltaTime;
					mcCamera.transform.LookAt (new Vector3 (rootGirl.transform.position.x, (rootGirl.transform.position.y + camElevation), rootGirl.transform.position.z));
				}
				
				if (stage == 3) {
					// Stage 3 lasts 0.2 s, so the aim height drops by about 0.9 units, from 1.5 to
					// about 0.6. The camera dips as the dust starts.
					camElevation -= 4.5f * Time.deltaTime;
					mcCamera.transform.LookAt (new Vector3 (rootGirl.transform.position.x, (rootGirl.transform.position.y + camElevation), rootGirl.transform.position.z));
				}
				
				if (stage == 4) {
					camera1.camera.fieldOfView = camera1.camera.fieldOfView + 2 * Time.deltaTime;
					mcCamera.transform.LookAt (new Vector3 (rootGirl.transform.position.x, (rootGirl.transform.position.y + camElevation), rootGirl.transform.position.z));
				}
			}
		}

	public void OnTriggerEnter (Collider other)
		{	
			// event1Enabled is cleared once the coroutine starts, so a second entry during the
			// cutscene is ignored.
			if (other.gameObject.name == "Player" && event1Enabled)
				StartCoroutine (rootGirlTransform ());
		}
	
	public IEnumerator rootGirlTransform ()
		{
			event1Enabled = false;
			FadeInOrOut.FadeAndLoadLevel (false, Color.black, 0.5f, 0);
			yield return new WaitForSeconds (0.5f);
			event1Active = true;
			event1Time = Time.time;
			((LPThirdPersonController)player.GetComponent ("LPThirdPersonController")).Frozen = true;
			player.animation.Play ("Standing");
			GameObject.Find ("BootDust").particleEmitter.emit = false;
			// The headlamp is turned off through inventory's static flag; enableHeadlamp turns it
			// back on near the end.
			inventory.disableHeadlamp = true;
	
			// The rig's local offset and the near clip are saved before the cutscene changes them,
			// and both are restored after it.
			origLocationPoint = locationAdjustment.transform.localPosition;
			locationAdjustment.transform.localPosition = new Vector3 (locationAdjustment.transform.localPosition.x, 0, locationAdjustment.transform.localPosition.z);
			origNearClip = camera1.camera.nearClipPlane;
			camera1.camera.nearClipPlane = 0.1f;
			((MasterCamera)mcCamera.GetComponent ("MasterCamera")).enabled = false;
			((MCScroll)mcCamera.GetComponent ("MCScroll")).enabled = false;
			mcCamera.transform.position = cameraWaypoint.transform.position;
			rotationObject.transform.localRotation = Quaternion.Euler (Vector3.zero);
			scroller.transform.localPosition = new Vector3 (scroller.transform.localPosition.x, scroller.transform.localPosition.y, 0);
			// Waits one frame after the cross-fade call before starting the fade-in.
			rootGirl.gameObject.animation.CrossFade("RootGirlStanding");
			yield return null;			
			FadeInOrOut.FadeAndLoadLevel (true, Color.black, 1.5f, 0);	
			yield return new WaitForSeconds (2.0f);
			audio.Play ();
			yield return new WaitForSeconds (1.6f);
			// Assembly plays at the 1.1 speed set in Start, and the field-of-view stages below are
			// timed around it.
			rootGirl.gameObject.animation.Play("RootGirlAssemble");
			yield return new WaitForSeconds (0.8f);
			stage = 1;
			yield return new WaitForSeconds (0.15f);
			stage = 2;
			yield return new WaitForSeconds (4.85f);
			// The dust emitter under the root girl is switched on here; this coroutine never
			// switches it off.
			dustParticles.particleEmitter.emit = true;
			stage = 3;
			yield return new WaitForSeconds (0.2f);
			stage = 4;
			yield return new WaitForSeconds (3.0f);
			FadeInOrOut.FadeAndLoadLevel (false, Color.black, 0.5f, 0);
			yield return new WaitForSeconds (0.5f);
			event1Active = false;
			if (GameObject.Find ("/FadeInOut"))
				Object.Destroy (GameObject.Find ("/FadeInOut"));	
		
			// The rig is snapped back behind the player with a fixed yaw of 330 and the normal
			// field of view of 60.
			mcCamera.transform.position = player.transform.position;
			mcCamera.transform.localEulerAngles = new Vector3 (0, 330, 0);
			camera1.camera.fieldOfView = 60;
			
			locationAdjustment.transform.localPosition = origLocationPoint;
			camera1.camera.nearClipPlane = origNearClip;
			scroller.transform.localPosition = new Vector3 (scroller.transform.localPosition.x, scroller.transform.localPosition.y, -5);
			((MasterCamera)mcCamera.GetComponent ("MasterCamera")).enabled = true;
			((MasterCamera)mcCamera.GetComponent ("MasterCamera")).hRotation = 0;
			((MasterCamera)mcCamera.GetComponent ("MasterCamera")).vRotation = rotationObject.transform.eulerAngles.x;
			((MasterCamera)mcCamera.GetComponent ("MasterCamera")).preferredDistance = 8.0f;
			((MCScroll)mcCamera.GetComponent ("MCScroll")).enabled = true;

			inventory.enableHeadlamp = true;
			// Waits one frame after restoring the rig before the fade-in, then holds 1.6 s so it
			// completes before the controls unlock.
			yield return null;	
			FadeInOrOut.FadeAndLoadLevel (true, Color.black, 1.5f, 0);
			yield return new WaitForSeconds (1.6f);
			((LPThirdPersonController)player.GetComponent ("LPThirdPersonController")).Frozen = false;
			((LPThirdPersonController)player.GetComponent ("LPThirdPersonController")).moveDirection = player.transform.TransformDirection (Vector3.forward);
			FadeInOrOut.FadeAndLoadLevel (true, new Color (1, 1, 1, 0.2f), 0.5f, 0);	
			DestroyObject (this.collider);
		}
}
