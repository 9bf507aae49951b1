// The cutscenes: each one set off by its trigger or flag in a chapter scene (the example's player and
// camera rig), run to its end, with its effect on the world; a one-shot one does not play twice.
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so the constructor resets the scene and the shared
/// static flags before every test.
/// </summary>
public class CutsceneTests
{
    public CutsceneTests()
    {
        Scene.Reset();
        cameraShake.doShake = false; cameraShake.shakeDuration = 4f; MasterCamera.heatHaze = false;
        inventory.disableHeadlamp = false; inventory.enableHeadlamp = false; robotArmControl.robotArmMode = false;
        // BuildCommon supplies the shared player and camera rig that every test drives.
        ChapterScenes.BuildCommon();
        GameObject cam = GameObject.Find("MC.Camera");
        // The image effects are added to MC.Camera so that cutscenes switching them on and off
        // find them. The discover-skeleton test reads SunShafts.
        foreach (var t in new[] { typeof(SunShafts), typeof(SSAOEffect), typeof(BloomAndLensFlares), typeof(DepthOfField34), typeof(Vignetting) }) cam.AddComponent(t);
    }

    static GameObject Player { get { return GameObject.Find("/Player"); } }
    static LPThirdPersonController Controller { get { return (LPThirdPersonController)Player.GetComponent("LPThirdPersonController"); } }
    /// <summary>
    /// A counter of wired fields. The constructor does not reset it, so positions depend on test
    /// order, and only the spread of positions matters.
    /// </summary>
    static int placed;

    /// <summary>The cutscene's trigger object, its scene fields wired to objects of their own.</summary>
    static T Cutscene<T>(string name) where T : Component
    {
        var c = Scene.Add<T>("/triggers/" + name);
        // isTrigger makes the collider report entry instead of blocking the player.
        c.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        // Triggers sit at (0, 0, -10), away from the wired objects placed at z 10 to 18.
        c.transform.position = new Vector3(0, 0, -10);
        c.gameObject.AddComponent<AudioSource>();
        Wire(c);
        return c;
    }

    /// <summary>Gives every unset Transform/GameObject field an object of its own at its own spot.</summary>
    static void Wire(Component c)
    {
        foreach (FieldInfo f in c.GetType().GetFields())
        {
            // Because && binds tighter than ||, a field is skipped if it is neither a Transform
            // nor a GameObject, or if it is already set. Values a test set beforehand are kept.
            if (f.FieldType != typeof(Transform) && f.FieldType != typeof(GameObject) || f.GetValue(c) != null) continue;
            // The object is named after the field at the root, so the field logFile becomes
            // "/logFile".
            var o = Scene.Obj("/" + f.Name);
            // An object that already has an AudioSource is left as it is. Otherwise it gets a
            // sound source, a particle emitter that starts off and a particle system, so asserts
            // such as emit or audio.isPlaying have components to read.
            if (o.GetComponent<AudioSource>() == null) { o.AddComponent<AudioSource>(); o.AddComponent<ParticleEmitter>().emit = false; o.AddComponent<ParticleSystem>(); }
            if (f.Name == "targetMusic" || f.Name == "musicClip") o.AddComponent<playMusic>();
            placed++;
            // x is placed % 7 * 3 and z is 10 + placed % 5 * 2. For example, placed = 8 gives (3,
            // 0, 16). Because 7 and 5 share no factor, spots repeat only every 35 fields.
            o.transform.position = new Vector3(placed % 7 * 3, 0, 10 + placed % 5 * 2);
            // The cast to object lets the ternary hold either a Transform or a GameObject.
            f.SetValue(c, f.FieldType == typeof(Transform) ? (object)o.transform : o);
        }
    }

    /// <summary>The player walks into the trigger from outside it: the engine sends it OnTriggerEnter.</summary>
    static void Enter(Component trigger)
    {
        // Two steps: the player first stands 5 units back, outside the collider, then on the
        // trigger. The engine only reports entry on that change.
        Player.transform.position = trigger.transform.position + new Vector3(0, 0, -5); Engine.Step(0.02f);
        Player.transform.position = trigger.transform.position; Engine.Step(0.02f);
    }

