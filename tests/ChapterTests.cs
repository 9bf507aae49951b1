// Chapter scenes: each start script from the menu's new-chapter and resume paths, the transition
// triggers, the environment and the camera effects. Scenes come from the example's builders.
using UnityEngine;
using Xunit;

public class ChapterTests
{
    const string Cam = "/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera";

    static void Open(bool wipeSaves = true)
    {
        if (wipeSaves) Scene.Reset(); else Engine.Reset();
        mainMenu.showMainMenu = true;
        logTracker.colLogs = new UnityScript.Lang.Array(); logTracker.colChap = new UnityScript.Lang.Array(); logTracker.colType = new UnityScript.Lang.Array();
        pauseMenu.showMenu = false; pauseMenu.pauseEnabled = false;
        showHidePDA.pdaIsOpen = false; showHidePDA.disablePDA = true;
        respawnPoint.currentRespawn = null; adjustEnvironment.lastApplied = null;
        inventory.hasArm = true; inventory.enableHeadlamp = false; inventory.disableHeadlamp = false;
        MasterCamera.heatHaze = false; cameraShake.doShake = false; cameraShake.customShake = 0;
        Engine.SceneLoaded = ChapterScenes.Build;
        OpeningScene.Build();
        Scene.Run(1);
    }

    static void Click(string name) { GameObject.Find(name).SendMessage("OnClick"); Scene.Run(3); }

    /// <summary>Chapter select, as a player who has reached the chapter, then its button.</summary>
    static void StartChapter(int chap)
    {
        Open();
        logTracker.colLogs.push("pda_intro"); logTracker.colChap.push(chap); logTracker.colType.push(0);
        Click("newGame");
        Click(chap.ToString());
    }

    /// <summary>The player reaches the checkpoint, the program restarts and the game is resumed.</summary>
    static void Resume()
    {
        GameObject.Find("/Aelita").transform.position = new Vector3(5, 0, 5);
        Enter("checkpoint1");
        Open(wipeSaves: false);
        Click("resumeGame");
        AssertAt(At("/triggers/checkpoint1"));
        Assert.Equal(new Vector3(5, 0, 5), At("/Aelita"));
        AssertHandedOver();
    }

    /// <summary>The player walks into a trigger: the physics sends it OnTriggerEnter.</summary>
    static GameObject Enter(string trigger)
    {
        GameObject player = GameObject.Find("/Player"), t = GameObject.Find("/triggers/" + trigger);
        player.transform.position = t.transform.position;
        t.SendMessage("OnTriggerEnter", player.collider);
        return t;
    }

    static GameObject Player { get { return GameObject.Find("/Player"); } }
    static GameObject Rig { get { return GameObject.Find("/MasterCameraRig"); } }
    static Vector3 At(string path) { return GameObject.Find(path).transform.position; }

    /// <summary>The opening camera move is over: the rig stands on the player and the player has control.</summary>
    static void AssertHandedOver()
    {
        Assert.Equal(Player.transform.position, Rig.transform.position);
        Assert.True(Rig.GetComponent<MasterCamera>().enabled && Rig.GetComponent<MCScroll>().enabled);
        var controller = Player.GetComponent<LPThirdPersonController>();
        Assert.True(controller.enabled && !controller.walkOnly);
        Assert.False(GameObject.Find(Cam).GetComponent<DepthOfField34>().enabled);
        Assert.False(showHidePDA.disablePDA);
    }

    /// <summary>The opening camera move is playing: the rig is away from the player, looking at it.</summary>
    static void AssertCameraMove()
    {
        Assert.False(Rig.GetComponent<MasterCamera>().enabled || Rig.GetComponent<MCScroll>().enabled);
        Assert.True(Vector3.Distance(Rig.transform.position, Player.transform.position) > 4);
        Assert.True(Vector3.Angle(Rig.transform.forward, Player.transform.position - Rig.transform.position) < 1);
        Assert.True(GameObject.Find(Cam).GetComponent<DepthOfField34>().enabled);
    }

    static void AssertAt(Vector3 expected) { Vector3 p = Player.transform.position; Assert.Equal(new Vector2(expected.x, expected.z), new Vector2(p.x, p.z)); }

    /// <summary>A chapter that opens its scene: the camera move plays, then hands over after the timeout.</summary>
    static void SceneStart(int chap, float timeout)
    {
        StartChapter(chap);
        AssertCameraMove();
        Scene.Run(timeout + 2);
        AssertHandedOver();
    }

    /// <summary>A chapter that begins inside a scene: no camera move, the player at the chapter's spawn point.</summary>
    static void LevelStart(int chap, string spawnPoint)
    {
        StartChapter(chap);
        if (spawnPoint != null) AssertAt(At("/" + spawnPoint));
        AssertHandedOver();
    }

    [Fact]
    public void LandingSiteStart()
    {
        SceneStart(1, 4);
        Assert.Equal(1f, GameObject.Find(Cam).GetComponent<Vignetting>().intensity);
        LevelStart(2, "hillsSpawnPoint");
        Assert.False(inventory.hasArm);
        Resume();
    }

    [Fact]
    public void RussianTownStart()
    {
        SceneStart(3, 20);
        Assert.False(inventory.hasArm);
        LevelStart(4, "undergroundSpawnPoint");
        LevelStart(5, "chasmSpawnPoint");
        LevelStart(6, "powerSpawnPoint");
        Resume();
    }

    [Fact]
    public void WastelandStart()
    {
        SceneStart(7, 5);
        Assert.Equal(1f, GameObject.Find(Cam).GetComponent<Vignetting>().intensity);
        LevelStart(8, "badlandsSpawnPoint");
        Assert.Equal(Quaternion.Euler(6.8f, .13f, 0), GameObject.Find("/SunPrimaryDay").transform.rotation);
        Resume();
    }

    [Fact]
    public void NightfallStart()
    {
        SceneStart(9, 20);
        Assert.True(GameObject.Find("/nightfallStart").audio.isPlaying);
        Assert.True(GameObject.Find("Headlamp").GetComponent<toggleHeadlamp>().lightEnabled && GameObject.Find("Headlamp").light.enabled);
        LevelStart(10, "lastStandSpawnPoint");
        Resume();
    }

    [Fact]
    public void DeadForestStart()
    {
        SceneStart(11, 20);
        LevelStart(12, "thePortalSpawnPoint");
        Resume();
    }

    [Fact]
    public void CliffsStart()
    {
        SceneStart(13, 3);
        LevelStart(14, "hotspringsSpawnPoint");
        LevelStart(15, "infernoSpawnPoint");
        Resume();
    }

    [Fact]
    public void CraterStart()
    {
        SceneStart(16, 3);
        Assert.True(GameObject.Find("/SunPrimaryDusk").light.enabled);
        LevelStart(17, "ancientsSpawnPoint");
        LevelStart(18, null);
        LevelStart(19, "abyssSpawnPoint");
        Assert.False(GameObject.Find("/SunPrimaryDusk").light.enabled || GameObject.Find("/SunSecondaryDusk").light.enabled);
        Resume();
    }

    [Fact]
    public void GreenlandStart()
    {
        SceneStart(20, 3);
        Resume();
    }
}
