/*
 * Holds progress in static arrays that other code reads: which chapters are unlocked, and the
 * collected log entries with their chapter and type. Start marks chapter 1 unlocked and chapters
 * 2–20 locked, then a coroutine replaces that table with the saved one if it exists.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class logTracker : UnityEngine.MonoBehaviour
{
	[NonSerialized]
	public static int curChap;

	[NonSerialized]
	public static int itemNo;

	[NonSerialized]
	public static UnityScript.Lang.Array unlockedChaps = new UnityScript.Lang.Array();

	[NonSerialized]
	public static UnityScript.Lang.Array colLogs = new UnityScript.Lang.Array();

	[NonSerialized]
	public static UnityScript.Lang.Array colChap = new UnityScript.Lang.Array();

	[NonSerialized]
	public static UnityScript.Lang.Array colType = new UnityScript.Lang.Array();

	public logTracker()
	{
	}

	public virtual void Start()
	{
		// Index 0 is never set; chapters are indexed from 1.
		unlockedChaps[1] = 1;
		for (int i = 2; i < 21; i++)
		{
			unlockedChaps[i] = 0;
		}
		StartCoroutine_Auto(LoadUnlockedChapters());
	}

	public virtual void Update()
	{
	}

	public virtual System.Collections.IEnumerator LoadUnlockedChapters()
	{
		// Loading runs a frame after Start, so during that first frame others read the defaults.
		yield return null;
		if (ES2.Exists("lpSave.txt?tag=unlockedChaps"))
		{
			unlockedChaps = (UnityScript.Lang.Array)ES2.LoadArray<int>("lpSave.txt?tag=unlockedChaps");
		}
	}

	/// <summary>
	/// Writes the collected PDA entries, their chapters and types; resuming a game reads them back.
	/// </summary>
	public static void SaveLogs()
	{
		// The three arrays are saved index-aligned: colLogs[i] goes with colChap[i] and
		// colType[i], and each element must convert to the built-in type here.
		ES2.Save((string[])colLogs.ToBuiltin(typeof(string)), "lpSave.txt?tag=colLogs");
		ES2.Save((int[])colChap.ToBuiltin(typeof(int)), "lpSave.txt?tag=colChap");
		ES2.Save((int[])colType.ToBuiltin(typeof(int)), "lpSave.txt?tag=colType");
	}

	public virtual void Main()
	{
	}
}
