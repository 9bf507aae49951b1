/*
 * Shows a chapter title for a set time: a caller sets chapterTitle and showChapter, and Update
 * starts the displayMessage coroutine with the current waitLength.
 */
using System;

[Serializable]
public class chapterMsg : UnityEngine.MonoBehaviour
{
	[NonSerialized]
	public static bool showChapter;

	[NonSerialized]
	public static string chapterTitle;

	public float waitLength;

	public UnityEngine.GameObject chapterLabel;

	public UnityEngine.GameObject tween;

	public chapterMsg()
	{
		waitLength = 8f;
	}

	public virtual void Update()
	{
		if (showChapter)
		{
			StartCoroutine_Auto(displayMessage(chapterTitle, waitLength));
			showChapter = false;
			// Since waitLength is reset after each start, any other value set on it holds for the
			// next title only.
			waitLength = 8f;
		}
	}

	public virtual System.Collections.IEnumerator displayMessage(string chapterTitle, float waitLength)
	{
		tween.active = true;
		((UILabel)chapterLabel.GetComponent("UILabel")).text = chapterTitle;
		yield return new UnityEngine.WaitForSeconds(waitLength);
		tween.active = false;
	}

	public virtual void Main()
	{
	}
}
