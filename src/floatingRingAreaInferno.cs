/*
 * The floating ring's solve area. ActivateRingPieces, started by the ring cutscene, carries each of
 * ringPieces from where it floats to the matching ringPlaces spot (position and rotation) over
 * placeTime seconds, inside the 4.5 s the cutscene holds its shot. The robot arm's target entering
 * the area activates ringCutscene, once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class floatingRingAreaInferno : MonoBehaviour
{
	public Transform[] ringPieces;
	public Transform[] ringPlaces;
	public float placeTime = 4;
	public Transform ringCutscene;
	private bool ringActivated;

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "robotArmTarget" && !ringActivated)
		{
			((cutsceneActivateRing)ringCutscene.GetComponent("cutsceneActivateRing")).ringActivated = true;
			ringActivated = true;
		}
	}

	public virtual IEnumerator ActivateRingPieces()
	{
		Vector3[] fromPos = new Vector3[ringPieces.Length];
		Quaternion[] fromRot = new Quaternion[ringPieces.Length];
		for (int i = 0; i < ringPieces.Length; i++)
		{
			fromPos[i] = ringPieces[i].position;
			fromRot[i] = ringPieces[i].rotation;
		}
		float t = 0;
		while (t < 1)
		{
			t = Mathf.Clamp01(t + Time.deltaTime / placeTime);
			for (int i = 0; i < ringPieces.Length; i++)
			{
				ringPieces[i].position = Vector3.Lerp(fromPos[i], ringPlaces[i].position, Mathf.SmoothStep(0, 1, t));
				ringPieces[i].rotation = Quaternion.Slerp(fromRot[i], ringPlaces[i].rotation, Mathf.SmoothStep(0, 1, t));
			}
			yield return null;
		}
	}
}
