using UnityEngine;

/// <summary>
/// Pushes the player back along the reverse of their own velocity when they walk into this trigger.
/// </summary>
[System.Serializable]
public class repelPlayer : MonoBehaviour
{
	private GameObject player;
	private CharacterController controller;
	
	private bool moveNow;
	public float blastPower;
	
	private Vector3 blastDirection;
	private float blastDistance;
	
	public AudioClip repelSound;
	
	//==================================================================
	// Start is called before the first frame update
	//==================================================================	
	public virtual void Start ()
	{
		player = (GameObject.Find ("/Player"));	
		controller = (CharacterController)player.GetComponent(typeof(CharacterController));
	}
	
	//==================================================================
	// Update is called once per frame
	//==================================================================	
	public virtual void Update ()
	{
		if(moveNow && blastDistance > 1){
			(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).moveSpeed = 0;
			(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).targetSpeed = 0;
			
			// blastDistance starts at blastPower and drops by 5 per second until it reaches 1. For
			// example, a blastPower of 11 pushes for (11 - 1) / 5 = 2 seconds. SimpleMove takes a
			// speed and applies the frame time itself.
			controller.SimpleMove(blastDirection * blastDistance);
			blastDistance -= 5 * Time.deltaTime;
		}else if(moveNow){
			moveNow = false;
		}
	}
	
	public virtual void OnTriggerEnter ( Collider other  ){
		
	
		// Ignoring entries during a push keeps a running push from restarting.
		if(other.gameObject.name == "Player" && !moveNow){
			
			// A player standing still has zero velocity, so this gives no push.
			blastDirection = -controller.velocity;
			blastDistance = blastPower;
			moveNow = true;
			
			//Play SFX
			if(repelSound){
				AudioSource.PlayClipAtPoint(repelSound, this.transform.position, 0.5f);
			}
		}
	}
}
