// The companion: Aelita walks and runs to her waypoints, waits and gestures as triggers
// tell her, and the cutscenes around her hand the player and the camera back when they end.
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test and calls Dispose after it. Chapter also calls Statics
/// first. Together they keep a waypoint, carry flag or shake setting left by one test from reaching
/// the next.
/// </summary>
public class CompanionTests : System.IDisposable
{
    /// <summary>
    /// The path of the rig's inner pivot. The camera hangs below it at MC.Scroller/MC.Camera, and
    /// both Chapter and Lens build the camera's path from this prefix.
    /// </summary>
    const string Rig = "/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint";
    /// <summary>
    /// Chapter sets these, and the static helpers and asserts read them, so each test calls Chapter
    /// before it touches them.
    /// </summary>
    static GameObject player, aelita;

    /// <summary>A chapter's player, camera rig and Aelita standing at the origin.</summary>
    static AI Chapter()
    {
        // The reset comes first so that objects from an earlier test cannot answer
        // GameObject.Find. Statics runs next because static fields live outside the scene.
        Scene.Reset();
        Statics();
        // The tag lets code that looks the camera up by the "MainCamera" tag find this one.
        Scene.Add<Camera>(Rig + "/MC.Scroller/MC.Camera").tag = "MainCamera";
        Scene.Add<MasterCamera>("/MasterCameraRig"); Scene.Add<MCScroll>("/MasterCameraRig");
        player = Scene.Obj("/Player");
        player.AddComponent<CharacterController>(); player.AddComponent<Animation>(); player.AddComponent<AudioSource>();
        // The player starts three units behind Aelita on z. Aelita stays at the origin until a
        // trigger moves her.
        player.transform.position = new Vector3(0, 0, -3);
        // This empty bone is what Aelita gets parented to while she is carried. The breathe and
        // top-of-inferno tests find it by this exact path.
        Scene.Obj("/Player/Armature_001/master/spine_base");
        foreach (var n in new[] { "Footsteps", "FootstepsWalk" }) Scene.Add<AudioSource>("/Player/" + n);
        foreach (var n in new[] { "BootDust", "landingDust" }) Scene.Add<ParticleEmitter>("/Player/" + n);
        foreach (var n in new[] { "Jet1", "Jet2" }) Scene.Add<ParticleRenderer>("/Player/" + n);
        Scene.Add<ParticleSystem>("/Player/jetFailDust"); Scene.Add<Light>("/Player/JetLight");
        foreach (var n in new[] { "basicVisor", "reflectiveVisor" }) Scene.Add<SkinnedMeshRenderer>("/Player/" + n);
        // The controller is added only after its child objects exist, so its start-up can reach
        // them.
        var controller = player.AddComponent<LPThirdPersonController>();
        // Reflection fills the controller's clip fields: for each name a, the public field a +
        // "Animation" gets a clip named a, so "run" fills runAnimation. A misspelt name gives
        // GetField null, and SetValue then throws, which makes Chapter fail at once.
        foreach (var a in new[] { "idle", "walk", "stagger", "run", "jumpPose", "landing", "landingHard", "pickUpObject", "holdingObject", "holdingAelita" })
            typeof(LPThirdPersonController).GetField(a + "Animation").SetValue(controller, new AnimationClip { name = a });
        aelita = Scene.Obj("/Aelita");
        aelita.AddComponent<CharacterController>(); aelita.AddComponent<Animation>();
        var ai = aelita.AddComponent<AI>();
        ChapterScenes.Ground(0, 0, 0, 1000);
        // One step lets the new components run their start-up before the test wires its triggers.
        Engine.Step(0.1f);
        return ai;
    }

    /// <summary>Clears the companion statics before and after each test.</summary>
    public void Dispose() { Statics(); }
    static void Statics()
    {
        // The baseline state: no current waypoint, rotation allowed, Aelita not carried, no shake,
        // and a shake duration of 4. The Diabol test reads this duration becoming 8 and then 2.
        AI.curWayPoint = null; AI.stopRotating = false; inventory.carryAelita = false; cameraShake.doShake = false; cameraShake.shakeDuration = 4;
    }

