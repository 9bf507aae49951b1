using UnityEngine;

/// <summary>
/// On /Player/pickUpArea. Interact picks up the loose object (one with a rigidbody) in front of the
/// player onto the hold point, and drops it on the next press; the player's controller is told
/// whether something is held. Setting playerDead drops what is held.
/// </summary>
[System.Serializable]
public class pickUpObjects : MonoBehaviour
{
	public bool playerDead;
	private GameObject holdPoint;
	private Transform canPickUp;
	private LPThirdPersonController controller;

	public virtual void Start ()
	{
		holdPoint = GameObject.Find("/Player/Armature_001/master/spine_base/holdPoint");
		controller = (LPThirdPersonController)GameObject.Find("/Player").GetComponent("LPThirdPersonController");
	}

	public virtual void Update ()
	{
		if (playerDead)
		{
			playerDead = false;
			dropObject();
		}
		else if (Input.GetButtonDown("Interact") && !pauseMenu.showMenu && !showHidePDA.pdaIsOpen)
		{
			if (holdPoint.transform.childCount > 0)
			{
				dropObject();
			}
			else if (canPickUp)
			{
				canPickUp.parent = holdPoint.transform;
				canPickUp.localPosition = Vector3.zero;
				canPickUp.rigidbody.isKinematic = true;
				controller.holdObject = true;
			}
		}
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.rigidbody)
		{
			canPickUp = other.transform;
		}
	}

	public virtual void OnTriggerExit (Collider other)
	{
		if (other.transform == canPickUp)
		{
			canPickUp = null;
		}
	}

	public virtual void dropObject ()
	{
		while (holdPoint.transform.childCount > 0)
		{
			Transform held = holdPoint.transform.GetChild(0);
			held.parent = null;
			held.rigidbody.isKinematic = false;
		}
		controller.holdObject = false;
	}
}
