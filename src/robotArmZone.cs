/*
 * A trigger volume that tells robotArmControl where the arm may be deployed: entering shows the
 * icon particles, allows arm use and publishes the userLocationPoint child as armStandingSpot,
 * staying keeps publishing it, and leaving hides the icon and clears the spot.
 */
using UnityEngine;

public class robotArmZone : MonoBehaviour
{
	
	private Transform userLocationPoint;
	private GameObject player;
	
	public void Start ()
	{
		//sets up player reference
		player = GameObject.Find("/Player");
		// A zone without this child publishes null, which blocks deploying.
		userLocationPoint = gameObject.transform.Find("userLocationPoint");
	}
	
	public void Update ()
	{
		
	
	}
	
	public void OnTriggerExit (Collider other)
	{
		if (other.gameObject.name == "Player")
		{
			(transform.Find("robotArmIcon").GetComponent("ParticleSystem") as ParticleSystem).Stop();
			(transform.Find("robotArmIcon").GetComponent("ParticleSystem") as ParticleSystem).Clear(); //clears buffer of existing particles
			robotArmControl.armStandingSpot = null;
		}	
	}
	
	public void OnTriggerStay (Collider other)
	{
		if (other.gameObject.name == "Player")
		{
			// Since the spot is one static field, publishing it again on stay restores it if
			// another zone's exit cleared it while the player was still inside this one.
			robotArmControl.armStandingSpot = userLocationPoint;
		}	
	}
	
	public void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "Player")
		{
			(transform.Find("robotArmIcon").GetComponent("ParticleSystem") as ParticleSystem).Play();
			inventory.canUseArm = true;
			inventory.disableArm = false;
			robotArmControl.armStandingSpot = userLocationPoint;
		}	
	}
}
