using UnityEngine;

/// <summary>
/// Moves MC.Scroller along its local z so the camera sits MasterCamera.preferredDistance behind the
/// rotation point, closer when something other than the followed body is in the way. The scroll
/// wheel changes the preferred distance. While the player is dead the body is ragdollBodyMesh.
/// </summary>
[System.Serializable]
public class MCScroll : MonoBehaviour
{
	public bool playerDied;
	public bool playerRespawned;
	public string ragdollBodyMesh;
	public float scrollSpeed = 4;
	public float zoomSpeed = 10;
	public float minDistance = 2;
	public float maxDistance = 12;
	private GameObject player;
	private GameObject rotationPoint;
	private GameObject scroller;
	private MasterCamera masterCamera;

	public virtual void Start ()
	{
		player = GameObject.Find("/Player");
		rotationPoint = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
		scroller = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
		masterCamera = (MasterCamera)GetComponent("MasterCamera");
	}

	public virtual void LateUpdate ()
	{
		if (playerRespawned)
		{
			playerDied = false;
			playerRespawned = false;
		}
		GameObject body = player;
		if (playerDied && GameObject.Find(ragdollBodyMesh))
		{
			body = GameObject.Find(ragdollBodyMesh);
		}
		masterCamera.preferredDistance = Mathf.Clamp(masterCamera.preferredDistance - Input.GetAxis("Mouse ScrollWheel") * zoomSpeed, minDistance, maxDistance);
		float distance = masterCamera.preferredDistance;
		RaycastHit hit;
		if (Physics.Raycast(rotationPoint.transform.position, -rotationPoint.transform.forward, out hit, distance) && hit.transform.root.gameObject != body)
		{
			distance = hit.distance;
		}
		Vector3 scrollerPosition = scroller.transform.localPosition;
		scrollerPosition.z = Mathf.Lerp(scrollerPosition.z, -distance, Time.deltaTime * scrollSpeed);
		scroller.transform.localPosition = scrollerPosition;
	}
}
