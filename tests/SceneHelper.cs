// Builds the objects a scene would hold, in code, and resets the engine and the saves between tests.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Scene
{
    /// <summary>Clears the engine, the save files and the shared game statics.</summary>
    public static void Reset()
    {
        Engine.Reset();
        foreach (var f in new[] { "lpSave.txt", "lpPrefs.txt" }) if (File.Exists(f)) File.Delete(f);
        Language.SwitchLanguage("EN");
        alertMsg.showAlert = false; alertMsg.alertMessage = null; alertMsg.msgLength = 8f; alertMsg.silentMsg = false;
        chapterMsg.showChapter = false; chapterMsg.chapterTitle = null;
    }

    /// <summary>Makes (or finds) the object at a "/a/b/c" path, creating missing parents.</summary>
    public static GameObject Obj(string path)
    {
        Transform parent = null;
        GameObject go = null;
        foreach (var part in path.Trim('/').Split('/'))
        {
            Transform found = parent != null ? parent.Find(part) : null;
            if (found == null && parent == null)
                foreach (var o in Engine.Objects) if (o.name == part && o.transform.parent == null) { found = o.transform; break; }
            go = found != null ? found.gameObject : new GameObject(part);
            if (found == null && parent != null) go.transform.parent = parent;
            parent = go.transform;
        }
        return go;
    }

    /// <summary>Adds a component of the game's type and returns it for setting its scene fields.</summary>
    public static T Add<T>(string path) where T : Component { return Obj(path).AddComponent<T>(); }

    /// <summary>The player has collected an entry of the chapter, so chapter select offers it.</summary>
    public static void Reached(int chap) { logTracker.colLogs.push("pda_intro"); logTracker.colChap.push(chap); logTracker.colType.push(0); }

    /// <summary>Runs frames for the given seconds.</summary>
    public static void Run(float seconds, float dt = 0.1f)
    {
        for (float t = 0; t < seconds - 1e-4f; t += dt) Engine.Step(dt);
    }

    /// <summary>The player walks into a trigger.</summary>
    public static void Enter(Component trigger) { trigger.SendMessage("OnTriggerEnter", GameObject.Find("/Player").collider); }

    /// <summary>A fresh start of the program in its opening scene, chapter scenes built as they load; saves are kept unless wiped.</summary>
    public static void Open(bool wipeSaves = true)
    {
        if (wipeSaves) Reset(); else Engine.Reset();
        mainMenu.showMainMenu = true;
        logTracker.colLogs = new UnityScript.Lang.Array(); logTracker.colChap = new UnityScript.Lang.Array(); logTracker.colType = new UnityScript.Lang.Array();
        pauseMenu.showMenu = false; pauseMenu.pauseEnabled = false;
        showHidePDA.pdaIsOpen = false; showHidePDA.disablePDA = true; showHidePDA.openPDA = false; showHidePDA.closePDA = false;
        userPrefs.invertY = false; userPrefs.camAutoCenter = true; userPrefs.langChoice = null;
        respawnPoint.currentRespawn = null; adjustEnvironment.lastApplied = null;
        inventory.hasArm = true; inventory.carryAelita = false; inventory.enableHeadlamp = false; inventory.disableHeadlamp = false;
        MasterCamera.heatHaze = false; cameraShake.doShake = false; cameraShake.customShake = 0; cameraShake.shakeDuration = 4;
        Engine.SceneLoaded = ChapterScenes.Build;
        OpeningScene.Build();
        Run(1);
    }

    /// <summary>Clicks the widget, then three seconds pass.</summary>
    public static void Click(string name) { GameObject.Find(name).SendMessage("OnClick"); Run(3); }

    /// <summary>Presses escape (pause or unpause), then a second passes.</summary>
    public static void Escape() { Input.SetKey("escape", true); Engine.Step(0.1f); Input.SetKey("escape", false); Run(1); }

    /// <summary>Holds a button down for a frame.</summary>
    public static void Press(string button) { Input.SetButton(button, true); Engine.Step(0.1f); Input.SetButton(button, false); }

    /// <summary>The player's body is hidden: he has died and his ragdoll is in his place.</summary>
    public static bool Dead() { return !Obj("/Player/AstronautMesh").GetComponent<SkinnedMeshRenderer>().enabled; }

    /// <summary>The player, who has the arm, stands in an arm zone and presses Arm: the scene's arm target is out.</summary>
    public static Transform DeployArm()
    {
        var zone = Add<robotArmZone>("/armZone"); Obj("/armZone/userLocationPoint"); Add<ParticleSystem>("/armZone/robotArmIcon");
        zone.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        zone.transform.position = GameObject.Find("/Player").transform.position;
        inventory.hasArm = true; Engine.Step(0.1f);
        Press("Arm"); Run(5f);
        return GameObject.Find("robotArmTarget").transform;
    }

    public static string Label(string path) { return ((UILabel)Obj(path).GetComponent("UILabel")).text; }
}
