/*
 * Puts back daytime surroundings when the object named "Player" enters the trigger.
 * leaveUnderground fades out over 1 s and moves the player to newPlayerLocation's position and
 * rotation. It restores thin sandy fog, warm ambient light, the daytime skybox and brighter
 * lights, turns boot dust back on and sets the camera's GlobalFog values. The player stays frozen
 * through a 2 s hold and a 2 s fade-in, then moves facing forward, and the component removes
 * itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class exitUnderground : MonoBehaviour {


	public Material daytimeSky;
	public Light priSun;
	public Light secSun;
	
	private GameObject player;
	private GameObject camera1;
	
	public Transform newPlayerLocation;

	public void Start () {
	player = GameObject.Find("/Player");
	camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
	}
	
	public void Update () {
	}
	
	public void OnTriggerEnter (Collider other) {
		if(other.gameObject.name == "Player")
		{
		StartCoroutine(leaveUnderground());
		}
	}

public IEnumerator leaveUnderground () {
		FadeInOrOut.FadeAndLoadLevel( false, Color.black, 1, 0 );
		yield return new WaitForSeconds(1);
		player.transform.position = newPlayerLocation.position;
		player.transform.rotation = newPlayerLocation.rotation;
		// Much thinner than the 0.025 density set when going underground.
		RenderSettings.fogDensity = 0.004f;
		
		// Channels written as 0–255 values divided by 255 into Unity's 0–1 range. GlobalFog gets
		// the same colour below so the two fogs match.
		RenderSettings.fogColor = new Color(219.0f/255.0f, 206.0f/255.0f, 133.0f/255.0f);
		RenderSettings.ambientLight = new Color(29.0f/255.0f, 30.0f/255.0f, 0.0f);
		
		RenderSettings.skybox = daytimeSky;
		priSun.light.intensity = .65f;
		secSun.light.intensity = .20f;
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).dustEnabled = true;
		(camera1.GetComponent("GlobalFog") as GlobalFog).startDistance = 0;
		(camera1.GetComponent("GlobalFog") as GlobalFog).globalDensity = 0.25f;
		(camera1.GetComponent("GlobalFog") as GlobalFog).heightScale = 80;
		(camera1.GetComponent("GlobalFog") as GlobalFog).height = 175;
		(camera1.GetComponent("GlobalFog") as GlobalFog).globalFogColor = new Color(219.0f/255.0f, 206.0f/255.0f, 133.0f/255.0f);
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).Frozen = true;
		player.animation.Play("Standing");
		GameObject.Find("BootDust").particleEmitter.emit = false;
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
