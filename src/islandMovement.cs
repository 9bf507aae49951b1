/*
 * Sits on each floating island. FloatAway sets the island slowly drifting off along its own
 * awayOffset (up and out, in the island's local axes, so islands facing different ways part from
 * each other) as the break-up music starts. FloatAway2 is the later, quicker reposition: from
 * wherever the island is, it shifts it by awayOffset2 within a couple of seconds.
 */
using UnityEngine;

[System.Serializable]
public class islandMovement : MonoBehaviour
{
	public Vector3 awayOffset = new Vector3(0, 4, 12);
	public float awayTime = 15;
	public Vector3 awayOffset2 = new Vector3(0, 6, 4);
	public float awayTime2 = 2;

	private bool floating;
	private Vector3 fromPos;
	private Vector3 toPos;
	private float floatStart;
	private float floatTime;

	public virtual void Update()
	{
		if (floating)
		{
			float t = Mathf.Clamp01((Time.time - floatStart) / floatTime);
			// Eases in and out, so the island sets off and comes to rest gently.
			transform.position = Vector3.Lerp(fromPos, toPos, Mathf.SmoothStep(0, 1, t));
			if (t >= 1)
				floating = false;
		}
	}

	public virtual void FloatAway()
	{
		Float(awayOffset, awayTime);
	}

	public virtual void FloatAway2()
	{
		Float(awayOffset2, awayTime2);
	}

	private void Float(Vector3 offset, float time)
	{
		fromPos = transform.position;
		toPos = fromPos + transform.TransformDirection(offset);
		floatStart = Time.time;
		floatTime = time;
		floating = true;
	}
}
