// Hazards that hurt or kill the player: each set off as the scene would, asserting what
// the player sees: the ragdoll above or through the ground, the blast, the push, the re-arming.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts with Player() to rebuild the chapter's common objects, then adds one hazard by
/// path, enters it with the player and checks the death, the ragdoll chosen and the hazard's reset
/// after fixed amounts of run time.
/// </summary>
public class HazardTests
{
    /// <summary>
    /// Set by Player() to the current test's /Player; being static, it holds the previous test's
    /// object until Player() runs again.
    /// </summary>
    static GameObject player;

    /// <summary>A chapter's common objects (player with its ragdoll prefabs, camera rig, first checkpoint).</summary>
    static void Player()
    {
        // Static flags are cleared by hand after the reset, so a carried Aelita, a saved respawn
        // point or an open menu or PDA from an earlier test does not carry over into how this one
        // dies or respawns.
        Scene.Reset();
        inventory.hasArm = inventory.carryAelita = false; respawnPoint.currentRespawn = null;
        pauseMenu.pauseEnabled = true; pauseMenu.showMenu = showHidePDA.pdaIsOpen = false;
        ChapterScenes.BuildCommon();
        player = GameObject.Find("/Player");
        // One step lets the common objects start before any hazard is added.
        Engine.Step(0.1f);
    }

    /// <summary>
    /// Looks up the spine of a spawned ragdoll clone; GameObject.Find returns null when no such
    /// clone exists, which the tests use to check that a ragdoll was spawned or has gone.
    /// </summary>
    static GameObject Spine(string ragdoll) { return GameObject.Find("/" + ragdoll + "(Clone)/Armature_001/master/spine_base"); }
    /// <summary>
    /// Emission starts off so a test can assert that a hazard turned it on.
    /// </summary>
    static Transform Emitter(string path) { var e = Scene.Add<ParticleEmitter>(path); e.emit = false; return e.transform; }
    /// <summary>
    /// Rocks start frozen, kinematic without gravity, and tagged, so a test can watch a hazard
    /// release them or put them back.
    /// </summary>
    static Rigidbody Rock(string path, string tag)
    {
        var body = Scene.Add<Rigidbody>(path);
        body.isKinematic = true; body.useGravity = false; body.tag = tag;
        return body;
    }

    [Fact]
    public void DeathWhileCarryingAelitaDropsHerRagdollTooUntilTheRespawn()
    {
        Player();
        inventory.carryAelita = true;
        // Setting hit points to 0 kills the player directly, with no hazard involved.
        player.GetComponent<characterDamage>().hitPoints = 0; Scene.Run(0.5f);
        Assert.True(Scene.Dead() && Spine("AelitaRagdoll") != null);
        // While Aelita's ragdoll is out her carried body is hidden; 10 seconds later the respawn
        // removes both ragdolls and shows the body again.
        Assert.False(GameObject.Find("/Aelita/Body").renderer.enabled);
        Scene.Run(10);
        Assert.False(Scene.Dead() || Spine("AelitaRagdoll") != null);
        Assert.True(GameObject.Find("/Aelita/Body").renderer.enabled);
        // carryAelita is static, so it is cleared here as well as in Player().
        inventory.carryAelita = false;
    }

