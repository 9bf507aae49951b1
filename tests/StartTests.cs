// The start: opening menu, new game, chapter select, resume, options, pause menu, PDA, death and
// respawn, end credits. Scenes come from the example's builders (OpeningScene, ChapterScenes).
using UnityEngine;
using Xunit;

public class StartTests
{
    /// <summary>
    /// Path of the menu camera, which GameObject.Find returns as null while the menu is hidden.
    /// </summary>
    const string Menu = "/masterController/mainMenuGUI/Camera";
    /// <summary>
    /// Ends in a slash so that PDA panel paths can be appended to it.
    /// </summary>
    const string Pda = "/masterController/pdaGUI/Camera/Anchor/";

    /// <summary>
    /// Scene.Click runs 3 s after each click, so the chapter has loaded by the time this returns.
    /// </summary>
    static void NewGame() { Scene.Open(); Scene.Click("newGame"); Scene.Click("1"); }

    [Fact]
    public void NewGameLoadsChapterOneWithTheIntroDocument()
    {
        NewGame();
        Assert.Equal("landingSite", Application.loadedLevelName);
        Assert.Null(GameObject.Find(Menu));
        // The intro document is filed under the entry name 900log.
        Assert.Equal("PDA", Scene.Label(Pda + "DocPanel/DocList/SubPanel/Table/900log/Title"));
        Assert.Equal("Your PDA keeps the documents, logs and findings you collect.", Scene.Label(Pda + "DocPanel/DocList/SubPanel/Table/900log/Tween/Description"));
    }

    [Fact]
    public void ChapterSelectShowsOnlyChaptersWithCollectedEntries()
    {
        Scene.Open();
        // Each Reached call pushes the intro log with the given chapter, so chapters 1 and 3 have
        // entries and chapter 2 has none.
        Scene.Reached(1); Scene.Reached(3);
        Scene.Click("newGame");
        Assert.Equal("Chapter 3: Russian Town 1", Scene.Label(Menu + "/Anchor/chapterPanel/3/Label"));
        Assert.True(GameObject.Find("chapterPanel/1").active);
        Assert.Null(GameObject.Find("chapterPanel/2"));
    }

    [Fact]
    public void SavedGameResumesAtItsChapterAndPositions()
    {
        NewGame();
        Program.Enter("caveEnvironment"); Scene.Run(0.1f);
        GameObject.Find("/Aelita").transform.position = new Vector3(5, 0, 5);
        Program.Enter("checkpoint1"); Scene.Run(0.1f);
        // The save files are kept, but Open resets the statics and the engine, so anything
        // restored afterwards must come from the save.
        Scene.Open(wipeSaves: false);
        Scene.Click("resumeGame");
        Assert.Equal("landingSite", Application.loadedLevelName);
        Assert.Equal(1, logTracker.curChap);
        Vector3 player = GameObject.Find("/Player").transform.position;
        Assert.Equal(new Vector2(0, 40), new Vector2(player.x, player.z));
        Assert.Equal(new Vector3(5, 0, 5), GameObject.Find("/Aelita").transform.position);
        Assert.Equal(40, GameObject.Find("/triggers/caveEnvironment").transform.position.z);
        Assert.Equal("PDA", Scene.Label(Pda + "DocPanel/DocList/SubPanel/Table/900log/Title"));
    }

    [Fact]
    public void OptionsPersistAcrossARestart()
    {
        Scene.Open();
        Scene.Click("invertLook");
        Scene.Click("DE");
        Scene.Click("quit");
        Assert.True(Application.quitRequested);
        Language.SwitchLanguage("EN");
        Scene.Open(wipeSaves: false);
        Assert.True(userPrefs.invertY);
        Assert.True(GameObject.Find("invertLook").GetComponent<UICheckbox>().isChecked);
        Assert.Equal("DE", userPrefs.langChoice);
    }

