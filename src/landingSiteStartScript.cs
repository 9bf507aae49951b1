/*
 * Runs the opening camera move of the landing-site scene, then hands the camera rig and controls
 * back to the player. Start finds the rig, camera and player by path and disables their control
 * scripts. When mainMenu.sceneStart is set it also disables the rig's own camera scripts, then it
 * calls startEvent1 to stamp the start time and set up the shot. Update then times everything
 * against event1Time: the rig sinks while watching the player, the lens effects ease off after 40%
 * of the timeout, and after the timeout the rig slides onto the player and restores control.
 * Components are reached through Boo runtime property calls rather than typed access.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class landingSiteStartScript : MonoBehaviour
{
	private GameObject mcCamera;
	private GameObject camera1;
	private GameObject player;
	private GameObject robotArm;
	private GameObject waypoint;
	private object origWalkSpeed;
	private object origTrotSpeed;
	private object origRunSpeed;
	private object origRotateSpeed;
	private object origWalkMaxAnimationSpeed;
	private object origTrotMaxAnimationSpeed;
	private object origRunMaxAnimationSpeed;
	private object origJetState;

	private int stage;
	public float slewSpeed = 3;
	public float event1Timeout = 20;

	private float event1Time;
	private bool event1Active;
	private bool event1Enabled = true;
	private bool startScene;

	public Texture2D theTexture;
	
	public bool invertMouse = true;
	public bool skipIntro = true;

	public Transform hillsSpawnPoint;

	public virtual void Start ()
	{
		// The cursor is released here and locked again by startEvent1 at the end of Start.
		Screen.lockCursor = false;
		mcCamera = GameObject.Find ("/MasterCameraRig");
		camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
		player = GameObject.Find ("/Player");
		robotArm = GameObject.Find ("/Player/robotArm");
		waypoint = GameObject.Find ("/cameraWaypoint0");
		RuntimeServices.SetProperty(player.GetComponent("LPThirdPersonController"), "enabled", false);
		
		// Only a fresh scene start disables the rig scripts; otherwise startEvent1 sets the
		// timeout to 0, so Update goes straight to the handover.
		if (mainMenu.sceneStart)
		{
			RuntimeServices.SetProperty(mcCamera.GetComponent("MasterCamera"), "enabled", false);
			RuntimeServices.SetProperty(mcCamera.GetComponent("MCScroll"), "enabled", false);
		}
		
		// Chapter 2 level starts place the player at the hills spawn point instead of the scene's
		// default spot.
		if (mainMenu.levelStart == true && logTracker.curChap == 2)	{
			player.transform.position = hillsSpawnPoint.position;
		}
		
		inventory.hasArm = false;
		
		// These values replace whatever the inspector holds: a 4-second timeout puts the 40% mark
		// at 1.6 seconds.
		event1Timeout = 4;
		slewSpeed = 3;
		startEvent1();
	}
	
	public virtual void Update ()
	{
		if (event1Active)
		{
			// For the timeout, the rig drops 1 unit per second while looking at the player.
			if (Time.time < event1Time + event1Timeout)
			{
				mcCamera.transform.LookAt(player.transform.position);
				mcCamera.transform.position = new Vector3(mcCamera.transform.position.x, mcCamera.transform.position.y -1*Time.deltaTime, mcCamera.transform.position.z);			
			}
			
			// From 1.6 seconds in, focus size and distance widen and the vignette falls 1 per
			// second. From 4.5 it would need 3.25 seconds to reach 1.25, so it is still near 2.1
			// at the timeout.
			if (Time.time > event1Time + (event1Timeout*0.4f))
			{
				RuntimeServices.SetProperty(camera1.GetComponent("DepthOfField34"), "focalSize", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(camera1.GetComponent("DepthOfField34"), "focalSize"), 5*Time.deltaTime));
				RuntimeServices.SetProperty(camera1.GetComponent("DepthOfField34"), "focalPoint", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(camera1.GetComponent("DepthOfField34"), "focalPoint"), 2*Time.deltaTime));
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(camera1.GetComponent("Vignetting"), "intensity"), 1.25f)))
					RuntimeServices.SetProperty(camera1.GetComponent("Vignetting"), "intensity", RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(camera1.GetComponent("Vignetting"), "intensity"), 1*Time.deltaTime));
				
				if (stage == 0)
				{
					stage++;
				}
			}
			
			if (Time.time > event1Time + event1Timeout)
			{		
				// While the rig is more than 4 units away, it closes a deltaTime×3 fraction of the
				// gap each frame, about 5% per frame at 60 fps.
				if (Vector3.Distance(mcCamera.transform.position, player.transform.position) > 4)
				{
					mcCamera.transform.position = Vector3.Lerp(mcCamera.transform.position, player.transform.position, Time.deltaTime*slewSpeed);
			    	// Keeping only the yaw and lerping toward it levels out pitch and roll as the
			    	// rig approaches.
			    	mcCamera.transform.localEulerAngles = Vector3.Lerp(mcCamera.transform.localEulerAngles, new Vector3(0,mcCamera.transform.localEulerAngles.y,0), Time.deltaTime*slewSpeed);
				}
				
				else
				{
					RuntimeServices.SetProperty(camera1.GetComponent("DepthOfField34"),"enabled", false);
					RuntimeServices.SetProperty(camera1.GetComponent("Vignetting"), "intensity", 1.0f);
					// Within 4 units the rig snaps onto the player and levels, and the lens
					// effects are reset before control returns.
					mcCamera.transform.position = player.transform.position;
					mcCamera.transform.localEulerAngles = new Vector3(0,mcCamera.transform.localEulerAngles.y,0);
				
					RuntimeServices.SetProperty(mcCamera.GetComponent("MasterCamera"),"enabled", true);
					RuntimeServices.SetProperty(mcCamera.GetComponent("MCScroll"),"enabled", true);
				
					RuntimeServices.SetProperty(player.GetComponent("LPThirdPersonController"), "walkOnly", false);
					
	 				// A short, faint white fade-in marks the handover.
	 				FadeInOrOut.FadeAndLoadLevel(true, new Color(1f, 1f, 1f, 0.2f), 0.5f, 0);
	            
	            	// Clearing the flag stops all of Update's work, so the handover runs once.
	            	event1Active = false;
	            }
			}
		}
	}

	public virtual void startEvent1 ()
	{   
		event1Active = true;
		// Update measures every phase from this timestamp.
		event1Time = Time.time;
		event1Enabled = false;
		
		Screen.lockCursor = true;
		if (invertMouse)
		{
			// do nothing at the current time
		}
		
		RuntimeServices.SetProperty(player.GetComponent("LPThirdPersonController"), "enabled", true);
		RuntimeServices.SetProperty(camera1.GetComponent("DepthOfField34"), "enabled", true);
		// The vignette starts strong at 4.5, and Update later eases it down.
		RuntimeServices.SetProperty(camera1.GetComponent("Vignetting"), "intensity", 4.5f);
		if (mainMenu.sceneStart)
		{
			// The rig starts at the cameraWaypoint0 object, facing the player.
			mcCamera.transform.position = new Vector3(waypoint.transform.position.x, waypoint.transform.position.y, waypoint.transform.position.z);
			mcCamera.transform.LookAt(player.transform.position);
		}
		else
			event1Timeout = 0;	
		
		// A leftover fade object is removed before the one-second fade in from black.
		if (GameObject.Find("/FadeInOut"))
			Destroy(GameObject.Find("/FadeInOut")); 
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.0f, 0); 
		
		showHidePDA.disablePDA = false;
	} 
	
	public virtual void Main () {}
} 
