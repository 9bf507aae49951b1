/*
 * Counts mineral pickups in a static tally shared by all instances; on Player contact it
 * increments it, shows an alert like "(3/6)", hides the parent's renderer and removes itself.
 */
using UnityEngine;
	[System.Serializable]
	public class mineral : MonoBehaviour {
	public static int mineralsCollected;
	public int mineralsTotal = 6;
	public virtual void  Start (){
			mineralsCollected = 0;	
	}
	public virtual void  OnTriggerEnter ( Collider  other  ){
		if(other.gameObject.name == "Player"){
			mineralsCollected++;
			alertMsg.alertMessage = Language.Get("mineral", "alerts") + " (" + mineralsCollected + "/" + mineralsTotal + ")";
			alertMsg.showAlert = true;
			if(gameObject.transform.parent.gameObject.renderer)
				gameObject.transform.parent.gameObject.renderer.enabled = false;
			Destroy(this);
		}
	}
}