    [Fact]
    public void PikeImpalesPlayerAboveGroundThenRearms()
    {
        Player();
        // The pike prefab needs an animation and a joint on Bone_002, since the spawned copy,
        // found as /stabbingPike, is expected to pin the flying ragdoll's spine to that joint.
        Scene.Add<Animation>("/pikePrefab"); Scene.Add<ConfigurableJoint>("/pikePrefab/Armature/Bone/Bone_001/Bone_002");
        var pike = Scene.Add<pikeActions>("/pikeTrap");
        pike.gameObject.AddComponent<AudioSource>();
        Emitter("/pikeTrap/DustParticles"); Emitter("/pikeTrap/BigDustParticles");
        pike.pike = Scene.Obj("/pikePrefab").transform; pike.vineDust = Emitter("/vineDust");
        var slide = Scene.Add<cliffRockslide>("/rockslide");
        slide.rockSlideSmallRock = Scene.Obj("/smallRock").transform;
        pike.resetObjects = new[] { slide.gameObject };
        Engine.Step(0.1f);
        // After the first step the rockslide's event is switched off and its rock moved to y -9,
        // so the pike's reset can be seen putting back event1Enabled and the position at zero.
        slide.event1Enabled = false; slide.rockSlideSmallRock.position = new Vector3(0, -9, 0);

        Scene.Enter(pike); Engine.Step(0.1f);
        Assert.True(Scene.Dead());
        Assert.True(GameObject.Find("/vineDust(Clone)").particleEmitter.emit);
        Assert.Same(Spine("PlayerRagdollFly").rigidbody, GameObject.Find("/stabbingPike/Armature/Bone/Bone_001/Bone_002").GetComponent<ConfigurableJoint>().connectedBody);
        // 5.3 seconds after the kill the spawned pike is gone and the reset objects are restored.
        Scene.Run(5.3f);
        Assert.Null(GameObject.Find("/stabbingPike"));
        Assert.True(slide.event1Enabled); Assert.Equal(Vector3.zero, slide.rockSlideSmallRock.position);
        // A second entry spawns the pike again, so the trap re-arms after its reset.
        Scene.Enter(pike); Engine.Step(0.1f);
        Assert.NotNull(GameObject.Find("/stabbingPike"));
        Scene.Run(5.3f);
        // With no pike or dust to spawn the reset still runs: event1Enabled is set again 5.4
        // seconds after entry.
        pike.pike = pike.vineDust = null; slide.event1Enabled = false;
        Scene.Enter(pike); Scene.Run(5.4f);
        Assert.True(slide.event1Enabled);
    }

    [Fact]
    public void DragUnderSinksPlayerThroughGroundAndSendsTheDustDevilBack()
    {
        Player();
        var devil = Scene.Add<dustDevilActions>("/dustDevil");
        devil.gameObject.AddComponent<AudioSource>(); devil.gameObject.AddComponent<SphereCollider>();
        devil.deathCollider = Scene.Obj("/dustDevil/deathCollider"); devil.rootsParent = Scene.Obj("/dustDevil/roots");
        devil.vortexParticles = Scene.Add<ParticleSystem>("/dustDevil/vortex").transform;
        devil.trailingParticles = Scene.Add<ParticleSystem>("/dustDevil/trail").transform;
        devil.rockParticles = Scene.Add<ParticleSystem>("/dustDevil/rocks").transform;
        // The dust devil starts at z 50; within 5 seconds of entering the start trigger it is
        // below z 45 with its sound playing.
        devil.transform.position = new Vector3(0, 0, 50);
        var start = Scene.Add<activateDustDevil>("/devilTrigger");
        start.targets = new[] { devil.gameObject };
        Scene.Add<Animation>("/vines"); Scene.Add<ConfigurableJoint>("/vines/Armature/Bone/Bone_001");
        var drag = Scene.Add<dragUnderActions>("/dragUnder");
        drag.gameObject.AddComponent<AudioSource>(); Emitter("/dragUnder/DustParticles"); Emitter("/dragUnder/BigDustParticles");
        // resetObjects lists the devil, so the drag under's reset is expected to send it back to
        // its start.
        drag.vines = Scene.Obj("/vines").transform; drag.vineDust = Emitter("/vineDust"); drag.resetObjects = new[] { devil.gameObject };
        Engine.Step(0.1f);

        Scene.Enter(start); Scene.Run(5f);
        Assert.True(devil.transform.position.z < 45 && devil.audio.isPlaying);
        Scene.Enter(drag); Scene.Run(0.5f);
        Assert.True(Scene.Dead());
        // The sinking ragdoll, not the flying one, is pinned to the spawned /entanglingVines
        // joint.
        Assert.Same(Spine("PlayerRagdollSink").rigidbody, GameObject.Find("/entanglingVines/Armature/Bone/Bone_001").GetComponent<ConfigurableJoint>().connectedBody);
        Scene.Run(10.2f);
        Assert.False(Scene.Dead());
        // 10.2 seconds after the kill the player has respawned and the devil is back at (0, 0,
        // 50).
        Assert.Equal(new Vector3(0, 0, 50), devil.transform.position);
        Scene.Enter(drag);
        // The vines are spawned at once on entry, with no step taken.
        Assert.NotNull(GameObject.Find("/entanglingVines"));
        Scene.Run(10.7f);
        // With vines and vineDust null the hazard still kills: the player is alive 10.7 seconds
        // after one entry and dead 0.5 seconds after the next.
        drag.vines = drag.vineDust = null;
        Scene.Enter(drag); Scene.Run(10.7f);
        Assert.False(Scene.Dead());
        Scene.Enter(drag); Scene.Run(0.5f);
        Assert.True(Scene.Dead());
    }

