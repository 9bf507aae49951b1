// The opening scene as the host builds it: the masterController object with the game's menu
// components, its mainMenuGUI and pdaGUI widget trees, the HUD widgets for alerts and chapter
// titles, and the PDA entry prefab.
using System;
using UnityEngine;

public static class OpeningScene
{
	/// <summary>A new object named name under parent (a root object when parent is null) with the components.</summary>
	public static GameObject Make (string name, GameObject parent, params Type[] components)
	{
		GameObject o = new GameObject(name);
		if (parent != null)
		{
			o.transform.parent = parent.transform;
		}
		foreach (Type t in components)
		{
			o.AddComponent(t);
		}
		return o;
	}

	static GameObject Button (string name, GameObject parent, params Type[] more)
	{
		GameObject b = Make(name, parent, more);
		b.AddComponent(typeof(UIImageButton));
		b.AddComponent(typeof(gameButtons));
		return b;
	}

	public static GameObject Build ()
	{
		GameObject masterC = Make("masterController", null, typeof(AudioSource));
		UIFont cyrillic = (UIFont)Make("cyrillicFont", masterC, typeof(UIFont)).GetComponent(typeof(UIFont));

		// Main menu.
		GameObject anchor = Make("Anchor", Make("Camera", Make("mainMenuGUI", masterC), typeof(Camera)));
		GameObject mainPanel = Make("mainPanel", anchor);
		Make("backgroundBlend", mainPanel);
		Button("newGame", mainPanel);
		GameObject resume = Button("resumeGame", mainPanel);
		resume.active = false;
		GameObject lastCheckpoint = Button("lastCheckpoint", mainPanel);
		Button("quit", mainPanel);
		foreach (string lang in new string[]{"EN", "DE", "RU"})
		{
			Button(lang, mainPanel);
		}
		GameObject options = Make("optionsPanel", anchor);
		foreach (string box in new string[]{"invertLook", "cameraAutoCenter", "highQuality"})
		{
			GameObject b = Make(box, options, typeof(UICheckbox), typeof(gameButtons));
			((UICheckbox)b.GetComponent(typeof(UICheckbox))).isChecked = box != "invertLook";
		}
		GameObject chapters = Make("chapterPanel", anchor, typeof(UILabel));
		((UILabel)chapters.GetComponent(typeof(UILabel))).text = "Chapters";
		UIButtonKeys[] keys = new UIButtonKeys[20];
		for (int i = 1; i <= 20; i++)
		{
			GameObject b = Button(i.ToString(), chapters, typeof(UIButtonKeys), typeof(BoxCollider));
			Make("Label", b, typeof(UILabel));
			keys[i - 1] = (UIButtonKeys)b.GetComponent(typeof(UIButtonKeys));
			// Only the first chapter can be chosen before anything is collected.
			if (i > 1)
			{
				b.SetActiveRecursively(false);
			}
		}

		// PDA. Its camera is off (its own flag only) until the PDA opens.
		GameObject pdaCam = Make("Camera", Make("pdaGUI", masterC), typeof(Camera));
		GameObject pdaAnchor = Make("Anchor", pdaCam);
		GameObject[] windows = new GameObject[3];
		string[] kinds = {"Doc", "Log", "Sci"};
		for (int i = 0; i < 3; i++)
		{
			windows[i] = Make(kinds[i] + "List", Make(kinds[i] + "Panel", pdaAnchor));
			GameObject sub = Make("SubPanel", windows[i], typeof(UIPanel), typeof(UIDraggablePanel), typeof(gameButtons));
			Make("Table", sub);
			Button(kinds[i] + "Button", pdaAnchor);
		}
		Make("closePDA", pdaAnchor, typeof(closePDA));
		pdaCam.active = false;
		GameObject pdaMeshCam = Make("pdaMeshCamera", masterC, typeof(Camera));
		pdaMeshCam.active = false;
		GameObject pdaMesh = Make("pdaMesh", masterC, typeof(Animation));
		GameObject lights = Make("pdaLights", masterC);
		Make("topLight", lights, typeof(Light)).light.enabled = false;
		Make("baseLight", lights, typeof(Light)).light.enabled = false;
		Make("topParticles", lights, typeof(ParticleSystem));
		Make("baseParticles", lights, typeof(ParticleSystem));

		// HUD: the alert and the chapter title.
		GameObject hud = Make("Anchor", Make("Camera", Make("hudGUI", masterC)));
		GameObject alertTween = Make("Tween", Make("alert", hud));
		Make("Label", alertTween, typeof(UILabel));
		GameObject blackBox = Make("blackBox", alertTween);
		alertTween.active = false;
		GameObject chapterTween = Make("Tween", Make("chapter", hud));
		Make("Label", chapterTween, typeof(UILabel));
		chapterTween.active = false;

		// The PDA entry prefab: a title, a description and the row's expand button.
		GameObject entry = Make("logEntry", null);
		Make("Title", entry, typeof(UILabel));
		Make("Description", Make("Tween", entry), typeof(UILabel));
		Make("ExpandBtn", entry, typeof(UIButtonKeys));
		UnityEngine.Object.DontDestroyOnLoad(entry);

		// The menu components, wired as the scene's inspector had them.
		mainMenu menu = (mainMenu)masterC.AddComponent(typeof(mainMenu));
		menu.logEntryPrefab = entry.transform;
		menu.lastCheckpointBtn = lastCheckpoint;
		menu.resumeBtn = resume;
		menu.chapBtnKeys = keys;
		pauseMenu pause = (pauseMenu)masterC.AddComponent(typeof(pauseMenu));
		pause.lastCheckpointBtn = lastCheckpoint;
		pause.resumeBtn = resume;
		masterC.AddComponent(typeof(userPrefs));
		masterC.AddComponent(typeof(logTracker));
		showHidePDA pda = (showHidePDA)masterC.AddComponent(typeof(showHidePDA));
		pda.pdaGuiCam = pdaCam;
		pda.pdaMeshCam = pdaMeshCam;
		pda.pdaMesh = pdaMesh;
		pda.docWindow = windows[0];
		pda.logWindow = windows[1];
		pda.sciWindow = windows[2];
		alertMsg alert = (alertMsg)masterC.AddComponent(typeof(alertMsg));
		alert.alertLabel = alertTween.transform.Find("Label").gameObject;
		alert.blackBox = blackBox;
		alert.tween = alertTween;
		chapterMsg chapter = (chapterMsg)masterC.AddComponent(typeof(chapterMsg));
		chapter.chapterLabel = chapterTween.transform.Find("Label").gameObject;
		chapter.tween = chapterTween;
		masterC.AddComponent(typeof(playMusic));
		foreach (Component b in masterC.GetComponentsInChildren(typeof(gameButtons)))
		{
			((gameButtons)b).cryllicFont = cyrillic;
		}
		return masterC;
	}
}
