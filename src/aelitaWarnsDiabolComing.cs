/*
 * Plays a one-time cutscene when the player enters this trigger. The aelitaWarning coroutine
 * freezes the player and moves Aelita, the player and the camera rig onto waypoints under a black
 * fade. It then advances the shared stage value on a fixed timetable while firing sounds, shakes
 * and the root pikes. Every frame, LateUpdate reads stage to move and aim the rig. The two methods
 * share only event1Active and stage. At the end the coroutine restores the rig values it saved,
 * re-enables the normal camera scripts, unfreezes the player and destroys its own collider.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class aelitaWarnsDiabolComing : MonoBehaviour {
	private GameObject player;
	private GameObject mcCamera;
	private GameObject camera1;
	private GameObject rotationObject;
	private GameObject scroller;
	private GameObject locationAdjustment;
	private float origNearClip;
	private Vector3 origLocationPoint;
	private GameObject aelita;
	public Transform targetMusic;
	public AudioClip diabolSound;
	private float slewSpeed = 1.0f;
	private float event1Time = 0.0f;
	private bool event1Active = false;
	private bool event1Enabled = true;
	private float stage;
	public Transform cameraWaypoint;
	public Transform cameraWaypoint2;
	public Transform cameraWaypoint3;
	public Transform cameraWaypoint4;
	public Transform cameraWaypoint5;
	public Transform cameraWaypoint6;
	public Transform playerWaypoint;
	public Transform aelitaWaypoint;
	public Transform aelitaWaypoint2;
	private bool endingNow = false;
	private Transform lookTarget;
	public Transform[] rootBlastPikes;
	private GameObject[] newFootprintLights;

	/// <summary>
	/// Caches the player, the camera rig pieces and Aelita once by absolute hierarchy path.
	/// locationAdjustment is found by name alone, and every object tagged trackGroup1 is collected
	/// so the coroutine can brighten them at the end.
	/// </summary>
	public void Start ()
		{
			player = GameObject.Find ("/Player");
			mcCamera = GameObject.Find ("/MasterCameraRig");
			camera1 = GameObject.Find ("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
			rotationObject = GameObject.Find ("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
			scroller = GameObject.Find ("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
			aelita = GameObject.Find ("/Aelita");
			locationAdjustment = GameObject.Find ("MC.LocationAdjustment");
			newFootprintLights = GameObject.FindGameObjectsWithTag("trackGroup1");
		}

	/// <summary>
	/// Runs after every Update in the frame, so the rig position and aim set here win for that
	/// frame. Each branch matches an exact value the coroutine assigns; stage is a float so 1.5 can
	/// sit between 1 and 2.
	/// </summary>
	public void LateUpdate ()
		{
			if (event1Active) {
					
				// Stage 0 is the default value and lasts from event1Active being set until stage =
				// 1, which is 1.5 s of fade plus 0.3 s. At 2 degrees per second that narrows the
				// field of view by about 3.6 degrees.
				if (stage == 0) {
					camera1.camera.fieldOfView = camera1.camera.fieldOfView - 2 * Time.deltaTime;
					mcCamera.transform.LookAt (cameraWaypoint4.transform.position);
				}
				
				if (stage == 1) {
					// This moves the cameraWaypoint4 object itself, so the look point eases in.
					// Each frame covers 3·deltaTime of the remaining gap, about 5% per frame at 60
					// fps.
					cameraWaypoint4.transform.position = Vector3.Lerp (cameraWaypoint4.transform.position, cameraWaypoint5.transform.position, Time.deltaTime * 3);
					mcCamera.transform.LookAt (cameraWaypoint4.transform.position);
				}
				
				if (stage == 1.5f) {
					// Backs the look point along its own forward axis at 0.5 units per second.
					// Stage 1.5 lasts 0.8 + 0.5 s, so it moves about 0.65 units.
					cameraWaypoint4.transform.Translate (Vector3.forward * Time.deltaTime * -0.5f);
					mcCamera.transform.LookAt (cameraWaypoint4.transform.position);
				}
				
				if (stage == 2) {
					// MoveTowards travels at a constant 2 units per second and stops exactly on
					// cameraWaypoint. Meanwhile the look point eases toward cameraWaypoint3, which
					// stage 3 then aims at directly.
					cameraWaypoint2.transform.position = Vector3.MoveTowards (cameraWaypoint2.transform.position, cameraWaypoint.transform.position, Time.deltaTime * 2);
					mcCamera.transform.position = cameraWaypoint2.transform.position;
					cameraWaypoint4.transform.position = Vector3.Lerp (cameraWaypoint4.transform.position, cameraWaypoint3.transform.position, Time.deltaTime);
					mcCamera.transform.LookAt (cameraWaypoint4.transform.position);
				}
				
				if (stage == 3) {
					// Stage 3 lasts until event1Active is cleared, 3.5 + 1.5 + 0.5 s. At 7 degrees
					// per second the view narrows by about 38.5 degrees before the reset to 60.
					camera1.camera.fieldOfView = camera1.camera.fieldOfView - 7 * Time.deltaTime;
					cameraWaypoint2.transform.position = Vector3.MoveTowards (cameraWaypoint2.transform.position, cameraWaypoint6.transform.position, Time.deltaTime * 8);
					mcCamera.transform.position = cameraWaypoint2.transform.position;
					mcCamera.transform.LookAt (cameraWaypoint3.transform.position);
				}
			}
		}

	public void OnTriggerEnter (Collider other)
		{	
			if (other.gameObject.name == "Player" && event1Enabled)
				StartCoroutine (aelitaWarning ());
		}
	
	/// <summary>
	/// Every teleport below happens after the 0.5 s fade to black, so the player never sees the
	/// jump.
	/// </summary>
	public IEnumerator aelitaWarning ()
		{
			// Cleared before the first yield, so re-entering the trigger starts no second run.
			event1Enabled = false;
			FadeInOrOut.FadeAndLoadLevel (false, Color.black, 0.5f, 0);
			yield return new WaitForSeconds (0.5f);
			event1Active = true;
			event1Time = Time.time;
			((LPThirdPersonController)player.GetComponent ("LPThirdPersonController")).Frozen = true;
			player.animation.Play ("Standing");
			GameObject.Find ("BootDust").particleEmitter.emit = false;
					
			aelita.transform.position = aelitaWaypoint.transform.position;
			aelita.transform.rotation = Quaternion.Euler (0, 145, 0);
			
			player.transform.position = playerWaypoint.transform.position;
			player.transform.rotation = Quaternion.Euler (0, 105, 0);
			
			// The rig's local offset is saved and its height flattened to 0 so the camera sits on
			// the waypoint heights; the saved value is put back after the cutscene.
			origLocationPoint = locationAdjustment.transform.localPosition;
			locationAdjustment.transform.localPosition = new Vector3 (locationAdjustment.transform.localPosition.x, 0, locationAdjustment.transform.localPosition.z);
			origNearClip = camera1.camera.nearClipPlane;
			camera1.camera.nearClipPlane = 0.1f;
			((MasterCamera)mcCamera.GetComponent ("MasterCamera")).enabled = false;
			((MCScroll)mcCamera.GetComponent ("MCScroll")).enabled = false;
			// With MasterCamera and MCScroll off, zeroing the rotation point and the scroller
			// depth makes the camera coincide with the rig origin. Positioning mcCamera therefore
			// positions the camera.
			mcCamera.transform.position = cameraWaypoint2.transform.position;
			rotationObject.transform.localRotation = Quaternion.Euler (Vector3.zero);
			scroller.transform.localPosition = new Vector3 (scroller.transform.localPosition.x, scroller.transform.localPosition.y, 0);
			// Any existing /FadeInOut object is removed before the next fade starts.
			if (GameObject.Find ("/FadeInOut"))
				Object.Destroy (GameObject.Find ("/FadeInOut"));
			FadeInOrOut.FadeAndLoadLevel (true, Color.black, 1.5f, 0);	
			yield return new WaitForSeconds (1.5f);
			audio.Play ();
			yield return new WaitForSeconds (0.3f);
			stage = 1;
			yield return new WaitForSeconds (0.4f);
			stage = 1.5f;
			// After this hold, Aelita's own AI component hosts its Run coroutine. The Diabol clip
			// plays as a one-shot at this trigger's position, separate from this object's
			// AudioSource.
			yield return new WaitForSeconds (0.8f);
			((AI)aelita.GetComponent ("AI")).StartCoroutine(((AI)aelita.GetComponent ("AI")).Run ());
			AudioSource.PlayClipAtPoint (diabolSound, transform.position);
			yield return new WaitForSeconds (0.5f);
			stage = 2;
			// cameraShake is driven through its static fields: duration first, then the start
			// flag.
			cameraShake.shakeDuration = 8;
			cameraShake.doShake = true;
			// Every entry in rootBlastPikes must carry a rootBlast component.
			for (int i = 0; i < rootBlastPikes.Length; i++) { 
				((rootBlast)rootBlastPikes[i].GetComponent ("rootBlast")).activate = true;
			}
			yield return new WaitForSeconds (1.0f);
			stage = 3;
			yield return new WaitForSeconds (3.5f);
			cameraShake.shakeDuration = 2;
			cameraShake.doShake = true;
			yield return new WaitForSeconds (1.5f);
			FadeInOrOut.FadeAndLoadLevel (false, Color.black, 0.5f, 0);
			yield return new WaitForSeconds (0.5f);
			// The footprint lights are brightened while the screen is black.
			for (int i = 0; i < newFootprintLights.Length; i++) {
				newFootprintLights [i].light.intensity = 0.5f;
			}
			event1Active = false;
			if (GameObject.Find ("/FadeInOut"))
				Object.Destroy (GameObject.Find ("/FadeInOut"));	
		
			mcCamera.transform.position = player.transform.position;
			mcCamera.transform.localEulerAngles = new Vector3 (0, 330, 0);
			camera1.camera.fieldOfView = 60;
			
			locationAdjustment.transform.localPosition = origLocationPoint;
			camera1.camera.nearClipPlane = origNearClip;
			// The scroller returns to depth -5. MasterCamera takes over with yaw 0, the rotation
			// point's current pitch and a preferred distance of 8.
			scroller.transform.localPosition = new Vector3 (scroller.transform.localPosition.x, scroller.transform.localPosition.y, -5);
			((MasterCamera)mcCamera.GetComponent ("MasterCamera")).enabled = true;
			((MasterCamera)mcCamera.GetComponent ("MasterCamera")).hRotation = 0;
			((MasterCamera)mcCamera.GetComponent ("MasterCamera")).vRotation = rotationObject.transform.eulerAngles.x;
			((MasterCamera)mcCamera.GetComponent ("MasterCamera")).preferredDistance = 8.0f;
			((MCScroll)mcCamera.GetComponent ("MCScroll")).enabled = true;
			
			aelita.transform.position = aelitaWaypoint2.transform.position;
			FadeInOrOut.FadeAndLoadLevel (true, Color.black, 1.5f, 0);
			if (targetMusic)
				((playMusic)targetMusic.GetComponent ("playMusic")).playFromRemote = true;
			// 1.6 s outlasts the 1.5 s fade-in, so controls return only after it finishes.
			// moveDirection is set to the player's forward vector.
			yield return new WaitForSeconds (1.6f);
			((LPThirdPersonController)player.GetComponent ("LPThirdPersonController")).Frozen = false;
			((LPThirdPersonController)player.GetComponent ("LPThirdPersonController")).moveDirection = player.transform.TransformDirection (Vector3.forward);
			FadeInOrOut.FadeAndLoadLevel (true, new Color (1, 1, 1, 0.2f), 0.5f, 0);
			// Only the collider is destroyed, which stops further trigger entries while this
			// component stays alive.
			DestroyObject (this.collider);
		}
}
