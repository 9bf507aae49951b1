/*
 * Opens a door after the player uses a power switch: the trigger callbacks track whether the
 * object named pickUpArea is inside, and pressing Interact there runs activateObjects once. The
 * coroutine lights the room, removes the switch, plays sounds and sets raiseDoor, which Update
 * uses to lift the door.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class undergroundPower : MonoBehaviour
{
	private GameObject player;
	public GameObject light1;
	public GameObject doorswitch;
	public GameObject door;
	public GameObject loudspeaker;
	public AudioClip lightSwitchSound;
	private bool raiseDoor;
	private bool event1Enabled = true;
	private bool playerFacingSwitch;
	
	public virtual void Start ()
	{
		player = GameObject.Find("/Player");
	}
	
	public virtual void Update () {
		if (playerFacingSwitch && Input.GetButtonDown("Interact") && event1Enabled)
		{
			StartCoroutine(activateObjects());
			// This is cleared at once, so further Interact presses during the coroutine's waits
			// cannot start it again.
			event1Enabled = false;
		}
		if (raiseDoor)
		{
			// The door rises 0.2 units per second to height 313.75, then stops its sound and
			// removes this component.
			if (door.transform.position.y < 313.75f)
			{
				Vector3 pos;
				pos = door.transform.position;
				pos.y = door.transform.position.y + (0.2f * Time.deltaTime);
				door.transform.position = pos;
			}
			else
			{
				door.audio.Stop();
				Destroy(this);
			}
		}
	}
	
	public virtual IEnumerator activateObjects () {
		light1.light.intensity = 1.5f;
		AudioSource.PlayClipAtPoint(lightSwitchSound,transform.position);
		Destroy(doorswitch);
		yield return new WaitForSeconds(1f);
		loudspeaker.audio.Play();
		yield return new WaitForSeconds(3f);
		door.audio.Play();
		raiseDoor = true;
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		if (other.gameObject.name == "pickUpArea") playerFacingSwitch = true;
	}

	public virtual void OnTriggerExit (Collider other) {
		if (other.gameObject.name == "pickUpArea") playerFacingSwitch = false;
	}
	public virtual void Main ()
	{
	}
}
