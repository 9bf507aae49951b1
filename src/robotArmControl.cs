/*
 * Lets the player switch between normal third-person play and steering a robot arm. Update reads
 * the "Arm" button: a press starts StoreArm when the arm is out, or DeployArm when inventory
 * allows it and a robotArmZone has set armStandingSpot. Both coroutines swap cameras, renderers,
 * lights and player control behind screen fades. DeployArm sets the static robotArmMode only near
 * its end and StoreArm clears it, and while it is set Update moves a CharacterController on
 * armTarget, keeps it within a radius and height band, and fades its motor sound.
 */
using UnityEngine;
using System.Collections;

public class robotArmControl : MonoBehaviour
{
	public float speed = 1.0f;
	[System.NonSerialized]
	[HideInInspector]
	public static bool robotArmMode;
	private GameObject player;
	private GameObject footsteps;
	private GameObject footstepsWalk;
	private GameObject armTarget;
	private GameObject arm;
	private GameObject mcCamera;
	private GameObject camera1;
	private GameObject rotationObject;
	private GameObject scroller;
	private GameObject clawCamera;
	private GameObject armRadiusGuide;
	private GameObject fpsCamera;
	private GameObject sideCamera;
	private GameObject armAnimated;
	[System.NonSerialized]
	public static Transform armStandingSpot;
	private bool clawCamMode;
	private Vector3 startPos;
	private Vector3 moveDirection = Vector3.zero;
	/// <summary>
	/// Assigned in DeployArm before robotArmMode is set, so the arm branch of Update always has it.
	/// </summary>
	private CharacterController controller;
	private bool soundOn;
	[HideInInspector]
	public bool tooClose;
	public AudioClip deploySound;
	public AudioClip stowSound;
	/// <summary>
	/// Changes at the moment of the press, while robotArmMode changes only after the fades, so the
	/// two flags together decide which branch a press may take.
	/// </summary>
	private bool armDeployed;
	
	public void Start ()
	{
		player = GameObject.Find("/Player");
		footsteps = GameObject.Find("/Player/Footsteps");
		footstepsWalk = GameObject.Find("/Player/FootstepsWalk");
		armTarget = GameObject.Find("robotArmTarget");
		arm = GameObject.Find("Arm");
		mcCamera = GameObject.Find("/MasterCameraRig");
		camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
		rotationObject = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
		scroller = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
		fpsCamera = GameObject.Find("/Player/RobotArmMainCamera");
		clawCamera = GameObject.Find("Arm/pole3/pole3extension/Camera");
		sideCamera = GameObject.Find("sideCamera");
		armRadiusGuide = GameObject.Find("armRadiusGuide");
		armAnimated = GameObject.Find("/Player/Armature_001/master/spine_base/robotArmAnimated");
		armStandingSpot = null;
		(armTarget.GetComponent(typeof(CharacterController)) as Collider).enabled = false;
		if (inventory.hasArm)
		{
			ShowArmModel();
		}
	}
	
