/*
 * Loads saved user options into static fields that other code reads, and mirrors each one on the
 * main menu's options panel. Start runs LoadSavedPrefs once. A key is read only if it exists;
 * otherwise its field keeps its default: invertY false, camAutoCenter and highQuality true, and
 * langChoice null.
 */
using System;

[Serializable]
public class userPrefs : UnityEngine.MonoBehaviour
{
	[NonSerialized]
	public static bool invertY;

	[NonSerialized]
	public static bool camAutoCenter = true;

	[NonSerialized]
	public static bool highQuality = true;

	[NonSerialized]
	public static string langChoice;

	public userPrefs()
	{
	}

	public virtual void Start()
	{
		LoadSavedPrefs();
	}

	public virtual void Update()
	{
	}

	public virtual void LoadSavedPrefs()
	{
		// Each loaded value also sets a checkbox found by its full hierarchy path; if that object
		// is missing, Find returns null and GetComponent throws, which skips the loads after it.
		if (ES2.Exists("lpPrefs.txt?tag=invertY"))
		{
			invertY = ES2.Load<bool>("lpPrefs.txt?tag=invertY");
			UnityEngine.GameObject invertLookObject = UnityEngine.GameObject.Find("/masterController/mainMenuGUI/Camera/Anchor/optionsPanel/invertLook");
			((UICheckbox)invertLookObject.GetComponent("UICheckbox")).isChecked = invertY;
		}
		if (ES2.Exists("lpPrefs.txt?tag=camAutoCenter"))
		{
			camAutoCenter = ES2.Load<bool>("lpPrefs.txt?tag=camAutoCenter");
			UnityEngine.GameObject autoCenterObject = UnityEngine.GameObject.Find("/masterController/mainMenuGUI/Camera/Anchor/optionsPanel/cameraAutoCenter");
			((UICheckbox)autoCenterObject.GetComponent("UICheckbox")).isChecked = camAutoCenter;
		}
		if (ES2.Exists("lpPrefs.txt?tag=highQuality"))
		{
			highQuality = ES2.Load<bool>("lpPrefs.txt?tag=highQuality");
			UnityEngine.GameObject highQualityObject = UnityEngine.GameObject.Find("/masterController/mainMenuGUI/Camera/Anchor/optionsPanel/highQuality");
			((UICheckbox)highQualityObject.GetComponent("UICheckbox")).isChecked = highQuality;
		}
		if (ES2.Exists("lpPrefs.txt?tag=langChoice"))
		{
			// With no saved choice, SwitchLanguage is not called here.
			langChoice = ES2.Load<string>("lpPrefs.txt?tag=langChoice");
			Language.SwitchLanguage(langChoice);
		}
	}

	public virtual void Main()
	{
	}
}
