//Script which controls the cutscene of the islands moving away from each other
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cutsceneFloatingIslands : MonoBehaviour {

private GameObject[] islands;
public Transform islandDust;
public GameObject musicClip;
public GameObject birdSounds;
public Transform fallingLeaves;
	
public void Start () {
// Islands are collected once, by tag; objects tagged later are missed, and each one needs an
// islandMovement component.
islands = GameObject.FindGameObjectsWithTag("puzzleObj1");
}

public void Update () {

}

public void OnTriggerEnter(Collider other)
{
	if(other.gameObject.name == "Player")
	{
		StartCoroutine(BreakUpIslands());
	}
}

public IEnumerator BreakUpIslands()
{
	// The trigger collider is destroyed first, so only one run of the coroutine starts.
	Destroy(this.collider);
	this.audio.Play();
	Destroy(birdSounds); //Destroy sounds of birds
	cameraShake.shakeDuration = 0.75f;
	cameraShake.doShake = true;
	Component[] particleEmitters = null;
	// GetComponentsInChildren includes islandDust itself, so its own emitter is switched on too.
	particleEmitters = islandDust.gameObject.GetComponentsInChildren(typeof(ParticleEmitter));
	//Start emitting the dust
	for (int i=0; i < particleEmitters.Length; i++) {
	particleEmitters[i].gameObject.particleEmitter.emit = true;
	}
	// One second after the short 0.75 shake, a 1.5 shake, the music and the island movement all
	// start together.
	yield return new WaitForSeconds(1);
	cameraShake.shakeDuration = 1.5f;
	cameraShake.doShake = true;
	//And start playing the music
	(musicClip.GetComponent("playMusic") as playMusic).playFromRemote = true;
	foreach (GameObject island in islands)
	(island.GetComponent("islandMovement") as islandMovement).FloatAway();
	//Destroy falling leaves
	Destroy(fallingLeaves.gameObject);
}
}