    /// <summary>
    /// Returns the object's transform after placing it in world space, so the result can go
    /// straight into a cutscene field.
    /// </summary>
    static Transform At(string path, float x, float y, float z)
    {
        var t = Scene.Obj(path).transform;
        t.position = new Vector3(x, y, z);
        return t;
    }

    static AutoWayPoint WayPoint(string name, float x, float z)
    {
        // Waypoints sit at ground height (y = 0) under /wayPoints.
        return At("/wayPoints/" + name, x, 0, z).gameObject.AddComponent<AutoWayPoint>();
    }

    /// <summary>A trigger zone with its collider and sound, as the scene holds it.</summary>
    static T Trigger<T>(string name) where T : Component
    {
        // The BoxCollider is what lets the zone be entered, and the AudioSource gives the
        // trigger's script a sound source, as in the scene.
        var t = Scene.Add<T>("/triggers/" + name);
        t.gameObject.AddComponent<BoxCollider>(); t.gameObject.AddComponent<AudioSource>();
        return t;
    }


    /// <summary>
    /// Horizontal distance: y is zeroed before the magnitude is taken. For example, Aelita at (0,
    /// 1, 5.8) and a waypoint at (0, 0, 6) are 0.2 apart.
    /// </summary>
    static float Ground(Transform a, Transform b) { Vector3 d = a.position - b.position; d.y = 0; return d.magnitude; }

    static bool Frozen() { return player.GetComponent<LPThirdPersonController>().Frozen; }

    static bool CameraHandedBack()
    {
        // The camera counts as handed back only when both MasterCamera and MCScroll are enabled.
        // If either one is still off, this returns false.
        return GameObject.Find("/MasterCameraRig").GetComponent<MasterCamera>().enabled && GameObject.Find("/MasterCameraRig").GetComponent<MCScroll>().enabled;
    }

    /// <summary>The cutscene's camera waypoints 1 to 7 and the player's and Aelita's marks.</summary>
    static void Marks(Component cutscene)
    {
        // i = 1 maps to the field cameraWaypoint, and 2 to 7 map to cameraWaypoint2 through
        // cameraWaypoint7. A field the cutscene lacks gives null and is skipped, so one helper
        // serves every cutscene type. Camera mark i sits at (i, 2, -6), so camera3 is at (3, 2,
        // -6).
        for (int i = 1; i <= 7; i++)
        {
            var f = cutscene.GetType().GetField("cameraWaypoint" + (i == 1 ? "" : i.ToString()));
            if (f != null) f.SetValue(cutscene, At("/marks/camera" + i, i, 2, -6));
        }
        foreach (var n in new[] { "playerWaypoint", "aelitaWaypoint" })
        {
            var f = cutscene.GetType().GetField(n);
            // The player's mark goes to (1, 0, 2) and Aelita's to (-1, 0, 2). The Diabol and
            // escape tests compare positions against these.
            if (f != null) f.SetValue(cutscene, At("/marks/" + n, n == "playerWaypoint" ? 1 : -1, 0, 2));
        }
    }

    static Camera Lens() { return GameObject.Find(Rig + "/MC.Scroller/MC.Camera").camera; }

    [Fact]
    public void CustomActionZonesSendAelitaWalkingThenRunningToTheirWayPoints()
    {
        Chapter();
        var walk = Trigger<CustomAction>("walkZone");
        walk.newWayPoint = WayPoint("bridge", 0, 6).transform;
        var run = Trigger<CustomAction>("runZone");
        run.newWayPoint = WayPoint("cave", 10, 6).transform; run.startWalking = false; run.startRunning = true;
        // This step runs the triggers' start-up before the first entry.
        Engine.Step(0.1f);

        // Walking toward the bridge at (0, 6): after 1 s her z must lie between 1 and 2, that is,
        // walking speed. After 3 s more she must be within 0.5 of the waypoint and standing.
        Scene.Enter(walk); Scene.Run(1);
        Assert.Equal("WalkCycle1", aelita.animation.current);
        Assert.InRange(aelita.transform.position.z, 1, 2);
        Scene.Run(3);
        Assert.True(Ground(aelita.transform, walk.newWayPoint) < 0.5f);
        Assert.Equal("Standing", aelita.animation.current);

        // Running from the bridge to the cave at (10, 6): after 1 s her x must be between 4 and 5,
        // and 1.5 s more must cover the rest of the 10 units.
        Scene.Enter(run); Scene.Run(1);
        Assert.Equal("RunCycle1", aelita.animation.current);
        Assert.InRange(aelita.transform.position.x, 4, 5);
        Scene.Run(1.5f);
        Assert.True(Ground(aelita.transform, run.newWayPoint) < 0.5f);
        Assert.Equal("Standing", aelita.animation.current);
    }

