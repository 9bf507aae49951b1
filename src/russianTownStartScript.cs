/*
 * Runs the level's opening: Start turns off player control and, when mainMenu.sceneStart is set,
 * the camera rig's MasterCamera and MCScroll, and places the player by chapter on a level start.
 * On the first Update, startEvent1 puts the rig at cameraWaypoint0, clears leftover fade objects
 * and fades in from black. Update then keeps the rig looking at the player while it sinks, shifts
 * depth of field and vignette, and after event1Timeout slews the rig onto the player. It then
 * hands control back to the rig scripts and ends the event.
 */
using UnityEngine;

[System.Serializable]
public class russianTownStartScript : MonoBehaviour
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
	
	public float slewSpeed  = 3.0f;
	public float event1Timeout = 20;
	private float event1Time;
	private bool event1Active;
	private bool event1Enabled = true;
	private bool startScene;
	
	public Texture2D theTexture;
    public Transform undergroundSpawnPoint;
    public Transform chasmSpawnPoint;
    public Transform powerSpawnPoint;

	public virtual void Start ()
	{	
		Screen.lockCursor = false;
		mcCamera = GameObject.Find("/MasterCameraRig");
		camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
		player = GameObject.Find("/Player");
		waypoint = GameObject.Find("/cameraWaypoint0");

		// Player input stays off until startEvent1 turns the controller back on during the first
		// Update.
		player.GetComponent<LPThirdPersonController>().enabled = false;
		
		if (mainMenu.sceneStart)
		{
			mcCamera.GetComponent<MasterCamera>().enabled = false;
			mcCamera.GetComponent<MCScroll>().enabled = false;
		}
        // Chapters 4, 5 and 6 each choose one spawn point, and curChap can match only one of them;
        // any other chapter, or a non-level start, keeps the player where the scene placed them.
        if (mainMenu.levelStart && logTracker.curChap == 4)
        {
            player.transform.position = undergroundSpawnPoint.position;
        }
        if (mainMenu.levelStart && logTracker.curChap == 5)
        {
            player.transform.position = chasmSpawnPoint.position;
        }
        if (mainMenu.levelStart && logTracker.curChap == 6)
        {
            player.transform.position = powerSpawnPoint.position;
        }
		
		inventory.hasArm = false;
	}
	
	public virtual void Update () {
		// startEvent1 clears event1Enabled, so the event starts only once per scene load.
		if (!event1Active && event1Enabled) startEvent1();
		if (event1Active) {
			// Within the timeout the rig sinks 1 unit per second until it is at or below height
			// 505; for example, from 510 it stops after about 5 seconds.
			if (Time.time < (event1Time + (event1Timeout))) {
				mcCamera.transform.LookAt(player.transform.position);
				if (mcCamera.transform.position.y > 505) {
					Vector3 pos = mcCamera.transform.position;
					pos.y -= 1 * Time.deltaTime;
					mcCamera.transform.position = pos;
				}
				
			}

			
			//stage 1:
			if (Time.time > (event1Time + (event1Timeout * 0.4f))) {
				// From 40% of the timeout onward (8 seconds with the default 20), the blur and
				// vignette keep changing every frame until event1Active is cleared.
				camera1.GetComponent<DepthOfField34>().focalSize += (5 * Time.deltaTime);
				camera1.GetComponent<DepthOfField34>().focalPoint += (2 * Time.deltaTime); // slide focus to background
				if (camera1.GetComponent<Vignetting>().intensity > 1.25f) camera1.GetComponent<Vignetting>().intensity -= (1 * Time.deltaTime);
				if (stage == 0) stage++;
			}

			
			if (Time.time > (event1Time + event1Timeout)) {
				// Each frame the Lerp closes a fraction of the gap equal to deltaTime * slewSpeed,
				// so the rig eases in; pitch and roll ease to zero while yaw is kept. The 4-unit
				// threshold ends the approach, which would otherwise never fully arrive.
				if (Vector3.Distance(mcCamera.transform.position, player.transform.position) > 4) {
					mcCamera.transform.position = Vector3.Lerp(mcCamera.transform.position, player.transform.position, Time.deltaTime * slewSpeed);
					mcCamera.transform.localEulerAngles = Vector3.Lerp(mcCamera.transform.localEulerAngles, new Vector3(0, mcCamera.transform.localEulerAngles.y, 0), Time.deltaTime * slewSpeed);
				}
				else {
					camera1.GetComponent<DepthOfField34>().enabled = false; // turn off blur, which seems to stick unless I disable the component
					// The rig is snapped level onto the player before MasterCamera takes over from
					// that pose.
					mcCamera.transform.position = player.transform.position;
					mcCamera.transform.localEulerAngles = new Vector3(0, mcCamera.transform.localEulerAngles.y, 0);
					mcCamera.GetComponent<MasterCamera>().enabled = true;
					mcCamera.GetComponent<MCScroll>().enabled = true;
					player.GetComponent<LPThirdPersonController>().walkOnly = false;
					
					FadeInOrOut.FadeAndLoadLevel(true,new Color(1, 1, 1, 0.2f),0.5f,0);
					
					showHidePDA.disablePDA = false;
					inventory.hasArm = false; // keeps Aelita from being able to put on the arm at end of cutscene
					
					// Clearing this stops all of Update, and event1Enabled is already false, so
					// the event does not restart.
					event1Active = false;
				}
			}
		}
	}
	
	public virtual void startEvent1 ()
	{
		event1Active = true;
		event1Time = Time.time;
		event1Enabled = false;
		Screen.lockCursor = true;
		player.GetComponent<LPThirdPersonController>().enabled = true;
		camera1.GetComponent<DepthOfField34>().enabled = true;
		camera1.GetComponent<Vignetting>().intensity = 4.5f;
		// Without sceneStart the timeout becomes zero, so the next Update goes straight to the
		// slew and hand-off.
		if (mainMenu.sceneStart) 
		{
			mcCamera.transform.position = new Vector3(waypoint.transform.position.x, waypoint.transform.position.y, waypoint.transform.position.z);
			mcCamera.transform.LookAt(player.transform.position);
		}
		else event1Timeout = 0; // for resume music where no cutscene plays
		
		// Any fade object left from the previous scene is removed before the new fade from black
		// starts.
		if (GameObject.Find("/FadeInOut")) Destroy (GameObject.Find("/FadeInOut"));
		Destroy (GameObject.Find("/BlackOut"));
		
		FadeInOrOut.FadeAndLoadLevel(true,Color.black,1,0);
	}
	
	public virtual void Main ()
	{
	}
}
