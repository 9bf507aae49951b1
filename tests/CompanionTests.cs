// The companion (issue 4): Aelita walks and runs to her waypoints, waits and gestures as triggers
// tell her, and the cutscenes around her hand the player and the camera back when they end.
using UnityEngine;
using Xunit;

public class CompanionTests
{
    const string Rig = "/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint";
    static GameObject player, aelita;

    /// <summary>A chapter's player, camera rig and Aelita standing at the origin.</summary>
    static AI Chapter()
    {
        Scene.Reset();
        AI.curWayPoint = null; AI.stopRotating = false; inventory.carryAelita = false; cameraShake.doShake = false;
        Scene.Add<Camera>(Rig + "/MC.Scroller/MC.Camera").tag = "MainCamera";
        Scene.Add<MasterCamera>("/MasterCameraRig"); Scene.Add<MCScroll>("/MasterCameraRig");
        player = Scene.Obj("/Player");
        player.AddComponent<CharacterController>(); player.AddComponent<Animation>(); player.AddComponent<AudioSource>();
        player.transform.position = new Vector3(0, 0, -3);
        Scene.Obj("/Player/Armature_001/master/spine_base");
        foreach (var n in new[] { "Footsteps", "FootstepsWalk" }) Scene.Add<AudioSource>("/Player/" + n);
        foreach (var n in new[] { "BootDust", "landingDust" }) Scene.Add<ParticleEmitter>("/Player/" + n);
        foreach (var n in new[] { "Jet1", "Jet2" }) Scene.Add<ParticleRenderer>("/Player/" + n);
        Scene.Add<ParticleSystem>("/Player/jetFailDust"); Scene.Add<Light>("/Player/JetLight");
        foreach (var n in new[] { "basicVisor", "reflectiveVisor" }) Scene.Add<SkinnedMeshRenderer>("/Player/" + n);
        var controller = player.AddComponent<LPThirdPersonController>();
        foreach (var a in new[] { "idle", "walk", "stagger", "run", "jumpPose", "landing", "landingHard", "pickUpObject", "holdingObject", "holdingAelita" })
            typeof(LPThirdPersonController).GetField(a + "Animation").SetValue(controller, new AnimationClip { name = a });
        aelita = Scene.Obj("/Aelita");
        aelita.AddComponent<CharacterController>(); aelita.AddComponent<Animation>();
        var ai = aelita.AddComponent<AI>();
        Engine.Step(0.1f);
        return ai;
    }

    static Transform At(string path, float x, float y, float z)
    {
        var t = Scene.Obj(path).transform;
        t.position = new Vector3(x, y, z);
        return t;
    }

    static AutoWayPoint WayPoint(string name, float x, float z)
    {
        return At("/wayPoints/" + name, x, 0, z).gameObject.AddComponent<AutoWayPoint>();
    }

    /// <summary>A trigger zone with its collider and sound, as the scene holds it.</summary>
    static T Trigger<T>(string name) where T : Component
    {
        var t = Scene.Add<T>("/triggers/" + name);
        t.gameObject.AddComponent<BoxCollider>(); t.gameObject.AddComponent<AudioSource>();
        return t;
    }

    static void Enter(Component trigger) { trigger.SendMessage("OnTriggerEnter", player.collider); }

    static float Ground(Transform a, Transform b) { Vector3 d = a.position - b.position; d.y = 0; return d.magnitude; }

    static bool Frozen() { return player.GetComponent<LPThirdPersonController>().Frozen; }

    static bool CameraHandedBack()
    {
        return GameObject.Find("/MasterCameraRig").GetComponent<MasterCamera>().enabled && GameObject.Find("/MasterCameraRig").GetComponent<MCScroll>().enabled;
    }

    [Fact]
    public void CustomActionZonesSendAelitaWalkingThenRunningToTheirWayPoints()
    {
        Chapter();
        var walk = Trigger<CustomAction>("walkZone");
        walk.newWayPoint = WayPoint("bridge", 0, 6).transform;
        var run = Trigger<CustomAction>("runZone");
        run.newWayPoint = WayPoint("cave", 10, 6).transform; run.startWalking = false; run.startRunning = true;
        Engine.Step(0.1f);

        Enter(walk); Scene.Run(1);
        Assert.Equal("WalkCycle1", aelita.animation.current);
        Assert.InRange(aelita.transform.position.z, 1, 2);
        Scene.Run(3);
        Assert.True(Ground(aelita.transform, walk.newWayPoint) < 0.5f);
        Assert.Equal("Standing", aelita.animation.current);

        Enter(run); Scene.Run(1);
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
        AI.curWayPoint = WayPoint("ledge", 0, 20);
        var direction = Trigger<giveDirection>("waitHere");
        direction.tellPlayerWaitBrief = true; direction.waitTime = 2; direction.nextAction = "Run";
        Engine.Step(0.1f);

        Enter(direction); Scene.Run(1.5f);
        Assert.Equal("AelitaWaitBrief", aelita.animation.current);
        Assert.Equal(Vector3.zero, aelita.transform.position);
        Scene.Run(1.5f);
        Assert.Equal("RunCycle1", aelita.animation.current);
        Assert.True(aelita.transform.position.z > 2);
    }
}
