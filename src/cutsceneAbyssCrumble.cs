/*
 * When the player enters this trigger, it shakes the camera for 3, plays this sound and the dust,
 * and drops crumbleGroup's direct children under physics; the collider is disabled, so this
 * happens once.
 */
using UnityEngine;

[System.Serializable]
public class cutsceneAbyssCrumble : MonoBehaviour {
	
public Transform crumbleGroup;
public GameObject dustParticles;

	
public void Start () {

}

public void Update () {

}

public void OnTriggerEnter(Collider other)
{
	if(other.gameObject.name == "Player")
	{
	this.transform.gameObject.collider.enabled = false;
	CrumbleRocks();
	}
}

public void CrumbleRocks()
{
cameraShake.shakeDuration = 3;
cameraShake.doShake = true;
this.audio.Play();
(dustParticles.GetComponent("ParticleSystem") as ParticleSystem).Play();
foreach (Transform child in crumbleGroup.transform)
	{
	child.gameObject.rigidbody.useGravity = true;
	child.gameObject.rigidbody.isKinematic = false;
	}
}
}
