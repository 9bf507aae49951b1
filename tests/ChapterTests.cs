// Chapter scenes: each start script from the menu's new-chapter and resume paths, the transition
// triggers, the environment and the camera effects. Scenes come from the example's builders.
using UnityEngine;
using Xunit;

/// <summary>
/// A chapter is started the way a player does it, through the menu clicks in StartChapter, and then
/// one of two openings is checked: SceneStart for chapters that show a title and play a camera move
/// before handing over control, LevelStart for chapters that put the player at a spawn point with
/// control at once. Resume runs the save path: it moves Aelita, enters the checkpoint trigger,
/// reopens the program keeping saves, resumes, and checks both positions came back. The other tests
/// enter triggers under /triggers through Enter and check fog, light, skybox, fade, camera rig and
/// controller freezing over timed runs. Player, Rig, Fade and the other lookups search by path on
/// every access, so they find the objects of whatever scene is loaded.
/// </summary>
public class ChapterTests
{
    /// <summary>
    /// The camera under the rig; DepthOfField34, Vignetting, GlobalFog and the HeatHaze child are
    /// all read from this object.
    /// </summary>
    const string Cam = "/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera";

    /// <summary>Chapter select, as a player who has reached the chapter, then its button.</summary>
    static void StartChapter(int chap)
    {
        Scene.Open();
        Scene.Reached(chap);
        Scene.Click("newGame");
        // The chapter button is clicked by its number as text, e.g. "17".
        Scene.Click(chap.ToString());
    }

    /// <summary>The player reaches the checkpoint, the program restarts and the game is resumed.</summary>
    static void Resume()
    {
        // Aelita is moved to (5, 0, 5) before the checkpoint, so that after resuming her exact
        // position shows the save was restored rather than the scene's default placement.
        GameObject.Find("/Aelita").transform.position = new Vector3(5, 0, 5);
        Enter("checkpoint1");
        // wipeSaves: false keeps what the checkpoint stored, whereas StartChapter calls Open with
        // no argument.
        Scene.Open(wipeSaves: false);
        Scene.Click("resumeGame");
        AssertAt(At("/triggers/checkpoint1"));
        Assert.Equal(new Vector3(5, 0, 5), At("/Aelita"));
        AssertHandedOver();
    }

    /// <summary>The player walks into a trigger: the engine sends it OnTriggerEnter.</summary>
    static GameObject Enter(string trigger)
    {
        // One 0.02 s step after Program.Enter lets the trigger react; the returned object lets
        // tests check its components afterwards, for instance that its script was removed.
        Program.Enter(trigger);
        Engine.Step(0.02f);
        return GameObject.Find("/triggers/" + trigger);
    }

    /// <summary>The player walks back to where the level starts, out of the trigger he is in.</summary>
    static void Leave() { Player.transform.position = At("/triggers/levelStart"); }

    static GameObject Player { get { return GameObject.Find("/Player"); } }
    static GameObject Rig { get { return GameObject.Find("/MasterCameraRig"); } }
    static Vector3 At(string path) { return GameObject.Find(path).transform.position; }

    /// <summary>The opening camera move is over: the rig stands on the player and the player has control.</summary>
    static void AssertHandedOver()
    {
        // Exact equality: the rig must stand on the player's position, not merely near it.
        Assert.Equal(Player.transform.position, Rig.transform.position);
        Assert.True(Rig.GetComponent<MasterCamera>().enabled && Rig.GetComponent<MCScroll>().enabled);
        var controller = Player.GetComponent<LPThirdPersonController>();
        Assert.True(controller.enabled && !controller.walkOnly);
        // Depth of field is on during the camera move (AssertCameraMove) and must be off once
        // control is handed over.
        Assert.False(GameObject.Find(Cam).GetComponent<DepthOfField34>().enabled);
        Assert.False(showHidePDA.disablePDA);
    }

    /// <summary>The opening camera move is playing: the rig is away from the player, looking at it.</summary>
    static void AssertCameraMove()
    {
        Assert.False(Rig.GetComponent<MasterCamera>().enabled || Rig.GetComponent<MCScroll>().enabled);
        Assert.True(Vector3.Distance(Rig.transform.position, Player.transform.position) > 4);
        // Within 1 degree of the direction to the player, so the rig looks at him while more than
        // 4 units away.
        Assert.True(Vector3.Angle(Rig.transform.forward, Player.transform.position - Rig.transform.position) < 1);
        Assert.True(GameObject.Find(Cam).GetComponent<DepthOfField34>().enabled);
    }