    [Fact]
    public void ZombieDragsPlayerThroughGroundAndANewZombieWaits()
    {
        Player();
        var zombie = Scene.Add<Animation>("/zombie").gameObject;
        // The zombie stands at (3, 0, 3) so its replacement can be checked to appear at the same
        // spot.
        zombie.transform.position = new Vector3(3, 0, 3);
        var hand = Scene.Add<zombieActions>("/zombie/hand");
        hand.gameObject.AddComponent<AudioSource>(); Emitter("/zombie/hand/DustParticles"); Emitter("/zombie/hand/BigDustParticles");
        // The joint sits at the tip of the arm's bone chain; the sinking ragdoll is expected to be
        // attached to it 1.6 seconds after entry.
        var bone = Scene.Add<ConfigurableJoint>("/zombie/ZombieArm/Bone_019/Bone_020/Bone_021/Bone_022/Bone_023/Bone_024/Bone_025/Bone_026/Bone_027");
        Scene.Add<MeshRenderer>("/zombie/FingersMesh"); Scene.Obj("/rootsWiggling1");
        Scene.Add<Animation>("/vines"); hand.vines = Scene.Obj("/vines").transform; hand.vineDust = Emitter("/vineDust");
        hand.zombiePrefab = Scene.Obj("/zombiePrefab").transform;
        Engine.Step(0.1f);

        Scene.Enter(hand); Scene.Run(1.6f);
        Assert.True(Scene.Dead());
        Assert.Same(Spine("PlayerRagdollSink").rigidbody, bone.connectedBody);
        Scene.Run(5f);
        // Five seconds later the object found at /zombie is a different one at the same position,
        // so a new zombie waits where the old one stood.
        var next = GameObject.Find("/zombie");
        Assert.True(next != zombie && next.transform.position == new Vector3(3, 0, 3));
    }

    [Fact]
    public void FlowerStrikesOnlyAPlayerWhoLingersAndReadiesAgain()
    {
        Player();
        var flower = Scene.Add<flowerActions>("/flower");
        flower.gameObject.AddComponent<Animation>(); Scene.Add<SkinnedMeshRenderer>("/flower/petals");
        var anchor = Scene.Add<ConfigurableJoint>("/flower/anchorPoint");
        Engine.Step(0.1f);

        // Leaving after 2 seconds and waiting 3 more does not kill, while staying 4.2 seconds
        // does, so the strike needs the player inside for more than 2 seconds.
        Scene.Enter(flower); Scene.Run(2f); flower.SendMessage("OnTriggerExit", player.collider); Scene.Run(3f);
        Assert.False(Scene.Dead());
        Scene.Enter(flower); Scene.Run(4.2f);
        Assert.True(Scene.Dead());
        Assert.Same(Spine("PlayerRagdollFly").rigidbody, anchor.connectedBody);
        // 6 seconds after the kill the player is back and the flower plays FlowerReady, ready to
        // strike again.
        Scene.Run(6f);
        Assert.True(flower.animation.IsPlaying("FlowerReady") && !Scene.Dead());
    }

