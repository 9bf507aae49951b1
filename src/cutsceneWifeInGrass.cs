/*
 * Plays a trigger-activated cutscene. When an object named "Player" enters this trigger,
 * startEvent1 fades out, freezes and places the player, detaches the camera rig from its
 * controller scripts and runs two timed shots. While event1Active is set, LateUpdate moves the rig
 * each frame according to stage (0 for the first shot, 1 for the second). At the end, the
 * coroutine restores the rig's location, near clip and scroller offset, re-enables the camera
 * scripts, destroys this object's collider and unfreezes the player.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cutsceneWifeInGrass : MonoBehaviour {
	private GameObject player;
	private GameObject mcCamera;
	private GameObject camera1;
	private GameObject rotationObject;
	private GameObject scroller;
	private GameObject locationAdjustment;
	private float origNearClip;
	private Vector3 origLocationPoint;
	
	public Transform cameraWaypoint;
	public Transform cameraWaypoint2;
	public Transform cameraWaypoint3;
	public Transform cameraWaypoint4;
	public Transform cameraWaypoint5;
	
	public Transform playerWaypoint;
	
	private float event1Time;
	private bool event1Active = false;
	/// <summary>
	/// Only ever cleared, never set back to true, so the event runs at most once for each instance.
	/// </summary>
	private bool event1Enabled = true;
	
	private float stage = 0;
	
	public virtual void Start () {
		player = GameObject.Find("/Player");
		mcCamera = GameObject.Find("/MasterCameraRig");
		camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
		rotationObject = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
		scroller = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
		locationAdjustment = GameObject.Find("MC.LocationAdjustment");
	}
	
	public virtual void LateUpdate () {
		if (event1Active) {
			if (stage == 0) {
				// The rig rides on waypoint4 while waypoint4 eases toward waypoint5, covering
				// about 0.58% of the remaining gap per frame at 60 fps and keeping the player in
				// view.
				cameraWaypoint4.position = Vector3.Lerp(cameraWaypoint4.position, cameraWaypoint5.position, Time.deltaTime * 0.35f);
				mcCamera.transform.position = cameraWaypoint4.position;
				mcCamera.transform.LookAt(player.transform.position);
			}
			if (stage == 1) {
				// The second shot drifts more slowly, at a factor of 0.25 per second, while
				// looking at a fixed point.
				cameraWaypoint.position = Vector3.Lerp(cameraWaypoint.position, cameraWaypoint2.position, Time.deltaTime * 0.25f);
				mcCamera.transform.position = cameraWaypoint.position;
				mcCamera.transform.LookAt(cameraWaypoint3.position);
			}
		}
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		if (other.gameObject.name == "Player" && event1Enabled) {
			StartCoroutine(startEvent1());
		}
	}
	
	public virtual IEnumerator startEvent1 () {
		// Cleared before the first yield, so re-entering the trigger starts no second run.
		event1Enabled = false;
		FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0);
		yield return new WaitForSeconds(0.5f);
		event1Active = true;
		event1Time = Time.time;
		((player.GetComponent("LPThirdPersonController") as LPThirdPersonController)).Frozen = true;
		player.animation.Play("Standing");
		GameObject.Find("BootDust").particleEmitter.emit = false;
		player.transform.position = playerWaypoint.position;
		player.transform.rotation = Quaternion.Euler(0, 190, 0);
		
		// The original location and near clip are saved here so the end of the coroutine can put
		// them back.
		origLocationPoint = locationAdjustment.transform.localPosition;
		Vector3 adjustedLocation = locationAdjustment.transform.localPosition;
		adjustedLocation.y = 0;
		locationAdjustment.transform.localPosition = adjustedLocation;
		origNearClip = camera1.camera.nearClipPlane;
		camera1.camera.nearClipPlane = 0.1f;
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).enabled = false;
		(mcCamera.GetComponent("MCScroll") as MCScroll).enabled = false;
		mcCamera.transform.position = cameraWaypoint.position;
		rotationObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		Vector3 scrollerPosition = scroller.transform.localPosition;
		scrollerPosition.z = 0;
		scroller.transform.localPosition = scrollerPosition;
		// Any object left at /FadeInOut is destroyed before each new fade-in is started.
		if (GameObject.Find("/FadeInOut")) {
			Destroy(GameObject.Find("/FadeInOut"));
		}
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1, 0);
		audio.Play();
		
		// The first shot lasts 5 s; the second runs for 6 s after a 0.5 s cross-fade through
		// black.
		yield return new WaitForSeconds(5);
		FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0);
		yield return new WaitForSeconds(0.5f);
		if (GameObject.Find("/FadeInOut")) {
			Destroy(GameObject.Find("/FadeInOut"));
		}
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 0.5f, 0);
		stage = 1;
		
		yield return new WaitForSeconds(6);
		FadeInOrOut.FadeAndLoadLevel(false, Color.black, 1, 0);
		yield return new WaitForSeconds(1);
		
		// Cleared before the rig is restored, so LateUpdate stops overwriting its position.
		event1Active = false;
		if (GameObject.Find("/FadeInOut")) {
			Destroy(GameObject.Find("/FadeInOut"));
		}
		// Places the rig on the player with yaw 199, the scroller back at z = -5, and MasterCamera
		// at hRotation 0 and distance 8, with vRotation taken from the rotation point's current
		// pitch.
		mcCamera.transform.position = player.transform.position;
		mcCamera.transform.localEulerAngles = new Vector3(0, 199, 0);
		camera1.camera.fieldOfView = 60;
		locationAdjustment.transform.localPosition = origLocationPoint;
		camera1.camera.nearClipPlane = origNearClip;
		scrollerPosition = scroller.transform.localPosition;
		scrollerPosition.z = -5;
		scroller.transform.localPosition = scrollerPosition;
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).enabled = true;
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).hRotation = 0;
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).vRotation = rotationObject.transform.eulerAngles.x;
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).preferredDistance = 8;
		(mcCamera.GetComponent("MCScroll") as MCScroll).enabled = true;
		
		// Destroying the collider also removes the trigger, so OnTriggerEnter cannot fire again.
		Destroy(collider);
		
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0);
		// Waits just past the 1.5 s fade-in before releasing the player.
		yield return new WaitForSeconds(1.6f);
		((player.GetComponent("LPThirdPersonController") as LPThirdPersonController)).Frozen = false;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).moveDirection = player.transform.TransformDirection(Vector3.forward);
		FadeInOrOut.FadeAndLoadLevel(true, new Color(1,1,1,0.2f), 0.5f, 0);
	}
	public virtual void Main () {
	}
}
