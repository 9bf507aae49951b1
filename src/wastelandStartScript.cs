using UnityEngine;

[System.Serializable]
public class wastelandStartScript : MonoBehaviour
{
	//assets and their components
	private GameObject mcCamera;
	private GameObject camera1;
	private GameObject player;
	private GameObject waypoint;
	private object origWalkSpeed;
	private object origTrotSpeed;
	private object origRunSpeed;
	private object origRotateSpeed;
	private object origWalkMaxAnimationSpeed;
	private object origTrotMaxAnimationSpeed;
	private object origRunMaxAnimationSpeed;
	private object origJetState;
	
	//tweakables
	public float slewSpeed = 3;
	public float event1Timeout = 5;	
	public Texture2D theTexture;
	public Transform badlandsSpawnPoint;
	public Light priSun;
	public bool moveSunAtStart;
	
	//necessary vars
	private float event1Time;
	private bool event1Active;
	private bool event1Enabled = true;
	private int stage;
	private bool startScene;

	/// <summary>
	/// The controller is disabled here. The first Update calls startEvent1, which enables it again.
	/// </summary>
	public virtual void  Start (){
		Screen.lockCursor = false;
		mcCamera = GameObject.Find("/MasterCameraRig");
		camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
		player = GameObject.Find("/Player");
		waypoint = GameObject.Find("/cameraWaypoint0");

		player.GetComponent<LPThirdPersonController>().enabled = false;

		//turn these off because we'll be controlling cam at scene entrance
		if(mainMenu.sceneStart)
		{
			// Only on sceneStart. Otherwise startEvent1 sets event1Timeout to 0, so the camera
			// slews straight to the player.
			mcCamera.GetComponent<MasterCamera>().enabled = false;
			mcCamera.GetComponent<MCScroll>().enabled = false;
		}
		
		//if beginning game at badlands entrance
		if(mainMenu.levelStart && logTracker.curChap == 8)
		{
			//put player at beginning
			player.transform.position = badlandsSpawnPoint.position;
			
			//set starting position of sun
			priSun.transform.rotation = Quaternion.Euler(6.8f,.13f,0);
		}
	}

	// Update is called once per frame
	public virtual void  Update (){		
		//start scripted action sequence once
		if (event1Active == false && event1Enabled)
			startEvent1();
		
		//during script action sequence
		if (event1Active)
		{
			//keep looking at the player and lower the camera toward its target height
			if(Time.time < event1Time+event1Timeout)
			{
				// For the first event1Timeout seconds (5 by default), the rig keeps aiming at the
				// player.
				mcCamera.transform.LookAt(player.transform.position);

				//if bigger than target, lerp back down (so we can't go under it)
				if(mcCamera.transform.position.y > 505)
				{
					// The rig sinks 1 unit per second and stops once y is at or below 505. The
					// last frame's step can leave it just under 505.
					Vector3 pos = mcCamera.transform.position;
					pos.y = mcCamera.transform.position.y  -  (1 * Time.deltaTime);
					mcCamera.transform.position = pos;
				}
			}

			//start dof and focus depth stuff
			if(Time.time > event1Time + (event1Timeout*.4f))
			{
				//depth of field rack focus
				camera1.GetComponent<DepthOfField34>().focalSize = camera1.GetComponent<DepthOfField34>().focalSize + (5 * Time.deltaTime);
				// From 0.4 * 5 = 2 s on, focal size grows 5/s and focal point 2/s. Neither is
				// capped; DOF is switched off when the camera arrives.
				camera1.GetComponent<DepthOfField34>().focalPoint = camera1.GetComponent<DepthOfField34>().focalPoint + (2 * Time.deltaTime);
				
				//ramp up blur effect
				if(camera1.GetComponent<Vignetting>().intensity > 1.25f)
					camera1.GetComponent<Vignetting>().intensity = camera1.GetComponent<Vignetting>().intensity - (1 * Time.deltaTime);
				
				//start giving control of camera
				if (stage == 0)
					stage++;
			}
			
			//after the timeout, move the camera to the player
			if(Time.time > event1Time+event1Timeout)
			{
				// Each frame covers Time.deltaTime * slewSpeed of the remaining gap, e.g. 0.016 *
				// 3 = about 5%. Within 4 units it snaps to the player and hands control back.
				if(Vector3.Distance(mcCamera.transform.position, player.transform.position) > 4)
				{
					//lerp movement and rotation toward player
					mcCamera.transform.position = Vector3.Lerp(mcCamera.transform.position, player.transform.position, Time.deltaTime * slewSpeed);
					// Pitch and roll ease to zero while yaw is kept.
					mcCamera.transform.localEulerAngles = Vector3.Lerp(mcCamera.transform.localEulerAngles, new Vector3(0,mcCamera.transform.localEulerAngles.y,0), Time.deltaTime * slewSpeed);
				}
				else
				{
					camera1.GetComponent<DepthOfField34>().enabled = false;
					mcCamera.transform.position = player.transform.position;
					mcCamera.transform.localEulerAngles = new Vector3(0,mcCamera.transform.localEulerAngles.y,0);
					mcCamera.GetComponent<MasterCamera>().enabled = true;
					mcCamera.GetComponent<MCScroll>().enabled = true;
					player.GetComponent<LPThirdPersonController>().walkOnly = false;
	
					FadeInOrOut.FadeAndLoadLevel(true, new Color(1,1,1,.2f), .5f, 0);							//fade in to this scene using texture
					showHidePDA.disablePDA = false;
					camera1.GetComponent<Vignetting>().intensity = 1f;
	
					// event1Enabled is already false, so ending here means startEvent1 never runs
					// again.
					event1Active = false;
				}
			}
		}
	}

	public virtual  void  startEvent1 (){
		event1Active = true;
		event1Time = Time.time;
		// Cleared so Update calls this only once.
		event1Enabled = false;
		
		//lock cursor
		Screen.lockCursor = true;

		//enable movement while blacked out (camera position reasons)
		player.GetComponent<LPThirdPersonController>().enabled = true;

		//turn on dof while in entry sequence
		camera1.GetComponent<DepthOfField34>().enabled = true;
		// Vignetting starts at 8 and drops 1/s from the 2 s mark down to 1.25. It is set to 1 on
		// arrival.
		camera1.GetComponent<Vignetting>().intensity = 8f;

		//if here because of scene change or costume change
		if(mainMenu.sceneStart)
		{
			//set camera position and look-at to scene waypoint
			mcCamera.transform.position = new Vector3(waypoint.transform.position.x, waypoint.transform.position.y, waypoint.transform.position.z);
			mcCamera.transform.LookAt(player.transform.position);
		}
		else
			event1Timeout = 0;										//do the rest of the animation regardless, but end it immediately if this is true
		
		
		//fade the scene back in and start sound fade from weak to regular
		if (GameObject.Find("/FadeInOut"))
			Destroy(GameObject.Find("/FadeInOut"));
		Destroy(GameObject.Find("/BlackOut"));

		// Any old /FadeInOut is removed first, so this 1 s fade from black is the only one
		// running.
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1, 0);		// fade from loading black
	}
}
