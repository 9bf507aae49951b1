/*
 * Opens the level by sweeping the camera down onto the player and then handing control to the
 * normal camera scripts. Start disables the player controller and, on a fresh scene start, the
 * camera scripts. The first Update calls startEvent1, which sets the effects and places the rig at
 * /cameraWaypoint0. Update then descends and aims the rig for event1Timeout seconds and eases the
 * blur and vignetting away. Once the rig is within 4 units of the player, it re-enables the
 * controls.
 */
using UnityEngine;

[System.Serializable]
public class nightFallStartScript : MonoBehaviour {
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
	/// <summary>
	/// Fraction of the remaining distance and angle covered per second during the final approach.
	/// </summary>
	public float slewSpeed = 3.0f;
	public float event1Timeout = 20.0f;
	private float event1Time = 0.0f;
	private bool event1Active = false;
	private bool event1Enabled = true;
	private bool startScene = true;
	public Texture2D theTexture;
	public Transform lastStandSpawnPoint;

	public void Start ()
		{	
			Screen.lockCursor = false;		
			mcCamera = GameObject.Find ("/MasterCameraRig");
			camera1 = GameObject.Find ("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
			player = GameObject.Find ("/Player");
			waypoint = GameObject.Find ("/cameraWaypoint0");
			((LPThirdPersonController)player.GetComponent ("LPThirdPersonController")).enabled = false;
			// Without mainMenu.sceneStart the camera scripts stay enabled, because startEvent1
			// then skips the sweep.
			if (mainMenu.sceneStart) {
				((MasterCamera)mcCamera.GetComponent ("MasterCamera")).enabled = false;
				((MCScroll)mcCamera.GetComponent ("MCScroll")).enabled = false;
			}
			// In chapter 10 at level start, the player is moved to lastStandSpawnPoint.
			if (mainMenu.levelStart && logTracker.curChap == 10) player.transform.position = lastStandSpawnPoint.position;
		}

	public void Update ()
		{
			// startScene stays true, but startEvent1 clears event1Enabled, so it runs only on the
			// first frame.
			if (startScene && event1Enabled)
				startEvent1 ();
			if (event1Active) {
				Vector3 rigPosition;
				// During the timeout the rig keeps aiming at the player and sinks 1 unit per
				// second, stopping once its height reaches 505.
				if (Time.time < event1Time + event1Timeout) {
					mcCamera.transform.LookAt (player.transform.position);
					if (mcCamera.transform.position.y > 505) {
						rigPosition = mcCamera.transform.position;
						rigPosition.y = mcCamera.transform.position.y - 1 * Time.deltaTime;
						mcCamera.transform.position = rigPosition;
					}
					
				}
				
				// After 40% of the timeout (8 s with the default 20), focus widens each second.
				// Vignetting falls 1 per second from 4.5 to 1.25, which takes 3.25 s. stage
				// becomes 1 once.
				if (Time.time > event1Time + event1Timeout*0.4f) {
					((DepthOfField34)camera1.GetComponent("DepthOfField34")).focalSize += 5 * Time.deltaTime;
					((DepthOfField34)camera1.GetComponent("DepthOfField34")).focalPoint += 2 * Time.deltaTime;
					if (((Vignetting)camera1.GetComponent("Vignetting")).intensity > 1.25f)
						((Vignetting)camera1.GetComponent("Vignetting")).intensity -= 1 * Time.deltaTime;
					if (stage == 0)
						stage += 1;
				}
				
				// After the timeout the rig eases toward the player until it is within 4 units.
				// Pitch eases toward 0 while yaw is kept.
				if ((Time.time > event1Time + event1Timeout) && (Vector3.Distance(mcCamera.transform.position, player.transform.position) > 4)) {
					mcCamera.transform.position = Vector3.Lerp (mcCamera.transform.position, player.transform.position, Time.deltaTime * slewSpeed);
					mcCamera.transform.localEulerAngles = Vector3.Lerp (mcCamera.transform.localEulerAngles, new Vector3 (0, mcCamera.transform.localEulerAngles.y, 0), Time.deltaTime * slewSpeed);
				}
				else if ((Time.time > event1Time + event1Timeout) && (Vector3.Distance(mcCamera.transform.position, player.transform.position) <= 4)) {
				    ((DepthOfField34)camera1.GetComponent("DepthOfField34")).enabled = false;
					// Inside 4 units the rig snaps onto the player with level pitch. Depth of
					// field is switched off, the camera scripts and full movement are enabled, the
					// PDA is unlocked, and event1Active ends the sequence.
					mcCamera.transform.position = player.transform.position;
					mcCamera.transform.localEulerAngles = new Vector3 (0, mcCamera.transform.localEulerAngles.y, 0);
					((MasterCamera)mcCamera.GetComponent ("MasterCamera")).enabled = true;
					((MCScroll)mcCamera.GetComponent ("MCScroll")).enabled = true;
					((LPThirdPersonController)player.GetComponent ("LPThirdPersonController")).walkOnly = false;
					FadeInOrOut.FadeAndLoadLevel (true, new Color (1, 1, 1, 0.2f), 0.5f, 0);
					showHidePDA.disablePDA = false;
					event1Active = false;
				}
			}
		}

	/// <summary>
	/// Starts the intro: it records event1Time, locks the cursor, turns on the headlamp and player
	/// controller, enables depth of field and sets vignetting to 4.5.
	/// </summary>
	public void startEvent1 ()
		{
			event1Active = true;
			event1Time = Time.time;	
			event1Enabled = false;
			Screen.lockCursor = true;
			inventory.enableHeadlamp = true;
			((LPThirdPersonController)player.GetComponent ("LPThirdPersonController")).enabled = true;
			((DepthOfField34)camera1.GetComponent("DepthOfField34")).enabled = true;
			((Vignetting)camera1.GetComponent("Vignetting")).intensity = 4.5f;
			// Without sceneStart the timeout drops to 0. The handoff then begins on the next
			// frame, when Time.time first exceeds event1Time.
			if (mainMenu.sceneStart) {
				mcCamera.transform.position = new Vector3 (waypoint.transform.position.x, waypoint.transform.position.y, waypoint.transform.position.z);
				mcCamera.transform.LookAt (player.transform.position);
			}
			else event1Timeout = 0;
			audio.Play();
			if (GameObject.Find ("/FadeInOut"))
				Object.Destroy (GameObject.Find ("/FadeInOut"));	
			Object.Destroy (GameObject.Find ("/BlackOut"));
			// Clears the old overlays, then fades in from black over 1 second.
			FadeInOrOut.FadeAndLoadLevel (true, Color.black, 1.0f, 0);
		}
}
