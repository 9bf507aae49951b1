/*
 * Plays a fixed camera cutscene once ringActivated becomes true while robot arm mode is off.
 * StartCutscene freezes the player and saves the rig's location offset and the camera's near clip.
 * It then parks the rig at this object's position facing cameraWaypoint8, with the rig's own
 * camera scripts off, and starts the solve area's ring-piece routine. About 5.5 s later, behind a
 * fade, it puts the rig back on the player, restores what it saved, re-enables the camera scripts
 * and then unfreezes the player. The waits add up to about 8.5 s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class cutsceneActivateRing : MonoBehaviour
{
	private GameObject player;
	
	private GameObject mcCamera;
	
	private GameObject camera1;
	
	private GameObject rotationObject;
	
	private GameObject scroller;
	
	private GameObject locationAdjustment;
	
	private float origNearClip;
	
	private Vector3 origLocationPoint;
	
	public Transform targetMusic;
	
	public Transform cameraWaypoint8;
	
	public Transform floatingRingSolveArea;
	
	private float slewSpeed = 1;
	
	private float event1Time;
	
	private bool event1Active;
	
	private bool event1Enabled = true;
	
	private float stage;
	
	private bool endingNow;
	
	private Transform lookTarget;
	
	[HideInInspector]
	public bool ringActivated;
	
	public virtual void Start()
	{
		player = GameObject.Find("/Player");
		mcCamera = GameObject.Find("/MasterCameraRig");
		camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
		rotationObject = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
		scroller = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
		locationAdjustment = GameObject.Find("MC.LocationAdjustment");
	}
	
	public virtual void Update()
	{
		// The flag is cleared before the coroutine starts, so each activation starts it once.
		// While robotArmMode is set, the request waits until that mode ends.
		if (ringActivated && !robotArmControl.robotArmMode)
		{
			ringActivated = false;
			StartCoroutine(StartCutscene());
		}
	}
	
	public virtual IEnumerator StartCutscene()
	{
		yield return new WaitForSeconds(1);
		FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0);
		yield return new WaitForSeconds(0.5f);
		event1Active = true;
		event1Enabled = false;
		event1Time = Time.time;
		((LPThirdPersonController)player.GetComponent("LPThirdPersonController")).Frozen = true;
		player.animation.Play("Standing");
		GameObject.Find("BootDust").particleEmitter.emit = false;
		// The offset is saved for the end of the cutscene, and its y is zeroed so the rig pivot
		// has no vertical offset during the shot.
		origLocationPoint = locationAdjustment.transform.localPosition;
		Vector3 locationAdjustmentLocalPosition = locationAdjustment.transform.localPosition;
		locationAdjustmentLocalPosition.y = 0;
		locationAdjustment.transform.localPosition = locationAdjustmentLocalPosition;
		// The near clip drops to 0.1 so close geometry is not cut off in the shot, and the saved
		// value is put back afterward.
		origNearClip = camera1.camera.nearClipPlane;
		camera1.camera.nearClipPlane = 0.1f;
		mcCamera.transform.position = transform.position;
		mcCamera.transform.LookAt(cameraWaypoint8.transform.position);
		((MasterCamera)mcCamera.GetComponent("MasterCamera")).enabled = false;
		((MCScroll)mcCamera.GetComponent("MCScroll")).enabled = false;
		// Zeroing the rotation point and the scroller's z puts the camera at the rig pivot, so the
		// LookAt above alone sets the shot.
		rotationObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		Vector3 scrollerLocalPosition = scroller.transform.localPosition;
		scrollerLocalPosition.z = 0;
		scroller.transform.localPosition = scrollerLocalPosition;
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0);
		yield return new WaitForSeconds(0.5f);
		audio.Play();
		((floatingRingAreaInferno)floatingRingSolveArea.GetComponent("floatingRingAreaInferno")).StartCoroutine(((floatingRingAreaInferno)floatingRingSolveArea.GetComponent("floatingRingAreaInferno")).ActivateRingPieces());
		yield return new WaitForSeconds(4.5f);
		FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0);
		yield return new WaitForSeconds(0.5f);
		camera1.camera.fieldOfView = 60;
		event1Active = false;
		// After the fade to black the rig moves onto the player at yaw 199. The scroller goes to a
		// fixed -5, not to a saved value.
		mcCamera.transform.position = player.transform.position;
		mcCamera.transform.localEulerAngles = new Vector3(0, 199, 0);
		camera1.camera.fieldOfView = 60;
		Vector3 scrollerLocalPosition2 = scroller.transform.localPosition;
		scrollerLocalPosition2.z = -5;
		scroller.transform.localPosition = scrollerLocalPosition2;
		locationAdjustment.transform.localPosition = origLocationPoint;
		camera1.camera.nearClipPlane = origNearClip;
		((MasterCamera)mcCamera.GetComponent("MasterCamera")).enabled = true;
		((MasterCamera)mcCamera.GetComponent("MasterCamera")).hRotation = 0;
		((MasterCamera)mcCamera.GetComponent("MasterCamera")).vRotation = rotationObject.transform.eulerAngles.x;
		((MasterCamera)mcCamera.GetComponent("MasterCamera")).preferredDistance = 8;
		((MCScroll)mcCamera.GetComponent("MCScroll")).enabled = true;
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0);
		yield return new WaitForSeconds(1.5f);
		((LPThirdPersonController)player.GetComponent("LPThirdPersonController")).Frozen = false;
		((LPThirdPersonController)player.GetComponent("LPThirdPersonController")).moveDirection = player.transform.TransformDirection(Vector3.forward);
		FadeInOrOut.FadeAndLoadLevel(true, new Color(1, 1, 1, 0.2f), 0.5f, 0);
		// Music is passed on only if a target is assigned.
		if ((bool)targetMusic)
		{
			((playMusic)targetMusic.GetComponent("playMusic")).playFromRemote = true;
		}
	}
}