    /// <summary>After takes s the rig's scripts are off and the player frozen (then during checks the
    /// shot); after more s both are back, the rig follows the player again and the player walks.</summary>
    static void TakesAndHandsBack(float takes, float more, System.Action during = null)
    {
        GameObject rig = Rig;
        Scene.Run(takes);
        // This fails if either rig script is still on.
        Assert.False(((Behaviour)rig.GetComponent("MasterCamera")).enabled || ((Behaviour)rig.GetComponent("MCScroll")).enabled);
        Assert.True(Controller.Frozen);
        if (during != null) during();
        Scene.Run(more);
        Assert.True(((Behaviour)rig.GetComponent("MasterCamera")).enabled && ((Behaviour)rig.GetComponent("MCScroll")).enabled);
        Assert.False(Controller.Frozen);
        Vector3 at = Player.transform.position;
        // One second of forward input must carry the player more than 1 unit, which proves control
        // is back.
        Input.SetAxis("Vertical", 1); Scene.Run(1); Input.SetAxis("Vertical", 0);
        Assert.True(Vector3.Distance(at, Player.transform.position) > 1);
        // The rig follows the player exactly again.
        Assert.Equal(Player.transform.position, rig.transform.position);
    }

    static GameObject Rig { get { return GameObject.Find("/MasterCameraRig"); } }

    /// <summary>The dust devil chasing the player and the crewmate lying at the skeleton site.</summary>
    static dustDevilActions DevilAndCrewmate()
    {
        Scene.Obj("/astronautTwo").AddComponent<Animation>();
        var devil = Scene.Add<dustDevilActions>("/dustDevil");
        devil.gameObject.AddComponent<BoxCollider>(); devil.gameObject.AddComponent<Rigidbody>(); devil.gameObject.AddComponent<AudioSource>();
        Wire(devil);
        return devil;
    }

    [Fact]
    public void SkeletonCutsceneKillsTheDevilAndTheCrewmateOnceAndGivesTheLog()
    {
        var devil = DevilAndCrewmate();
        var cut = Cutscene<cutsceneSkeleton>("skeleton");
        cut.logFile.active = false; cut.exitMusic.active = false;
        Engine.Step(0.1f);

        Enter(cut);
        TakesAndHandsBack(1, 31, () =>
        {
            Assert.False(devil.collider.enabled);
            Assert.Equal("KneelAndHelp", Player.animation.current);
            Assert.Equal(cut.cameraWaypoint.position, Rig.transform.position);
        });
        Assert.Equal("lyingThenKilled", GameObject.Find("/astronautTwo").animation.current);
        Assert.True(cut.BigDustParticles2.particleEmitter.emit);
        Assert.True(cut.logFile.active && cut.exitMusic.active);
        // Unity's == treats a destroyed component as null, so this passes once the cutscene has
        // destroyed itself.
        Assert.True(cut == null);
        // Entering the spent trigger again must leave the player free.
        Enter(cut); Scene.Run(1);
        Assert.False(Controller.Frozen);
    }

    [Fact]
    public void DiscoverSkeletonCutscenePlacesThePlayerAtTheFindOnce()
    {
        var cut = Cutscene<cutsceneDiscoverSkeleton>("discoverSkeleton");
        Engine.Step(0.1f);

        Enter(cut);
        // At 1 s the player stands on the mark with music and sun shafts on. By 32.5 s the shafts
        // are off and the field of view is back to 60.
        TakesAndHandsBack(1, 31.5f, () =>
        {
            Assert.Equal(cut.playerWaypoint.position, Player.transform.position);
            Assert.True(cut.cutsceneMusic.audio.isPlaying);
            Assert.True(((Behaviour)GameObject.Find("MC.Camera").GetComponent("SunShafts")).enabled);
        });
        Assert.False(((Behaviour)GameObject.Find("MC.Camera").GetComponent("SunShafts")).enabled);
        Assert.Equal(60, GameObject.Find("MC.Camera").camera.fieldOfView);
        Assert.True(cut == null);
        Enter(cut); Scene.Run(1);
        Assert.False(Controller.Frozen);
    }

