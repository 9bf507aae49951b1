/*
 * Plays the credits sequence once, either at level start when goAtLevelBegin is set or when an
 * object named Player enters this trigger. goCredits starts this object's AudioSource, requests a
 * white fade after 10 seconds, and 3 seconds later freezes the player in its falling loop. It then
 * loads the startOver scene. The coroutine relies on the player found by path in Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class endCredits : MonoBehaviour {
	public bool goAtLevelBegin;
	public bool moveToStart;
	private GameObject player;
	private GameObject mcCamera;
	private GameObject camera1;
	private GameObject rotationObject;
	private GameObject scroller;
	private GameObject locationAdjustment;
	private float origNearClip;
	private Vector3 origLocationPoint;
	public Transform targetMusic;
	public Transform cameraWaypoint;
	public Transform cameraWaypoint2;
	public Transform cameraWaypoint3;
	public Transform cameraWaypoint4;
	public Transform cameraWaypoint5;
	public Transform cameraWaypoint6;
	public Transform cameraWaypoint7;
	public Transform playerWaypoint;
	private float slewSpeed;
	private float event1Time;
	private bool event1Active;
	private bool event1Enabled;
	private float stage;
	private bool endingNow;
	private Transform lookTarget;

	
	public endCredits()
	{
		moveToStart = true;
		slewSpeed = 1;
		event1Enabled = true;
	}

	public virtual void  Start ()
	{
		player = GameObject.Find("/Player");
		mcCamera = GameObject.Find("/MasterCameraRig");
		camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
		rotationObject = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
		scroller = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
		locationAdjustment = GameObject.Find("MC.LocationAdjustment");

		if(goAtLevelBegin)
			StartCoroutine(goCredits());
	}

	public virtual void LateUpdate()
	{
	}

	/// <summary>
	/// The name must match "Player" exactly.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Player")
		{
			// Turning the collider off stops a second entry from starting a second coroutine.
			transform.gameObject.collider.enabled = false;
			StartCoroutine(goCredits());
		}
	}

	/// <summary>
	/// From start to scene load takes 10 + 3 + 142 = 155 seconds.
	/// </summary>
	public virtual IEnumerator goCredits()
	{
		audio.Play ();
		yield return new WaitForSeconds (10);
		FadeInOrOut.FadeAndLoadLevel(false, Color.white, 3, 0);
		yield return new WaitForSeconds (3);
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).Frozen = true;
		// The player's Animation component must hold a clip with this name.
		player.animation.CrossFade ("AstronautFallingLoop");
		
		yield return new WaitForSeconds (142);
		
		Application.LoadLevel ("startOver");
	}
}