    [Fact]
    public void GiveDirectionMakesAelitaWaitThenRunOn()
    {
        Chapter();
        // The static waypoint is set directly; this is where she runs once the wait ends.
        AI.curWayPoint = WayPoint("ledge", 0, 20);
        var direction = Trigger<giveDirection>("waitHere");
        // With waitTime 2, at 1.5 s she still waits and has not moved from the origin. By 3 s she
        // is running toward z = 20.
        direction.tellPlayerWaitBrief = true; direction.waitTime = 2; direction.nextAction = "Run";
        Engine.Step(0.1f);

        Scene.Enter(direction); Scene.Run(1.5f);
        Assert.Equal("AelitaWaitBrief", aelita.animation.current);
        Assert.Equal(Vector3.zero, aelita.transform.position);
        Scene.Run(1.5f);
        Assert.Equal("RunCycle1", aelita.animation.current);
        Assert.True(aelita.transform.position.z > 2);
    }

    [Fact]
    public void DoNotFollowWarningHandsTheCameraBackAndSetsAelitaRunning()
    {
        Chapter();
        AI.curWayPoint = WayPoint("farSide", 0, 30);
        var warning = Trigger<aelitaWarnsDoNotFollow>("doNotFollow");
        Marks(warning);
        Engine.Step(0.1f);

        // At 9 s the player is still frozen and the rig not handed back. By 13.5 s both are
        // released, the field of view is back to 60, and Aelita runs toward farSide.
        Scene.Enter(warning); Scene.Run(9);
        Assert.True(Frozen()); Assert.False(CameraHandedBack());
        Assert.Equal("AelitaDontFollow", aelita.animation.current);
        Scene.Run(4.5f);
        Assert.False(Frozen()); Assert.True(CameraHandedBack());
        Assert.Equal(60, Lens().fieldOfView);
        Assert.Equal("RunCycle1", aelita.animation.current);
        Assert.True(aelita.transform.position.z > 2);
    }

    [Fact]
    public void DiabolWarningShakesTheGroundFiresThePikesAndSendsAelitaRunningOnce()
    {
        Chapter();
        AI.curWayPoint = WayPoint("away", 0, 30);
        var warning = Trigger<aelitaWarnsDiabolComing>("diabolComing");
        Marks(warning);
        // A second mark for Aelita; the cutscene puts her there by the time the camera is handed
        // back.
        warning.aelitaWaypoint2 = At("/marks/aelitaWaypoint2", -4, 0, 4);
        var blast = Scene.Add<rootBlast>("/pikes/rootBlast"); blast.gameObject.AddComponent<AudioSource>();
        foreach (var n in new[] { "rootDust1", "rootDust2", "rootDust3" }) Scene.Add<ParticleSystem>("/pikes/rootBlast/" + n);
        Scene.Add<Animation>("/pikes/rootBlast/pikeBig1"); Scene.Add<Animation>("/pikes/rootBlast/rootsWiggling1").gameObject.AddComponent<BoxCollider>();
        warning.rootBlastPikes = new[] { blast.transform };
        var footprint = Scene.Add<Light>("/footprints/light1"); footprint.gameObject.tag = "trackGroup1";
        Engine.Step(0.1f);

        // The second entry, 0.2 s after the first, must not start the cutscene again. All the
        // times below count from the first entry.
        Scene.Enter(warning); Scene.Run(0.2f); Scene.Enter(warning); Scene.Run(0.8f);
        Assert.True(Frozen()); Assert.False(CameraHandedBack());
        Assert.Equal(warning.playerWaypoint.position, player.transform.position);
        Assert.Equal(warning.aelitaWaypoint.position, aelita.transform.position);
        // At 1 s both figures stand on their marks and the near clip plane is 0.1. It is 0.3 again
        // once the camera is handed back.
        Assert.Equal(0.1f, Lens().nearClipPlane);
        // The warning sound plays by 2.2 s. At 4.6 s Aelita runs and the shake is 8 long. At 5.7 s
        // the big pike stabs.
        Scene.Run(1.2f);
        Assert.True(warning.audio.isPlaying);
        Scene.Run(2.4f);
        Assert.Equal("RunCycle1", aelita.animation.current);
        Assert.True(cameraShake.doShake); Assert.Equal(8, cameraShake.shakeDuration);
        Scene.Run(1.1f);
        Assert.True(blast.transform.Find("pikeBig1").animation.IsPlaying("pikeStab1"));
        // At 10 s the rig sits on cameraWaypoint6, zoomed below a field of view of 30, with the
        // shake cut to 2.
        Scene.Run(4.3f);
        Assert.Equal(warning.cameraWaypoint6.position, GameObject.Find("/MasterCameraRig").transform.position);
        Assert.True(Lens().fieldOfView < 30); Assert.Equal(2, cameraShake.shakeDuration);
        // At 11.4 s the camera is back but the player is still frozen. He is released by 13 s.
        Scene.Run(1.4f);
        Assert.True(Frozen()); Assert.True(CameraHandedBack());
        Assert.Equal(warning.aelitaWaypoint2.position, aelita.transform.position);
        Assert.Equal(60, Lens().fieldOfView); Assert.Equal(0.3f, Lens().nearClipPlane); Assert.Equal(0.5f, footprint.intensity);
        Scene.Run(1.6f);
        Assert.False(Frozen());
        // The trigger's collider has been removed, so the zone cannot fire again.
        Assert.Null(warning.collider);
    }

