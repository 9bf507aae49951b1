// Player abilities: oxygen, jet pack, robot arm and the zones that change how the player
// moves, each set off as the scene would, asserting what the player sees.
using UnityEngine;
using Xunit;

/// <summary>
/// Most tests build a fresh chapter scene through Player(), add the component under test at a named
/// path, step the engine once, then drive input and time and check what shows: the alert label, the
/// current animation, positions, renderers and cameras. Static flags of the game's scripts
/// (inventory, respawnPoint, pauseMenu, robotArmControl) keep their values from one test to the
/// next, so Player clears them before building. The static player field points at the object the
/// latest Player() call found, and the assertions read it. Each test adds and configures its parts
/// first, then steps, then enters the triggers.
/// </summary>
public class AbilityTests
{
    /// <summary>
    /// Set by Player() and read by every test after it; being static, it holds whatever the last
    /// Player() call found.
    /// </summary>
    static GameObject player;

    /// <summary>A chapter's common objects (player, camera rig, checkpoint) and an alert display.</summary>
    static LPThirdPersonController Player(System.Action<GameObject> beforeStart = null)
    {
        // Static fields are not cleared by Scene.Reset, so this line clears them by hand: an
        // earlier test may have given the arm, left arm mode on or opened the menu.
        Scene.Reset();
        inventory.hasArm = inventory.canUseArm = inventory.disableArm = inventory.carryAelita = false;
        // showMenu false with pauseEnabled true leaves the pause menu closed but still able to
        // open.
        respawnPoint.currentRespawn = null; pauseMenu.showMenu = false; pauseMenu.pauseEnabled = true;
        robotArmControl.robotArmMode = false;
        ChapterScenes.BuildCommon();
        // The alert gets its AudioSource, label and tween object before the first Engine.Step;
        // Alert() later reads the text of that label.
        var alert = Scene.Add<alertMsg>("/HUD/alert"); alert.gameObject.AddComponent<AudioSource>();
        alert.alertLabel = Scene.Add<UILabel>("/HUD/alert/label").gameObject; alert.tween = Scene.Obj("/HUD/alert/tween");
        player = GameObject.Find("/Player");
        // The arm mesh starts hidden, so the robot arm test can show that getting the arm turns it
        // on.
        Scene.Obj("/Player/Armature_001/master/spine_base/robotArmAnimated/armMesh").renderer.enabled = false;
        // beforeStart runs after the scene is built but before the first step, so a change to the
        // player is in place before his scripts first update.
        if (beforeStart != null) beforeStart(player);
        Engine.Step(0.1f);
        return player.GetComponent<LPThirdPersonController>();
    }

    static string Alert() { return Scene.Label("/HUD/alert/label"); }

    [Fact]
    public void LowOxygenMakesThePlayerStaggerUntilARefillStation()
    {
        var walker = Player();
        var lowOx = Scene.Add<lowOxygen>("/lowOxZone");
        var station = Scene.Add<giveOxygen>("/oxStation");
        // The zones are stepped once before the player is sent into them.
        Engine.Step(0.1f);
        Scene.Enter(lowOx); Input.SetAxis("Vertical", 1); Scene.Run(1f);
        Assert.Equal("Oxygen low: find an oxygen source", Alert());
        Assert.Equal("Stagger", player.animation.current);
        float ground = player.transform.position.y;
        // Holding Jump for 0.3 s must leave the height exactly unchanged: with low oxygen the
        // player cannot jump.
        Input.SetButton("Jump", true); Scene.Run(0.3f);
        Assert.Equal(ground, player.transform.position.y);
        // The station ends the stagger and clears walkOnly, which the test reads through the
        // controller that Player() returned.
        Scene.Enter(station); Scene.Run(0.5f);
        Assert.Equal("Oxygen restored", Alert());
        Assert.Equal("Walk", player.animation.current);
        Assert.False(walker.walkOnly);
    }

    [Fact]
    public void InstantOxDeathAndRunningOutKillOnlyWhileOxygenIsLow()
    {
        Player();
        ((oxygenLevels)player.GetComponent("oxygenLevels")).lowOxTime = 10f;
        var deathZone = Scene.Add<instantOxDeath>("/ventZone");
        var lowOx = Scene.Add<lowOxygen>("/lowOxZone");
        var lowOx2 = Scene.Add<lowOxygen>("/lowOxZone2");
        Engine.Step(0.1f);
        // The vent zone alone, with normal oxygen, must not kill over two 0.1 s steps.
        Scene.Enter(deathZone); Engine.Step(0.1f); Engine.Step(0.1f);
        Assert.False(Scene.Dead());
        // The same vent entered after a low-oxygen zone kills within two 0.1 s steps.
        Scene.Enter(lowOx); Engine.Step(0.1f); Scene.Enter(deathZone); Engine.Step(0.1f); Engine.Step(0.1f);
        Assert.True(Scene.Dead());
        // Six seconds later Scene.Dead() is false again; the second zone then starts the
        // out-of-oxygen count afresh.
        Scene.Run(6f);
        Assert.False(Scene.Dead());
        Scene.Enter(lowOx2); Scene.Run(9f);
        Assert.False(Scene.Dead());
        Scene.Run(1.5f);
        Assert.True(Scene.Dead());
    }

