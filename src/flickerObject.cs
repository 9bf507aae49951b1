/*
 * Endlessly alternates this object's material alpha between half and full opacity, with each wait
 * drawn anew between min and max seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class flickerObject : MonoBehaviour
{
	public float min = 0.1f;
	public float max = 2.0f;
		
	public virtual IEnumerator  Start (){
		while(true)
		{
			yield return new WaitForSeconds(Random.Range(min, max));
			// Only alpha changes; the current RGB is read back first and kept.
			Color halfColor = gameObject.renderer.material.color;
			halfColor.a = 0.5f;
			gameObject.renderer.material.color = halfColor;
			
			yield return new WaitForSeconds(Random.Range(min, max));
			Color fullColor = gameObject.renderer.material.color;
			fullColor.a = 1;
			gameObject.renderer.material.color = fullColor;
		}
	}
}