    [Fact]
    public void HumanBaitSendsAelitaRunningThenBackToTheOverlook()
    {
        Chapter();
        var bait = Trigger<cutsceneHumanBait>("humanBait");
        Marks(bait);
        bait.newWayPoint = WayPoint("escape", 0, 30).transform;
        bait.AelitaLocationOverlook = At("/overlook", -5, 3, 5);
        GameObject.Find("MC.LocationAdjustment").transform.localPosition = Vector3.up;
        Engine.Step(0.1f);

        // At 6 s Aelita reaches out. At 12.5 s control and camera are back and she runs toward
        // escape. By 17.5 s she stands exactly on the overlook, height 3 included.
        Scene.Enter(bait); Scene.Run(6);
        Assert.True(Frozen()); Assert.False(CameraHandedBack());
        Assert.Equal("AelitaReachingOut", aelita.animation.current);
        Scene.Run(6.5f);
        Assert.False(Frozen()); Assert.True(CameraHandedBack());
        Assert.Equal(0.3f, Lens().nearClipPlane); Assert.Equal(Vector3.up, GameObject.Find("MC.LocationAdjustment").transform.localPosition);
        Assert.Equal("RunCycle1", aelita.animation.current);
        Scene.Run(5);
        Assert.Equal("Standing", aelita.animation.current);
        Assert.Equal(bait.AelitaLocationOverlook.position, aelita.transform.position);
    }

    [Fact]
    public void BreatheEndsWithAelitaInThePlayersArms()
    {
        Chapter();
        var breathe = Trigger<cutsceneBreathe>("breathe");
        Marks(breathe);
        Engine.Step(0.1f);

        // As with the Diabol warning, the second entry must not restart the cutscene. At 3 s
        // Aelita cannot breathe.
        Scene.Enter(breathe); Scene.Run(0.2f); Scene.Enter(breathe); Scene.Run(2.8f);
        Assert.Equal("AelitaCantBreathe", aelita.animation.current);
        Assert.True(Frozen()); Assert.False(CameraHandedBack());
        // At 22 s she is parented to the spine bone, her collider is off and the carry flag is
        // set. Control is returned, with the near clip plane back at 0.3.
        Scene.Run(19);
        Assert.Same(GameObject.Find("/Player/Armature_001/master/spine_base").transform, aelita.transform.parent);
        Assert.Equal("AelitaInArms", aelita.animation.current);
        Assert.True(inventory.carryAelita); Assert.False(aelita.collider.enabled);
        Assert.False(Frozen()); Assert.True(CameraHandedBack());
        Assert.Equal(0.3f, Lens().nearClipPlane);
    }

