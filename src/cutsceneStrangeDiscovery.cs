/*
 * Plays a fixed cinematic the first time the player enters this object's trigger, then loads the
 * russianTown level. OnTriggerEnter starts the startCutscene coroutine, which owns the timeline:
 * it fades, moves the player and camera rig to waypoints, sets lens and depth-of-field values, and
 * advances the shared stage value after each wait. While event1Active is true, LateUpdate reads
 * stage every frame and applies that shot's continuous motion. The coroutine sets each shot's
 * starting state and LateUpdate animates it. Start must run first, because both rely on the rig
 * objects it finds by path.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cutsceneStrangeDiscovery : MonoBehaviour
{
	private GameObject player;
	private GameObject mcCamera;
	private GameObject camera1;
	private GameObject rotationObject;
	private GameObject scroller;
	private GameObject locationAdjustment;
    private float origNearClip;
    private Vector3 origLocationPoint;
    private GameObject aelita;

    public Color fogColor;
    public Transform cameraWaypoint;
	public Transform cameraWaypoint2;
	public Transform cameraWaypoint3;
	public Transform cameraWaypoint4;
	public Transform cameraWaypoint5;
	public Transform cameraWaypoint6;
	public Transform cameraWaypoint7;
	public Transform cameraWaypoint8;	
	public Transform playerWaypoint;
	public Transform playerWaypoint2;
	public Transform playerWaypoint3;
	public Transform playerWaypoint4;
	public GameObject book;
	public GameObject bookDust;
	public GameObject bookDustBg;

	public GameObject upperArea;

	private float slewSpeed = 1;
	private float event1Time;
	private bool event1Active;
	private bool event1Enabled = true;
	/// <summary>
	/// Current shot, written only by startCutscene; LateUpdate animates stages 0, 2, 4 and 6, while
	/// 1, 3 and 5 are held shots with no per-frame motion.
	/// </summary>
	private float stage;
	private bool endingNow;
	
	public GameObject basicVisor;
	public GameObject reflectiveVisor;

	public virtual void Start ()
	{
		// Objects are found by hierarchy path, so a renamed or missing object leaves the field
		// null and the cutscene throws when it uses it.
		player = GameObject.Find("/Player");
		mcCamera = GameObject.Find ("/MasterCameraRig");
		camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
		rotationObject = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
		scroller = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
		locationAdjustment = GameObject.Find("MC.LocationAdjustment");
		
		// The upper area stays hidden until startCutscene activates it behind the first fade to
		// black.
		upperArea.SetActiveRecursively(false);		
	}

	public virtual void LateUpdate ()
	{
		// LateUpdate runs after the frame's Update calls, so the camera placement here wins over
		// other scripts moving the rig.
		if (event1Active)
		{
			if (stage == 0)
			{
				CharacterController controller = (CharacterController)player.GetComponent(typeof(CharacterController));
				var forward = player.transform.TransformDirection(Vector3.forward);
				// SimpleMove takes a per-second speed and applies gravity, so the player walks
				// forward at 1.5 units per second along its own facing.
				controller.SimpleMove(forward * 1.5f);
				
				// Aims the rig at a point 5 units above the player rather than at the feet.
				mcCamera.transform.LookAt(new Vector3(player.transform.position.x, player.transform.position.y+5, player.transform.position.z));
			}
			
			if (stage == 1)
			{
			}
			
			if (stage == 2)
				(camera1.GetComponent("DepthOfField34") as DepthOfField34).focalPoint -= 7 * Time.deltaTime;
			
			if (stage == 4)
				camera1.camera.fieldOfView -= 5 * Time.deltaTime;
				
			if (stage == 6)
			{
				// Lerping by a deltaTime fraction eases the rig toward waypoint 6, closing about
				// 30% of the remaining gap per second without quite arriving.
				mcCamera.transform.position = Vector3.Lerp(mcCamera.transform.position, cameraWaypoint6.transform.position, Time.deltaTime*0.3f);
                // This moves the waypoint 7 object itself toward waypoint 8, so the camera's look
                // target drifts upward-out along with the move.
                cameraWaypoint7.transform.position = Vector3.Lerp(cameraWaypoint7.transform.position, cameraWaypoint8.transform.position, Time.deltaTime*0.2f);
                mcCamera.transform.LookAt(cameraWaypoint7.transform.position);
			}
		}
	}

	public virtual void OnTriggerEnter ( Collider other ) {
		// Only an object named exactly "Player" starts the cutscene.
		if (other.gameObject.name == "Player") StartCoroutine(startCutscene());
	}

	public virtual IEnumerator startCutscene () {
		// Removing this trigger's collider stops further OnTriggerEnter calls, so the cutscene can
		// start only once.
		Destroy(collider);
		
		FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0); 
		// The wait matches the 0.5-second fade, so all repositioning below happens on a black
		// screen.
		yield return new WaitForSeconds(0.5f);

		event1Active = true;
		event1Enabled = false;
		event1Time = Time.time;
		
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).Frozen = true;
		// The walk clip plays at half speed to match the slow SimpleMove pace of stage 0.
		player.animation["SimpleWalk"].speed = 0.5f;
		player.animation.Play("SimpleWalk");
		GameObject.Find("BootDust").particleEmitter.emit = false;
		player.transform.position = playerWaypoint.transform.position;
		player.transform.rotation = Quaternion.Euler(0,23,0);
		origLocationPoint = locationAdjustment.transform.localPosition;
		// Zeroes the location offset's height so the waypoint alone decides where the camera sits.
		locationAdjustment.transform.localPosition = new Vector3(locationAdjustment.transform.localPosition.x,0,locationAdjustment.transform.localPosition.z);

		origNearClip = camera1.camera.nearClipPlane;
		// A close near plane stops the camera from clipping the nearby player and book in the
		// close shots.
		camera1.camera.nearClipPlane = 0.1f;
        
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).enabled = false;
        (mcCamera.GetComponent("MCScroll") as MCScroll).enabled = false;
		
		// MasterCamera and MCScroll are disabled just above so they cannot pull the rig back while
		// this script places it.
		mcCamera.transform.position = cameraWaypoint.transform.position;
		rotationObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		// Resetting the rotation point and the scroller's depth puts the camera at the rig origin,
		// facing the rig's forward direction.
		scroller.transform.localPosition = new Vector3(scroller.transform.localPosition.x,scroller.transform.localPosition.y,0);

		(camera1.GetComponent("DepthOfField34") as DepthOfField34).focalPoint = 5.0f;
		(camera1.GetComponent("DepthOfField34") as DepthOfField34).focalSize = 80.0f;
		(camera1.GetComponent("DepthOfField34") as DepthOfField34).enabled = true;
		(camera1.GetComponent("Vignetting") as Vignetting).intensity = 3.0f;
		// Static flag kept on for the whole cutscene and cleared just before the next level loads.
		MasterCamera.heatHaze = true;
		
		upperArea.SetActiveRecursively(true);
		
		// Any leftover /FadeInOut object from the earlier fade is destroyed before the 1.5-second
		// fade-in starts.
		if (GameObject.Find("/FadeInOut")) Destroy(GameObject.Find("/FadeInOut"));
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0);
				
		yield return new WaitForSeconds(0.5f);
		audio.Play();

		yield return new WaitForSeconds(3.0f);
		
		// Stage 1 is a telephoto shot: a field of view of 8 from waypoint 2, framed on the
		// player's head height of 1.8.
		stage = 1;
		player.transform.position = playerWaypoint3.transform.position;
		player.transform.rotation = Quaternion.Euler(0,8,0);
		player.animation.Play("Walking_Up_Hill");
		mcCamera.transform.position = cameraWaypoint2.transform.position;
		
		camera1.camera.fieldOfView = 8;
		mcCamera.transform.LookAt(new Vector3(player.transform.position.x, player.transform.position.y + 1.8f, player.transform.position.z));
		
		(camera1.GetComponent("DepthOfField34") as DepthOfField34).focalPoint = 10.0f;
		(camera1.GetComponent("DepthOfField34") as DepthOfField34).focalSize = 0;
		
		basicVisor.active = false;
		reflectiveVisor.active = true;
		
		yield return new WaitForSeconds(1.5f);
		
		stage = 2;
		
	
		yield return new WaitForSeconds(1.0f);
		
		stage = 3;
		
		yield return new WaitForSeconds(1.0f);
		
		// The 0.3-second fade out and matching wait hide the cut to the book shot.
		FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.3f, 0); 
		yield return new WaitForSeconds(0.3f);
		
		stage = 4;
		camera1.camera.fieldOfView = 60;
		(camera1.GetComponent("DepthOfField34") as DepthOfField34).enabled = false;
		mcCamera.transform.position = cameraWaypoint3.transform.position;
		book.transform.position = new Vector3(book.transform.position.x,390.0242f,book.transform.position.z);
		mcCamera.transform.LookAt(book.transform.position);
		
		(bookDust.GetComponent("ParticleSystem") as ParticleSystem).Play();
		(bookDustBg.GetComponent("ParticleSystem") as ParticleSystem).Play();
		
		yield return new WaitForSeconds(0.1f);
		
		if (GameObject.Find("/FadeInOut")) Destroy(GameObject.Find("/FadeInOut"));
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 0.3f, 0); 
		yield return new WaitForSeconds(0.3f);                  

		yield return new WaitForSeconds(3.5f);

		stage = 5;
		camera1.camera.fieldOfView = 40;
		mcCamera.transform.position = cameraWaypoint4.transform.position;
		
		player.transform.position = playerWaypoint4.transform.position;
		mcCamera.transform.LookAt(new Vector3(player.transform.position.x, player.transform.position.y + 8, player.transform.position.z));
		// ClampForever holds the last frame of the look-up pose instead of looping.
		player.animation["LookingUp"].wrapMode = WrapMode.ClampForever;
		player.animation.Play("LookingUp");
		
		yield return new WaitForSeconds(0.8f);

		// Stage 6 thins the fog and pushes the far plane to 2000 so the distant view shows for the
		// final move.
		stage = 6;
		RenderSettings.fogDensity = 0.002f;
		RenderSettings.fogColor = fogColor;
		camera1.camera.fieldOfView = 60;
		mcCamera.transform.position = cameraWaypoint5.transform.position;
		mcCamera.transform.LookAt(cameraWaypoint7.transform.position);
		camera1.camera.farClipPlane = 2000;
		
		yield return new WaitForSeconds(5.0f);

		// One second of fade, then three seconds of waiting before the flag is cleared and the
		// level changes.
		FadeInOrOut.FadeAndLoadLevel(false, Color.black, 1.0f, 0);
		yield return new WaitForSeconds(3);             
      
		MasterCamera.heatHaze = false;
		event1Active = false;
		// Loads the next level by name, which ends this scene and the coroutine with it.
		Application.LoadLevel("russianTown");
	}

	public virtual void Main () {}
}
