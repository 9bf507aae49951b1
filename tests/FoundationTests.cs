// The jobs of the files that need nothing but the stand-ins: alerts and chapter titles, saved
// options, unlocked chapters, music, screen fades and the HUD texts.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds the objects it needs by path, sets off triggers by sending OnTriggerEnter with
/// the player's collider, then checks state after fixed amounts of run time; the prefs test sets
/// the static fields it changed back before it ends.
/// </summary>
public class FoundationTests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so Scene.Reset runs once before each one.
    /// </summary>
    public FoundationTests() { Scene.Reset(); }

    /// <summary>
    /// Reuses any collider already on /Player and adds a capsule only when there is none, so
    /// calling this more than once in a test hands every trigger the same collider.
    /// </summary>
    static Collider Player()
    {
        var player = Scene.Obj("/Player");
        return player.GetComponent<Collider>() ?? player.AddComponent<CapsuleCollider>();
    }

    /// <summary>
    /// Builds root/tween/labelName with a UILabel and switches the tween off, so a test can tell a
    /// popup was shown by the tween becoming active; for example Popup("/alertGUI", "alertLabel")
    /// makes /alertGUI/tween/alertLabel and returns /alertGUI.
    /// </summary>
    static GameObject Popup(string root, string labelName)
    {
        Scene.Obj(root + "/tween/" + labelName).AddComponent<UILabel>();
        Scene.Obj(root + "/tween").active = false;
        return Scene.Obj(root);
    }

    [Fact]
    public void AlertFromTriggerShowsItsTextThenHides()
    {
        var gui = Popup("/alertGUI", "alertLabel");
        gui.AddComponent<AudioSource>();
        var msg = gui.AddComponent<alertMsg>();
        msg.alertLabel = Scene.Obj("/alertGUI/tween/alertLabel");
        msg.tween = Scene.Obj("/alertGUI/tween");
        msg.alertSound = new AudioClip { name = "beep" };
        var trigger = Scene.Add<alertPopUp>("/triggers/lowOx");
        trigger.alertText = "objective_lowox";
        // One 0.1 second step comes before the trigger is entered, so the components have been
        // through a frame first.
        Engine.Step(0.1f);

        trigger.gameObject.SendMessage("OnTriggerEnter", Player());
        Scene.Run(1f);
        Assert.True(msg.tween.active);
        Assert.Equal("Oxygen low: find an oxygen source", Scene.Label("/alertGUI/tween/alertLabel"));
        Assert.Equal("beep", gui.audio.lastOneShot.name);
        // The trigger component is expected to be gone once it fires, so a second entry would not
        // raise the alert again.
        Assert.Null(trigger.gameObject.GetComponent("alertPopUp"));

        Scene.Run(4f);
        // Setting the static message and flag directly raises an alert with no trigger; 5 seconds
        // have run since the first alert at this point.
        alertMsg.alertMessage = "Jetpack refuelled"; alertMsg.showAlert = true;
        Scene.Run(4f);
        Assert.True(msg.tween.active);
        Assert.Equal("Jetpack refuelled", Scene.Label("/alertGUI/tween/alertLabel"));
        // The second alert still shows 4 seconds after it was raised and is gone 9 seconds after,
        // which bounds how long a message stays up.
        Scene.Run(5f);
        Assert.False(msg.tween.active);
    }

    [Fact]
    public void ChapterTitleFromTriggerShowsThenHides()
    {
        var gui = Popup("/chapterGUI", "chapterLabel");
        var msg = gui.AddComponent<chapterMsg>();
        msg.chapterLabel = Scene.Obj("/chapterGUI/tween/chapterLabel");
        msg.tween = Scene.Obj("/chapterGUI/tween");
        var trigger = Scene.Add<chapterPopUp>("/triggers/chapter");
        trigger.chapterText = "jetpack_fuel";
        // The language is switched to German before the first step, so the key jetpack_fuel is
        // expected in German.
        Language.SwitchLanguage("DE");
        Engine.Step(0.1f);

        trigger.gameObject.SendMessage("OnTriggerEnter", Player());
        Scene.Run(1f);
        Assert.True(msg.tween.active);
        Assert.Equal("Jetpack aufgetankt", Scene.Label("/chapterGUI/tween/chapterLabel"));
        // Hidden again 9 seconds after the trigger, 1 plus 8.
        Scene.Run(8f);
        Assert.False(msg.tween.active);
    }

    [Fact]
    public void SavedPrefsAreRestoredOntoTheOptionsAndSwitchTheLanguage()
    {
        const string panel = "/masterController/mainMenuGUI/Camera/Anchor/optionsPanel/";
        // The checkboxes sit at the exact options panel path, since that is where the saved values
        // are expected to land.
        foreach (var box in new[] { "invertLook", "cameraAutoCenter", "highQuality" }) Scene.Obj(panel + box).AddComponent<UICheckbox>();
        // Values are saved before userPrefs is added, so they exist when it first runs;
        // highQuality gets no saved value and its box is expected to stay unchecked.
        ES2.Save(true, "lpPrefs.txt?tag=invertY");
        ES2.Save(false, "lpPrefs.txt?tag=camAutoCenter");
        ES2.Save("RU", "lpPrefs.txt?tag=langChoice");
        Scene.Add<userPrefs>("/masterController");
        Engine.Step(0.1f);

        Assert.True(userPrefs.invertY);
        Assert.True(((UICheckbox)Scene.Obj(panel + "invertLook").GetComponent("UICheckbox")).isChecked);
        Assert.False(((UICheckbox)Scene.Obj(panel + "cameraAutoCenter").GetComponent("UICheckbox")).isChecked);
        Assert.False(((UICheckbox)Scene.Obj(panel + "highQuality").GetComponent("UICheckbox")).isChecked);
        Assert.Equal("RU", userPrefs.langChoice);
        // Only checks that the alerts text no longer matches English after RU is restored, without
        // depending on the Russian wording.
        Assert.NotEqual("Oxygen restored", Language.Get("ox_restored", "alerts"));
        // Static fields outlive the test instance, so they are put back here for the tests that
        // follow.
        userPrefs.invertY = false; userPrefs.camAutoCenter = true; userPrefs.langChoice = null;
    }

    [Fact]
    public void UnlockedChaptersStartWithChapterOneAndASavedListReplacesThem()
    {
        Scene.Add<logTracker>("/masterController");
        Scene.Run(0.2f);
        // With nothing saved, chapter 1 is unlocked and index 20 is locked, so the default list
        // has at least 21 entries.
        Assert.Equal(1, logTracker.unlockedChaps[1]);
        Assert.Equal(0, logTracker.unlockedChaps[20]);

        Scene.Reset();
        // A saved list of four replaces the default entirely, giving length 4 rather than being
        // merged into the longer list.
        ES2.Save(new[] { 0, 1, 1, 1 }, "lpSave.txt?tag=unlockedChaps");
        Scene.Add<logTracker>("/masterController");
        Scene.Run(0.2f);
        Assert.Equal(4, logTracker.unlockedChaps.length);
        Assert.Equal(1, logTracker.unlockedChaps[3]);
    }

    [Fact]
    public void MusicPlaysFadesInAndAFadeOutTriggerStopsIt()
    {
        var music = Scene.Obj("/music");
        var source = music.AddComponent<AudioSource>();
        // Volume starts at 0 so the fade in can be measured: with fadeInTime 1, half a second
        // gives about half volume, inside 0.3 to 0.7, and 1.5 seconds gives full volume.
        source.volume = 0f;
        var play = music.AddComponent<playMusic>();
        play.fadeInTime = 1f;
        var fade = Scene.Add<fadeOutMusic>("/triggers/quiet");
        fade.targetMusic = music.transform;
        fade.fadeOutTime = 1f;
        Engine.Step(0.1f);

        // The music object is its own trigger: the player entering it starts playback.
        music.SendMessage("OnTriggerEnter", Player());
        Scene.Run(0.5f);
        Assert.True(source.isPlaying);
        Assert.InRange(source.volume, 0.3f, 0.7f);
        Scene.Run(1f);
        Assert.True(source.volume >= 1f);

        // Three seconds is well past the fadeOutTime of 1, so the source is expected stopped and
        // musicDone set.
        fade.gameObject.SendMessage("OnTriggerEnter", Player());
        Scene.Run(3f);
        Assert.False(source.isPlaying);
        Assert.True(play.musicDone);
    }

    [Fact]
    public void ScreenFadesOutAndBackIn()
    {
        // Fades the /FadeInOut overlay from clear to black over 1 second; alpha is about half at
        // 0.5 seconds and exactly 1 at 1.5.
        FadeInOrOut.FadeAndLoadLevel(false, Color.black, 1f, 0f);
        var overlay = GameObject.Find("/FadeInOut");
        Scene.Run(0.5f);
        Assert.InRange(overlay.guiTexture.color.a, 0.3f, 0.7f);
        Scene.Run(1f);
        Assert.Equal(1f, overlay.guiTexture.color.a);

        // Fading the other way over the same second leaves the overlay half visible at 0.5 seconds
        // and removes the object by 1.5.
        FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1f, 0f);
        Scene.Run(0.5f);
        Assert.InRange(overlay.guiTexture.color.a, 0.3f, 0.7f);
        Scene.Run(1f);
        Assert.Null(GameObject.Find("/FadeInOut"));
    }

    [Fact]
    public void LevelLoadFadeCoversTheScreenLoadsTheLevelAndUncovers()
    {
        string loaded = null;
        // The callback records the level name it is given, so the test can see the load happen
        // after the screen was covered.
        Engine.SceneLoaded = level => loaded = level;
        Scene.Obj("/oldScene");
        LevelLoadFade.FadeAndLoadLevel("landingSite", Color.black, 1f);
        var fade = GameObject.Find("/Fade");
        // At 1.1 seconds the fade is fully opaque; by 1.3 the level is loaded and the old scene
        // object is gone while /Fade survives the load, and by 2.5 it has faded out and removed
        // itself.
        Scene.Run(1.1f);
        Assert.Equal(1f, fade.guiTexture.color.a);
        Scene.Run(0.2f);
        Assert.Equal("landingSite", loaded);
        Assert.Null(GameObject.Find("/oldScene"));
        Assert.NotNull(GameObject.Find("/Fade"));
        Scene.Run(1.2f);
        Assert.Null(GameObject.Find("/Fade"));
    }

    [Fact]
    public void HudMessageShowsForItsTimeAndTheBuildNoticeAlways()
    {
        Scene.Add<simpleHUD>("/masterController");
        Scene.Add<buildNotice>("/masterController").hudMessage = "Preview build";
        simpleHUD.hudMessage = "Find the crew";
        simpleHUD.silentHUD = true;
        simpleHUD.showHUD = true;
        // After one step both texts are drawn, the HUD message and the build notice from its own
        // component.
        Engine.Step(0.1f);
        Assert.Contains("Find the crew", GUI.drawn);
        Assert.Contains("Preview build", GUI.drawn);
        // At 19.1 seconds the message is still drawn and at 21.1 it is gone with showHUD cleared
        // while the build notice stays, so the default display time lies between those two.
        Scene.Run(19f);
        Assert.Contains("Find the crew", GUI.drawn);
        Scene.Run(2f);
        Assert.False(simpleHUD.showHUD);
        Assert.DoesNotContain("Find the crew", GUI.drawn);
        Assert.Contains("Preview build", GUI.drawn);
        // With msgTime set to 3 the message is expected to close within 4 seconds.
        simpleHUD.msgTime = 3f; simpleHUD.showHUD = true;
        Scene.Run(4f);
        Assert.False(simpleHUD.showHUD);
    }
}
