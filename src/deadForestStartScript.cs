/*
 * Runs the level's opening camera sequence once. Start finds the camera rig, player and waypoint
 * by scene path and switches the player controller off. The first Update calls startEvent1, which
 * turns the controller and blur back on and, when mainMenu.sceneStart is set, parks the rig at the
 * waypoint. Update then works from the time since event1Time: the rig tracks the player, the blur
 * widens and the vignette eases, and after event1Timeout the rig slews to the player and hands
 * control back to MasterCamera and MCScroll.
 */
using UnityEngine;

[System.Serializable]
public class deadForestStartScript : MonoBehaviour {
	private GameObject mcCamera;
	private GameObject camera1;
	private GameObject player;
	private GameObject robotArm;
	private GameObject waypoint;
	private GameObject pauseMenu;
	private object origWalkSpeed;
	private object origTrotSpeed;
	private object origRunSpeed;
	private object origRotateSpeed;
	private object origWalkMaxAnimationSpeed;
	private object origTrotMaxAnimationSpeed;
	private object origRunMaxAnimationSpeed;
	private object origJetState;
	private int stage;
	public float slewSpeed;
	public float event1Timeout;
	private float event1Time;
	private bool event1Active;
	private bool event1Enabled;
	private bool startScene;

	public Texture2D theTexture;
	public Transform thePortalSpawnPoint;
	
	
	/// <summary>
	/// Defaults are a slew of 3 and a 20-second timeout, and Inspector values for the public fields
	/// replace them. event1Enabled and startScene together make the first Update start the
	/// sequence.
	/// </summary>
	public deadForestStartScript()
	{
		slewSpeed = 3;
		event1Timeout = 20;
		event1Enabled = true;
		startScene = true;
	}

	public virtual void  Start ()
	{
		Screen.lockCursor = false;
		mcCamera = GameObject.Find("/MasterCameraRig");
		camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
		player = GameObject.Find("/Player");
		waypoint = GameObject.Find("/cameraWaypoint0");
		(player.GetComponent("LPThirdPersonController") as Behaviour).enabled= false;
		// When the scene is entered from the menu, the rig's own camera scripts stay off so this
		// script can steer the rig; the hand-off in Update turns them on again.
		if(mainMenu.sceneStart)
		{
			(mcCamera.GetComponent("MasterCamera") as Behaviour).enabled= false;
			(mcCamera.GetComponent("MCScroll") as Behaviour).enabled= false;
		}
		// At a level start in chapter 12, the player starts at thePortalSpawnPoint instead of its
		// scene position.
		if(mainMenu.levelStart && logTracker.curChap == 12)
		player.transform.position = thePortalSpawnPoint.position;
	}

	public virtual void  Update ()
	{
		// startEvent1 clears event1Enabled, so this runs on one frame only.
		if(startScene && event1Enabled)
			startEvent1();
		
		
		if(event1Active)
		{
			if(Time.time < event1Time + event1Timeout){
				mcCamera.transform.LookAt(player.transform.position);
				if(mcCamera.transform.position.y > 505) {
					// The rig sinks 1 unit per second while above y 505; at 60 fps a rig at y 510
					// moves to about 509.983 in one frame.
					var  calcPos = mcCamera.transform.position;
					calcPos.y = mcCamera.transform.position.y - 1 * Time.deltaTime;
					mcCamera.transform.position = calcPos;
				}
			}
			// With the default timeout of 20 this starts 8 seconds in. The vignette drops from 4.5
			// to the floor of 4 at 1 per second, which takes about half a second.
			if(Time.time > event1Time + event1Timeout * .4f)
			{
				(camera1.GetComponent("DepthOfField34") as DepthOfField34).focalSize += 5 * Time.deltaTime;
				(camera1.GetComponent("DepthOfField34") as DepthOfField34).focalPoint += 2 * Time.deltaTime;
				if((camera1.GetComponent("Vignetting") as Vignetting).intensity > 4)
					(camera1.GetComponent("Vignetting") as Vignetting).intensity -= 1 * Time.deltaTime;
				if(stage == 0)
					stage++;
			}
			// Each frame the rig covers deltaTime*slewSpeed of the remaining gap, about 5 percent
			// at 60 fps with a slew of 3. It also levels pitch and roll until it is within 4 units
			// of the player.
			if(Time.time > event1Time + event1Timeout)
			{
				if(Vector3.Distance(mcCamera.transform.position, player.transform.position) > 4)
				{
					mcCamera.transform.position= Vector3.Lerp(mcCamera.transform.position, player.transform.position, Time.deltaTime * slewSpeed);
					mcCamera.transform.localEulerAngles= Vector3.Lerp(mcCamera.transform.localEulerAngles, new Vector3(0, mcCamera.transform.localEulerAngles.y , 0), Time.deltaTime * slewSpeed);
				}else{
					(camera1.GetComponent("DepthOfField34") as Behaviour).enabled= false;
					// The rig snaps exactly onto the player and keeps only its yaw before the
					// camera scripts take over.
					mcCamera.transform.position=player.transform.position;
					mcCamera.transform.localEulerAngles = new Vector3(0, mcCamera.transform.localEulerAngles.y, 0);
					(mcCamera.GetComponent("MasterCamera") as Behaviour).enabled= true;
					(mcCamera.GetComponent("MCScroll") as Behaviour).enabled= true;
					(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).walkOnly= false;
					FadeInOrOut.FadeAndLoadLevel(true, new Color(1, 1, 1, 0.2f), 0.5f, 0);
					showHidePDA.disablePDA= false;
					// event1Enabled is already false, so clearing event1Active ends the sequence
					// for good.
					event1Active = false;
				}
			}
		}
		
		
	}

	/// <summary>
	/// Without mainMenu.sceneStart the timeout becomes 0, so on the next frame every timed branch
	/// in Update passes and the rig slews straight to the player from wherever it stands.
	/// </summary>
	public virtual void  startEvent1 ()
	{
		event1Active = true;
		event1Time = Time.time;
		event1Enabled = false;
		Screen.lockCursor = true;
		(player.GetComponent("LPThirdPersonController") as Behaviour).enabled= true;
		(camera1.GetComponent("DepthOfField34") as Behaviour).enabled= true;
		(camera1.GetComponent("Vignetting") as Vignetting).intensity= 4.5f;
		if (mainMenu.sceneStart)
		{
			mcCamera.transform.position = new Vector3(waypoint.transform.position.x,waypoint.transform.position.y,waypoint.transform.position.z);
			mcCamera.transform.LookAt(player.transform.position);
		}
		else
			event1Timeout = 0;
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1f, 0);
	}
}
