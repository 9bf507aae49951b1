/*
 * Plays the level's opening camera move, then gives the camera and controls to the player. Start
 * finds the camera rig, its camera, the player and a waypoint, and turns off the player
 * controller. On a scene start it also turns off the rig's camera scripts, and on a level start it
 * moves the player to a chapter spawn point. The first Update calls startEvent1, which records the
 * start time, turns on depth of field and strong vignetting and fades in from black. Later Updates
 * time the sweep from that moment until the rig reaches the player and the camera scripts are back
 * on.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class cliffsStartScript : MonoBehaviour
{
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
	
	private int stage;
	
	/// <summary>
	/// Rate for the Lerp that eases the rig toward the player once the timeout has passed.
	/// </summary>
	public float slewSpeed = 3;
	
	/// <summary>
	/// Seconds the rig stays near the waypoint facing the player before it slews. startEvent1 sets
	/// this to 0 when the level was not entered through a scene start, so the slew begins at once.
	/// </summary>
	public float event1Timeout = 3;
	
	private float event1Time;
	
	private bool event1Active;
	
	private bool event1Enabled = true;
	
	private bool startScene;
	
	public Texture2D theTexture;
	
	public Transform hotspringsSpawnPoint;
	
	public Transform infernoSpawnPoint;
	
	public virtual void Start()
	{
		Screen.lockCursor = false;
		mcCamera = GameObject.Find("/MasterCameraRig");
		camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
		player = GameObject.Find("/Player");
		waypoint = GameObject.Find("/cameraWaypoint0");
		RuntimeServices.SetProperty(player.GetComponent("LPThirdPersonController"), "enabled", false);
		if (mainMenu.sceneStart)
		{
			RuntimeServices.SetProperty(mcCamera.GetComponent("MasterCamera"), "enabled", false);
			RuntimeServices.SetProperty(mcCamera.GetComponent("MCScroll"), "enabled", false);
		}
		// Only chapters 14 and 15 have a spawn point here; in other chapters the player stays
		// where the scene placed it.
		if (mainMenu.levelStart && logTracker.curChap == 14)
		{
			player.transform.position = hotspringsSpawnPoint.position;
		}
		if (mainMenu.levelStart && logTracker.curChap == 15)
		{
			player.transform.position = infernoSpawnPoint.position;
		}
	}
	
	public virtual void Update()
	{
		// startEvent1 clears event1Enabled, so this runs on the first frame only.
		if (!event1Active && event1Enabled)
		{
			startEvent1();
		}
		if (event1Active)
		{
			// Until the timeout the rig keeps facing the player and sinks 1 unit per second,
			// stopping once its y reaches 505.
			if (!(Time.time >= event1Time + event1Timeout))
			{
				mcCamera.transform.LookAt(player.transform.position);
				if (!(mcCamera.transform.position.y <= 505))
				{
					float newY = mcCamera.transform.position.y - 1 * Time.deltaTime;
					Vector3 cameraPosition = mcCamera.transform.position;
					cameraPosition.y = newY;
					mcCamera.transform.position = cameraPosition;
				}
			}
			// From 40% of the timeout on (1.2 s with the default 3), the depth of field widens and
			// pushes its focus out. Vignetting drops 1 per second from the 4.5 set in startEvent1
			// until it is no longer above 1.25, about 3.25 s later. These effect properties are
			// read and written by name at run time.
			if (!(Time.time <= event1Time + event1Timeout * 0.4f))
			{
				RuntimeServices.SetProperty(camera1.GetComponent("DepthOfField34"), "focalSize", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(camera1.GetComponent("DepthOfField34"), "focalSize"), 5 * Time.deltaTime));
				RuntimeServices.SetProperty(camera1.GetComponent("DepthOfField34"), "focalPoint", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(camera1.GetComponent("DepthOfField34"), "focalPoint"), 2 * Time.deltaTime));
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(camera1.GetComponent("Vignetting"), "intensity"), 1.25f)))
				{
					RuntimeServices.SetProperty(camera1.GetComponent("Vignetting"), "intensity", RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(camera1.GetComponent("Vignetting"), "intensity"), 1 * Time.deltaTime));
				}
				if (stage == 0)
				{
					stage++;
				}
			}
			if (!(Time.time <= event1Time + event1Timeout))
			{
				// After the timeout the rig eases toward the player each frame. With slewSpeed 3
				// at 50 frames per second it covers 6% of the remaining gap per frame, while pitch
				// and roll ease toward 0.
				if (!(Vector3.Distance(mcCamera.transform.position, player.transform.position) <= 4))
				{
					mcCamera.transform.position = Vector3.Lerp(mcCamera.transform.position, player.transform.position, Time.deltaTime * slewSpeed);
					float targetX = 0;
					Vector3 currentAngles = mcCamera.transform.localEulerAngles;
					mcCamera.transform.localEulerAngles = Vector3.Lerp(mcCamera.transform.localEulerAngles, new Vector3(targetX, currentAngles.y, 0), Time.deltaTime * slewSpeed);
				}
				else
				{
					// Within 4 units the rig snaps onto the player and levels out. Camera scripts
					// and full movement come back, a white flash plays and the event ends, so this
					// branch runs once.
					RuntimeServices.SetProperty(camera1.GetComponent("DepthOfField34"), "enabled", false);
					mcCamera.transform.position = player.transform.position;
					mcCamera.transform.localEulerAngles = new Vector3(0, mcCamera.transform.localEulerAngles.y, 0);
					RuntimeServices.SetProperty(mcCamera.GetComponent("MasterCamera"), "enabled", true);
					RuntimeServices.SetProperty(mcCamera.GetComponent("MCScroll"), "enabled", true);
					RuntimeServices.SetProperty(player.GetComponent("LPThirdPersonController"), "walkOnly", false);
					FadeInOrOut.FadeAndLoadLevel(true, new Color(1, 1, 1, 0.2f), 0.5f, 0);
					showHidePDA.disablePDA = false;
					event1Active = false;
				}
			}
		}
	}
	
	public virtual void startEvent1()
	{
		event1Active = true;
		event1Time = Time.time;
		event1Enabled = false;
		Screen.lockCursor = true;
		RuntimeServices.SetProperty(player.GetComponent("LPThirdPersonController"), "enabled", true);
		RuntimeServices.SetProperty(camera1.GetComponent("DepthOfField34"), "enabled", true);
		RuntimeServices.SetProperty(camera1.GetComponent("Vignetting"), "intensity", 4.5f);
		if (mainMenu.sceneStart)
		{
			// On a scene start the sweep begins at the waypoint, aimed at the player.
			mcCamera.transform.position = new Vector3(waypoint.transform.position.x, waypoint.transform.position.y, waypoint.transform.position.z);
			mcCamera.transform.LookAt(player.transform.position);
		}
		else
		{
			event1Timeout = 0;
		}
		// Any leftover fade object and the blackout object are removed first, so they cannot cover
		// the new fade from black.
		if ((bool)GameObject.Find("/FadeInOut"))
		{
			UnityEngine.Object.Destroy(GameObject.Find("/FadeInOut"));
		}
		UnityEngine.Object.Destroy(GameObject.Find("/BlackOut"));
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1, 0);
	}
}
