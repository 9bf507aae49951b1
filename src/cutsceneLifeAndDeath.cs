/*
 * Runs a scripted cutscene as one coroutine that takes over the player, aelita and the camera rig,
 * then loads the "greenland" level. Start caches scene objects by path, hides the four vine
 * objects, and starts the sequence at once when goOnLoad is set. Otherwise LateUpdate starts it
 * once this object comes within 0.5 units of ringLateralWaypoint while isMoveableRingSegment is
 * set. ActivateBridge advances the shared stage value, and LateUpdate reads stage every frame to
 * drive continuous motion: a drifting look target, aelita walking, a widening field of view and a
 * growing light.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cutsceneLifeAndDeath : MonoBehaviour {
	// Initialized.
	public bool ringEnabled = true;
	public int enableRing = 0;
	
	private GameObject player;
	private GameObject mcCamera;
	private GameObject camera1;
	private GameObject rotationObject;
	private GameObject scroller;
	private GameObject locationAdjustment;
	private float origNearClip;
	private Vector3 origLocationPoint;
	private GameObject aelita;
	public GameObject dustParticles;
	public GameObject dustParticlesMirror;
	public Transform freakyRingParticles;
	public Transform freakyRingParticlesMirror;
	public GameObject fallingDust;
	
	public GameObject powerBridge;
	public GameObject powerBridgeParticles;
	public AudioClip powerUpAudio;
	
	public GameObject diabol;
	
	public GameObject vines1;
	public GameObject vines2;
	public GameObject vines3;
	public GameObject vines4;
	
	public GameObject livingLight;
	
	public Transform targetMusic;
	
	public Transform cameraWaypoint;
	public Transform cameraWaypoint2;
	public Transform cameraWaypoint3;
	public Transform cameraWaypoint4;
	public Transform cameraWaypoint5;
	public Transform cameraWaypoint6;
	public Transform cameraWaypoint7;
	
	public Transform playerWaypoint;
	public Transform aelitaWaypoint;
	
	public GameObject aelitaLight;
	
	private bool ringEnergyActivated = false;
	private int codeGoal = 23;
	[HideInInspector]
	public int codeNumber;
	[HideInInspector]
	public int buttonValue;
	[HideInInspector]
	public bool buttonPressed;
	private Transform greenLight;
	private Transform redLight;
	[HideInInspector]
	public bool fadeInGreen;
	[HideInInspector]
	public bool fadeOutGreen;
	[HideInInspector]
	public bool fadeInRed;
	[HideInInspector]
	public bool fadeOutRed;
	[HideInInspector]
	public bool ringActivated;
	
	private Transform glowingRing;
	private bool rotateRing = false;
	public Transform ringFloatWaypoint;
	public Transform ringLateralWaypoint;
	public bool isMoveableRingSegment = false;
	private bool floatUp = false;
	public Transform floatingRingMirror;
	public Transform ringPuzzle;
	public Transform ringPuzzleBlock;
	public Transform ringPuzzleBlock2;
	public Transform ringPuzzlePieces;
	public bool goOnLoad = false;
	
	/// <summary>
	/// Stored as a float but only ever set to whole values; ActivateBridge moves it through 1, 2, 3
	/// and 4 in order, and 0 leaves every staged effect in LateUpdate idle.
	/// </summary>
	private float stage = 0;
	
	public virtual void Start () {
		codeNumber = 0;
		ringActivated = false;
		greenLight = transform.Find("greenLight");
		redLight = transform.Find("redLight");
		player = GameObject.Find("/Player");
		mcCamera = GameObject.Find("/MasterCameraRig");
		camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
		rotationObject = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
		scroller = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
		aelita = GameObject.Find("/Aelita");
		
		locationAdjustment = GameObject.Find("MC.LocationAdjustment");
		
		// The vines stay hidden until stage 3 of ActivateBridge, where they are shown and their
		// root animations play.
		vines1.SetActiveRecursively(false);
		vines2.SetActiveRecursively(false);
		vines3.SetActiveRecursively(false);
		vines4.SetActiveRecursively(false);
		if (goOnLoad) {
			StartCoroutine(ActivateBridge());
		}
	}
	
	public virtual void LateUpdate () {
		if (stage == 1) {
			// Each frame moves waypoint2 a fixed fraction of its remaining gap to waypoint3, so
			// the look target eases out; at 60 fps that is 0.45 / 60 = 0.75% of the gap per frame.
			// The waypoint Transform itself is moved, not a copy.
			cameraWaypoint2.position = Vector3.Lerp(cameraWaypoint2.position, cameraWaypoint3.position, Time.deltaTime * 0.45f);
			mcCamera.transform.LookAt(cameraWaypoint2.position);
		}
		if (stage == 2) {
			mcCamera.transform.LookAt(cameraWaypoint5.position);
			// SimpleMove takes a speed in units per second and applies gravity, so no deltaTime
			// factor is needed; over the roughly 9.25 s of stage 2, aelita covers about 5.8 units.
			CharacterController controller = (CharacterController)aelita.GetComponent(typeof(CharacterController));
			Vector3 forward = aelita.transform.TransformDirection(Vector3.forward);
			controller.SimpleMove(forward * 0.625f);
		}
		if (stage >= 3) {
			// Uses >= so the widening carries into stage 4. Stage 3 lasts about 7.85 s, taking the
			// field of view from 40 to about 55.7; stage 4 restarts from 11 and widens for about
			// 21 s before the level loads.
			camera1.camera.fieldOfView += Time.deltaTime * 2;
		}
		if (stage == 4) {
			// Over the 16 s of stage 4 plus the 5 s fade-out, the range grows by about 31.5 units.
			livingLight.light.range += Time.deltaTime * 1.5f;
		}
		if (isMoveableRingSegment) {
			// The flag is cleared in the same frame, so the coroutine is started once and not
			// again on every frame the segment stays near the waypoint.
			if (Vector3.Distance(transform.position, ringLateralWaypoint.position) < 0.5f) {
				StartCoroutine(ActivateBridge());
				isMoveableRingSegment = false;
			}
		}
	}
	
	public virtual IEnumerator ActivateBridge () {
		// Removing the rigidbodies takes both puzzle blocks out of physics, and their looping
		// audio is stopped before the power-up clip plays.
		Destroy(ringPuzzleBlock.gameObject.rigidbody);
		Destroy(ringPuzzleBlock2.gameObject.rigidbody);
		ringPuzzleBlock.gameObject.audio.Stop();
		ringPuzzleBlock2.gameObject.audio.Stop();
		AudioSource.PlayClipAtPoint(powerUpAudio, transform.position);
		transform.particleSystem.Play();
		// The waits that follow each fade call match its third argument, so every cut happens only
		// after the preceding fade has finished.
		FadeInOrOut.FadeAndLoadLevel(true, new Color(1.0f,1.0f,1.0f,0.2f), 0.2f, 0);
		cameraShake.shakeDuration = 1.5f;
		cameraShake.doShake = true;
		(targetMusic.GetComponent("playMusic") as playMusic).loopTime = 1;
		(targetMusic.GetComponent("playMusic") as playMusic).fadeOutTime = 2;
		yield return new WaitForSeconds(2);
		FadeInOrOut.FadeAndLoadLevel(false, Color.black, 1, 0);
		yield return new WaitForSeconds(1);
		((player.GetComponent("LPThirdPersonController") as LPThirdPersonController)).Frozen = true;
		player.animation.Play("Standing");
		player.transform.position = playerWaypoint.position;
		player.transform.rotation = Quaternion.Euler(0, 24, 0);
		aelita.transform.rotation = Quaternion.Euler(0, 0, 0);
		(aelita.GetComponent("AI") as AI).enabled = false;
		aelita.animation.CrossFade("Standing");
		
		// The rig's location adjustment is lowered to y = 0, and MasterCamera and MCScroll are
		// disabled so their per-frame updates stop while the cutscene places the rig directly.
		origLocationPoint = locationAdjustment.transform.localPosition;
		Vector3 adjustedLocation = locationAdjustment.transform.localPosition;
		adjustedLocation.y = 0;
		locationAdjustment.transform.localPosition = adjustedLocation;
		origNearClip = camera1.camera.nearClipPlane;
		camera1.camera.nearClipPlane = 0.1f;
		(mcCamera.GetComponent("MasterCamera") as MasterCamera).enabled = false;
		(mcCamera.GetComponent("MCScroll") as MCScroll).enabled = false;
		// Zeroing the rotation point and the scroller's z puts the camera at the rig origin, so
		// the position and LookAt of mcCamera alone define each shot.
		rotationObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		Vector3 scrollerPosition = scroller.transform.localPosition;
		scrollerPosition.z = 0;
		scroller.transform.localPosition = scrollerPosition;
		mcCamera.transform.position = cameraWaypoint.position;
		mcCamera.transform.LookAt(cameraWaypoint2.position);
		camera1.camera.fieldOfView = 45;
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 2, 0);
		yield return new WaitForSeconds(3);
		(powerBridgeParticles.GetComponent("ParticleSystem") as ParticleSystem).Play();
		// Enabling the collider makes the bridge solid at the moment its particles start.
		powerBridge.collider.enabled = true;
		stage = 1;
		
		yield return new WaitForSeconds(1.5f);
		audio.Play();
		
		yield return new WaitForSeconds(7);
		FadeInOrOut.FadeAndLoadLevel(false, Color.black, 2, 0);
		yield return new WaitForSeconds(2);
		mcCamera.transform.position = cameraWaypoint4.position;
		mcCamera.transform.LookAt(cameraWaypoint5.position);
		camera1.camera.fieldOfView = 40;
		aelita.transform.position = aelitaWaypoint.position;
		
		aelita.animation["WalkCycle1"].speed = 1;
		aelita.animation.Play("WalkCycle1");
		diabol.animation.Stop();
		
		
		yield return null;
		// PingPong makes the reaching animation play forward and back indefinitely instead of
		// stopping at its end.
		diabol.animation["diabolReaching"].wrapMode = WrapMode.PingPong;
		diabol.animation.Play("diabolReaching");
		
		stage = 2;
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 2, 0);
		// Covers the 2 s fade-in plus 3.5 s of walking before the absorbed animation starts.
		yield return new WaitForSeconds(2 + 3.5f);
		aelita.animation["AelitaAbsorbed"].speed = 1;
		aelita.animation["AelitaAbsorbed"].wrapMode = WrapMode.ClampForever;
		aelita.animation.CrossFade("AelitaAbsorbed");
		yield return new WaitForSeconds(3);
		FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.75f, 0);
		yield return new WaitForSeconds(0.75f);
		
		// Places the camera 2.25 units above aelita and 1.25 units back along world z, looking
		// level at her head height. For example, with aelita at (0, 0, 0), the camera sits at (0,
		// 2.25, -1.25) and looks at (0, 2.25, 0).
		mcCamera.transform.position = aelita.transform.position;
		Vector3 cameraPosition = mcCamera.transform.position;
		cameraPosition.y = mcCamera.transform.position.y + 2.25f;
		mcCamera.transform.position = cameraPosition;
		cameraPosition = mcCamera.transform.position;
		cameraPosition.z = mcCamera.transform.position.z - 1.25f;
		mcCamera.transform.position = cameraPosition;
		mcCamera.transform.LookAt(aelita.transform.position + new Vector3(0, 2.25f, 0));
		RenderSettings.fogColor = Color.black;
		Destroy(powerBridgeParticles.gameObject);
		aelitaLight.light.intensity = 0.5f;
		
		stage = 3;
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1, 0);
		// 1.75 s: the remainder of 2.5 s after the 0.75 s already waited for the fade-out.
		yield return new WaitForSeconds(2.5f - 0.75f);
		vines1.SetActiveRecursively(true);
		vines2.SetActiveRecursively(true);
		vines3.SetActiveRecursively(true);
		vines4.SetActiveRecursively(true);
		
		// The four vines start 0.4, 0.3 and 0.2 s apart, each at a higher playback speed (1.75,
		// 1.75, 1.85, then 2).
		vines1.animation["rootsTangling"].speed = 1.75f;
		vines1.animation.Play("rootsTangling");
		
		yield return new WaitForSeconds(0.4f);
		vines2.animation["rootsTangling"].speed = 1.75f;
		vines2.animation.Play("rootsTangling");
		
		yield return new WaitForSeconds(0.3f);
		vines3.animation["rootsTangling"].speed = 1.85f;
		vines3.animation.Play("rootsTangling");
		
		yield return new WaitForSeconds(0.2f);
		vines4.animation["rootsTangling"].speed = 2;
		vines4.animation.Play("rootsTangling");
		
		yield return new WaitForSeconds(1.2f);
		// A 0.1 s fade followed by a 4 s wait holds the screen dark before the final shot.
		FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.1f, 0);
		
		yield return new WaitForSeconds(4);
		mcCamera.transform.position = cameraWaypoint6.position;
		mcCamera.transform.LookAt(cameraWaypoint7.position);
		camera1.camera.fieldOfView = 11;
		
		// Waits one frame after the cut before fading back in.
		yield return null;
		
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1, 0);
		stage = 4;
		
		// Stage 4 runs for 16 s; the 3 s fade-out then gets a 5 s wait before the level loads.
		yield return new WaitForSeconds(10 + 6);
		FadeInOrOut.FadeAndLoadLevel(false, Color.black, 3, 0);
		yield return new WaitForSeconds(5);
		
		Application.LoadLevel("greenland");
	}
	
	public virtual void Main () {
	}
}
