// The objects of a chapter scene, built when Application.LoadLevel names it: /Player with its
// controller, damage, inventory and lamps, /Aelita, the /MasterCameraRig camera rig, and the
// level's triggers (its first checkpoint, a checkpoint further on, an environment trigger).
using System;
using UnityEngine;

public static class ChapterScenes
{
	static GameObject Make (string name, GameObject parent, params Type[] components)
	{
		return OpeningScene.Make(name, parent, components);
	}

	static AnimationClip Clip (string name)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		return clip;
	}

	public static void Build (string level)
	{
		if (level == "landingSite")
		{
			BuildCommon();
		}
		if (level == "startOver")
		{
			OpeningScene.Make("startOverScript", null, typeof(startOverStartScript));
		}
	}

	/// <summary>What every chapter scene holds.</summary>
	public static void BuildCommon ()
	{
		GameObject rig = Make("MasterCameraRig", null);
		GameObject scroller = Make("MC.Scroller", Make("MC.RotationPoint", Make("MC.StraferPoint", Make("MC.LocationAdjustment", rig))));
		scroller.transform.localPosition = new Vector3(0, 0, -5);
		Make("MC.Camera", scroller, typeof(Camera), typeof(GlobalFog)).tag = "MainCamera";

		GameObject player = Make("Player", null, typeof(CharacterController), typeof(Animation), typeof(AudioSource));
		GameObject spine = Make("spine_base", Make("master", Make("Armature_001", player)));
		Make("spine_middle", spine);
		Make("holdPoint", spine);
		Make("armMesh", Make("robotArmAnimated", spine), typeof(MeshRenderer));
		Make("pickUpArea", player, typeof(BoxCollider), typeof(pickUpObjects)).collider.isTrigger = true;
		Make("Footsteps", player, typeof(AudioSource));
		Make("FootstepsWalk", player, typeof(AudioSource));
		Make("BootDust", player, typeof(ParticleEmitter));
		Make("landingDust", player, typeof(ParticleEmitter));
		Make("jetFailDust", player, typeof(ParticleSystem));
		Make("AstronautMesh", player, typeof(SkinnedMeshRenderer));
		Make("basicVisor", player, typeof(MeshRenderer));
		Make("reflectiveVisor", player, typeof(MeshRenderer));
		Make("jetPowerDown", player, typeof(AudioSource));
		Make("Headlamp", player, typeof(Light), typeof(toggleHeadlamp));
		Make("HeadlampGlow", player, typeof(MeshRenderer), typeof(toggleHeadlamp));
		Make("JetLight", player, typeof(Light)).light.enabled = false;
		Make("Jet1", player, typeof(ParticleRenderer));
		Make("Jet2", player, typeof(ParticleRenderer));
		LPThirdPersonController controller = (LPThirdPersonController)player.AddComponent(typeof(LPThirdPersonController));
		controller.idleAnimation = Clip("Standing");
		controller.walkAnimation = Clip("Walk");
		controller.staggerAnimation = Clip("Stagger");
		controller.runAnimation = Clip("Run");
		controller.jumpPoseAnimation = Clip("Jump");
		controller.landingAnimation = Clip("Land");
		controller.landingHardAnimation = Clip("LandHard");
		controller.pickUpObjectAnimation = Clip("PickUp");
		controller.holdingObjectAnimation = Clip("HoldObject");
		controller.holdingAelitaAnimation = Clip("HoldAelita");
		player.AddComponent(typeof(characterDamage));
		player.AddComponent(typeof(inventory));

		Make("Aelita", null, typeof(Animation)).transform.position = new Vector3(2, 0, 0);

		rig.AddComponent(typeof(MasterCamera));
		rig.AddComponent(typeof(MCScroll));

		GameObject triggers = Make("triggers", null);
		Make("levelStart", triggers, typeof(respawnPoint)).GetComponent<respawnPoint>().initialRespawn = true;
		GameObject checkpoint = Make("checkpoint1", triggers, typeof(BoxCollider), typeof(respawnPoint));
		checkpoint.transform.position = new Vector3(0, 0, 40);
		checkpoint.collider.isTrigger = true;
		GameObject environment = Make("caveEnvironment", triggers, typeof(BoxCollider), typeof(adjustEnvironment));
		environment.transform.position = new Vector3(0, 0, 30);
		environment.GetComponent<adjustEnvironment>().setSunIntensity = false;
		environment.GetComponent<adjustEnvironment>().objectsToEnable = new Transform[0];
		environment.GetComponent<adjustEnvironment>().objectsToDisable = new Transform[0];
	}
}