    [Fact]
    public void TopOfInfernoPutsAelitaDownAndSendsHerWalking()
    {
        Chapter();
        var drop = Trigger<cutSceneTopOfInferno>("topOfInferno");
        drop.relocateAelita = true; drop.destination = At("/dropSpot", 4, 0, 0);
        drop.newWayPoint = WayPoint("descent", 4, 5).transform;
        Engine.Step(0.1f);
        // This rebuilds by hand the carried state that the breathe cutscene leaves: collider off,
        // carry flag on, parented to the spine bone.
        aelita.collider.enabled = false; inventory.carryAelita = true;
        aelita.transform.parent = GameObject.Find("/Player/Armature_001/master/spine_base").transform;

        // After 1 s she is unparented, her collider is on, the flag is cleared and she walks from
        // the drop spot (4, 0, 0) toward (4, 5).
        Scene.Enter(drop); Scene.Run(1);
        Assert.Null(aelita.transform.parent); Assert.True(aelita.collider.enabled); Assert.False(inventory.carryAelita);
        Assert.Equal("WalkCycle1", aelita.animation.current);
        Scene.Run(3.5f);
        Assert.True(Ground(aelita.transform, drop.newWayPoint) < 0.5f);
        // On arrival the jetpack alert is up and jetting is turned off, but the player is not
        // frozen.
        Assert.Equal("Jetpack fuel depleted", alertMsg.alertMessage); Assert.True(alertMsg.showAlert);
        Assert.False(player.GetComponent<LPThirdPersonController>().canJet); Assert.False(Frozen());
        // With goOnLoad set, the second trigger acts without being entered, so 3.5 s of running
        // raises the alert again. Entering it afterwards raises none, so it does not act twice.
        alertMsg.showAlert = false; var onLoad = Trigger<cutSceneTopOfInferno>("topOnLoad"); onLoad.goOnLoad = true; Scene.Run(3.5f);
        Assert.True(alertMsg.showAlert); alertMsg.showAlert = false; Scene.Enter(onLoad); Scene.Run(3.5f);
        Assert.False(alertMsg.showAlert);
    }