	public void Update ()
	{
		//STORE AND DEPLOY IN/OUT
		if (Input.GetButtonDown("Arm") && !pauseMenu.showMenu && inventory.hasArm && inventory.canUseArm && !inventory.disableArm)
		{
			print("before");
			print(pauseMenu.showMenu);
			print(inventory.hasArm);
			print(inventory.canUseArm);
			print(inventory.disableArm);
			print(armStandingSpot != null ? armStandingSpot.name : null);
			// Needs both flags, so a press during DeployArm (armDeployed set, robotArmMode not
			// yet) cannot start a stow, and a press during StoreArm's first 0.5 s (robotArmMode
			// still set, armDeployed cleared) matches neither branch.
			if (robotArmMode && armDeployed)
			{
				armDeployed = false;
				StartCoroutine(StoreArm());
			}
			else if (inventory.hasArm && inventory.canUseArm && armStandingSpot != null && !armDeployed && !robotArmMode)
			{
				// Set before the coroutine starts, so a repeated press cannot start a second
				// deploy. DeployArm also clears canUseArm for its whole run, and robotArmMode
				// stays set until a stow has ended.
				armDeployed = true;
				StartCoroutine(DeployArm());
			}
			print("after:");
			print(pauseMenu.showMenu);
			print(inventory.hasArm);
			print(inventory.canUseArm);
			print(inventory.disableArm);
			print(armStandingSpot != null ? armStandingSpot.name : null);
		}
		else if (Input.GetButtonDown("Arm"))
		{
			print(pauseMenu.showMenu);
			print(inventory.hasArm);
			print(inventory.canUseArm);
			print(inventory.disableArm);
		}
		
		//MOVE ARMATURE
		if (robotArmMode)
		{
			fpsCamera.transform.LookAt(armTarget.transform.position);
			// Horizontal, Vertical and Extend map to local x, y and z, turned into world space by
			// this object's rotation; with speed 1 a full axis moves the target 1 unit per second
			// after the deltaTime scaling below.
			moveDirection = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"),Input.GetAxis("Extend"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
		
			// The motor sound counts as on while any axis is nonzero or in the frame Interact is
			// pressed.
			if (Input.GetAxis("Vertical") != 0 || Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Extend") != 0 || Input.GetButtonDown("Interact"))
			{
			    soundOn = true;
			}
			else
			{
				soundOn = false;
			}
			
			//and clamp
			float bob = (controller.transform.position.y - player.transform.position.y)/10;
			if (Vector3.Distance(controller.transform.position, armRadiusGuide.transform.position) > 2.5f - bob)
			{
				controller.transform.position = Vector3.Lerp(controller.transform.position, armRadiusGuide.transform.position, 0.04f);
				armTarget.audio.volume = 0;
			}
			
			// The height band runs from 0.5 below to 7.5 above the player; past either end, the
			// lerp toward a point 1 unit away moves the target 0.08 units per frame back inside.
			if (controller.transform.position.y > player.transform.position.y + 7.5f) //max height
			{
				Vector3 newPos = new Vector3(controller.transform.position.x, controller.transform.position.y - 1, controller.transform.position.z);
				controller.transform.position = Vector3.Lerp(controller.transform.position, newPos, 0.08f);
				armTarget.audio.volume = 0;
			}
			
			if (controller.transform.position.y < player.transform.position.y - 0.5f) //min height
			{
				Vector3 newPos = new Vector3(controller.transform.position.x, controller.transform.position.y + 1, controller.transform.position.z);
				controller.transform.position = Vector3.Lerp(controller.transform.position, newPos, 0.08f);
				armTarget.audio.volume = 0;
			}
		
			// The player's move is applied after the corrections, so a strong input can still push
			// slightly past a limit each frame before it is pulled back.
			controller.Move(moveDirection * Time.deltaTime);
			
			// The guide follows the target's height, so the next frame's radius check measures
			// mostly horizontal distance.
			Vector3 guidePos = armRadiusGuide.transform.position;
			guidePos.y = controller.transform.position.y;
			armRadiusGuide.transform.position = guidePos;
		
			// Zoom toggles between the claw camera alone and the fps and side cameras together.
			if (Input.GetButtonDown("Zoom"))
			{
				if (clawCamMode)
				{
					(clawCamera.GetComponent("Camera") as Camera).enabled = false;
					(fpsCamera.GetComponent("Camera") as Camera).enabled = true;
					(sideCamera.GetComponent("Camera") as Camera).enabled = true;
					clawCamMode = false;
				}
				else
				{
					(fpsCamera.GetComponent("Camera") as Camera).enabled = false;
					(sideCamera.GetComponent("Camera") as Camera).enabled = false;
					(clawCamera.GetComponent("Camera") as Camera).enabled = true;
					clawCamMode = true;
				}
			}
		}
		//SOUND ON MOVE
		if (soundOn && !armTarget.audio.isPlaying)
		{
			armTarget.audio.Play ();
		}
		// Both checks run in the same frame: below 0.2 the volume rises by 3 per second, above it
		// falls by the same amount, so while moving it settles near 0.2; at exactly 0.2 neither
		// fires.
		if (soundOn && !(armTarget.audio.volume >= 0.2f))
		{
			armTarget.audio.volume = armTarget.audio.volume + 3 * Time.deltaTime;
		}
			
		if (soundOn&& !(armTarget.audio.volume <= 0.2f))
		{
			armTarget.audio.volume = armTarget.audio.volume - 3 * Time.deltaTime;
		}
		
		// With no movement it fades at 3 per second, and once it reaches 0 Stop is called each
		// frame.
		if (!soundOn && !(armTarget.audio.volume <= 0))
		{
			armTarget.audio.volume = armTarget.audio.volume - 3 * Time.deltaTime;
		}
		else if (!soundOn)
		{
			armTarget.audio.Stop();
		}
	}
	
	//to deploy the arm
	public IEnumerator DeployArm()
	{
		// Cleared for the whole coroutine so Update ignores the "Arm" button until the last fade
		// is done.
		inventory.canUseArm = false;
		
		//disable nearby dust walls for third person camera
		GameObject [] walls = null;
		// These colliders stay disabled until StoreArm turns them back on.
		walls = GameObject.FindGameObjectsWithTag("tempWalls");
		foreach (GameObject foundWall in walls){
			foundWall.collider.enabled = false;
		}
		
		(GameObject.Find("robotArmIcon").GetComponent("ParticleSystem") as ParticleSystem).Stop();
		(GameObject.Find("robotArmIcon").GetComponent("ParticleSystem") as ParticleSystem).Clear(); //clears buffer of existing particles
		
		// In order: fade out, move the player and set an over-the-shoulder view, fade in, play the
		// extend clip, fade out, swap to the fps camera and arm model, set robotArmMode, fade in
		// and enable the side camera; the waits add up to 4.3 s.
		FadeInOrOut.FadeAndLoadLevel (false, Color.black, 0.5f, 0); //transition into the arm control scene
		yield return new WaitForSeconds(0.5f);
		
		(player.GetComponent("LPThirdPersonController") as Behaviour).enabled = false;
		GameObject.Find("BootDust").particleEmitter.emit = false;
		
		player.animation.Play("Standing");
		// The position comes from the zone's userLocationPoint and the rotation from that point's
		// parent.
		player.transform.position = armStandingSpot.transform.position;
		player.transform.rotation = armStandingSpot.transform.parent.rotation;
		
		//over the shoulder camera
		(mcCamera.GetComponent("MCScroll") as MCScroll).enabled = false;
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).enabled = false;
		// Zeroing the rotation point and pulling the scroller to z -5 puts the rig's camera behind
		// the player, looking at them from the anchor object.
		rotationObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		scroller.transform.localPosition = new Vector3(scroller.transform.localPosition.x,scroller.transform.localPosition.y,-5); //to under shoulder position
		mcCamera.transform.position = GameObject.Find("overTheShoulderCamAnchor").transform.position;
		mcCamera.transform.LookAt(player.transform.position);
		
		
		//destroy other fades
	    if(GameObject.Find("/FadeInOut")){
	   	UnityEngine.Object.Destroy(GameObject.Find("/FadeInOut"));
	    }
		
		//transition from top camera
		FadeInOrOut.FadeAndLoadLevel (true, Color.black, 0.5f, 0); 
		
		yield return new WaitForSeconds(0.5f);
		
		//animate the extension of the arm
		armAnimated.animation["armExtend"].speed = 0.5f;
		armAnimated.animation["armExtend"].wrapMode = WrapMode.ClampForever;
		armAnimated.animation.Play("armExtend");
		AudioSource.PlayClipAtPoint(deploySound, camera1.transform.position, 0.5f);
		
		
		yield return new WaitForSeconds(2.0f); //wait for extend animation to finish 
		
		FadeInOrOut.FadeAndLoadLevel (false, Color.black, 0.5f, 0); 
		
		yield return new WaitForSeconds(0.5f); 
		
		(camera1.GetComponent("Camera") as Camera).enabled = false;
		(fpsCamera.GetComponent("Camera") as Camera).enabled = true;
		
		// The animated arm on the player's back is hidden and the steerable Arm model shown with
		// lit lights; StoreArm reverses all three steps.
		Component[] propRenderers = armAnimated.GetComponentsInChildren (typeof (Renderer));
		foreach (Renderer r in propRenderers) {
			r.enabled = false;
		}
		
		Component[] renderers = arm.GetComponentsInChildren (typeof (Renderer));
		foreach (Renderer q in renderers) {
			q.enabled = true;
		}
		
		Component[] lights = arm.GetComponentsInChildren (typeof (Light));
		foreach (Light l in lights) {
			l.intensity = 5;
		}
		
		// Kept so StoreArm can put the target back where it began.
		startPos = armTarget.transform.position;
		(armTarget.GetComponent(typeof(CharacterController)) as Collider).enabled = true;
		
		//stop footsteps
		footsteps.audio.Stop();
		footstepsWalk.audio.Stop();
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).footstepsPlaying = "stopped";
		
