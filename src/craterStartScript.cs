//Script for lighting, fading, and performing a gradual zoom into the player
//when the player first enters the Prospitian Crater.

using UnityEngine;


[System.Serializable]
public class craterStartScript : MonoBehaviour {

	private GameObject mcCamera;
	private GameObject camera1;
	private GameObject player;
	public Light priSunDusk; //Mainpoint
	public Light secSunDusk; //Backpoint

/// <summary>
/// Found as "/cameraWaypoint0"; it is the camera's starting point only when mainMenu.sceneStart is
/// set.
/// </summary>
private GameObject waypoint;

// player movement data
private object origWalkSpeed;
private object origTrotSpeed;
private object origRunSpeed;
private object origRotateSpeed;
private object origWalkMaxAnimationSpeed;
private object origTrotMaxAnimationSpeed;
private object origRunMaxAnimationSpeed;
private object origJetState;

private int stage = 0;
/// <summary>
/// Used as a Lerp factor per frame, so at 3 and 60 fps the camera covers about 5% of the remaining
/// distance each frame.
/// </summary>
public float slewSpeed = 3; //Speed at which the camera moves toward the player
/// <summary>
/// startEvent1 sets this to 0 when mainMenu.sceneStart is false, so every timed branch in Update
/// fires from the first frame.
/// </summary>
public  float event1Timeout = 3; //Time before the camera moves toward the player
private float event1Time; //Time event started
private bool event1Active; 
private bool event1Enabled = true; //Enabled by default
private bool startScene; 

public  Texture2D theTexture;
public Transform ancientsSpawnPoint;
public Transform abyssSpawnPoint;

/// <summary>
/// Start turns the player controller off; startEvent1 turns it back on in the first Update.
/// </summary>
public void Start () 
{
	
	
	Screen.lockCursor = false;
    mcCamera = GameObject.Find("/MasterCameraRig");
    camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
    player = GameObject.Find("/Player");
    waypoint = GameObject.Find("/cameraWaypoint0");
	(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).enabled = false;
	if (mainMenu.sceneStart)
	{
  	  (mcCamera.GetComponent("MasterCamera") as MasterCamera).enabled = false;
	  (mcCamera.GetComponent("MCScroll") as MCScroll).enabled = false;
	}
	
	// The spawn points are used only when mainMenu.levelStart is set, for chapters 17 and 19;
	// chapter 19 also switches off both dusk lights.
	if (mainMenu.levelStart && logTracker.curChap == 17)
	player.transform.position = ancientsSpawnPoint.position;
	
	if (mainMenu.levelStart && logTracker.curChap == 19)
	{
		priSunDusk.light.enabled = false;
		secSunDusk.light.enabled = false;
		player.transform.position = abyssSpawnPoint.position;
	}	
}	
	
public void Update () 
{
    // event1Enabled starts true and startEvent1 clears it, so the event starts exactly once, on
    // the first Update.
    if (!event1Active && event1Enabled)
        startEvent1();

     //Start event 1
    if (event1Active)
    {
		//Keep looking at the player until event1Timeout has elapsed
		if (Time.time < event1Time+event1Timeout)
		{
			mcCamera.transform.LookAt(player.transform.position);
			// During the timeout window the camera sinks 1 unit per second while it is above y
			// 505.
			if (mcCamera.transform.position.y > 505)
			{
			Vector3 camPosition = mcCamera.transform.position;
			camPosition.y = mcCamera.transform.position.y - 1 * Time.deltaTime;
			mcCamera.transform.position = camPosition;
			}
		}
		
		//Slowly increase focal blur
		if (Time.time > event1Time+event1Timeout*0.4f)
		{
			(camera1.GetComponent("DepthOfField34") as DepthOfField34).focalSize += 5 * Time.deltaTime;
			(camera1.GetComponent("DepthOfField34") as DepthOfField34).focalPoint += 2 * Time.deltaTime;
			// Blur starts at 40% of the timeout, 1.2 s with the default 3. The vignette falls 1
			// per second from 4.5 until it reaches 1.25, about 3.25 s. Focal size and point keep
			// growing until DepthOfField34 is disabled.
			if ((camera1.GetComponent("Vignetting") as Vignetting).intensity > 1.25f)
			(camera1.GetComponent("Vignetting") as Vignetting).intensity -= 1 * Time.deltaTime;
			if (stage == 0)
			stage += 1;
		}
		
		if (Time.time > event1Time+event1Timeout)
		{
			//Move the camera toward the player's position
			if (Vector3.Distance(mcCamera.transform.position, player.transform.position) > 4)
			{
				
				// This step repeats until the camera is within 4 units of the player. The pitch
				// and roll are eased toward zero the short way round, but the yaw is kept.
				mcCamera.transform.position = Vector3.Lerp(mcCamera.transform.position, player.transform.position, Time.deltaTime * slewSpeed);
				mcCamera.transform.localEulerAngles += new Vector3(Mathf.DeltaAngle(mcCamera.transform.localEulerAngles.x, 0), 0, Mathf.DeltaAngle(mcCamera.transform.localEulerAngles.z, 0)) * Mathf.Clamp01(Time.deltaTime * slewSpeed);
			} 
			
			//Once player is in position, behind the player, zero and enable application of camera positions and stop event
			else 
			{
				(camera1.GetComponent("DepthOfField34") as DepthOfField34).enabled = false;
				// Snaps exactly onto the player, then gives control back to MasterCamera, MCScroll
				// and the player controller, and ends the event.
				mcCamera.transform.position = player.transform.position;
				mcCamera.transform.localEulerAngles = new Vector3(0, mcCamera.transform.localEulerAngles.y, 0);
				(mcCamera.GetComponent("MasterCamera") as MasterCamera).enabled = true;
				(mcCamera.GetComponent("MCScroll") as MCScroll).enabled = true;
				(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).walkOnly = false;
				FadeInOrOut.FadeAndLoadLevel(true, new Color(1, 1, 1, 0.2f), 0.5f, 0);
				
				showHidePDA.disablePDA = false;
				event1Active = false;
			}
		}
    }	
}


public void startEvent1()
{
    event1Active = true;
    event1Time = Time.time;
    event1Enabled = false;
    Screen.lockCursor = true;
    (player.GetComponent("LPThirdPersonController") as LPThirdPersonController).enabled = true;
    (camera1.GetComponent("DepthOfField34") as DepthOfField34).enabled = true;
    (camera1.GetComponent("Vignetting") as Vignetting).intensity = 4.5f;
    // On a scene start the camera begins at the waypoint looking at the player; otherwise the zero
    // timeout makes it slide straight to the player.
    if (mainMenu.sceneStart)
    {
		mcCamera.transform.position = new Vector3(waypoint.transform.position.x,waypoint.transform.position.y,waypoint.transform.position.z);
		mcCamera.transform.LookAt(player.transform.position);
    }
    else
    event1Timeout = 0;
  
    // The "/FadeInOut" and "/BlackOut" objects are removed before fading in from black over 1.
    if(GameObject.Find("/FadeInOut")) Destroy(GameObject.Find("/FadeInOut"));
    Destroy(GameObject.Find("/BlackOut"));
	FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1, 0);
}
}
