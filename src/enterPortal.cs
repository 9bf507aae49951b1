/*
 * Moves the player through a portal once, either at level start when goAtLevelBegin is set or when
 * an object named Player enters the trigger. goPortal requests a white fade, freezes the player
 * and clears its controller's motion over a few frames, then places the player at playerWaypoint
 * facing 180 degrees of yaw. After 6 seconds it unfreezes the player and fades back in. LateUpdate
 * reads the stage field that the coroutine sets: from stage 1 the targetMusic object follows the
 * camera, and at stage 2 its volume falls.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class enterPortal : MonoBehaviour {
	public bool goAtLevelBegin;
	public bool moveToStart;
	private GameObject player;
	private GameObject mcCamera;
	private GameObject camera1;
	private GameObject rotationObject;
	private GameObject scroller;
	private GameObject locationAdjustment;
	private float origNearClip;
	private Vector3 origLocationPoint;
	public Transform targetMusic;
	public Transform cameraWaypoint;
	public Transform cameraWaypoint2;
	public Transform cameraWaypoint3;
	public Transform cameraWaypoint4;
	public Transform cameraWaypoint5;
	public Transform cameraWaypoint6;
	public Transform cameraWaypoint7;
	public Transform playerWaypoint;
	private float slewSpeed;
	private float event1Time;
	private bool event1Active;
	private bool event1Enabled;
	private float stage;
	private bool endingNow;
	private Transform lookTarget;

	
	public enterPortal()
	{
		moveToStart = true;
		slewSpeed = 1;
		event1Enabled = true;
	}

	public virtual void  Start ()
	{
		player = GameObject.Find("/Player");
		mcCamera = GameObject.Find("/MasterCameraRig");
		camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
		rotationObject = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
		scroller = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
		locationAdjustment = GameObject.Find("MC.LocationAdjustment");

		if(goAtLevelBegin)
			StartCoroutine(goPortal());
	}

	/// <summary>
	/// The volume drops by 0.2 per second, so a source at volume 1 is silent after 5 seconds. stage
	/// stays at 2 until the component is destroyed, so the music keeps fading and following the
	/// camera.
	/// </summary>
	public virtual void LateUpdate()
	{
		if(stage >= 1)
			targetMusic.transform.position = camera1.transform.position;
		if(stage == 2 && targetMusic.audio.volume > 0)
			targetMusic.audio.volume -= Time.deltaTime/5;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Player")
		{
			// Turning the collider off stops the trigger from starting goPortal a second time.
			transform.gameObject.collider.enabled = false;
			StartCoroutine(goPortal());
		}
	}

	public virtual IEnumerator goPortal()
	{
		// The player is only touched 2 seconds after the white fade request.
		FadeInOrOut.FadeAndLoadLevel(false, Color.white, 1, 0);
		yield return new WaitForSeconds (2);
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).Frozen = true;
		player.animation.CrossFade ("AstronautFallingLoop");
		stage = 1;
		// A zero SimpleMove adds no horizontal motion, and the yield lets one frame pass before
		// the controller's fields are reset.
		CharacterController controller = (CharacterController)player.gameObject.GetComponent(typeof(CharacterController));
		controller.SimpleMove(Vector3.zero);
		yield return null;
		// After ResetInputAxes, axis and button values held from before read zero for a frame.
		// Every motion field is then zeroed, the state is set to Idle, collisionFlags come from a
		// zero Move, and damage is off until the player is unfrozen.
		Input.ResetInputAxes ();
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).moveSpeed = 0;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).verticalSpeed = 0;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).inAirVelocity = Vector3.zero;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).isSliding = false;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).slideTimeout = 0;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).Frozen = true;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController)._characterState = CharacterState.Idle;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).walkOnly = false;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).stumbleBackwards = false;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).walkTimeStart = Time.time;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).targetSpeed = 0;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).movement = Vector3.zero;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).collisionFlags = controller.Move (Vector3.zero);
		(player.GetComponent("characterDamage") as characterDamage).enabled = false;
		// Another frame passes before the player moves. moveToStart is true by default.
		yield return null;
		if(moveToStart)
			player.transform.position = playerWaypoint.transform.position;
		// Stage 2 starts the music fade in LateUpdate.
		stage = 2;
		yield return null;
		player.transform.rotation = Quaternion.Euler(0, 180, 0);
		// The player stays frozen for 6 seconds after the turn. moveDirection is then set to world
		// forward for the new facing, so the controller starts out facing the way the player was
		// turned.
		yield return new WaitForSeconds (6);
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).Frozen = false;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).moveDirection = player.transform.TransformDirection( Vector3.forward );
		(player.GetComponent("characterDamage") as characterDamage).enabled = true;
		FadeInOrOut.FadeAndLoadLevel (true, Color.white, 3, 0);
		
		yield return new WaitForSeconds (10);
		
		// Destroy(this) removes only this component, about 18 seconds after goPortal began.
		Destroy (this);
	}
}
