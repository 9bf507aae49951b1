/*
 * Plays this object's audio and disables the PDA when an object named Player enters the trigger,
 * then removes the component so this happens only once.
 */
using UnityEngine;

[System.Serializable]
public class closingDialogue : MonoBehaviour
{
	public float event1Timeout = 30;
	private float event1Time;
	private bool event1Active;
	private bool event1Enabled = true;
	
	
	public virtual void Start () {
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		if (other.gameObject.name == "Player") startEvent1();
	}
	
	public virtual void startEvent1 () {
		event1Enabled = false;
		event1Time = Time.time;
		event1Active = true;
		audio.Play();
		showHidePDA.disablePDA = true;
		Destroy (this);
	}
	
	public virtual void Main ()
	{
	}
}
