// The cutscenes: each one set off by its trigger or flag in a chapter scene (the example's player and
// camera rig), run to its end, with its effect on the world; a one-shot one does not play twice.
using System.Reflection;
using UnityEngine;
using Xunit;

public class CutsceneTests
{
    public CutsceneTests()
    {
        Scene.Reset();
        cameraShake.doShake = false; cameraShake.shakeDuration = 4f; MasterCamera.heatHaze = false;
        inventory.disableHeadlamp = false; inventory.enableHeadlamp = false; robotArmControl.robotArmMode = false;
        ChapterScenes.BuildCommon();
        GameObject cam = GameObject.Find("MC.Camera");
        foreach (var t in new[] { typeof(SunShafts), typeof(SSAOEffect), typeof(BloomAndLensFlares), typeof(DepthOfField34), typeof(Vignetting) }) cam.AddComponent(t);
    }

    static GameObject Player { get { return GameObject.Find("/Player"); } }
    static LPThirdPersonController Controller { get { return (LPThirdPersonController)Player.GetComponent("LPThirdPersonController"); } }
    static int placed;

    /// <summary>The cutscene's trigger object, its scene fields wired to objects of their own.</summary>
    static T Cutscene<T>(string name) where T : Component
    {
        var c = Scene.Add<T>("/triggers/" + name);
        c.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        c.gameObject.AddComponent<AudioSource>();
        Wire(c);
        return c;
    }

    /// <summary>Gives every unset Transform/GameObject field an object of its own at its own spot.</summary>
    static void Wire(Component c)
    {
        foreach (FieldInfo f in c.GetType().GetFields())
        {
            if (f.FieldType != typeof(Transform) && f.FieldType != typeof(GameObject) || f.GetValue(c) != null) continue;
            var o = Scene.Obj("/" + f.Name);
            if (o.GetComponent<AudioSource>() == null) { o.AddComponent<AudioSource>(); o.AddComponent<ParticleEmitter>().emit = false; o.AddComponent<ParticleSystem>(); }
            placed++;
            o.transform.position = new Vector3(placed % 7 * 3, 1 + placed % 3, 10 + placed % 5 * 2);
            f.SetValue(c, f.FieldType == typeof(Transform) ? (object)o.transform : o);
        }
    }

    /// <summary>The scene's physics: the player touches a trigger that still has a live, enabled collider.</summary>
    static void Enter(Component trigger)
    {
        Collider col = trigger.collider;
        if (col && col.enabled) trigger.gameObject.SendMessage("OnTriggerEnter", Player.collider);
    }

    /// <summary>After takes s the rig's scripts are off and the player frozen; after more s both are
    /// back, the rig follows the player again and the player walks.</summary>
    static void TakesAndHandsBack(float takes, float more)
    {
        GameObject rig = GameObject.Find("/MasterCameraRig");
        Scene.Run(takes);
        Assert.False(((Behaviour)rig.GetComponent("MasterCamera")).enabled || ((Behaviour)rig.GetComponent("MCScroll")).enabled);
        Assert.True(Controller.Frozen);
        Scene.Run(more);
        Assert.True(((Behaviour)rig.GetComponent("MasterCamera")).enabled && ((Behaviour)rig.GetComponent("MCScroll")).enabled);
        Assert.False(Controller.Frozen);
        Vector3 at = Player.transform.position;
        Input.SetAxis("Vertical", 1); Scene.Run(1); Input.SetAxis("Vertical", 0);
        Assert.True(Vector3.Distance(at, Player.transform.position) > 1);
        Assert.Equal(Player.transform.position, rig.transform.position);
    }

    static GameObject Rig { get { return GameObject.Find("/MasterCameraRig"); } }

    [Fact]
    public void SkeletonCutsceneKillsTheDevilAndTheCrewmateOnceAndGivesTheLog()
    {
        Scene.Obj("/astronautTwo").AddComponent<Animation>();
        var devil = Scene.Add<dustDevilActions>("/dustDevil");
        devil.gameObject.AddComponent<BoxCollider>(); devil.gameObject.AddComponent<Rigidbody>(); devil.gameObject.AddComponent<AudioSource>();
        Wire(devil);
        var cut = Cutscene<cutsceneSkeleton>("skeleton");
        cut.logFile.active = false; cut.exitMusic.active = false;
        Engine.Step(0.1f);

        Enter(cut);
        Scene.Run(1);
        Assert.False(devil.collider.enabled);
        Assert.Equal("KneelAndHelp", Player.animation.current);
        Assert.Equal(cut.cameraWaypoint.position, Rig.transform.position);
        TakesAndHandsBack(22, 10);
        Assert.Equal("lyingThenKilled", GameObject.Find("/astronautTwo").animation.current);
        Assert.True(cut.BigDustParticles2.particleEmitter.emit);
        Assert.True(cut.logFile.active && cut.exitMusic.active);
        Assert.Null(cut.GetComponent("cutsceneSkeleton"));
    }
}
