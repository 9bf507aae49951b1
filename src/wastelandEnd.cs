using UnityEngine;
using System.Collections;

[System.Serializable]
public class wastelandEnd : MonoBehaviour
{
	//tweakables
	public Light priSun;
	public Light secSun;
	public Transform playerWaypoint;
	public Transform dustDevil;

	//asset and asset comp refs
	private GameObject player;

	// Use this for initialization
	public virtual void  Start (){
		player = GameObject.Find("/Player");
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	}

	public virtual void  OnTriggerEnter ( Collider other  ){
		if (other.gameObject.name == "Player")
			StartCoroutine(exitWasteland());
	}

	/// <summary>
	/// Timeline: devil sent away at 0 s, 1 s fade out at 5 s, player moved at 6 s while black, 2 s
	/// fade in at 9 s, control back at 11 s.
	/// </summary>
	public virtual IEnumerator  exitWasteland (){
		// The coroutine is started on dustDevilActions, so it belongs to that component and
		// outlives Destroy(this).
		dustDevil.GetComponent<dustDevilActions>().StartCoroutine(dustDevil.GetComponent<dustDevilActions>().deactivateDevil());		//disable and move away the dust devil
		yield return new WaitForSeconds(5);

		FadeInOrOut.FadeAndLoadLevel(false, Color.black, 1, 0);									//fade out
		yield return new WaitForSeconds(1);

		// Freezing and moving only after the 1 s fade keeps the jump hidden behind black.
		player.GetComponent<LPThirdPersonController>().Frozen = true;							//freeze player
		player.animation.Play("Standing");

		GameObject.Find("BootDust").particleEmitter.emit = false;								//turn off boot dust
		player.transform.position = playerWaypoint.transform.position;							//move player to exit point
		player.transform.rotation = Quaternion.Euler(0,162,0);

		priSun.transform.rotation = Quaternion.Euler(6.8f,.13f,0);								//reposition the sun

		yield return new WaitForSeconds(3);
				
		//fade the scene back in
		if (GameObject.Find("/FadeInOut"))
			Destroy(GameObject.Find("/FadeInOut"));
		
		// Any existing /FadeInOut object is removed first so the two fades do not stack.
		FadeInOrOut.FadeAndLoadLevel(true, Color.black, 2, 0);									//fade in

		yield return new WaitForSeconds(2);
		
		player.GetComponent<LPThirdPersonController>().Frozen = false;							//free player
		// Forward of the new 162 degree yaw, so the controller resumes moving the way the player
		// now faces.
		player.GetComponent<LPThirdPersonController>().moveDirection = player.transform.TransformDirection(Vector3.forward);
		
		Destroy(this);																			//destroy this script
	}
}
