/*
 * Plays an escape cutscene when an object named Player enters the trigger, then loads the next
 * scene. startCutscene is the timeline: it fades out, freezes and places the player and Aelita,
 * takes the camera rig away from MasterCamera and MCScroll, and steps stage from 0 to 3 with fixed
 * waits. Each frame LateUpdate reads stage to move the rig for the current shot, and event1Active
 * keeps that motion running until the closing fade ends. After a further wait it loads nightfall,
 * or startOver when returnToMenu is set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cutsceneAelitaEscapes : MonoBehaviour
{
	private GameObject player;
	private GameObject mcCamera;
	private GameObject camera1;
	private GameObject rotationObject;
	private GameObject scroller;
	private GameObject locationAdjustment;
	private float origNearClip;
	private Vector3 origLocationPoint;
	private GameObject aelita;
	public AudioClip targetMusic;
	public Transform cameraWaypoint;
	public Transform cameraWaypoint2;
	public Transform cameraWaypoint3;
	public Transform cameraWaypoint4;
	public Transform cameraWaypoint5;
	public Transform cameraWaypoint6;
	public Transform cameraWaypoint7;
	public Transform playerWaypoint;
	public Transform aelitaWaypoint;
	public Transform sun;
	private float slewSpeed = 1;
	private float event1Time;
	private bool event1Active;
	private bool event1Enabled = true;
	private float stage;
	private bool endingNow;
	private Transform lookTarget;
	
	public bool returnToMenu;
	
	public virtual void Start () {
		player = GameObject.Find("/Player");
		mcCamera = GameObject.Find("/MasterCameraRig");
		camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
		rotationObject = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
		scroller = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
		aelita = GameObject.Find("/Aelita");
		locationAdjustment = GameObject.Find("MC.LocationAdjustment");
	}
	
	/// <summary>
	/// LateUpdate sets these positions after every Update of the frame, so they override any other
	/// movement of the rig.
	/// </summary>
	public virtual void LateUpdate () {
		if (event1Active) {
			// Stage 0 lowers cameraWaypoint itself by 0.25 units per second and carries the rig
			// with it, so the waypoint really moves.
			if (stage == 0) {
				//pan player's view
				cameraWaypoint.transform.Translate(Vector3.up * Time.deltaTime * -0.25f);
				mcCamera.transform.position = cameraWaypoint.transform.position;
				mcCamera.transform.LookAt(cameraWaypoint3.transform.position);
			}
			
			// Stage 1 has no branch, so the rig stays where startCutscene placed it at
			// cameraWaypoint4. In stage 2 each axis drifts by up to 0.08 * deltaTime per frame,
			// like a handheld camera.
			if (stage == 2) {
				// micro motion
				Vector3 pos = mcCamera.transform.position;
				pos.x += Random.Range(-0.08f, 0.08f) * Time.deltaTime;
				pos.y += Random.Range(-0.08f, 0.08f) * Time.deltaTime;
				pos.z += Random.Range(-0.08f, 0.08f) * Time.deltaTime;
				mcCamera.transform.position = pos;

			}
			
			if (stage == 3) {
				// Lerp moves cameraWaypoint6 a fraction deltaTime * 0.35 of the remaining gap
				// each frame, about 0.58% at 60 fps, so the rig drifts more slowly as it nears
				// cameraWaypoint7.
				cameraWaypoint6.transform.position = Vector3.Lerp(cameraWaypoint6.transform.position, cameraWaypoint7.transform.position,Time.deltaTime * 0.35f);
				mcCamera.transform.position = cameraWaypoint6.transform.position;
			}
		}
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		if (other.gameObject.name == "Player" && event1Enabled) StartCoroutine(startCutscene());
	}
	
	public virtual IEnumerator startCutscene () {
		// Cleared before the first yield, so re-entering the trigger starts no second run.
		event1Enabled = false;
		// The setup below happens behind a half-second fade to black, so the jumps in position
		// aren't seen.
		FadeInOrOut.FadeAndLoadLevel(false,Color.black,0.5f,0);
		yield return new WaitForSeconds(0.5f);
		event1Active = true;
		event1Time = Time.time;
		((player.GetComponent("LPThirdPersonController") as LPThirdPersonController)).Frozen=true;
		player.animation.Play("Standing");
		GameObject.Find("BootDust").particleEmitter.emit=false;
		player.transform.position = playerWaypoint.transform.position;
		player.transform.rotation = Quaternion.Euler(0, 202, 0);
		aelita.transform.position = aelitaWaypoint.transform.position;
		aelita.transform.rotation = Quaternion.Euler(0, 199, 0);
		((aelita.GetComponent("AI") as AI)).standPlain=true;
		// Zeroing the location height, rotation and scroller depth frames each shot from the
		// waypoint positions instead of the gameplay offset.
		origLocationPoint = locationAdjustment.transform.localPosition;
		Vector3 locationPos = locationAdjustment.transform.localPosition;
		locationPos.y = 0;
		locationAdjustment.transform.localPosition = locationPos;
		origNearClip = camera1.camera.nearClipPlane;
		camera1.camera.nearClipPlane = 0.1f; // allows aelita to move in closer without clipping out
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).enabled = false;
		(mcCamera.GetComponent("MCScroll") as MCScroll).enabled = false;
		mcCamera.transform.position = cameraWaypoint.transform.position;
		rotationObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		Vector3 scrollerPos = scroller.transform.localPosition;
		scrollerPos.z = 0;
		scroller.transform.localPosition = scrollerPos;
		
		// Any leftover fade object is removed before the fade-in from black.
		if (GameObject.Find("/FadeInOut")) Destroy (GameObject.Find("/FadeInOut"));
		FadeInOrOut.FadeAndLoadLevel(true,Color.black,1.5f,0);
		yield return new WaitForSeconds(0.5f);
		// ClampForever holds the last frame of the leap instead of looping or resetting it.
		aelita.animation["AelitaLeapingOff"].wrapMode = WrapMode.ClampForever;
		aelita.animation.Play("AelitaLeapingOff");
		yield return new WaitForSeconds(0.5f);

		if (targetMusic) AudioSource.PlayClipAtPoint(targetMusic,transform.position);
		yield return new WaitForSeconds(2.5f);

		
		// Stage 1 begins 4 seconds after the trigger, the sum of the waits so far (0.5 + 0.5 + 0.5
		// + 2.5).
		stage = 1;
		mcCamera.transform.position = cameraWaypoint4.transform.position;
		mcCamera.transform.LookAt(cameraWaypoint5.transform.position);
		yield return new WaitForSeconds(2.35f);
		
		stage = 2;
		mcCamera.transform.position = cameraWaypoint6.transform.position;
		mcCamera.transform.LookAt(aelita.transform.position);
		yield return new WaitForSeconds(1.6f);
		// Three quick white flashes, 0.1 seconds apart.
		FadeInOrOut.FadeAndLoadLevel(true,new Color(1, 1, 1, 0.2f),0.07f,0);
		yield return new WaitForSeconds(0.1f);
		FadeInOrOut.FadeAndLoadLevel(true,new Color(1, 1, 1, 0.2f),0.07f,0);
		yield return new WaitForSeconds(0.1f);
		FadeInOrOut.FadeAndLoadLevel(true,new Color(1, 1, 1, 0.2f),0.07f,0);
		yield return new WaitForSeconds(0.1f);
		
		stage = 3;
		mcCamera.transform.LookAt(cameraWaypoint7.transform.position);
		yield return new WaitForSeconds(2f);

		FadeInOrOut.FadeAndLoadLevel(false,Color.black,1f,0);
		yield return new WaitForSeconds(1f);

		// Stops the LateUpdate camera motion once the fade to black has finished.
		event1Active = false;

		yield return new WaitForSeconds(4);
		// The scene loads about 15.25 seconds after the trigger, the sum of every wait in the
		// coroutine.
		if (!returnToMenu) Application.LoadLevel("nightfall");
		else Application.LoadLevel("startOver");
	}
	
	public virtual void Main ()
	{
	}
}