    [Fact]
    public void SaveTheCrewMemberCutsceneLosesTheCrewmateOnceAndGivesTheLog()
    {
        var devil = DevilAndCrewmate();
        var cut = Cutscene<cutsceneSaveTheCrewMember>("crewMember");
        cut.logFile.active = false; cut.exitMusic.active = false; cut.lowOxygen.active = false;
        Engine.Step(0.1f);

        Enter(cut);
        TakesAndHandsBack(1, 32, () =>
        {
            Assert.False(devil.collider.enabled);
            Assert.Equal("lyingInPain", GameObject.Find("/astronautTwo").animation.current);
            Assert.Equal(cut.cameraWaypoint.position, Rig.transform.position);
        });
        Assert.Equal("lyingThenKilled", GameObject.Find("/astronautTwo").animation.current);
        Assert.True(cut.logFile.active && cut.exitMusic.active && cut.lowOxygen.active);
        // The crewmate cutscene outlives the hand-back by up to 3 s before it is destroyed.
        Scene.Run(3);
        Assert.True(cut == null);
        Enter(cut); Scene.Run(1);
        Assert.False(Controller.Frozen);
    }

    [Fact]
    public void RootGirlAssemblesWithTheHeadlampOffOnce()
    {
        Scene.Obj("/rootGirl/DustParticles").AddComponent<ParticleEmitter>().emit = false;
        Scene.Obj("/rootGirl").AddComponent<Animation>();
        var cut = Cutscene<cutsceneRootGirlTransform>("rootGirl");
        Engine.Step(0.1f);

        Enter(cut);
        // The headlamp is off during the 2 s to 16 s window and is back on afterwards.
        TakesAndHandsBack(2, 14, () => Assert.False(GameObject.Find("Headlamp").light.enabled));
        Assert.Equal("RootGirlAssemble", GameObject.Find("/rootGirl").animation.current);
        Assert.True(GameObject.Find("/rootGirl/DustParticles").particleEmitter.emit);
        Assert.True(GameObject.Find("Headlamp").light.enabled);
        Enter(cut); Scene.Run(2);
        Assert.False(Controller.Frozen);
    }

    [Fact]
    public void ActivatedRingPlacesItsPiecesAndReArms()
    {
        var cut = Cutscene<cutsceneActivateRing>("ringCutscene");
        cut.transform.position = new Vector3(5, 3, -5);
        var area = cut.floatingRingSolveArea.gameObject.AddComponent<floatingRingAreaInferno>();
        area.ringPieces = new[] { Scene.Obj("/ringPieceA").transform, Scene.Obj("/ringPieceB").transform };
        area.ringPlaces = new[] { Scene.Obj("/ringPlaceA").transform, Scene.Obj("/ringPlaceB").transform };
        // Pieces start at y = -10 and their places are at y = 5. Halfway through, piece 0 must be
        // between them.
        area.ringPieces[0].position = new Vector3(0, -10, 0); area.ringPlaces[0].position = new Vector3(1, 5, 0);
        area.ringPieces[1].position = new Vector3(9, -10, 0); area.ringPlaces[1].position = new Vector3(-1, 5, 0);
        // The second place is turned 180° about z, and its piece must end within 0.1° of that.
        area.ringPlaces[1].rotation = Quaternion.Euler(0, 0, 180);
        Engine.Step(0.1f);

        // Setting the flag starts the cutscene with no entry at all.
        cut.ringActivated = true;
        TakesAndHandsBack(2.5f, 6.5f, () =>
        {
            Assert.Equal(cut.transform.position, Rig.transform.position);
            Assert.True(area.ringPieces[0].position.y > -10 && area.ringPieces[0].position.y < 5);
        });
        Assert.Equal(area.ringPlaces[0].position, area.ringPieces[0].position);
        Assert.Equal(area.ringPlaces[1].position, area.ringPieces[1].position);
        Assert.True(Quaternion.Angle(area.ringPlaces[1].rotation, area.ringPieces[1].rotation) < 0.1f);
        Assert.True(cut.targetMusic.audio.isPlaying);
        // Setting the flag again freezes the player once more, so the cutscene re-arms.
        cut.ringActivated = true;
        Scene.Run(2);
        Assert.True(Controller.Frozen);
    }