    /// <summary>
    /// Only x and z are compared, so a difference in height alone passes.
    /// </summary>
    static void AssertAt(Vector3 expected) { Vector3 p = Player.transform.position; Assert.Equal(new Vector2(expected.x, expected.z), new Vector2(p.x, p.z)); }

    /// <summary>A chapter that opens its scene: its title shows, the camera move plays, then hands over after the timeout.</summary>
    static void SceneStart(int chap, float timeout)
    {
        StartChapter(chap);
        // The title label must match Language.Get for the key "chap_<n>_title", e.g.
        // "chap_3_title" for chapter 3, with "travel" as the second argument.
        Assert.Equal(Language.Get("chap_" + chap + "_title", "travel"), Scene.Label("/masterController/hudGUI/Camera/Anchor/chapter/Tween/Label"));
        AssertCameraMove();
        // At 1.5 s before the timeout the camera must still be off; 2 s later (0.5 s past it) it
        // must have handed over. With timeout 4 that is off at 2.5 s and handed over at 4.5 s.
        Scene.Run(timeout - 1.5f);
        Assert.False(Rig.GetComponent<MasterCamera>().enabled);
        Scene.Run(2);
        AssertHandedOver();
    }

    /// <summary>A chapter that begins inside a scene: no camera move, the player at the chapter's spawn point.</summary>
    static void LevelStart(int chap, string spawnPoint)
    {
        StartChapter(chap);
        // A null spawn point skips the position check, as chapter 18 uses it.
        if (spawnPoint != null) AssertAt(At("/" + spawnPoint));
        AssertHandedOver();
    }

    [Fact]
    public void LandingSiteStart()
    {
        SceneStart(1, 4);
        Assert.Equal(1f, GameObject.Find(Cam).GetComponent<Vignetting>().intensity);
        // StartChapter reopens the menu, so several chapters can run in one test; Resume then
        // saves from the last one started.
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
        // Badlands starts with the day sun at Euler(6.8, 0.13, 0), the same rotation the wasteland
        // end sequence must leave.
        Assert.Equal(Quaternion.Euler(6.8f, .13f, 0), GameObject.Find("/SunPrimaryDay").transform.rotation);
        Resume();
    }

    [Fact]
    public void NightfallStart()
    {
        SceneStart(9, 20);
        Assert.True(GameObject.Find("/nightfallStart").audio.isPlaying);
        // Both the headlamp script's flag and its light must be on.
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
        // By chapter 19 both dusk suns are off, though the primary one was on at chapter 16.
        Assert.False(GameObject.Find("/SunPrimaryDusk").light.enabled || GameObject.Find("/SunSecondaryDusk").light.enabled);
        Resume();
    }

    [Fact]
    public void GreenlandStart()
    {
        SceneStart(20, 3);
        Resume();
    }

    /// <summary>
    /// Becomes null once the fade object is destroyed, which the fade tests assert.
    /// </summary>
    static GameObject Fade { get { return GameObject.Find("/FadeInOut"); } }
    static LPThirdPersonController Controller { get { return Player.GetComponent<LPThirdPersonController>(); } }
    static GlobalFog CameraFog { get { return GameObject.Find(Cam).GetComponent<GlobalFog>(); } }

    [Fact]
    public void WastelandEndSendsTheDevilAwayFadesAndMovesThePlayerOut()
    {
        StartChapter(8);
        GameObject end = Enter("wastelandEnd"), devil = GameObject.Find("/dustDevil");
        // At 5.5 s the devil is inactive and its collider off, and the fade is part way, alpha
        // strictly between 0.3 and 0.7; one second more makes it fully opaque.
        Scene.Run(5.5f);
        Assert.False(devil.GetComponent<dustDevilActions>().devilActive || devil.collider.enabled);
        Assert.True(Fade.guiTexture.color.a > 0.3f && Fade.guiTexture.color.a < 0.7f);
        Scene.Run(1);
        Assert.Equal(1f, Fade.guiTexture.color.a);
        Assert.True(Controller.Frozen);
        AssertAt(At("/wastelandExit"));
        // Yaw of 162 degrees, checked to three decimals.
        Assert.Equal(162f, Player.transform.eulerAngles.y, 3);
        Assert.Equal(Quaternion.Euler(6.8f, .13f, 0), GameObject.Find("/SunPrimaryDay").transform.rotation);
        // Five seconds later the fade object is gone, control is back and the trigger's
        // wastelandEnd script has been removed.
        Scene.Run(5);
        Assert.Null(Fade);
        Assert.False(Controller.Frozen);
        Assert.Null(end.GetComponent<wastelandEnd>());
    }

