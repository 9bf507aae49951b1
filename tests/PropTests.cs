// Props, puzzles and effects: each test builds the objects a scene would hold and drives them by frames.
using System.Linq;
using UnityEngine;
using Xunit;

public class PropTests
{
    /// <summary>
    /// Calling this is also the scene reset, so tests that start with Player() need no separate
    /// Scene.Reset; the CapsuleCollider it returns is what they pass into OnTriggerEnter as the
    /// player.
    /// </summary>
    static Collider Player() { Scene.Reset(); return Scene.Obj("/Player").AddComponent<CapsuleCollider>(); }

    [Fact]
    public void RelicDoorResetsOnAWrongOrderAndOpensOnItsCombination()
    {
        Scene.Reset(); ChapterScenes.BuildCommon();
        var door = Scene.Obj("/relicDoor/doorRight");
        door.AddComponent<Animation>().clip = new AnimationClip { name = "doorOpen" };
        // The code is 2 then 1, so pressing 1 first is a wrong order and pressing 2 then 1 is the
        // right one.
        door.AddComponent<doorRelicPuzzle>().combination = new[] { 2, 1 };
        Collider arm = GameObject.Find("robotArmTarget").collider;
        // Each button is a child of the door with a buttonValue equal to its number, and each gets
        // a doorBtnMesh child on the next line so the test can watch the button move.
        for (int n = 1; n <= 2; n++) Scene.Add<doorRelicPuzzleButton>("/relicDoor/doorRight/button" + n).buttonValue = n;
        Transform mesh1 = Scene.Obj("/relicDoor/doorRight/button1/doorBtnMesh").transform, mesh2 = Scene.Obj("/relicDoor/doorRight/button2/doorBtnMesh").transform;
        // One frame runs before any press, so the puzzle components have had a frame to start up.
        Engine.Step(0.1f);
        // A press is the arm collider entering that button's trigger, followed by one 0.1 s frame
        // so the result can be read.
        System.Action<int> press = n => { Scene.Obj("/relicDoor/doorRight/button" + n).SendMessage("OnTriggerEnter", arm); Engine.Step(0.1f); };
        press(1);
        // A pressed button's mesh shifts 0.2 along local x and stays there while the sequence is
        // still open.
        Assert.Equal(0.2f, mesh1.localPosition.x, 3);
        press(2);
        // Pressing 2 after 1 does not match {2, 1}, so both meshes return to 0 and the door
        // animation does not start.
        Assert.Equal(0f, mesh1.localPosition.x, 3); Assert.Equal(0f, mesh2.localPosition.x, 3); Assert.False(door.animation.isPlaying);
        press(2); press(1);
        Assert.True(door.animation.IsPlaying("doorOpen"));
    }

    [Fact]
    public void UndergroundPowerLightsTheRoomThenRaisesTheDoor()
    {
        Player();
        var light = Scene.Obj("/roomLight").AddComponent<Light>(); light.intensity = 0;
        var speaker = Scene.Obj("/loudspeaker").AddComponent<AudioSource>();
        var door = Scene.Obj("/undergroundDoor"); door.AddComponent<AudioSource>(); door.transform.position = new Vector3(0, 313.5f, 0);
        var power = Scene.Add<undergroundPower>("/powerSwitch");
        power.light1 = light.gameObject; power.doorswitch = Scene.Obj("/doorSwitch"); power.door = door; power.loudspeaker = speaker.gameObject;
        Engine.Step(0.1f);
        // The player's pickUpArea entering the switch trigger has to happen before the Interact
        // press on the next line.
        power.gameObject.SendMessage("OnTriggerEnter", Scene.Obj("/Player/pickUpArea").AddComponent<BoxCollider>());
        Scene.Press("Interact");
        // The light is already at 1.5 in the frame of the press, while the loudspeaker and the
        // door only respond over the following seconds.
        Assert.Equal(1.5f, light.intensity); Scene.Run(1.1f);
        Assert.True(speaker.isPlaying); Assert.Null(GameObject.Find("/doorSwitch")); Scene.Run(3f);
        Assert.True(door.audio.isPlaying); Scene.Run(2f);
        // About 6.1 s after the press, the door has finished its rise and its sound has stopped.
        Assert.True(door.transform.position.y >= 313.75f); Assert.False(door.audio.isPlaying);
    }

    [Fact]
    public void FlickerLightChangesIntensityEachFrameWithinItsRange()
    {
        Scene.Reset();
        var flicker = Scene.Add<flickerLight>("/lamp"); flicker.lightActive = true;
        var light = flicker.gameObject.AddComponent<Light>();
        // Each of the three 0.1 s frames records the intensity once, so the test sees three
        // separate samples.
        var seen = Enumerable.Range(0, 3).Select(i => { Engine.Step(0.1f); return light.intensity; }).ToList();
        // All three samples must differ from one another and each must lie in 0.8 to 1.5.
        Assert.Equal(3, seen.Distinct().Count()); Assert.All(seen, v => Assert.InRange(v, 0.8f, 1.5f));
    }