    [Fact]
    public void JetPackGivesFlightWithParticlesOnThrustAndDepletes()
    {
        var flyer = Player();
        var pickUp = Scene.Add<giveJetPack>("/jetPackZone");
        // With sw false this zone drains the pack instead: it shows the depleted alert and clears
        // canJet.
        var empty = Scene.Add<giveJetPack>("/jetPackEmptyZone"); empty.sw = false;
        Engine.Step(0.1f);
        Scene.Enter(pickUp); Engine.Step(0.1f);
        Assert.Equal("Jetpack refuelled", Alert());
        float top = 0;
        // Twelve 0.05 s steps (0.6 s) press Jump on steps 0, 3, 6 and 9 only; the emitter must
        // stay on through all twelve, and the highest point must pass 3 units.
        for (int i = 0; i < 12; i++)
        {
            Input.SetButton("Jump", i % 3 == 0); Engine.Step(0.05f);
            top = Mathf.Max(top, player.transform.position.y);
            Assert.True(Scene.Obj("/Player/Jet1").GetComponent<ParticleEmitter>().emit);
        }
        Assert.True(top > 3f);
        // One second with Jump released turns the jet particles off.
        Input.SetButton("Jump", false); Scene.Run(1f);
        Assert.False(Scene.Obj("/Player/Jet1").GetComponent<ParticleEmitter>().emit);
        Scene.Enter(empty); Engine.Step(0.1f);
        Assert.Equal("Jetpack fuel depleted", Alert());
        Assert.False(flyer.canJet);
    }

    [Fact]
    public void RobotArmIsGivenInItsCutsceneAndDeploysOnlyInAZone()
    {
        Player();
        // The BoxCollider and all four waypoints and the prop are set before the first step.
        var cutscene = Scene.Add<cutsceneRobotArm>("/robotArmCutscene"); cutscene.gameObject.AddComponent<BoxCollider>();
        cutscene.cameraWaypoint = Scene.Obj("/camPoint1").transform; cutscene.cameraWaypoint2 = Scene.Obj("/camPoint2").transform;
        cutscene.cameraWaypoint3 = Scene.Obj("/camPoint3").transform; cutscene.playerWaypoint = Scene.Obj("/playerPoint").transform;
        cutscene.robotArmObject = Scene.Obj("/robotArmProp");
        Engine.Step(0.1f);
        // Entered twice 0.2 s apart, then run 7.8 s (8 s in all): the alert, the 0.3 near clip
        // plane, the destroyed prop and the visible arm mesh all show the cutscene has finished.
        Scene.Enter(cutscene); Scene.Run(0.2f); Scene.Enter(cutscene); Scene.Run(7.8f);
        Assert.Equal("Robot arm acquired", Alert());
        Assert.Equal(0.3f, GameObject.Find("MC.Camera").camera.nearClipPlane);
        Assert.Null(GameObject.Find("/robotArmProp"));
        Assert.True(Scene.Obj("/Player/Armature_001/master/spine_base/robotArmAnimated/armMesh").renderer.enabled);
        // Pressing Arm outside a deploy zone leaves arm mode off even after 5 s.
        Scene.Press("Arm"); Scene.Run(5f);
        Assert.False(robotArmControl.robotArmMode);
        // DeployArm returns the transform the arm steers; Horizontal at 1 for 0.5 s must bring it
        // to x = 0.5, checked to three decimals.
        Transform target = Scene.DeployArm();
        Assert.True(robotArmControl.robotArmMode);
        Assert.Equal(5f, GameObject.Find("Arm/clawLamp").light.intensity);
        Assert.True(GameObject.Find("/Player/RobotArmMainCamera").camera.enabled && GameObject.Find("sideCamera").camera.enabled);
        Input.SetAxis("Horizontal", 1); Scene.Run(0.5f);
        Assert.Equal(0.5f, target.position.x, 3);
        // Arm pressed twice 0.2 s apart, then 5 s: arm mode must end up off.
        Scene.Press("Arm"); Scene.Run(0.2f); Scene.Press("Arm"); Scene.Run(5f);
        Assert.False(robotArmControl.robotArmMode);
    }

    [Fact]
    public void MineralIsCountedOnceAndHidden()
    {
        Player();
        // The renderer sits on the parent rock and the mineral script on its child, so the pickup
        // must hide its parent's renderer.
        var rock = Scene.Add<MeshRenderer>("/mineralRock");
        var pickUp = Scene.Add<mineral>("/mineralRock/pickUp");
        Engine.Step(0.1f);
        // Entered twice, yet the count reads 1/6: the second entry adds nothing.
        Scene.Enter(pickUp); Engine.Step(0.1f); Scene.Enter(pickUp); Engine.Step(0.1f);
        Assert.Equal("Mineral collected (1/6)", Alert());
        Assert.False(rock.enabled);
    }