    [Fact]
    public void PortalFadesToWhiteAndMovesThePlayerThrough()
    {
        StartChapter(12);
        GameObject portal = Enter("portal"), music = GameObject.Find("/portalMusic");
        // The portal's collider is off right after the one entry step.
        Assert.False(portal.collider.enabled);
        Scene.Run(1.5f);
        // The fade texture's first pixel is white: this fade goes to white.
        Assert.Equal(Color.white, ((Texture2D)Fade.guiTexture.texture).GetPixel(0, 0));
        Scene.Run(1);
        // At 2.5 s the player is frozen in the falling loop with characterDamage turned off.
        Assert.True(Controller.Frozen && Player.animation.IsPlaying("AstronautFallingLoop"));
        Assert.False(Player.GetComponent<characterDamage>().enabled);
        AssertAt(At("/portalExit"));
        Assert.Equal(180f, Player.transform.eulerAngles.y, 3);
        Assert.Equal(At(Cam), music.transform.position);
        // At 9.5 s control and damage are back and the music has dropped below volume 0.1.
        Scene.Run(7);
        Assert.False(Controller.Frozen);
        Assert.True(Player.GetComponent<characterDamage>().enabled && music.audio.volume < 0.1f);
        // Ten seconds later he stands exactly at portalExit and is not dead, with damage already
        // on again.
        Scene.Run(10);
        Assert.Equal(At("/portalExit"), Player.transform.position);
        Assert.False(Player.GetComponent<characterDamage>().isDead);
        Assert.Null(Fade);
        Assert.Null(portal.GetComponent<enterPortal>());
    }

    [Fact]
    public void UndergroundDarkensTheWorldAndTheSurfaceRestoresIt()
    {
        StartChapter(6);
        Enter("enterUnderground");
        Scene.Run(1.5f);
        // After 1.5 s underground: fog 0.025 and black, skybox pitchBlackSky, sun at 0.08, dust
        // off and the player frozen at the waypoint.
        Assert.Equal(0.025f, RenderSettings.fogDensity);
        Assert.Equal(Color.black, RenderSettings.fogColor);
        Assert.Equal("pitchBlackSky", RenderSettings.skybox.name);
        Assert.Equal(0.08f, GameObject.Find("/SunPrimaryDay").light.intensity);
        Assert.True(Controller.Frozen && !Controller.dustEnabled);
        AssertAt(At("/undergroundWaypoint"));
        Scene.Run(6);
        Assert.False(Controller.Frozen);
        Assert.True(GameObject.Find("/BigDustParticlesUnderground").particleEmitter.emit);
        Enter("exitUnderground");
        Scene.Run(1.5f);
        // The surface values: fog 0.004, daytimeSky, sun at 0.65, camera fog density 0.25 at
        // height 175, dust on.
        Assert.Equal(0.004f, RenderSettings.fogDensity);
        Assert.Equal("daytimeSky", RenderSettings.skybox.name);
        Assert.Equal(0.65f, GameObject.Find("/SunPrimaryDay").light.intensity);
        Assert.Equal(0.25f, CameraFog.globalDensity);
        Assert.Equal(175f, CameraFog.height);
        Assert.True(Controller.dustEnabled);
        AssertAt(At("/surfaceWaypoint"));
        Scene.Run(4);
        Assert.False(Controller.Frozen);
    }

    [Fact]
    public void AChapterChosenUndergroundStartsWithItsOwnSkyAndFog()
    {
        StartChapter(6);
        Enter("enterUnderground");
        Scene.Run(8);
        // The chapter is reloaded from the pause menu while still underground.
        Scene.Reached(6);
        Scene.Escape();
        Scene.Click("6");
        // The reloaded chapter has a null skybox and fog 0.01, neither the underground values nor
        // the surface ones that the triggers set.
        Assert.Null(RenderSettings.skybox);
        Assert.Equal(0.01f, RenderSettings.fogDensity);
    }