    [Fact]
    public void FlickerObjectDropsToHalfAlphaAndBack()
    {
        Scene.Reset();
        var renderer = Scene.Obj("/sign").AddComponent<MeshRenderer>();
        // With min and max both 0.5, the time spent at half alpha is fixed rather than random.
        var flicker = renderer.gameObject.AddComponent<flickerObject>(); flicker.min = flicker.max = 0.5f;
        // Run(0.65) steps seven 0.1 s frames, because the loop continues while t is below 0.6499
        // (0, 0.1, … 0.6), so 0.7 s pass.
        Scene.Run(0.65f); Assert.Equal(0.5f, renderer.material.color.a);
        // Run(0.5) adds five more frames, 1.2 s in total, by which time alpha is back at 1.
        Scene.Run(0.5f); Assert.Equal(1f, renderer.material.color.a);
    }

    [Fact]
    public void CloudsScrollDownAndLoopBack()
    {
        Scene.Reset();
        var clouds = Scene.Add<cloudMovement>("/clouds");
        // After ten 0.1 s frames the clouds sit at y −10.
        Scene.Run(1f); Assert.Equal(-10f, clouds.transform.localPosition.y, 2);
        // At the same rate, 95 more frames would take y far below −10, so a value above −10 shows
        // the position jumped back up.
        Scene.Run(9.5f); Assert.True(clouds.transform.localPosition.y > -10f);
    }

    [Fact]
    public void TextureAnimationScrollsTheTextureWithTime()
    {
        Scene.Reset();
        var renderer = Scene.Obj("/lava").AddComponent<MeshRenderer>(); renderer.gameObject.AddComponent<textureAnimation>();
        // Run(2) gives 20 frames, and the Time.time check makes sure the expected offset is not a
        // trivial 0 = 0.
        Scene.Run(2f); Assert.Equal(Time.time * 0.5f, renderer.material.mainTextureOffset.x, 3); Assert.True(Time.time > 1.5f);
    }

    [Fact]
    public void WalkingIntoWaterMakesASplashThatClearsItself()
    {
        Scene.Reset(); ChapterScenes.BuildCommon();
        Collider player = GameObject.Find("/Player").collider; player.transform.position = new Vector3(3, 1, 4);
        var sound = Scene.Obj("/Player/splashSound").audio;
        var prefab = Scene.Obj("/footSplash"); prefab.AddComponent<waterSplash>(); Scene.Obj("/footSplash/drops").AddComponent<ParticleEmitter>().emit = false;
        var water = Scene.Add<splashableWaterSurface>("/water"); water.footSplash = prefab.transform;
        Engine.Step(0.1f);
        water.SendMessage("OnTriggerEnter", player);
        Assert.True(sound.isPlaying); Assert.Equal(0.7f, sound.volume, 3);
        // Unity names an instantiated copy after its prefab with "(Clone)" appended.
        var splash = GameObject.Find("footSplash(Clone)");
        Assert.Equal(new Vector3(3, 0, 4), splash.transform.position); Assert.True(GameObject.Find("footSplash(Clone)/drops").particleEmitter.emit);
        // Run(2.1) steps 21 frames, and a destroyed UnityEngine.Object compares equal to null, so
        // the splash removed itself and the splash sound faded below 0.1.
        Scene.Run(2.1f); Assert.True(splash == null); Assert.True(sound.volume < 0.1f);
    }

    [Fact]
    public void ParticlesTriggerPlaysItsParticlesAndSoundOnEntry()
    {
        Collider player = Player();
        // The AudioSource sits on the trigger object and the ParticleSystem on its child, and
        // entry has to start both.
        var trigger = Scene.Add<particlesTrigger>("/geyserTrigger"); var audio = trigger.gameObject.AddComponent<AudioSource>();
        var steam = Scene.Obj("/geyserTrigger/steam").AddComponent<ParticleSystem>();
        Engine.Step(0.1f); trigger.SendMessage("OnTriggerEnter", player);
        Assert.True(steam.isPlaying); Assert.True(audio.isPlaying);
    }

    [Fact]
    public void FireStaysUprightAtItsParentsOrigin()
    {
        Scene.Reset();
        // The torch is moved and tilted so that an upright fire at the torch's origin is something
        // the test can actually tell apart.
        var torch = Scene.Obj("/torch"); torch.transform.position = new Vector3(1, 2, 3); torch.transform.rotation = Quaternion.Euler(40, 0, 20);
        var fire = Scene.Add<fireOrientUp>("/torch/fire"); fire.transform.localPosition = new Vector3(0, 1, 0);
        Engine.Step(0.1f);
        // The fire ends up at the torch's world position, not 1 unit above it, and within 0.01° of
        // no rotation.
        Assert.Equal(new Vector3(1, 2, 3), fire.transform.position); Assert.True(Quaternion.Angle(Quaternion.identity, fire.transform.rotation) < 0.01f);
    }

