/*
 * Shows a timed alert from a request posted through static fields: a caller sets alertMessage, and
 * optionally silentMsg and msgLength, then sets showAlert. The next Update passes those values to
 * the displayMessage coroutine and restores the defaults.
 */
using System;

[Serializable]
public class alertMsg : UnityEngine.MonoBehaviour
{
	[NonSerialized]
	public static bool showAlert;

	[NonSerialized]
	public static string alertMessage;

	[NonSerialized]
	public static float msgLength = 8f;

	[NonSerialized]
	public static bool silentMsg;

	public UnityEngine.AudioClip alertSound;

	public UnityEngine.GameObject alertLabel;

	public UnityEngine.GameObject blackBox;

	public UnityEngine.GameObject tween;

	private int shownCount;

	public alertMsg()
	{
	}

	public virtual void Update()
	{
		if (showAlert)
		{
			StartCoroutine_Auto(displayMessage(alertMessage, silentMsg, msgLength));
			showAlert = false;
			silentMsg = false;
			// Because of this reset, a custom length or silence applies to one message only; the
			// next request gets 8 seconds with sound.
			msgLength = 8f;
		}
	}

	public virtual System.Collections.IEnumerator displayMessage(string alertMessage, bool silentMsg, float msgLength)
	{
		if (!silentMsg)
		{
			audio.PlayOneShot(alertSound);
		}
		tween.active = true;
		((UILabel)alertLabel.GetComponent("UILabel")).text = alertMessage;
		// Each message takes a ticket; e.g. an 8 s message at 0 s gets 1 and another at 3 s gets
		// 2, so at 8 s the first sees 1 ≠ 2.
		int shown = ++shownCount;
		yield return new UnityEngine.WaitForSeconds(msgLength);
		// A later message keeps the tween until its own time is up.
		if (shown == shownCount)
			tween.active = false;
	}

	public virtual void Main()
	{
	}
}
