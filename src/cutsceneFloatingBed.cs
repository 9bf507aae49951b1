/*
 * When an object named Player enters this trigger, the trigger's own collider is destroyed so
 * later entries stop firing, the floating bed and all its child renderers are shown, and the
 * bedRays particle system plays.
 */
using UnityEngine;

[System.Serializable]
public class cutsceneFloatingBed : MonoBehaviour
{
	public Transform floatingBed;
	private Component[] renderers;

	public virtual void  Start (){
	}
	
	public virtual void  Update (){
	}

	public virtual void  OnTriggerEnter ( Collider other  ){
		if (other.gameObject.name == "Player")
			animateBed();
	}

	public virtual void  animateBed (){
		Destroy(transform.gameObject.collider);
		floatingBed.gameObject.renderer.enabled = true;
		renderers  = floatingBed.gameObject.GetComponentsInChildren(typeof(Renderer));
		foreach (Renderer r  in renderers) {
			r.enabled = true;
		}
		( GameObject.Find("bedRays").GetComponent(typeof(ParticleSystem)) as ParticleSystem).Play();
	}
}