    [Fact]
    public void LavaFountainBurnsPlayerUntilARockPlugsIt()
    {
        Player();
        // Each fountain is a trigger box with a big and a small lava emitter under it.
        lavaFountain Fountain(string n)
        {
            var f = Scene.Add<lavaFountain>("/" + n);
            f.gameObject.AddComponent<AudioSource>(); f.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            Emitter("/" + n + "/bigWater/lava"); Emitter("/" + n + "/smallWater/lava");
            return f;
        }
        var lava = Fountain("lava1"); var other = Fountain("lava2");
        lava.transform.position = new Vector3(10, 0, 0); other.transform.position = new Vector3(20, 0, 0);
        // The two fountains name each other as connectedGeyser, and only lava1 starts with the big
        // flow on.
        lava.connectedGeyser = other.gameObject; other.connectedGeyser = lava.gameObject; lava.bigWaterFlow = true;
        Engine.Step(0.1f);

        Scene.Enter(lava); Scene.Run(0.2f);
        Assert.True(Scene.Dead());
        // The fire effect is expected as a child of the flying ragdoll's spine.
        Assert.NotNull(Spine("PlayerRagdollFly").transform.Find("fire(Clone)"));
        var rock = Rock("/boulder", "Pushable");
        // A rock tagged Pushable staying in the trigger plugs it: the big flow moves to the
        // connected fountain, and the plugged fountain's collider and the rock's rigidbody are
        // destroyed, which Unity's object test reports as false.
        lava.SendMessage("OnTriggerStay", rock.gameObject.AddComponent<SphereCollider>()); Engine.Step(0.1f);
        Assert.True(!lava.bigWaterFlow && other.bigWaterFlow);
        Assert.True(!lava.collider && !rock.gameObject.rigidbody);
    }

    [Fact]
    public void RockDeathBlastsPlayerResetsTumblingRocksAndRearmsTheirTrigger()
    {
        Player();
        var rock = Rock("/tumbleRock", "tumbleRocks");
        // The starting point (5, 10, 0) is what the rock death's reset is expected to restore.
        rock.transform.position = new Vector3(5, 10, 0);
        rock.gameObject.AddComponent<physicsActions>();
        var slide = Scene.Add<bj>("/rockTrigger");
        slide.gameObject.AddComponent<earthquake>(); slide.gameObject.AddComponent<AudioSource>();
        slide.targets = new[] { rock.gameObject };
        var death = Scene.Add<rockDeath>("/rockDeath");
        // A blast power of 2 is expected to throw the flying ragdoll upward, and resetObjects
        // names the rock trigger so the reset reaches it.
        death.explosiveBlastPower = 2; death.resetObjects = new[] { slide.gameObject };
        Engine.Step(0.1f);

        Scene.Enter(slide); Engine.Step(0.1f);
        Assert.True(!rock.isKinematic && rock.useGravity);
        // The rock is moved and given a falling velocity so its reset to kinematic, zero velocity
        // and the start position shows up.
        rock.transform.position = new Vector3(0, 1, 0); rock.velocity = new Vector3(0, -5, 0);
        Scene.Enter(death); Engine.Step(0.1f);
        Assert.True(Scene.Dead() && Spine("PlayerRagdollFly").rigidbody.velocity.y > 0);
        Assert.True(rock.isKinematic && rock.velocity == Vector3.zero && rock.transform.position == new Vector3(5, 10, 0));
        Scene.Enter(slide);
        Assert.True(rock.isKinematic);
        Scene.Run(5f);
        Scene.Enter(slide);
        Assert.False(rock.isKinematic);
    }

    [Fact]
    public void WalkwayCrumblesRockByRockThenSettles()
    {
        Player();
        var walkway = Scene.Add<walkwayCrumble>("/walkwayTrigger");
        walkway.gameObject.AddComponent<AudioSource>();
        Emitter("/Walkway/crumbleDust"); var ground = Emitter("/Walkway/crumbleDustGrnd").particleEmitter;
        var rocks = new Rigidbody[6];
        // Six rocks named crumbleRock2 to crumbleRock7, each with its own enableCrumble component.
        for (int i = 0; i < 6; i++) { rocks[i] = Rock("/Walkway/crumbleRock" + (i + 2), "Untagged"); rocks[i].gameObject.AddComponent<enableCrumble>(); }
        Engine.Step(0.1f);

        Scene.Enter(walkway); Engine.Step(0.1f);
        // 0.1 seconds in, only the first rock has fallen and the last is still frozen, so the
        // rocks go in turn; by 0.7 seconds all have been released.
        Assert.True(!rocks[0].isKinematic && rocks[0].useGravity && rocks[5].isKinematic);
        Scene.Run(0.6f);
        Assert.All(rocks, r => Assert.False(r.isKinematic));
        Scene.Run(2f);
        // Ground dust starts by 2.7 seconds, and by 5.2 seconds every rock is kinematic without
        // gravity again.
        Assert.True(ground.emit);
        Scene.Run(2.5f);
        Assert.All(rocks, r => Assert.True(r.isKinematic && !r.useGravity));
    }

