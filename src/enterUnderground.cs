/*
 * Switches the scene to dark underground lighting behind a fade, either when the object named
 * "Player" enters the trigger or at Start if goAtLevelBegin is set. goUnderground fades out over 1
 * s, sets black fog, ambient light and skybox, dims both lights, freezes the player and turns off
 * dust. It then plays sound and dust, fades back in and unfreezes the player 2 s later, then
 * removes this component.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class enterUnderground : MonoBehaviour {


	public Material pitchBlackSky;
	public Light priSun;
	public Light secSun;
	public Transform playerWaypoint;
	public Transform BigDustParticlesUnderground;
	
	public bool goAtLevelBegin;
	/// <summary>
	/// When false the player stays where they are but is still turned to yaw 20.
	/// </summary>
	public bool moveToStart = true;
	
	private GameObject player;

	public void Start () {
	player = GameObject.Find("/Player");
	if (goAtLevelBegin == true)
	StartCoroutine(goUnderground());
	}
	
	public void Update () {
	}
	
	public void OnTriggerEnter (Collider other) {
		if(other.gameObject.name == "Player")
		{
		StartCoroutine(goUnderground());
		}
	}

/// <summary>
/// Timeline: 1 s fade out, scene changes, 2 s, sound and dust, 2 s, 2 s fade in, 2 s, unfreeze;
/// about 7 s in all.
/// </summary>
public IEnumerator goUnderground () {
		FadeInOrOut.FadeAndLoadLevel( false, Color.black, 1, 0 );
		yield return new WaitForSeconds(1);
		RenderSettings.fogDensity = 0.025f;
		
		RenderSettings.fogColor = Color.black;
		RenderSettings.ambientLight = Color.black;
		RenderSettings.skybox = pitchBlackSky;
		priSun.light.intensity = 0.08f;
		secSun.light.intensity = 0.04f;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).dustEnabled = false;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).Frozen = true;
		player.animation.Play("Standing");
		GameObject.Find("BootDust").particleEmitter.emit = false;
		if (moveToStart == true)
		player.transform.position = playerWaypoint.transform.position;
		player.transform.rotation = Quaternion.Euler(0, 20, 0);
		
		yield return new WaitForSeconds(2);
			audio.Play();
			BigDustParticlesUnderground.particleEmitter.emit = true;
			yield return new WaitForSeconds(2);
		if (GameObject.Find("/FadeInOut"))
				Destroy(GameObject.Find("/FadeInOut"));
		FadeInOrOut.FadeAndLoadLevel( true, Color.black, 2, 0);
		
		yield return new WaitForSeconds(2);
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).Frozen = false;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).moveDirection = player.transform.TransformDirection(Vector3.forward);
		// Removing this component stops later trigger entries from repeating the sequence.
		Destroy(this);
}
}
