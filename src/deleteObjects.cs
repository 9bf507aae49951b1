/*
 * Destroys every listed object the first time the Player enters this trigger; later entries do
 * nothing because triggerEnabled is cleared.
 */
using UnityEngine;
[System.Serializable]
public class deleteObjects : MonoBehaviour {
	public Transform[] objectsToDelete;
	bool triggerEnabled = true;
	public virtual  void OnTriggerEnter (Collider other) {
		if (other.gameObject.name == "Player" && triggerEnabled == true)  {
		foreach (Transform objectToDelete in objectsToDelete) {
			Destroy(objectToDelete.gameObject);	
		}
		triggerEnabled = false;
		}
	}
}
