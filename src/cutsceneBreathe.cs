/*
 * Runs a one-shot scripted scene when the player enters this trigger. OnTriggerEnter starts the
 * startCutscene coroutine, which freezes the player and takes the camera rig away from
 * MasterCamera and MCScroll. It then plays Aelita's and the player's animations and parents Aelita
 * to the player's spine. Finally it restores the camera values it saved and hands the rig back.
 * The coroutine and LateUpdate share event1Active and stage: the coroutine changes stage over
 * time, and LateUpdate places the rig on the matching waypoint every frame. Start must run first,
 * because it finds by path every scene object the coroutine uses.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cutsceneBreathe : MonoBehaviour {
	
private GameObject player;
private GameObject mcCamera;
private GameObject camera1;
private GameObject rotationObject; //Parent camera rotation
private GameObject scroller; //Camera z-parent
private GameObject locationAdjustment; //Invisible camera parent

/// <summary>
/// Saved before the scene changes them and written back after the pickup, so the normal camera gets
/// back its earlier near clip and rig height.
/// </summary>
private float origNearClip;
private Vector3 origLocationPoint;
private GameObject aelita;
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

private float slewSpeed = 1;
private float event1Time; //Time event started
private bool event1Active;
private bool event1Enabled = true;

/// <summary>
/// Only 0, 1, 2 and 3 are ever assigned; any other value would leave the rig wherever it last was.
/// </summary>
private float stage;
private bool endingNow;
private Transform lookTarget;

public void Start () 
{
	player = GameObject.Find("/Player");
	mcCamera = GameObject.Find("/MasterCameraRig");
	camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
	rotationObject = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
	scroller = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
	aelita = GameObject.Find("/Aelita");
	locationAdjustment = GameObject.Find("MC.LocationAdjustment");

}

public void LateUpdate () 
{

	//If event 1 is active, move the camera between the waypoints
	if (event1Active)
	{
		// Lerp moves the waypoint object itself toward cameraWaypoint6 by deltaTime*0.2, about
		// 0.0033 of the way per frame at 60 fps, so the camera drifts in more and more slowly and
		// the waypoint stays moved afterwards.
		if (stage == 0)
		{
		cameraWaypoint.transform.position = Vector3.Lerp(cameraWaypoint.transform.position, cameraWaypoint6.transform.position, Time.deltaTime * 0.2f);
		mcCamera.transform.position = cameraWaypoint.transform.position;
		mcCamera.transform.LookAt(cameraWaypoint6.transform.position);
		}
		if (stage == 1)
		{
		mcCamera.transform.position = cameraWaypoint2.transform.position;
		mcCamera.transform.LookAt(cameraWaypoint6.transform.position);
		}
		if (stage == 2)
		{
		mcCamera.transform.position = cameraWaypoint3.transform.position;
		mcCamera.transform.LookAt(cameraWaypoint6.transform.position);
		}
		if (stage == 3)
		{
		// Same drift toward cameraWaypoint5 at deltaTime*0.33, about 0.0055 per frame at 60 fps,
		// while the view stays aimed at cameraWaypoint6.
		cameraWaypoint4.transform.position = Vector3.Lerp(cameraWaypoint4.transform.position, cameraWaypoint5.transform.position, Time.deltaTime * 0.33f);
		mcCamera.transform.position = cameraWaypoint4.transform.position;
		mcCamera.transform.LookAt(cameraWaypoint6.transform.position);
		}
	}

}

public void OnTriggerEnter(Collider other)
{
	if(other.gameObject.name == "Player" && event1Enabled)
	{
		StartCoroutine(startCutscene());
	}
}

public IEnumerator startCutscene()
{

// Cleared before the first yield, so re-entering the trigger starts no second run.
event1Enabled = false;
AI.stopRotating = true;
this.audio.Play();
// The 0.5 s wait matches the fade duration passed here, so the rig swap below happens once that
// time has passed.
FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0);
yield return new WaitForSeconds(0.5f);
// From here LateUpdate positions the camera every frame, starting at stage 0.
event1Active = true;
event1Time = Time.time;
(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).Frozen = true;
//Revert player to idle
player.animation.Play("Standing");
//Stop boot dust emission
GameObject.Find("BootDust").particleEmitter.emit = false;
aelita.transform.position = aelitaWaypoint.transform.position;
aelita.transform.rotation = Quaternion.Euler(0, 120, 0);
// The rig's local height is zeroed for the scene; origLocationPoint restores it after the pickup.
origLocationPoint = locationAdjustment.transform.localPosition;
locationAdjustment.transform.localPosition = new Vector3(locationAdjustment.transform.localPosition.x, 0, locationAdjustment.transform.localPosition.z);
origNearClip = camera1.camera.nearClipPlane;
camera1.camera.nearClipPlane = 0.1f;
mcCamera.transform.position = cameraWaypoint.transform.position;
(mcCamera.GetComponent("MasterCamera") as MasterCamera).enabled = false;
(mcCamera.GetComponent("MCScroll") as MCScroll).enabled = false;
// Zeroing the rotation point and the scroller's z puts the camera at the rig origin, so
// LateUpdate's position and LookAt apply directly.
rotationObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
scroller.transform.localPosition = new Vector3(scroller.transform.localPosition.x, scroller.transform.localPosition.y, 0);
FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0);
yield return new WaitForSeconds(0.5f);
// ClampForever holds the clip's last frame instead of looping it.
aelita.animation["AelitaCantBreathe"].wrapMode = WrapMode.ClampForever;
aelita.animation["AelitaCantBreathe"].speed = 1.5f;
aelita.animation.CrossFade("AelitaCantBreathe");
yield return new WaitForSeconds(5.2f);
player.animation["KneelAndHelpAelita"].wrapMode = WrapMode.ClampForever;
player.animation["KneelAndHelpAelita"].speed = 1.5f;
player.animation.Play("KneelAndHelpAelita");
yield return new WaitForSeconds(0.5f);
player.transform.position = playerWaypoint.transform.position;
player.transform.rotation = Quaternion.Euler(0, 31, 0);
// Timeline: stage 0 runs 6.2 s after event1Active (0.5 + 5.2 + 0.5), then stage 1 for 3 s, stage 2
// at field of view 30 for 2 s, stage 1 again for 2 s, and stage 3 for 5 s.
stage = 1;
yield return new WaitForSeconds(3);
stage = 2;
camera1.camera.fieldOfView = 30;
yield return new WaitForSeconds(2);
stage = 1;
camera1.camera.fieldOfView = 60;
yield return new WaitForSeconds(2);
stage = 3;
yield return new WaitForSeconds(5);
//Fade out, snap Aelita into player, fade in
//Player picks up Aelita
FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0);
yield return new WaitForSeconds(0.5f);
camera1.camera.fieldOfView = 60;
// LateUpdate stops placing the camera before the rig is handed back below.
event1Active = false;
aelita.collider.enabled = false;
aelita.transform.position = player.transform.position;
// The bone is found by child path under the player.
aelita.transform.parent = player.transform.Find("Armature_001/master/spine_base");

yield return new WaitForFixedUpdate();
// These offsets and angles are in spine_base's local space, set after one physics step.
aelita.transform.localPosition = new Vector3(0.7f, -0.16f, -0.04f);
aelita.transform.localEulerAngles = new Vector3(0, 180, 270);
aelita.animation.Play("AelitaInArms");
inventory.carryAelita = true;
mcCamera.transform.position = player.transform.position;
mcCamera.transform.localEulerAngles = new Vector3(0, 199, 0);
camera1.camera.fieldOfView = 60;
locationAdjustment.transform.localPosition = origLocationPoint;
camera1.camera.nearClipPlane = origNearClip;
scroller.transform.localPosition = new Vector3(scroller.transform.localPosition.x, scroller.transform.localPosition.y, -5);
(mcCamera.GetComponent("MasterCamera") as MasterCamera).enabled = true;
(mcCamera.GetComponent("MasterCamera") as MasterCamera).hRotation = 0;
(mcCamera.GetComponent("MasterCamera") as MasterCamera).vRotation = rotationObject.transform.eulerAngles.x;
(mcCamera.GetComponent("MasterCamera") as MasterCamera).preferredDistance = 8f;
(mcCamera.GetComponent("MCScroll") as MCScroll).enabled = true;
// Removing the trigger collider keeps the scene from running again.
Destroy(this.collider);
if(GameObject.Find("/FadeInOut")) Destroy(GameObject.Find("/FadeInOut"));
FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0);
yield return new WaitForSeconds(1.5f);
(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).Frozen = false;
(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).moveDirection = player.transform.TransformDirection(Vector3.forward);

// A second fade, in white at 0.2 alpha.
FadeInOrOut.FadeAndLoadLevel(true, new Color(1, 1, 1, 0.2f), 0.5f, 0);

// Music is triggered only when targetMusic is assigned.
if(targetMusic) (targetMusic.GetComponent("playMusic") as playMusic).playFromRemote = true;


}
}