    [Fact]
    public void GeyserLiftsAndWindPushesThePlayer()
    {
        Player();
        var controller = player.GetComponent<LPThirdPersonController>();
        var geyser = Scene.Add<geyser>("/geyser");
        // The geyser is stretched to height 10 and has its big flow on.
        geyser.transform.localScale = new Vector3(1, 10, 1); geyser.bigWaterFlow = true; geyser.gameObject.AddComponent<AudioSource>();
        Emitter("/geyser/bigWater/water"); Emitter("/geyser/smallWater/water");
        var wind = Scene.Add<blowingWind>("/wind");
        wind.transform.localScale = new Vector3(1, 1, 10);
        Engine.Step(0.1f);

        var before = player.transform.position;
        geyser.SendMessage("OnTriggerStay", player.collider);
        // The lift happens within the OnTriggerStay call itself, with no step taken, and sets
        // geyserFall on the controller.
        Assert.True(player.transform.position.y > before.y && controller.geyserFall);
        geyser.SendMessage("OnTriggerExit", player.collider);
        // The wind is moved onto the player and stretched to 10 along z; one stay pushes the
        // player toward negative x and z and sets stumbleBackwards.
        before = wind.transform.position = player.transform.position;
        wind.SendMessage("OnTriggerStay", player.collider);
        Assert.True(player.transform.position.x < before.x && player.transform.position.z < before.z && controller.stumbleBackwards);
        wind.SendMessage("OnTriggerExit", player.collider);
        // Leaving both triggers clears both controller flags.
        Assert.False(controller.geyserFall || controller.stumbleBackwards);
    }

    [Fact]
    public void RootGirlSetsOffTheRootBlastWhosePikesTurnSolidUntilRearmed()
    {
        Player();
        var blast = Scene.Add<rootBlast>("/rootBlast");
        blast.gameObject.AddComponent<AudioSource>();
        foreach (var n in new[] { "rootDust1", "rootDust2", "rootDust3" }) Scene.Add<ParticleSystem>("/rootBlast/" + n);
        Scene.Add<Animation>("/rootBlast/pikeBig1"); var spike = Scene.Add<BoxCollider>("/rootBlast/pikeBig1/spike");
        var roots = Scene.Add<Animation>("/rootBlast/rootsWiggling1").gameObject;
        // The spike and the roots start as triggers, so they can be seen turning solid once the
        // blast has played.
        roots.AddComponent<SkinnedMeshRenderer>(); roots.AddComponent<BoxCollider>().isTrigger = spike.isTrigger = true;
        Scene.Add<Animation>("/rootGirl");
        var girl = Scene.Add<rootGirlAnimate>("/rootGirlTrigger");
        girl.rootsAssemble = true; girl.rootBlastToTrigger = blast.transform;
        Engine.Step(0.1f);

        Scene.Enter(girl);
        // The girl's assemble animation starts at once on entry; the pike's stab follows by 1.2
        // seconds, and both colliders are solid by 2.2.
        Assert.True(GameObject.Find("/rootGirl").animation.IsPlaying("RootGirlAssemble"));
        Scene.Run(1.2f);
        Assert.True(blast.transform.Find("pikeBig1").animation.IsPlaying("pikeStab1"));
        Scene.Run(1f);
        Assert.False(spike.isTrigger || roots.collider.isTrigger);
        // The reactivate message puts the spike back to a trigger, and after re-entry it is solid
        // again within 2.5 seconds.
        blast.SendMessage("reactivate"); girl.SendMessage("reactivate");
        Assert.True(spike.isTrigger);
        Scene.Enter(girl); Scene.Run(2.5f);
        Assert.False(spike.isTrigger);
    }

