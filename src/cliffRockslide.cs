/*
 * Runs a one-time rockslide when the object named "Player" enters this trigger. A coroutine plays
 * this object's audio, raises the barrier, then steps through dust bursts, a falling small rock
 * and a boulder animation on fixed delays. Start hides the barrier and records the small rock's
 * pose, so reactivate can put the rock back and re-arm the trigger.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class cliffRockslide : MonoBehaviour
{
	public Transform rockSlideBoulder;
	
	public Transform rockSlideSmallRock;
	
	public Transform rockSlideDust1;
	
	public Transform rockSlideDust2;
	
	public Transform rockSlideDust3;
	
	public Transform barrierWall;
	
	/// <summary>
	/// Pose taken in Start; reactivate writes these back onto the small rock.
	/// </summary>
	private Vector3 origPosition;
	
	private Quaternion origRotation;
	
	[HideInInspector]
	public bool event1Enabled = true;
	
	public virtual void Start()
	{
		if ((bool)barrierWall)
		{
			barrierWall.active = false;
		}
		if ((bool)rockSlideSmallRock)
		{
			origPosition = rockSlideSmallRock.transform.position;
			origRotation = rockSlideSmallRock.transform.rotation;
		}
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		// event1Enabled is cleared right after the coroutine starts, so later entries do nothing
		// until reactivate sets it again.
		if (other.gameObject.name == "Player" && event1Enabled)
		{
			StartCoroutine(doRockslide());
			event1Enabled = false;
		}
	}
	
	public virtual IEnumerator doRockslide()
	{
		audio.Play();
		if ((bool)barrierWall)
		{
			barrierWall.active = true;
		}
		yield return new WaitForSeconds(2.25f);
		rockSlideDust1.particleSystem.Play();
		// The small rock hangs in place until it has a Rigidbody; adding one lets gravity take it,
		// with drag slowing the fall.
		rockSlideSmallRock.gameObject.AddComponent(typeof(Rigidbody));
		rockSlideSmallRock.gameObject.rigidbody.drag = 0.3f;
		yield return new WaitForSeconds(0.05f);
		// The downward push comes one short wait after the Rigidbody is added.
		rockSlideSmallRock.gameObject.rigidbody.AddForce(0, -600, 0);
		yield return new WaitForSeconds(0.05f);
		if ((bool)rockSlideBoulder)
		{
			rockSlideBoulder.animation.Play("boulderDrop1");
		}
		yield return new WaitForSeconds(0.7f);
		rockSlideDust2.particleSystem.Play();
		yield return new WaitForSeconds(0.2f);
		rockSlideDust3.particleSystem.Play();
		yield return new WaitForSeconds(8);
		// Eight seconds after the last dust burst, the Rigidbody is removed only if the rock is
		// still moving faster than 1 unit per second, which stops its physics wherever it is. A
		// rock that has come to rest keeps its Rigidbody.
		if ((bool)rockSlideSmallRock.gameObject.rigidbody)
		{
			if (!(rockSlideSmallRock.gameObject.rigidbody.velocity.magnitude <= 1))
			{
				UnityEngine.Object.Destroy(rockSlideSmallRock.gameObject.rigidbody);
			}
		}
	}
	
	public virtual void reactivate()
	{
		UnityEngine.Object.Destroy(rockSlideSmallRock.gameObject.rigidbody);
		rockSlideSmallRock.transform.position = origPosition;
		rockSlideSmallRock.transform.rotation = origRotation;
		event1Enabled = true;
	}
}
