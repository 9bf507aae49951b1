/*
 * Hands the companion found at "/Aelita" off from the player while the screen is black. She is
 * detached, optionally moved, given a waypoint and set walking or running, then the view fades
 * back in and the player's jetpack is turned off with an alert. takeAction runs on load when
 * goOnLoad is set, and otherwise when the player first enters this trigger. reactivate re-arms the
 * trigger.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class cutSceneTopOfInferno : MonoBehaviour
{
	private GameObject aelita;
	
	private GameObject player;
	
	public bool relocateAelita;
	
	public Transform destination;
	
	public bool startWalking = true;
	
	public bool startRunning;
	
	public Transform newWayPoint;
	
	public bool rotateAelita;
	
	public float rotationDirection;
	
	public bool goOnLoad;
	
	[HideInInspector]
	public bool event1Enabled = true;
	
	public virtual void Start()
	{
		aelita = GameObject.Find("/Aelita");
		player = GameObject.Find("/Player");
		if (goOnLoad)
		{
			// Starting here clears event1Enabled too, so a later entry by the player does not run
			// takeAction again.
			StartCoroutine(takeAction());
			event1Enabled = false;
		}
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Player" && event1Enabled)
		{
			StartCoroutine(takeAction());
			event1Enabled = false;
		}
	}
	
	public virtual IEnumerator takeAction()
	{
		FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0);
		// Changes wait until the 0.5 s fade to black has finished, so they happen out of view.
		yield return new WaitForSeconds(0.5f);
		((Collider)aelita.GetComponent(typeof(Collider))).enabled = true;
		// Turning the collider back on, clearing the parent and clearing carryAelita together end
		// the carried state.
		aelita.transform.parent = null;
		inventory.carryAelita = false;
		if (relocateAelita)
		{
			aelita.transform.position = destination.transform.position;
		}
		if ((bool)newWayPoint)
		{
			// AI.curWayPoint is static, so it is set through the class, not through this
			// companion's AI component.
			AI.curWayPoint = (AutoWayPoint)newWayPoint.gameObject.GetComponent("AutoWayPoint");
		}
		if (startWalking)
		{
			// When both startWalking and startRunning are set, Walk is invoked first and then Run.
			RuntimeServices.SetProperty(aelita.GetComponent("AI"), "stopped", false);
			UnityRuntimeServices.Invoke(aelita.GetComponent("AI"), "Walk", new object[0], typeof(MonoBehaviour));
		}
		if (startRunning)
		{
			RuntimeServices.SetProperty(aelita.GetComponent("AI"), "stopped", false);
			UnityRuntimeServices.Invoke(aelita.GetComponent("AI"), "Run", new object[0], typeof(MonoBehaviour));
		}
		if (rotateAelita)
		{
			aelita.transform.eulerAngles = new Vector3(0, rotationDirection, 0);
		}
		yield return new WaitForSeconds(1);
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0);
		yield return new WaitForSeconds(1.5f);
		((LPThirdPersonController)player.GetComponent("LPThirdPersonController")).canJet = false;
		// The alert appears only after the 1.5 s fade-in has finished.
		alertMsg.alertMessage = Language.Get("jetpack_depleted", "alerts");
		alertMsg.showAlert = true;
	}
	
	public virtual void reactivate()
	{
		event1Enabled = true;
	}
}