    [Fact]
    public void RockslidesAndTheRingBlastThrowRocksUnderPhysics()
    {
        Player();
        var slide = Scene.Add<rockSlideTrigger>("/rockSlide");
        // The quake rocks start with mesh colliders, and the fuel and spawnpoint colliders start
        // disabled.
        slide.quakeRock = Scene.Add<MeshCollider>("/quakeRock1").gameObject; slide.quakeRock2 = Scene.Add<MeshCollider>("/quakeRock2").gameObject;
        slide.deathTrigger = Scene.Obj("/rockDeathTrigger");
        slide.rockSlideDust1 = Emitter("/dust1").gameObject; slide.rockSlideDust2 = Emitter("/dust2").gameObject;
        (slide.jpFuel = Scene.Add<BoxCollider>("/jpFuel").gameObject).collider.enabled = false;
        (slide.spawnpoint = Scene.Add<BoxCollider>("/spawnpoint").gameObject).collider.enabled = false;
        var ring = Scene.Add<ringBlast>("/ringBlast");
        ring.gameObject.AddComponent<AudioSource>();
        var pieces = new[] { Scene.Obj("/wall1"), Scene.Obj("/wall2") };
        // Both wall pieces carry the blastGroup1 tag that the ring blast is expected to act on.
        foreach (var p in pieces) p.tag = "blastGroup1";
        Engine.Step(0.1f);

        Scene.Enter(slide); Scene.Enter(ring); Scene.Run(0.3f);
        // 0.3 seconds after entry the first quake rock is moving and the second has a rigidbody of
        // mass 10.
        Assert.True(slide.quakeRock.rigidbody.velocity.magnitude > 0 && slide.quakeRock2.rigidbody.mass == 10);
        Scene.Run(3.4f);
        // By 3.7 seconds the death trigger is gone, spawnpoint and fuel are enabled, the first
        // quake rock's collider is a BoxCollider and the rockSlideTrigger component has been
        // destroyed.
        Assert.True(!GameObject.Find("/rockDeathTrigger") && slide.spawnpoint.collider.enabled && slide.jpFuel.collider.enabled);
        Assert.True(slide.quakeRock.collider is BoxCollider && !slide);
        Scene.Run(0.8f);
        // By 4.5 seconds the second wall is thrown toward negative z, and by 9.7 both walls'
        // rigidbodies and the ringBlast component are gone.
        Assert.True(pieces[1].rigidbody.velocity.z < 0);
        Scene.Run(5.2f);
        Assert.True(!pieces[0].rigidbody && !pieces[1].rigidbody && !ring);
    }

    [Fact]
    public void LightningFlickersMonolithFlashesAndRootsStir()
    {
        Player();
        var tesla = Scene.Add<teslaLightning>("/tesla");
        // The tesla light starts at intensity 0 so any flicker shows as a positive value.
        tesla.gameObject.AddComponent<Light>().intensity = 0; tesla.gameObject.AddComponent<ParticleSystem>(); tesla.gameObject.AddComponent<AudioSource>();
        var monolith = Scene.Add<MonolithDeathLight>("/monolith");
        monolith.blastLight = Scene.Add<Light>("/blastLight").transform;
        var wiggle = Scene.Add<Animation>("/wiggleRoots");
        wiggle["idleWiggles"].wrapMode = WrapMode.Loop; wiggle.gameObject.AddComponent<wiggleRootsActions>();
        var trap = Scene.Add<rootGirlTrap>("/rootGirlTrap");
        trap.gameObject.AddComponent<Animation>(); trap.gameObject.AddComponent<BoxCollider>(); trap.gameObject.AddComponent<AudioSource>();
        var dust = Emitter("/rootGirlTrap/DustParticles").particleEmitter;
        Engine.Step(0.1f);

        // Setting lightActive and entering the monolith and the trap together lets one short run
        // check all three.
        tesla.lightActive = true; Scene.Enter(monolith); Scene.Enter(trap); Scene.Run(0.04f, 0.02f);
        Assert.True(tesla.particleSystem.isPlaying && tesla.light.intensity > 0 && monolith.blastLight.light.intensity < 5);
        // The fast assemble plays first while the trap's dust waits; after 7 seconds the dust
        // emits, the trap's collider is removed and the blast light has dropped below 0.
        Assert.True(trap.animation.IsPlaying("RootGirlAssembleFast") && !dust.emit);
        Scene.Run(7f);
        Assert.True(monolith.blastLight.light.intensity < 0 && dust.emit && !trap.collider);
        // The wiggling roots keep looping idleWiggles through all of this.
        Assert.True(wiggle.IsPlaying("idleWiggles"));
    }
}
