/*
 * A hazard that, after activateDevil runs, chases the player until deactivateDevil shuts it down,
 * either when lifetime seconds have passed or when killDevil is set before that. Both coroutines
 * fade the audio over frames, and reactivate returns the devil to its start point and pauses the
 * chase for 3.5 s.
 */
using UnityEngine;
using System.Collections;

public class dustDevilActions : MonoBehaviour
{
	private GameObject player;
	private float startTime;
	public float lifetime = 90.0f;
	public bool devilActive;
	public GameObject deathCollider;
	public GameObject rootsParent;
	public Transform vortexParticles;
	public Transform trailingParticles;
	public Transform rockParticles;
	public bool killDevil;
	private Vector3 origPosition;
	private float moveTimeout;
	
	public void Start ()
	{
		player = GameObject.Find("/Player");
		origPosition = transform.position;
	}

	public void Update ()
	{
		// moveTimeout starts at 0, so the chase begins once game time passes 3.5 s; after
		// reactivate it pauses 3.5 s, then moves 6 units per second.
		if (devilActive && Time.time > moveTimeout + 3.5f)
		{
			transform.position = Vector3.MoveTowards (transform.position, player.transform.position, 6 * Time.deltaTime); 
		}
		
		// && binds before ||: the check is (expired and active) or (not expired and killDevil).
		// With lifetime 90 and activation at 10 s, it fires at 100 s if still active, or at any
		// earlier frame where killDevil is set. deactivateDevil clears both flags before its first
		// yield, so it starts once.
		if (Time.time > startTime + lifetime && devilActive || Time.time < startTime + lifetime && killDevil)
		{
			StartCoroutine(deactivateDevil());
		}
	}
	
	
	public IEnumerator activateDevil()
	{
		
		devilActive = true;
		startTime = Time.time;
		
		deathCollider.SetActiveRecursively(true);
		rootsParent.SetActiveRecursively(true);
		
		vortexParticles.particleSystem.Play();
		trailingParticles.particleSystem.Play();
		rockParticles.particleSystem.Play();
		
		audio.volume = 0;
		audio.Play();
		// Fades in at 0.5 per second, taking about 1.5 s from 0 to 0.75.
		// A kill during the fade-in ends it, so only the fade-out runs.
		while (audio.volume < 0.75f && devilActive)
		{
			audio.volume = audio.volume + Time.deltaTime / 2.0f;
			yield return null;
		}
	}
	
	public IEnumerator deactivateDevil()
	{
		killDevil = false;
		devilActive = false;
		
		deathCollider.SetActiveRecursively(false);
		rootsParent.SetActiveRecursively(false);
		 collider.enabled = false;
		 Destroy(transform.rigidbody);
			
		vortexParticles.particleSystem.Stop();
		trailingParticles.particleSystem.Stop();
		rockParticles.particleSystem.Stop();
		
		// Fades at 0.5 per second down to 0.05, so from 0.75 this takes about 1.4 s before Stop.
		while (audio.volume > 0.05f)
		{
			audio.volume = audio.volume - Time.deltaTime / 2.0f;
			yield return null;
		}
		
		audio.Stop();
	}
	
	//functions so the devil returns when you shove it over the edge
	public void reactivate ()
	{
		// Can receive the "reactivate" message that dragUnderActions sends to its reset objects.
		transform.position = origPosition;
		moveTimeout = Time.time;
	}
}