    [Fact]
    public void RobotArmTargetInTheSolveAreaPlaysTheRingCutsceneOnceArmModeEnds()
    {
        var cut = Cutscene<cutsceneActivateRing>("ringCutscene");
        var area = cut.floatingRingSolveArea.gameObject.AddComponent<floatingRingAreaInferno>();
        area.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        area.ringCutscene = cut.transform;
        area.ringPieces = new[] { Scene.Obj("/ringPiece").transform }; area.ringPlaces = new[] { Scene.Obj("/ringPlace").transform };
        area.ringPlaces[0].position = new Vector3(1, 5, 0);
        Transform arm = Scene.DeployArm();

        // With arm mode still on, the arm inside the area does not start the cutscene.
        arm.position = area.transform.position; Scene.Run(3);
        Assert.False(Controller.Frozen);
        // Ending arm mode is what plays it.
        Scene.Press("Arm");
        TakesAndHandsBack(3f, 6.5f);
        Assert.Equal(area.ringPlaces[0].position, area.ringPieces[0].position);
        // A manual entry afterwards must not play it again.
        area.SendMessage("OnTriggerEnter", arm.collider); Scene.Run(2);
        Assert.False(Controller.Frozen);
    }

    [Fact]
    public void StrangeDiscoveryShowsTheBookAndTheUpperAreaThenLoadsRussianTown()
    {
        var cut = Cutscene<cutsceneStrangeDiscovery>("strangeDiscovery");
        Engine.Step(0.1f);
        Assert.False(cut.upperArea.active);

        Enter(cut);
        Scene.Run(1);
        // At 1 s the player is frozen, the upper area is shown, heat haze is on and MasterCamera
        // is off.
        Assert.True(Controller.Frozen && cut.upperArea.active && MasterCamera.heatHaze);
        Assert.False(((Behaviour)Rig.GetComponent("MasterCamera")).enabled);
        Scene.Run(9);
        Assert.True(cut.reflectiveVisor.active && !cut.basicVisor.active);
        // The book's height is compared to three decimal places.
        Assert.Equal(390.0242f, cut.book.transform.position.y, 3);
        Assert.True(cut.bookDust.particleSystem.isPlaying);
        Scene.Run(11);
        // By 21 s russianTown is loaded and heat haze is cleared.
        Assert.Equal("russianTown", Application.loadedLevelName);
        Assert.False(MasterCamera.heatHaze);
    }

    [Fact]
    public void GenericCameraTrackZoomsAndJibsOnceThenHandsBack()
    {
        var cut = Cutscene<cutsceneGenericCameraTrack>("cameraTrack");
        cut.fadeFOV = 20; cut.verticalJib = 5; cut.repositionPlayer = true; cut.playerRotation = 90;
        Engine.Step(0.1f);

        Enter(cut);
        TakesAndHandsBack(2, 7, () =>
        {
            Assert.Equal(cut.playerLocation.position, Player.transform.position);
            // At 2 s the field of view lies between 63 and 67, and the rig has jibbed more than 1
            // above its waypoint.
            Assert.InRange(GameObject.Find("MC.Camera").camera.fieldOfView, 63, 67);
            Assert.True(Rig.transform.position.y > cut.cameraWaypoint.position.y + 1);
        });
        Assert.True(cut.targetMusic.audio.isPlaying);
        Enter(cut); Scene.Run(2);
        Assert.False(Controller.Frozen);
    }

    [Fact]
    public void WifeInGrassRidesTheCameraOnceThenHandsBack()
    {
        var cut = Cutscene<cutsceneWifeInGrass>("wifeInGrass");
        Engine.Step(0.1f);
        Vector3 start = cut.cameraWaypoint4.position;

        Enter(cut);
        TakesAndHandsBack(3, 12, () =>
        {
            Assert.Equal(cut.playerWaypoint.position, Player.transform.position);
            Assert.Equal(cut.cameraWaypoint4.position, Rig.transform.position);
            Assert.True(Vector3.Distance(cut.cameraWaypoint4.position, cut.cameraWaypoint5.position) < Vector3.Distance(start, cut.cameraWaypoint5.position));
        });
        Enter(cut); Scene.Run(2);
        Assert.False(Controller.Frozen);
    }