		controller = armTarget.GetComponent (typeof(CharacterController)) as CharacterController;
		
		yield return new WaitForSeconds(0.3f); 
		
		// Set only now, after controller is assigned and the cameras are swapped, so the arm
		// branch of Update starts with everything in place.
		robotArmMode = true;
		
		//destroy other fades
	    	if(GameObject.Find("/FadeInOut")){
	   		UnityEngine.Object.Destroy(GameObject.Find("/FadeInOut"));
	    	}
	    	
		//transition back to arm code
	    	FadeInOrOut.FadeAndLoadLevel (true, Color.black, 0.5f, 0);
	    	
	    	yield return new WaitForSeconds(0.5f); 
	    	
	    	(sideCamera.GetComponent("Camera") as Camera).enabled = true;
	    	
	    	inventory.canUseArm = true;
	}
	
	//to store the arm
	public IEnumerator StoreArm()
	{
		// Has no guard of its own: Update clears armDeployed before starting it, and robotArmMode
		// stays set through the first 0.5 s fade, so the arm can still be steered until the screen
		// is dark.
		AudioSource.PlayClipAtPoint(stowSound, camera1.transform.position, 0.5f);
		
		FadeInOrOut.FadeAndLoadLevel (false, Color.black, 0.5f, 0); 
		
		yield return new WaitForSeconds(0.5f); 
		
		//disable arm lights
		Component[] lights = arm.GetComponentsInChildren (typeof (Light));
		foreach (Light l in lights) {
			l.intensity = 0;
		}
		
		//enable arm renderer
		Component[] propRenderers = armAnimated.GetComponentsInChildren (typeof (Renderer));
		foreach (Renderer r in propRenderers) {
			r.enabled = true;
		}
		
		//animate the stowing of the arm
		armAnimated.animation.Play("armStowed");
		
		//disable arm renderers
		Component[] renderers = arm.GetComponentsInChildren (typeof (Renderer));
		foreach (Renderer q in renderers) {
			q.enabled = false;
		}
		
		//camera control
		(camera1.GetComponent("Camera") as Camera).enabled = true;
		(fpsCamera.GetComponent("Camera") as Camera).enabled = false;
		(sideCamera.GetComponent("Camera") as Camera).enabled = false; 
		
		mcCamera.transform.position = player.transform.position;
		// Keeps only the rig's yaw so the third-person camera starts level.
		mcCamera.transform.localEulerAngles = new Vector3(0, mcCamera.transform.localEulerAngles.y, 0);
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).enabled = true;
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).hRotation = 0;
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).vRotation = rotationObject.transform.eulerAngles.x;
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).preferredDistance = 8.0f;
		(mcCamera.GetComponent("MCScroll") as MCScroll).enabled = true;
		
		(player.GetComponent("LPThirdPersonController") as Behaviour).enabled = true;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).moveSpeed = 0;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController)._characterState = CharacterState.Idle;
		
		//switch back to normal camera view if in it
		if (clawCamMode)
		{
			(clawCamera.GetComponent("Camera") as Camera).enabled = false;
			(camera1.GetComponent("Camera") as Camera).enabled = true;
			clawCamMode = false;
		}
		
		// Returning the target to startPos and disabling its collider puts it back in the state
		// DeployArm found it in.
		armTarget.transform.position = startPos;
		(armTarget.GetComponent(typeof(CharacterController)) as Collider).enabled = false;
		
		soundOn = false; //to make sure sound turns off and doesn't restart on robotArm mode
		robotArmMode = false;
		
		//reenable dust walls
		GameObject [] walls = null;
		walls = GameObject.FindGameObjectsWithTag("tempWalls");
		foreach (GameObject foundWall in walls){
			foundWall.collider.enabled = true;
		}
		
		//destroy other fades
	    if(GameObject.Find("/FadeInOut")){
	   	UnityEngine.Object.Destroy(GameObject.Find("/FadeInOut"));
	    }
	    
		//transition back 
	    FadeInOrOut.FadeAndLoadLevel (true, Color.black, 0.5f, 0); 
	   
	}
	
	/// <summary>
	/// Shows the animated arm carried on the player; Start calls it when inventory.hasArm is
	/// already set.
	/// </summary>
	public void ShowArmModel()
	{
		Component[] propRenderers = armAnimated.GetComponentsInChildren (typeof (Renderer));
		foreach (Renderer r in propRenderers) {
			r.enabled = true;
		}
	}
}
