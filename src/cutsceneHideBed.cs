/*
 * When an object named Player enters the trigger, hides every Renderer under floatingBed and
 * destroys the bed. It then requests a faint white fade and removes this component half a second
 * later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cutsceneHideBed : MonoBehaviour {
	public Transform floatingBed;
	
	private Component[] renderers;


	public virtual void  Start ()
	{
	}

	public virtual void  Update ()
	{
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Player")
			StartCoroutine(hideBed());
	}

	public virtual IEnumerator hideBed()
	{
		// Destroy takes effect only at the end of the frame, so the renderers are switched off at
		// once.
		renderers = floatingBed.gameObject.GetComponentsInChildren(typeof(Renderer));
		for (int i = 0; i < renderers.Length; i++)
			(renderers[i] as Renderer).enabled = false;
		
		Destroy (floatingBed.gameObject);
		
		FadeInOrOut.FadeAndLoadLevel(true, new Color(1, 1, 1, 0.2f), 0.5f, 0);
		yield return new WaitForSeconds(.5f);
		Destroy (this);
	}
}