    static Transform[] Islands()
    {
        var islands = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject island = Scene.Obj("/island" + i);
            island.tag = "puzzleObj1";
            island.AddComponent<islandMovement>();
            island.transform.position = new Vector3(i * 10, 0, 0);
            // The two islands, 10 apart on x, are turned -90° and 90°.
            island.transform.rotation = Quaternion.Euler(0, i == 0 ? -90 : 90, 0);
            islands[i] = island.transform;
        }
        return islands;
    }

    [Fact]
    public void FloatingIslandsBreakUpAndDriftApartOnce()
    {
        Transform[] islands = Islands();
        var cut = Cutscene<cutsceneFloatingIslands>("islandsBreakUp");
        Scene.Obj("/islandDust/puff").AddComponent<ParticleEmitter>().emit = false;
        Engine.Step(0.1f);

        Enter(cut);
        Scene.Run(1.5f);
        // At 1.5 s the sound and a 1.5 shake are on, the puff emits and the music plays.
        Assert.True(cut.audio.isPlaying && cameraShake.doShake && cameraShake.shakeDuration == 1.5f);
        Assert.True(GameObject.Find("/islandDust/puff").particleEmitter.emit);
        Assert.True(cut.musicClip.audio.isPlaying);
        // The wired birdSounds and fallingLeaves objects have been destroyed.
        Assert.True(cut.birdSounds == null && cut.fallingLeaves == null);
        Scene.Run(15);
        // By 16.5 s both islands have risen above 3 and drifted more than 30 apart.
        Assert.True(islands[0].position.y > 3 && islands[1].position.y > 3);
        Assert.True(Vector3.Distance(islands[0].position, islands[1].position) > 30);
        cameraShake.doShake = false;
        Enter(cut); Scene.Run(2);
        Assert.False(cameraShake.doShake);
    }

    [Fact]
    public void SecondIslandsTriggerRepositionsThemQuicklyOnce()
    {
        Transform[] islands = Islands();
        var cut = Cutscene<cutsceneFloatingIslands2>("islandsReposition");
        Engine.Step(0.1f);

        Enter(cut);
        Scene.Run(2.5f);
        Assert.True(cut.audio.isPlaying && cameraShake.doShake);
        Assert.True(islands[0].position.y > 5 && islands[1].position.y > 5);
        Vector3 at = islands[0].position;
        Enter(cut); Scene.Run(2.5f);
        // A second entry leaves the island exactly where it was.
        Assert.Equal(at, islands[0].position);
    }

    [Fact]
    public void FloatingBedAppearsWithItsRaysOnce()
    {
        var cut = Cutscene<cutsceneFloatingBed>("bedAppears");
        cut.floatingBed.gameObject.AddComponent<MeshRenderer>().enabled = false;
        Scene.Obj("/floatingBed/sheets").AddComponent<MeshRenderer>().enabled = false;
        var rays = Scene.Obj("/bedRays").AddComponent<ParticleSystem>();
        Engine.Step(0.1f);

        Enter(cut); Engine.Step(0.1f);
        Assert.True(cut.floatingBed.renderer.enabled && GameObject.Find("/floatingBed/sheets").renderer.enabled);
        Assert.True(rays.isPlaying);
        // The rays are stopped so that a second entry has to start them again to fail the test.
        rays.Stop();
        Enter(cut); Engine.Step(0.1f);
        Assert.False(rays.isPlaying);
    }

    [Fact]
    public void HideBedRemovesTheBedOnce()
    {
        var cut = Cutscene<cutsceneHideBed>("bedHides");
        var sheets = Scene.Obj("/floatingBed/sheets").AddComponent<MeshRenderer>();
        Engine.Step(0.1f);

        Enter(cut);
        // The sheets are hidden within Enter's own two steps. One more step removes the whole bed
        // object.
        Assert.False(sheets.enabled);
        Engine.Step(0.1f);
        Assert.True(GameObject.Find("/floatingBed") == null);
        Scene.Run(1);
        Assert.True(cut == null);
    }

    [Fact]
    public void AbyssCrumbleDropsTheRocksOnce()
    {
        var cut = Cutscene<cutsceneAbyssCrumble>("abyssCrumble");
        var rocks = new[] { Scene.Obj("/crumbleGroup/rock1").AddComponent<Rigidbody>(), Scene.Obj("/crumbleGroup/rock2").AddComponent<Rigidbody>() };
        // The rocks are held in place until the cutscene gives them gravity and frees them.
        foreach (var r in rocks) { r.useGravity = false; r.isKinematic = true; }
        Engine.Step(0.1f);

        Enter(cut); Engine.Step(0.1f);
        Assert.True(cameraShake.doShake && cameraShake.shakeDuration == 3 && cut.audio.isPlaying);
        Assert.True(cut.dustParticles.particleSystem.isPlaying);
        Assert.All(rocks, r => Assert.True(r.useGravity && !r.isKinematic));
        cameraShake.doShake = false;
        Enter(cut); Engine.Step(0.1f);
        Assert.False(cameraShake.doShake);
    }
}