    [Fact]
    public void RussianSwitchesTheLabelsToTheCyrillicFont()
    {
        Scene.Open();
        Scene.Click("RU");
        // Choosing RU gives the chapter panel label the UIFont of the cyrillicFont object.
        Assert.Equal(GameObject.Find("cyrillicFont").GetComponent<UIFont>(), Scene.Obj(Menu + "/Anchor/chapterPanel").GetComponent<UILabel>().font);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        NewGame();
        Scene.Run(5); // the landing site's opening camera move hands the camera over first
        GameObject rig = GameObject.Find("/MasterCameraRig");
        var player = GameObject.Find("/Player").GetComponent<LPThirdPersonController>();
        // One Escape pauses: time stops, the menu shows with lastCheckpoint, MasterCamera is
        // disabled and the player is frozen.
        Scene.Escape();
        Assert.True(pauseMenu.showMenu);
        Assert.Equal(0, Time.timeScale);
        Assert.True(GameObject.Find(Menu).active && GameObject.Find("lastCheckpoint").active);
        Assert.False(rig.GetComponent<MasterCamera>().enabled);
        Assert.True(player.Frozen);
        // The second Escape undoes every one of those, and re-enables MCScroll as well.
        Scene.Escape();
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find(Menu));
        Assert.True(rig.GetComponent<MasterCamera>().enabled && rig.GetComponent<MCScroll>().enabled);
        Assert.False(player.Frozen);
    }

    [Fact]
    public void PauseMenuOffersOnlyTheChaptersReached()
    {
        NewGame();
        Scene.Escape();
        // Only chapter 1 has an entry after a new game, so chapter 15 is not in the pause menu.
        Assert.True(GameObject.Find("chapterPanel/1").active);
        Assert.Null(GameObject.Find("chapterPanel/15"));
    }

    [Fact]
    public void PdaOpensSwitchesTabsAndCloses()
    {
        NewGame();
        // Open sets disablePDA to true, so the PDA has to be unlocked before Tablet does anything.
        showHidePDA.disablePDA = false;
        Scene.Press("Tablet");
        Scene.Run(1);
        Assert.True(GameObject.Find("/masterController/pdaGUI/Camera").active);
        Assert.True(GameObject.Find("DocPanel/DocList").active);
        // Switching to the log tab hides the document list.
        Scene.Click("LogButton");
        Assert.True(GameObject.Find("LogPanel/LogList").active);
        Assert.Null(GameObject.Find("DocPanel/DocList"));
        Scene.Click("closePDA");
        Assert.Null(GameObject.Find("/masterController/pdaGUI/Camera"));
        // Closing the PDA unfreezes the player.
        Assert.False(GameObject.Find("/Player").GetComponent<LPThirdPersonController>().Frozen);
    }

    [Fact]
    public void ClosingDialoguePlaysAndLocksThePdaOnce()
    {
        NewGame();
        showHidePDA.disablePDA = false;
        var closing = Scene.Add<closingDialogue>("/triggers/closingDialogue");
        closing.gameObject.AddComponent<AudioSource>(); closing.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        Scene.Run(0.1f);
        Program.Enter("closingDialogue"); Scene.Run(0.1f);
        Assert.True(closing.audio.isPlaying);
        Assert.True(showHidePDA.disablePDA);
        // The trigger removes its own component, which is why the dialogue plays once.
        Assert.Null(GameObject.Find("/triggers/closingDialogue").GetComponent("closingDialogue"));
    }

    [Fact]
    public void DeathRespawnsAtTheLastCheckpoint()
    {
        NewGame();
        Program.Enter("checkpoint1"); Scene.Run(0.1f);
        GameObject player = GameObject.Find("/Player");
        // The player is moved away from the checkpoint, so reaching (0, 40) proves a respawn took
        // place.
        player.transform.position = new Vector3(9, 0, 9);
        Scene.Escape();
        Scene.Click("lastCheckpoint");
        // Right after the click the player is dead and the headlamp is off; 3 s later he is alive
        // at the checkpoint, the headlamp is on and pausing is allowed again.
        Assert.True(player.GetComponent<characterDamage>().isDead);
        Assert.False(GameObject.Find("Headlamp").GetComponent<toggleHeadlamp>().lightEnabled);
        Scene.Run(3);
        Assert.False(player.GetComponent<characterDamage>().isDead);
        Assert.Equal(new Vector2(0, 40), new Vector2(player.transform.position.x, player.transform.position.z));
        Assert.True(GameObject.Find("Headlamp").GetComponent<toggleHeadlamp>().lightEnabled && pauseMenu.pauseEnabled);
    }

    [Fact]
    public void CollectedDocumentIsFiledInThePdaBelowTheLastOneAndRecorded()
    {
        NewGame();
        // Open does not reset inventory.hasKey, so the test zeroes it here and again at the end.
        inventory.hasKey = 0;
        var log = Scene.Add<logEntry>("/logFiles/log1");
        log.logBody = "pda_intro"; log.giveKey = true; log.logEntryPrefab = GameObject.Find("/logEntry").transform;
        Scene.Run(0.1f);
        log.SendMessage("OnTriggerEnter", GameObject.Find("/Player").collider);
        Scene.Run(2);
        const string table = Pda + "DocPanel/DocList/SubPanel/Table/";
        // The new document is named 899log, one below the intro's 900log.
        Assert.Equal("PDA", Scene.Label(table + "899log/Title"));
        Assert.Same(GameObject.Find(table + "900log/ExpandBtn").GetComponent("UIButtonKeys"), GameObject.Find(table + "899log/ExpandBtn").GetComponent<UIButtonKeys>().selectOnDown);
        Assert.Same(GameObject.Find(table + "899log/ExpandBtn").GetComponent("UIButtonKeys"), GameObject.Find(table + "900log/ExpandBtn").GetComponent<UIButtonKeys>().selectOnUp);
        // Two collected entries: the intro at index 0 and this document at index 1, with chapter
        // 1.
        Assert.Equal(2, logTracker.colLogs.length);
        Assert.Equal("pda_intro", logTracker.colLogs[1]);
        Assert.Equal(1, logTracker.colChap[1]);
        Assert.Equal(1, inventory.hasKey);
        // The logEntry component removes itself after it has been collected.
        Assert.Null(log.gameObject.GetComponent("logEntry"));
        inventory.hasKey = 0;
    }

    [Fact]
    public void CarriedObjectIsHeldInThePlayersArmsUntilDeathDropsIt()
    {
        NewGame();
        Scene.Run(5);
        GameObject player = GameObject.Find("/Player"), rock = Scene.Obj("/rock");
        // The rock is put at the player's position so the Interact press finds it.
        rock.AddComponent<BoxCollider>(); rock.AddComponent<Rigidbody>();
        rock.transform.position = player.transform.position;
        Scene.Press("Interact");
        Scene.Run(0.5f);
        Assert.Equal("holdPoint", rock.transform.parent.name);
        Assert.True(player.animation.IsPlaying("HoldObject"));
        player.GetComponent<characterDamage>().hitPoints = 0;
        Scene.Run(0.5f);
        // Death returns the rock to the scene root with physics active.
        Assert.Null(rock.transform.parent);
        Assert.False(rock.rigidbody.isKinematic);
        Scene.Run(10); // respawned
        Assert.False(player.animation.IsPlaying("HoldObject"));
    }

    [Fact]
    public void EndCreditsThenStartOver()
    {
        NewGame();
        GameObject credits = Scene.Obj("/credits");
        credits.AddComponent<AudioSource>(); credits.AddComponent<BoxCollider>(); credits.AddComponent<endCredits>();
        Scene.Run(0.1f);
        credits.SendMessage("OnTriggerEnter", GameObject.Find("/Player").collider);
        Assert.True(credits.audio.isPlaying);
        // The credits take about 156 s before the startOver level loads with the main menu open.
        Scene.Run(156);
        Assert.Equal("startOver", Application.loadedLevelName);
        Assert.True(mainMenu.showMainMenu && GameObject.Find(Menu).active && GameObject.Find("newGame").active);
    }
}