    [Fact]
    public void EnvironmentTriggerChangesFogAndLightAndIsRestoredOnEachResume()
    {
        StartChapter(2);
        Enter("caveEnvironment");
        Scene.Run(0.5f);
        // The same checks run after entering the cave and after each of two resumes, so the cave
        // settings must survive more than one resume.
        System.Action assertCave = () =>
        {
            Assert.Equal(0.02f, RenderSettings.fogDensity);
            Assert.Equal(new Color(0.1f, 0.1f, 0.12f), RenderSettings.fogColor);
            Assert.Equal(0.1f, GameObject.Find("/SunPrimaryDay").light.intensity);
            Assert.Equal(40f, CameraFog.height);
            Assert.Equal(new Color(0.1f, 0.1f, 0.12f), CameraFog.globalFogColor);
            Assert.False(Controller.dustEnabled);
        };
        assertCave();
        Resume();
        AssertAt(At("/triggers/caveEnvironment"));
        assertCave();
        Resume();
        assertCave();
    }

    [Fact]
    public void FogToggleSetsTheCameraFog()
    {
        StartChapter(2);
        Enter("fogToggle");
        Scene.Run(0.2f);
        // Density 1, height scale 80, height 325 on the camera fog after 0.2 s.
        Assert.Equal(1f, CameraFog.globalDensity);
        Assert.Equal(80f, CameraFog.heightScale);
        Assert.Equal(325f, CameraFog.height);
    }

    [Fact]
    public void HeatHazeShowsOnTheCameraInsideItsZone()
    {
        StartChapter(14);
        // The haze child is looked up by name before entry; it must turn on inside the zone and
        // off 0.2 s after Leave.
        Transform haze = GameObject.Find(Cam).transform.Find("HeatHaze");
        Enter("heatHaze");
        Scene.Run(0.2f);
        Assert.True(haze.gameObject.active);
        Leave();
        Scene.Run(0.2f);
        Assert.False(haze.gameObject.active);
    }

    [Fact]
    public void HeatHazeStaysBehindWhenAChapterIsChosenFromThePauseMenuInItsZone()
    {
        StartChapter(14);
        Enter("heatHaze");
        Scene.Reached(17);
        Scene.Escape();
        // Choosing chapter 17 from inside the haze zone loads "crater", where the haze must be
        // off.
        Scene.Click("17");
        Assert.Equal("crater", Application.loadedLevelName);
        Assert.False(GameObject.Find(Cam).transform.Find("HeatHaze").gameObject.active);
    }

    [Fact]
    public void WanderingCameraRisesOverThePlayerAndComesBack()
    {
        StartChapter(2);
        Enter("wanderingCamera");
        float startY = Rig.transform.position.y;
        Scene.Run(4);
        Assert.False(Rig.GetComponent<MasterCamera>().enabled);
        // After 4 s with MasterCamera off, the rig must be between 8 and 8.5 units above its start
        // and looking at the player within 1 degree.
        Assert.True(Rig.transform.position.y >= startY + 8 && Rig.transform.position.y < startY + 8.5f);
        Assert.True(Vector3.Angle(Rig.transform.forward, Player.transform.position - Rig.transform.position) < 1);
        Leave();
        Scene.Run(0.2f);
        // After Leave and 0.2 s the rig is back on the player with both scripts on and
        // preferredDistance 8.
        Assert.Equal(Player.transform.position, Rig.transform.position);
        Assert.True(Rig.GetComponent<MasterCamera>().enabled && Rig.GetComponent<MCScroll>().enabled);
        Assert.Equal(8f, Rig.GetComponent<MasterCamera>().preferredDistance);
    }

    [Fact]
    public void CameraShakeShakesTheRigThenSettles()
    {
        StartChapter(6);
        Transform adjust = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment").transform;
        Vector3 rest = adjust.localPosition;
        // The static flag starts the shake; after 1 s it must be cleared, and 4 s later the
        // adjustment point must be back exactly at rest.
        cameraShake.doShake = true;
        Scene.Run(1);
        Assert.NotEqual(rest, adjust.localPosition);
        Assert.False(cameraShake.doShake);
        Scene.Run(4);
        Assert.Equal(rest, adjust.localPosition);
    }

    [Fact]
    public void EarthquakeShakesTheRigWithSoundAndDust()
    {
        StartChapter(14);
        Transform adjust = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment").transform;
        Vector3 rest = adjust.localPosition;
        // Besides moving the rig, the earthquake trigger must play its own audio and turn on its
        // rockSlideDust child's emitter.
        GameObject quake = Enter("earthquake");
        Scene.Run(1);
        Assert.NotEqual(rest, adjust.localPosition);
        Assert.True(quake.audio.isPlaying && quake.transform.Find("rockSlideDust").particleEmitter.emit);
        Scene.Run(4);
        Assert.Equal(rest, adjust.localPosition);
    }
}
