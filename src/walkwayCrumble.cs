/*
 * Plays a walkway collapse once, when an object named Player enters the trigger. The entry starts
 * a coroutine that marks the event active, starts dust and sound, and sets enableGravity on six
 * rocks in a staggered sequence over about half a second. While the event is active, Update turns
 * on ground dust after 42.5% of event1Timeout and, once the full timeout passes, sets
 * disableGravity on every rock and ends the event. Start must have found the scene objects by path
 * before the trigger fires.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class walkwayCrumble : MonoBehaviour
{
	private GameObject mcCamera;
	private GameObject camera1;
	private GameObject rotationObject;
	private GameObject scroller;
	private GameObject player;
	private GameObject ragdollSpine;
	public Transform cameraWaypoint;
	private GameObject rock2;
	private GameObject rock3;
	private GameObject rock4;
	private GameObject rock5;
	private GameObject rock6;
	private GameObject rock7;
	private GameObject crumbleDust;
	private GameObject crumbleDustGrnd;
	private bool dustEnabled = true;
	/// <summary>
	/// Seconds from the trigger until the rocks get disableGravity; ground dust starts at 0.425 of
	/// it, which is 2.125 s with the default 5.
	/// </summary>
	private float event1Timeout = 5;
	private float event1Time;
	private bool event1Active;
	/// <summary>
	/// Cleared on the first trigger so the sequence cannot restart, while event1Active tracks
	/// whether the timed Update steps are still running.
	/// </summary>
	private bool event1Enabled = true;

	public virtual void  Start (){
		mcCamera = GameObject.Find("/MasterCameraRig");
		camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
		rotationObject = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
		scroller = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
		player = GameObject.Find("/Player");

		//set up scene assets
		rock2 = GameObject.Find("/Walkway/crumbleRock2");
		rock3 = GameObject.Find("/Walkway/crumbleRock3");
		rock4 = GameObject.Find("/Walkway/crumbleRock4");
		rock5 = GameObject.Find("/Walkway/crumbleRock5");
		rock6 = GameObject.Find("/Walkway/crumbleRock6");
		rock7 = GameObject.Find("/Walkway/crumbleRock7");

		crumbleDust = GameObject.Find("/Walkway/crumbleDust");
		crumbleDustGrnd = GameObject.Find("/Walkway/crumbleDustGrnd");
	}

	public virtual void  Update (){
		if (event1Active)
		{
			//start stream of dust on first rock collapse
			if(Time.time > event1Time + (event1Timeout*.425f) && dustEnabled == true)
			{
				crumbleDustGrnd.particleEmitter.emit = true;
				// Cleared so emission is switched on only once rather than every frame.
				dustEnabled = false;
			}

			//release gravity on the rocks - do this at endpoint of script action
			if(Time.time > event1Time+event1Timeout)
			{
				rock2.GetComponent<enableCrumble>().disableGravity = true;
				rock3.GetComponent<enableCrumble>().disableGravity = true;
				rock4.GetComponent<enableCrumble>().disableGravity = true;
				rock5.GetComponent<enableCrumble>().disableGravity = true;
				rock6.GetComponent<enableCrumble>().disableGravity = true;
				rock7.GetComponent<enableCrumble>().disableGravity = true;

				event1Active = false;
			}
		}
	}

	public virtual void  OnTriggerEnter ( Collider other  ){
		if (other.gameObject.name == "Player" && event1Enabled)
			StartCoroutine(startEvent1());
	}

	public virtual IEnumerator  startEvent1 (){
		event1Active = true;
		event1Time = Time.time;
		event1Enabled = false;

		//first positional rock crumble
		crumbleDust.particleEmitter.emit = true;
		audio.Play();
		rock2.GetComponent<enableCrumble>().enableGravity = true;

		//movement scripted events
		yield return new WaitForSeconds(0.1f);
		rock3.GetComponent<enableCrumble>().enableGravity = true;

		yield return new WaitForSeconds(0.1f);
		rock4.GetComponent<enableCrumble>().enableGravity = true;
		rock5.GetComponent<enableCrumble>().enableGravity = true;
		rock6.GetComponent<enableCrumble>().enableGravity = true;

		// Rock7 gets gravity about 0.5 s after rock2 (0.1 + 0.1 + 0.3).
		yield return new WaitForSeconds(0.3f);
		rock7.GetComponent<enableCrumble>().enableGravity = true;
	}
}
