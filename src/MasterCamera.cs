using UnityEngine;

/// <summary>
/// The third-person camera rig on /MasterCameraRig. Each frame the rig stands on the player (on the
/// ragdoll's body while the player is dead), turns by hRotation degrees per second from the look
/// input (or back behind the player when camAutoCenter is on) and pitches MC.RotationPoint to
/// vRotation. MCScroll keeps MC.Scroller at preferredDistance. Cutscenes switch it off, place the
/// rig themselves and hand it back with hRotation 0 and vRotation read from the rotation point.
/// </summary>
[System.Serializable]
public class MasterCamera : MonoBehaviour
{
	public float hRotation;
	public float vRotation;
	public float preferredDistance = 8;
	public bool playerDied;
	public bool playerRespawned;
	public string ragdollBody;
	/// <summary>
	/// Set while the player stands in a heat haze zone; the HeatHaze object under the camera is shown
	/// only then.
	/// </summary>
	[System.NonSerialized]
	public static bool heatHaze;
	public float lookSpeed = 120;
	public float autoCenterSpeed = 2;
	public float minPitch = -40;
	public float maxPitch = 70;
	private GameObject player;
	private GameObject rotationPoint;
	private GameObject camera1;

	public virtual void Start ()
	{
		// heatHaze is static and outlives the scene that set it, so a new scene starts without haze.
		heatHaze = false;
		player = GameObject.Find("/Player");
		rotationPoint = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
		camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
	}

	public virtual void LateUpdate ()
	{
		if (playerRespawned)
		{
			playerDied = false;
			playerRespawned = false;
		}
		Transform target = player.transform;
		if (playerDied && GameObject.Find(ragdollBody))
		{
			target = GameObject.Find(ragdollBody).transform;
		}
		bool targetMoved = target.position != transform.position;
		transform.position = target.position;
		float lookX = Input.GetAxis("Mouse X");
		float lookY = Input.GetAxis("Mouse Y");
		hRotation = lookX * lookSpeed;
		// With no look input the rig swings back behind a moving player.
		if (lookX == 0 && userPrefs.camAutoCenter && targetMoved && !playerDied)
		{
			hRotation = Mathf.DeltaAngle(transform.eulerAngles.y, player.transform.eulerAngles.y) * autoCenterSpeed;
		}
		transform.Rotate(0, hRotation * Time.deltaTime, 0);
		// vRotation may come in as 0-360 from eulerAngles.
		if (vRotation > 180)
		{
			vRotation -= 360;
		}
		vRotation += (userPrefs.invertY ? lookY : -lookY) * lookSpeed * Time.deltaTime;
		vRotation = Mathf.Clamp(vRotation, minPitch, maxPitch);
		rotationPoint.transform.localEulerAngles = new Vector3(vRotation, 0, 0);
		Transform haze = camera1.transform.Find("HeatHaze");
		if (haze)
		{
			haze.gameObject.active = heatHaze;
		}
	}
}