    [Fact]
    public void ObjectSoundFollowsSpeedAndFadesWhenStill()
    {
        Scene.Reset();
        var rock = Scene.Obj("/rock"); var body = rock.AddComponent<Rigidbody>(); var audio = rock.AddComponent<AudioSource>(); audio.volume = 0; rock.AddComponent<objectSound>();
        // A speed of 1 gives a volume of 0.5 after one frame.
        body.velocity = new Vector3(1, 0, 0); Engine.Step(0.1f); Assert.Equal(0.5f, audio.volume, 3);
        // Once the body is still, five frames are enough to bring the volume down to 0.
        body.velocity = Vector3.zero; Scene.Run(0.5f); Assert.Equal(0f, audio.volume);
    }

    [Fact]
    public void TrackFreezesASecondAfterLandingOnTerrain()
    {
        Scene.Reset();
        var track = Scene.Obj("/track"); track.AddComponent<Rigidbody>(); track.AddComponent<BoxCollider>(); track.AddComponent<trackAutoPosition>();
        var ground = Scene.Obj("/ground"); ground.tag = "Terrain";
        // The Collision is built by hand and carries a collider on an object tagged Terrain.
        Engine.Step(0.1f); track.SendMessage("OnCollisionEnter", new Collision { collider = ground.AddComponent<BoxCollider>() });
        // 0.5 s after landing the body is still there, and 1.2 s after landing the Rigidbody and
        // collider are gone.
        Scene.Run(0.5f); Assert.NotNull(track.rigidbody);
        Scene.Run(0.7f); Assert.Null(track.rigidbody); Assert.Null(track.collider);
    }

    [Fact]
    public void SunCastsSoftShadowsOnlyWhileTheWaterCameraRenders()
    {
        Scene.Reset();
        var sun = Scene.Obj("/SunPrimaryDay").AddComponent<Light>(); var cam = Scene.Add<fixWaterShadows>("/waterCamera");
        Engine.Step(0.1f);
        // Shadows are soft only between OnPreRender and OnPostRender of the water camera, and are
        // off after it.
        cam.SendMessage("OnPreRender"); Assert.Equal(LightShadows.Soft, sun.shadows);
        cam.SendMessage("OnPostRender"); Assert.Equal(LightShadows.None, sun.shadows);
    }

    [Fact]
    public void EnableObjectsShowsHiddenObjectsWhenThePlayerEnters()
    {
        Collider player = Player();
        var bridge = Scene.Obj("/bridge"); Scene.Obj("/bridge/plank");
        var trigger = Scene.Add<enableObjects>("/bridgeTrigger"); trigger.objectsToEnable = new[] { bridge.transform };
        // GameObject.Find returns only active objects, so the null here shows the bridge was
        // hidden after its first frame.
        Engine.Step(0.1f); Assert.Null(GameObject.Find("/bridge/plank"));
        trigger.SendMessage("OnTriggerEnter", player); Assert.NotNull(GameObject.Find("/bridge/plank"));
    }

    [Fact]
    public void DeleteObjectsRemovesItsTargetsWhenThePlayerEnters()
    {
        Collider player = Player();
        var rubble = Scene.Obj("/rubble"); var trigger = Scene.Add<deleteObjects>("/rubbleTrigger"); trigger.objectsToDelete = new[] { rubble.transform };
        // Unity's Destroy takes effect at the end of a frame, hence the extra step before the
        // lookup.
        Engine.Step(0.1f); trigger.SendMessage("OnTriggerEnter", player); Engine.Step(0.1f);
        Assert.Null(GameObject.Find("/rubble"));
    }

    [Fact]
    public void FadeOutObjectFadesTheWallAndItsLightWhenThePlayerEnters()
    {
        Collider player = Player();
        var wall = Scene.Obj("/dustWall"); var renderer = wall.AddComponent<MeshRenderer>(); wall.AddComponent<BoxCollider>();
        var glow = Scene.Obj("/wallGlow").AddComponent<Light>();
        var fade = Scene.Add<fadeOutObject>("/wallTrigger"); fade.fadeObject = wall; fade.fadeLight1 = glow.gameObject;
        Engine.Step(0.1f); fade.SendMessage("OnTriggerEnter", player); Engine.Step(0.1f);
        // The wall loses its collider in the first frame after entry, before the fade finishes.
        Assert.Null(wall.collider); Scene.Run(3f);
        // After 3 s the wall is fully transparent and the glow has dimmed into 0.1 to 0.3.
        Assert.Equal(0f, renderer.material.color.a); Assert.InRange(glow.intensity, 0.1f, 0.3f);
    }
}
