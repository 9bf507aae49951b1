/*
 * Runs a short opening camera sequence once, on the first Update. Start finds the rig, player and
 * waypoint by path and switches the player controller off. startEvent1 turns the controller on
 * again, enables blur, clears leftover fade objects and, when mainMenu.sceneStart is set, places
 * the rig at the waypoint. Update tracks the player for event1Timeout seconds while the blur
 * widens and the vignette eases. It then slews the rig onto the player and gives control back to
 * MasterCamera and MCScroll.
 */
using UnityEngine;

[System.Serializable]
public class greenlandStartScript : MonoBehaviour {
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
	public float slewSpeed;
	public float event1Timeout;
	private float event1Time;
	private bool event1Active;
	private bool event1Enabled;
	private bool startScene;

	public Texture2D theTexture;
	
	
	/// <summary>
	/// The timeout of 3 seconds puts the 40 percent point at 1.2 seconds.
	/// </summary>
	public greenlandStartScript()
	{
		slewSpeed = 3;
		event1Timeout = 3;
		event1Enabled = true;
	}

	public virtual void  Start ()
	{
		Screen.lockCursor = false;
		mcCamera = GameObject.Find("/MasterCameraRig");
		camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
		player = GameObject.Find("/Player");
		waypoint = GameObject.Find("/cameraWaypoint0");
		(player.GetComponent("LPThirdPersonController") as Behaviour).enabled= false;
		if(mainMenu.sceneStart)
		{
			(mcCamera.GetComponent("MasterCamera") as Behaviour).enabled= false;
			(mcCamera.GetComponent("MCScroll") as Behaviour).enabled= false;
		}

	}

	public virtual void  Update ()
	{
		// startEvent1 sets event1Active and clears event1Enabled, so this runs on the first frame
		// only.
		if(!event1Active && event1Enabled)
		startEvent1();
		
		if(event1Active)
		{
			if(Time.time < event1Time + event1Timeout){
				mcCamera.transform.LookAt(player.transform.position);
				// Above y 505 the rig sinks 1 unit per second while it looks at the player.
				if(mcCamera.transform.position.y > 505) {
					var  calcPos = mcCamera.transform.position;
					calcPos.y = mcCamera.transform.position.y - 1 * Time.deltaTime;
					mcCamera.transform.position = calcPos;
				}
			}
			// From 1.2 seconds the vignette falls from 4.5 toward 1.25 at 1 per second, which
			// would take 3.25 seconds. It stops changing once event1Active is cleared at the
			// hand-off, so it may not reach the floor.
			if(Time.time > event1Time + event1Timeout * .4f)
			{
				(camera1.GetComponent("DepthOfField34") as DepthOfField34).focalSize += 5 * Time.deltaTime;
				(camera1.GetComponent("DepthOfField34") as DepthOfField34).focalPoint += 2 * Time.deltaTime;
				if((camera1.GetComponent("Vignetting") as Vignetting).intensity > 1.25f)
					(camera1.GetComponent("Vignetting") as Vignetting).intensity -= 1 * Time.deltaTime;
				if(stage == 0)
					stage++;
			}
			if(Time.time > event1Time + event1Timeout)
			{
				// The lerp closes deltaTime*slewSpeed of the gap each frame, about 5 percent at 60
				// fps. The hand-off happens once the rig is within 4 units.
				if(Vector3.Distance(mcCamera.transform.position, player.transform.position) > 4)
				{
					mcCamera.transform.position= Vector3.Lerp(mcCamera.transform.position, player.transform.position, Time.deltaTime * slewSpeed);
					mcCamera.transform.localEulerAngles= Vector3.Lerp(mcCamera.transform.localEulerAngles, new Vector3(0, mcCamera.transform.localEulerAngles.y , 0), Time.deltaTime * slewSpeed);
				}else{
					(camera1.GetComponent("DepthOfField34") as Behaviour).enabled= false;
					// The rig snaps onto the player with only its yaw kept before the camera
					// scripts resume.
					mcCamera.transform.position=player.transform.position;
					mcCamera.transform.localEulerAngles = new Vector3(0, mcCamera.transform.localEulerAngles.y, 0);
					(mcCamera.GetComponent("MasterCamera") as Behaviour).enabled= true;
					(mcCamera.GetComponent("MCScroll") as Behaviour).enabled= true;
					(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).walkOnly= false;
					FadeInOrOut.FadeAndLoadLevel(true, new Color(1, 1, 1, 0.2f), 0.5f, 0);
					showHidePDA.disablePDA= false;
					// With event1Enabled already false, the sequence does not run again.
					event1Active = false;
				}
			}
		}
		
		
	}

	/// <summary>
	/// Without mainMenu.sceneStart the timeout becomes 0, so the next Update skips tracking and
	/// slews the rig straight to the player.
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
		// Any FadeInOut object is removed and the BlackOut object is destroyed before the new
		// black fade is requested.
		if (GameObject.Find("/FadeInOut"))
			Destroy (GameObject.Find ("/FadeInOut"));
		Destroy (GameObject.Find ("/BlackOut"));
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1f, 0);
	}
}