    [Fact]
    public void ForceWalkOnlyZonesMakeThePlayerStaggerAndLetHimRunAgain()
    {
        var walker = Player();
        // Naming /oldZone as destroyOtherObject means entering the stagger zone must remove that
        // object.
        var stagger = Scene.Add<forceWalkOnly>("/staggerZone"); stagger.makeStagger = true; stagger.destroyOtherObject = Scene.Obj("/oldZone");
        var free = Scene.Add<forceWalkOnly>("/runZone"); free.enableRunning = true;
        Engine.Step(0.1f);
        Scene.Enter(stagger); Input.SetAxis("Vertical", 1); Scene.Run(1f);
        Assert.Equal("Stagger", player.animation.current);
        Assert.Null(GameObject.Find("/oldZone"));
        Scene.Enter(free); Scene.Run(0.5f);
        Assert.Equal("Walk", player.animation.current);
        Assert.False(walker.walkOnly);
    }

    [Fact]
    public void LimitRigidbodySpeedCapsSpeedKeepingDirection()
    {
        Scene.Reset();
        // No player is needed: only a Rigidbody carrying limitRigidbodySpeed.
        var body = Scene.Add<Rigidbody>("/boulder"); body.gameObject.AddComponent<limitRigidbodySpeed>();
        // The start velocity (0, -12, 16) has length 20; one step must leave (0, -6, 8), length 10
        // in the same direction, each part halved.
        body.velocity = new Vector3(0, -12, 16);
        Engine.Step(0.1f);
        Assert.True(body.velocity == new Vector3(0, -6, 8));
    }

    [Fact]
    public void RepelPlayerPushesTheWalkerBack()
    {
        Player();
        var repel = Scene.Add<repelPlayer>("/forceField"); repel.blastPower = 6;
        Engine.Step(0.1f);
        Input.SetAxis("Vertical", 1); Scene.Run(1f);
        float reached = player.transform.position.z;
        Assert.True(reached > 1);
        // With input released, the field must push the player more than one unit back from the
        // farthest z reached.
        Scene.Enter(repel); Input.SetAxis("Vertical", 0); Scene.Run(1.5f);
        Vector3 stood = player.transform.position;
        Assert.True(stood.z < reached - 1);
        // A second entry while standing still must not move him at all.
        Scene.Enter(repel); Scene.Run(1f);
        Assert.Equal(stood, player.transform.position);
        Input.SetAxis("Vertical", 1); Scene.Run(1f);
        float again = player.transform.position.z;
        // The last push is run with a second argument of 0.02, and must cover the same distance as
        // the first push, within 0.5 units.
        Scene.Enter(repel); Input.SetAxis("Vertical", 0); Scene.Run(1.5f, 0.02f);
        Assert.Equal(reached - stood.z, again - player.transform.position.z, 0.5f);
    }

    [Fact]
    public void APlayerMissingAnAnimationClipStillWalks()
    {
        // runAnimation is cleared before the first step; walking must still move him past z = 1 in
        // a second.
        Player(p => p.GetComponent<LPThirdPersonController>().runAnimation = null);
        Input.SetAxis("Vertical", 1); Scene.Run(1f);
        Assert.True(player.transform.position.z > 1);
    }

    [Fact]
    public void AJumpRisesAndLandsAndALongFallKills()
    {
        Player();
        float top = 0;
        // Thirty 0.05 s steps (1.5 s) with Jump on the first only: the peak must fall between 1.4
        // and 2, and he must be back at y = 0 and alive.
        for (int i = 0; i < 30; i++)
        {
            Input.SetButton("Jump", i == 0); Engine.Step(0.05f);
            top = Mathf.Max(top, player.transform.position.y);
        }
        Assert.InRange(top, 1.4f, 2f);
        Assert.Equal(0, player.transform.position.y);
        Assert.False(Scene.Dead());
        // Dropped from y = 20, he must be dead within 2 s.
        player.transform.position = new Vector3(0, 20, 0); Scene.Run(2f);
        Assert.True(Scene.Dead());
    }

    [Fact]
    public void TheCameraComesInBeforeAWallBehindIt()
    {
        Player();
        Scene.Run(1f);
        Transform scroller = GameObject.Find("MC.Scroller").transform;
        Assert.True(scroller.localPosition.z < -4);
        // The wall is centred at z = -2.6 and 0.2 thick, so it spans -2.7 to -2.5; after 3 s the
        // scroller's local z must read -2.5 to one decimal, the wall's face nearer the player.
        Scene.Add<BoxCollider>("/wall").bounds = new Bounds(new Vector3(0, 0, -2.6f), new Vector3(20, 20, 0.2f));
        Scene.Run(3f);
        Assert.Equal(-2.5f, scroller.localPosition.z, 1);
    }
}
