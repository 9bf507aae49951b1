/*
 * Flashes the linked light to intensity 5 when Player enters the trigger, then dims it every
 * frame.
 */
using UnityEngine;
	[System.Serializable]
	public class MonolithDeathLight : MonoBehaviour {
	private bool doFade;
	private GameObject player;
	public Transform blastLight;
	public virtual void  Start (){
	player = GameObject.Find("/Player");
	}
	
	public virtual void  Update (){
			// Dimming subtracts 5 per second, so a full flash fades in about a second; doFade is
			// never cleared.
			if(doFade)
				blastLight.light.intensity = blastLight.light.intensity - Time.deltaTime * 5;
	}

	public virtual void  OnTriggerEnter ( Collider  other  ) {
		if(other.gameObject.name == "Player"){
			blastLight.light.intensity = 5;
			doFade = true;
		}
	}
}
