// The start: builds the opening scene, runs frames, clicks the widgets named on the command line
// and prints what the player would see after each step.
//   dotnet run --project example -- newGame 1 tablet LogButton tablet escape resumeGame
// A name is a widget to click (OnClick is sent to it), or one of: escape (the key), tablet (the
// PDA button), chapters (the c+h+p keys that show every chapter, so any chapter can be started,
// e.g. `chapters 12`), wait (five more seconds), die (the player's health to zero), checkpoint (the
// player walks into the level's checkpoint), environment (the player walks into the environment
// trigger).
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	const float frame = 0.02f;

	public static void Run (float seconds)
	{
		for (float t = 0; t < seconds; t += frame)
		{
			Engine.Step(frame);
		}
	}

	/// <summary>Holds a key or button down for one frame.</summary>
	static void Press (Action<bool> set)
	{
		set(true);
		Engine.Step(frame);
		set(false);
	}

	/// <summary>Puts the player in the trigger; the engine sends it OnTriggerEnter in the next frame.</summary>
	public static void Enter (string trigger)
	{
		GameObject.Find("/Player").transform.position = GameObject.Find("/triggers/" + trigger).transform.position;
	}

	public static void Act (string name)
	{
		if (Array.IndexOf(new[]{"die", "checkpoint", "environment"}, name) >= 0 && GameObject.Find("/Player") == null)
		{
			Console.WriteLine("  (no player is in this scene)");
			return;
		}
		switch (name)
		{
			case "escape": Press(down => Input.SetKey("escape", down)); break;
			case "tablet": Press(down => Input.SetButton("Tablet", down)); break;
			case "wait": break;
			case "chapters": Press(down => { Input.SetKey("c", down); Input.SetKey("h", down); Input.SetKey("p", down); }); break;
			case "die": ((characterDamage)GameObject.Find("/Player").GetComponent("characterDamage")).hitPoints = 0; break;
			case "checkpoint": Enter("checkpoint1"); break;
			case "environment": Enter("caveEnvironment"); break;
			default:
				GameObject widget = GameObject.Find(name);
				if (widget == null)
				{
					Console.WriteLine("  (no widget named " + name + " is shown)");
					return;
				}
				widget.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				break;
		}
		Run(5);
	}

	static string Shown (string path)
	{
		GameObject o = GameObject.Find(path);
		return o != null && o.active ? ((UILabel)o.GetComponent("UILabel")).text : null;
	}

	public static void Print (string step)
	{
		Console.WriteLine("== " + step);
		Console.WriteLine("  level: " + (Application.loadedLevelName == "" ? "(opening scene)" : Application.loadedLevelName) + (pauseMenu.showMenu ? ", paused" : ""));
		GameObject menu = GameObject.Find("/masterController/mainMenuGUI/Camera");
		if (menu != null)
		{
			var buttons = menu.GetComponentsInChildren(typeof(gameButtons)).Where(b => b.gameObject.active).Select(b => Describe(b.gameObject));
			Console.WriteLine("  menu: " + string.Join(", ", buttons));
		}
		string alert = GameObject.Find("/masterController/hudGUI/Camera/Anchor/alert/Tween") != null ? Shown("/masterController/hudGUI/Camera/Anchor/alert/Tween/Label") : null;
		if (alert != null) Console.WriteLine("  alert: " + alert);
		string title = GameObject.Find("/masterController/hudGUI/Camera/Anchor/chapter/Tween") != null ? Shown("/masterController/hudGUI/Camera/Anchor/chapter/Tween/Label") : null;
		if (title != null) Console.WriteLine("  chapter title: " + title);
		GameObject pdaCam = GameObject.Find("/masterController/pdaGUI/Camera");
		if (pdaCam != null)
		{
			string tab = new[]{"Doc", "Log", "Sci"}.First(k => pdaCam.transform.Find("Anchor/" + k + "Panel/" + k + "List").gameObject.active);
			Console.WriteLine("  PDA open, " + tab + " tab");
		}
		foreach (string kind in new[]{"Doc", "Log", "Sci"})
		{
			Transform table = GameObject.Find("/masterController").transform.Find("pdaGUI/Camera/Anchor/" + kind + "Panel/" + kind + "List/SubPanel/Table");
			foreach (Transform entry in table)
			{
				Console.WriteLine("  PDA " + kind + ": " + ((UILabel)entry.Find("Title").GetComponent("UILabel")).text + " - " + ((UILabel)entry.Find("Tween/Description").GetComponent("UILabel")).text);
			}
		}
		GameObject player = GameObject.Find("/Player");
		if (player != null)
		{
			Console.WriteLine("  player at " + player.transform.position + (((characterDamage)player.GetComponent("characterDamage")).isDead ? ", dead" : ""));
			GameObject rig = GameObject.Find("/MasterCameraRig");
			Console.WriteLine("  camera " + (((MasterCamera)rig.GetComponent("MasterCamera")).enabled ? "follows the player" : "in a scripted move") + " at " + rig.transform.position + ", fog " + RenderSettings.fogDensity);
		}
		if (Application.quitRequested) Console.WriteLine("  the game quit");
	}

	static string Describe (GameObject button)
	{
		UICheckbox box = (UICheckbox)button.GetComponent("UICheckbox");
		if (box != null) return button.name + (box.isChecked ? " [x]" : " [ ]");
		Transform label = button.transform.Find("Label");
		return label != null && ((UILabel)label.GetComponent("UILabel")).text != null ? button.name + " \"" + ((UILabel)label.GetComponent("UILabel")).text + "\"" : button.name;
	}

	static void PrintSaves ()
	{
		foreach (string file in new[]{"lpSave.txt", "lpPrefs.txt"})
		{
			if (!File.Exists(file)) continue;
			Console.WriteLine("== saved in " + file);
			foreach (string line in File.ReadAllLines(file))
			{
				Console.WriteLine("  " + line.Replace("\t", " "));
			}
		}
	}

	public static void Main (string[] args)
	{
		Engine.Reset();
		Engine.SceneLoaded = ChapterScenes.Build;
		OpeningScene.Build();
		Run(1);
		Print("start");
		foreach (string name in args)
		{
			Act(name);
			Print(name);
		}
		PrintSaves();
	}
}
