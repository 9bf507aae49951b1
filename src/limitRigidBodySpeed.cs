/*
 * Each physics step, clamps the rigidbody's speed to maxSpeed while keeping its direction.
 */
using UnityEngine;

[System.Serializable]
public class limitRigidbodySpeed : MonoBehaviour
{
	public float maxSpeed = 10.0f;

	public virtual void  FixedUpdate (){
		if (rigidbody.velocity.magnitude > maxSpeed) {
			rigidbody.velocity = rigidbody.velocity.normalized * maxSpeed;
		}
	}
}
