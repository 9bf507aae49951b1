//Script which controls the cutscene of the islands moving away from each other
using UnityEngine;

[System.Serializable]
public class cutsceneFloatingIslands2 : MonoBehaviour {

private GameObject[] islands;
	
public void Start () {
// Uses the same tag as cutsceneFloatingIslands, so both scripts move the same islands.
islands = GameObject.FindGameObjectsWithTag("puzzleObj1");
}

public void Update () {

}

public void OnTriggerEnter(Collider other)
{
	if(other.gameObject.name == "Player")
	{
		RepositionIslands();
	}
}

public void RepositionIslands()
{
	// Destroying the collider makes the shake and the FloatAway2 calls happen only once.
	Destroy(this.collider);
	this.audio.Play();
	cameraShake.shakeDuration = 1;
	cameraShake.doShake = true;
	foreach (GameObject island in islands)
	(island.GetComponent("islandMovement") as islandMovement).FloatAway2();
}
}