    [Fact]
    public void AelitaCarriedThroughTheBreatheCutsceneFacesHerWayPointOncePutDown()
    {
        Chapter();
        var breathe = Trigger<cutsceneBreathe>("breathe");
        Marks(breathe);
        var drop = Trigger<cutSceneTopOfInferno>("topOfInferno");
        drop.relocateAelita = true; drop.destination = At("/dropSpot", 4, 0, 0);
        drop.newWayPoint = WayPoint("east", 10, 0).transform;
        Engine.Step(0.1f);

        // 22 s matches the full breathe run (0.2 + 2.8 + 19), so she is in the player's arms when
        // the drop zone is entered.
        Scene.Enter(breathe); Scene.Run(22);
        Scene.Enter(drop); Scene.Run(1);
        Assert.Equal("WalkCycle1", aelita.animation.current);
        Assert.Equal(90f, aelita.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void SunShaftsFlashWatchesAelitaWalkOffThenHandsBack()
    {
        Chapter();
        Lens().gameObject.AddComponent<SunShafts>().enabled = false; Lens().gameObject.AddComponent<BloomAndLensFlares>();
        Scene.Add<Light>("/GlowLight1"); Scene.Add<Light>("/GlowLight2").gameObject.AddComponent<flickerLight>();
        var flash = Trigger<flashSunShafts>("sunFlash");
        flash.cameraWaypoint = At("/marks/camera1", 3, 2, -4);
        flash.newWayPoint = WayPoint("sunlit", 0, 3);
        Engine.Step(0.1f);

        // At 3 s the shafts are on, the player is frozen and Aelita walks toward sunlit at (0, 3).
        // By 8 s she has arrived, the effects are off and control is returned.
        Scene.Enter(flash); Scene.Run(3);
        Assert.True(Lens().GetComponent<SunShafts>().enabled); Assert.True(Frozen());
        Assert.Equal("WalkCycle1", aelita.animation.current);
        Scene.Run(5);
        Assert.True(Ground(aelita.transform, flash.newWayPoint.transform) < 0.5f);
        Assert.False(Lens().GetComponent<SunShafts>().enabled);
        Assert.Equal(0, GameObject.Find("/GlowLight2").light.intensity);
        Assert.False(Frozen()); Assert.True(CameraHandedBack());
        // The flashSunShafts component is gone from its trigger, so it cannot run again.
        Assert.Null(GameObject.Find("/triggers/sunFlash").GetComponent<flashSunShafts>());
    }

    [Fact]
    public void AelitaEscapesLeapingOffThenNightfallLoads()
    {
        Chapter();
        AI.curWayPoint = WayPoint("away", 0, 30);
        aelita.GetComponent<AI>().StartCoroutine(aelita.GetComponent<AI>().Walk());
        var escape = Trigger<cutsceneAelitaEscapes>("escape");
        Marks(escape);
        Engine.Step(0.1f);

        Scene.Enter(escape); Scene.Run(0.2f); Scene.Enter(escape); Scene.Run(1.8f);
        Assert.Equal("AelitaLeapingOff", aelita.animation.current); Assert.Null(GameObject.Find("/FadeInOut"));
        Assert.Equal(escape.aelitaWaypoint.position, aelita.transform.position);
        Assert.True(Frozen()); Assert.False(CameraHandedBack());
        Scene.Run(14);
        // 16 s after the first entry, the level "nightfall" is loaded.
        Assert.Equal("nightfall", Application.loadedLevelName);
    }

    [Fact]
    public void LifeAndDeathBridgeTakesAelitaThenGreenlandLoads()
    {
        Chapter();
        var bridge = Trigger<cutsceneLifeAndDeath>("ringSegment");
        Marks(bridge);
        // goOnLoad makes this cutscene start by itself, and the test never calls Enter.
        bridge.goOnLoad = true; bridge.gameObject.AddComponent<ParticleSystem>(); bridge.powerUpAudio = new AudioClip();
        foreach (var n in new[] { "ringPuzzleBlock", "ringPuzzleBlock2" })
        {
            var block = Scene.Add<Rigidbody>("/ringPuzzle/" + n); block.gameObject.AddComponent<AudioSource>();
            // The two block fields are set by name through reflection.
            typeof(cutsceneLifeAndDeath).GetField(n).SetValue(bridge, block.transform);
        }
        bridge.targetMusic = Scene.Add<playMusic>("/music").transform; bridge.targetMusic.gameObject.AddComponent<AudioSource>();
        bridge.powerBridge = Scene.Add<BoxCollider>("/powerBridge").gameObject; bridge.powerBridge.collider.enabled = false;
        bridge.powerBridgeParticles = Scene.Add<ParticleSystem>("/powerBridge/particles").gameObject;
        bridge.diabol = Scene.Add<Animation>("/diabol").gameObject;
        bridge.vines1 = Scene.Add<Animation>("/vines1").gameObject; bridge.vines2 = Scene.Add<Animation>("/vines2").gameObject;
        bridge.vines3 = Scene.Add<Animation>("/vines3").gameObject; bridge.vines4 = Scene.Add<Animation>("/vines4").gameObject;
        bridge.livingLight = Scene.Add<Light>("/livingLight").gameObject; bridge.aelitaLight = Scene.Add<Light>("/Aelita/aelitaLight").gameObject;
        Engine.Step(0.1f);

        // At 19 s the AI component is off, the power bridge's collider is on, and Aelita walks
        // more than 1 past her mark on z while the player is frozen.
        Scene.Run(19);
        Assert.False(aelita.GetComponent<AI>().enabled); Assert.True(bridge.powerBridge.collider.enabled);
        Assert.Equal("WalkCycle1", aelita.animation.current);
        Assert.True(aelita.transform.position.z > bridge.aelitaWaypoint.position.z + 1);
        Assert.True(Frozen());
        // At 25 s she is absorbed and vines4 is hidden. At 28 s vines4 is shown again, and by 58 s
        // greenland is loaded.
        Scene.Run(6);
        Assert.Equal("AelitaAbsorbed", aelita.animation.current);
        Assert.False(bridge.vines4.active);
        Scene.Run(3);
        Assert.True(bridge.vines4.active);
        Scene.Run(30);
        Assert.Equal("greenland", Application.loadedLevelName);
    }
}
