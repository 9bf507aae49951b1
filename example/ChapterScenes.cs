// The objects of a chapter scene, built when Application.LoadLevel names it: /Player with its
// controller, damage (and the ragdolls it drops), inventory, oxygen, jet pack, lamps and robot arm, /Aelita,
// the /MasterCameraRig camera rig, and the level's triggers (its first checkpoint, a checkpoint
// further on, an environment trigger), then each chapter scene's own objects: its start script with
// its spawn points and camera waypoint, its suns and its transition and effect triggers.
using System;
using UnityEngine;

public static class ChapterScenes
{
	/// <summary>
	/// Delegates to OpeningScene.Make, so chapter objects are built the same way as the opening
	/// scene's: named, put under parent when one is given, with the listed components added in
	/// order.
	/// </summary>
	static GameObject Make (string name, GameObject parent, params Type[] components)
	{
		return OpeningScene.Make(name, parent, components);
	}

	/// <summary>
	/// The clip holds only its name and no curves, enough to fill the controller's animation
	/// fields.
	/// </summary>
	static AnimationClip Clip (string name)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		return clip;
	}

	public static void Build (string level)
	{
		// Only names in Chapters get scene objects, and any other name except startOver builds
		// nothing. BuildCommon has to run first, because BuildChapter and Trigger look up
		// /MasterCameraRig, /triggers and /triggers/caveEnvironment by path, and GameObject.Find
		// would return null without them.
		if (Array.IndexOf(Chapters, level) >= 0)
		{
			BuildCommon();
			BuildChapter(level);
		}
		if (level == "startOver")
		{
			// startOver gets just one root object carrying its start script, with no player, rig
			// or triggers.
			OpeningScene.Make("startOverScript", null, typeof(startOverStartScript));
		}
	}

	/// <summary>A ragdoll prefab for characterDamage: the spine the deaths joint by name, with the arm on the player's.</summary>
	static Transform Ragdoll (string name, bool arm)
	{
		// The nesting, built inside out, is name > Armature_001 > master > spine_base, with the
		// Rigidbody on spine_base. The ragdolls are root objects and are not children of the
		// player.
		GameObject spine = Make("spine_base", Make("master", Make("Armature_001", Make(name, null))), typeof(Rigidbody));
		if (arm)
		{
			Make("armMesh", Make("robotArmAnimated", spine), typeof(MeshRenderer));
		}
		// root walks up to the outermost object, the one called name, because the chain was
		// started with a null parent.
		return spine.transform.root;
	}

	/// <summary>What every chapter scene holds.</summary>
	public static void BuildCommon ()
	{
		GameObject rig = Make("MasterCameraRig", null);
		// The parent chain is rig > MC.LocationAdjustment > MC.StraferPoint > MC.RotationPoint >
		// MC.Scroller. BuildChapter and MCScroll.Start find these objects by that exact path, so
		// renaming or reordering a level breaks them.
		GameObject scroller = Make("MC.Scroller", Make("MC.RotationPoint", Make("MC.StraferPoint", Make("MC.LocationAdjustment", rig))));
		// The camera starts 5 units behind the rotation point. MCScroll then eases the local z
		// toward minus the chosen distance, e.g. from -5 toward -12 when the preferred distance is
		// 12 and nothing is in the way.
		scroller.transform.localPosition = new Vector3(0, 0, -5);
		Make("MC.Camera", scroller, typeof(Camera), typeof(GlobalFog)).tag = "MainCamera";

		GameObject player = Make("Player", null, typeof(CharacterController), typeof(Animation), typeof(AudioSource));
		GameObject spine = Make("spine_base", Make("master", Make("Armature_001", player)));
		Make("spine_middle", spine);
		Make("holdPoint", spine);
		Make("armMesh", Make("robotArmAnimated", spine, typeof(Animation)), typeof(MeshRenderer));
		// A trigger box, so pickUpObjects gets trigger contacts rather than a solid collider
		// around the player.
		Make("pickUpArea", player, typeof(BoxCollider), typeof(pickUpObjects)).collider.isTrigger = true;
		Make("Footsteps", player, typeof(AudioSource));
		Make("FootstepsWalk", player, typeof(AudioSource));
		Make("splashSound", player, typeof(AudioSource));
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
		Make("Jet1", player, typeof(ParticleEmitter), typeof(ParticleRenderer));
		Make("Jet2", player, typeof(ParticleEmitter), typeof(ParticleRenderer));
		// The robot arm goes with the player: its control, the target he steers in front of him, the
		// Arm shown in its place while it is out (hidden, lamp off), and the cameras DeployArm turns on.
		GameObject robotArm = Make("robotArm", player, typeof(robotArmControl));
		// The target starts 1 unit up and 1 unit ahead of robotArm, and the radius guide sits 1
		// unit up at its centre.
		Make("robotArmTarget", robotArm, typeof(CharacterController), typeof(AudioSource)).transform.localPosition = new Vector3(0, 1, 1);
		Make("armRadiusGuide", robotArm).transform.localPosition = new Vector3(0, 1, 0);
		Make("overTheShoulderCamAnchor", robotArm).transform.localPosition = new Vector3(0.5f, 2, -2);
		Make("sideCamera", robotArm, typeof(Camera)).camera.enabled = false;
		Make("RobotArmMainCamera", player, typeof(Camera)).camera.enabled = false;
		GameObject arm = Make("Arm", robotArm);
		Make("clawMesh", arm, typeof(MeshRenderer)).renderer.enabled = false;
		Make("clawLamp", arm, typeof(Light)).light.intensity = 0;
		Make("Camera", Make("pole3extension", Make("pole3", arm)), typeof(Camera)).camera.enabled = false;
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
		// ConvertAll is used only to get six fresh, empty AudioClip objects out of a six-slot
		// array of nulls.
		controller.jumpSounds = Array.ConvertAll(new AudioClip[6], c => new AudioClip());
		// Three ragdolls are built here: two with the robot arm for the player's deaths, and
		// Aelita's without it.
		characterDamage damage = (characterDamage)player.AddComponent(typeof(characterDamage));
		damage.deadReplacementAboveGround = Ragdoll("PlayerRagdollFly", true);
		damage.deadReplacementThroughGround = Ragdoll("PlayerRagdollSink", true);
		damage.deadReplacementAelita = Ragdoll("AelitaRagdoll", false);
		damage.firePrefab = Make("fire", null).transform;
		player.AddComponent(typeof(inventory));
		player.AddComponent(typeof(oxygenLevels));
		player.AddComponent(typeof(JetPackParticleController));

		GameObject aelita = Make("Aelita", null, typeof(Animation), typeof(CharacterController), typeof(AI));
		// Aelita stands 2 units to the side of the player, who starts at the origin.
		aelita.transform.position = new Vector3(2, 0, 0);
		Make("Body", aelita, typeof(SkinnedMeshRenderer));
		Make("Eyes", aelita, typeof(SkinnedMeshRenderer));

		rig.AddComponent(typeof(MasterCamera));
		rig.AddComponent(typeof(MCScroll));

		// The ground the player stands on: a collider whose top is at height 0.
		Ground(0, 0, 0, 10000);

		GameObject triggers = Make("triggers", null);
		// The level start has no collider. It only marks the first respawn position at the origin.
		Make("levelStart", triggers, typeof(respawnPoint)).GetComponent<respawnPoint>().initialRespawn = true;
		GameObject checkpoint = Make("checkpoint1", triggers, typeof(BoxCollider), typeof(respawnPoint));
		// The checkpoint is 40 units ahead and the cave trigger 30. Program.Enter moves the player
		// straight onto these positions.
		checkpoint.transform.position = new Vector3(0, 0, 40);
		checkpoint.collider.isTrigger = true;
		GameObject environment = Make("caveEnvironment", triggers, typeof(BoxCollider), typeof(adjustEnvironment));
		environment.transform.position = new Vector3(0, 0, 30);
		environment.collider.isTrigger = true;
		environment.GetComponent<adjustEnvironment>().setSunIntensity = false;
		// These are empty arrays rather than null, so the environment trigger has no objects to
		// enable or disable. BuildChapter then overrides its fog and sun values.
		environment.GetComponent<adjustEnvironment>().objectsToEnable = new Transform[0];
		environment.GetComponent<adjustEnvironment>().objectsToDisable = new Transform[0];
	}

	/// <summary>The chapter scenes, as mainMenu.sceneNames names them.</summary>
	public static readonly string[] Chapters = {"landingSite", "russianTown", "wasteland", "nightfall", "deadForest", "cliffs", "crater", "greenland"};

	/// <summary>A root object at a place, e.g. a spawn point.</summary>
	static Transform Point (string name, float x, float y, float z)
	{
		GameObject o = Make(name, null);
		o.transform.position = new Vector3(x, y, z);
		return o.transform;
	}

	/// <summary>Ground whose top is at a place, across metres wide and long.</summary>
	public static void Ground (float x, float y, float z, float across)
	{
		// The box's top is at y, and it reaches 100 below. Ground(100, -40, 40, 100) is centred at
		// (100, -90, 40) and covers x 50 to 150, y -140 to -40 and z -10 to 90.
		Make("ground", null, typeof(BoxCollider)).collider.bounds = new Bounds(new Vector3(x, y - 50, z), new Vector3(across, 100, across));
	}

	static Light Sun (string name, float intensity)
	{
		// Directional, so only the intensity and rotation matter, not the position.
		Light sun = (Light)Make(name, null, typeof(Light)).GetComponent(typeof(Light));
		sun.type = LightType.Directional;
		sun.intensity = intensity;
		return sun;
	}

	/// <summary>A trigger box under /triggers with the component, at a place.</summary>
	static T Trigger<T> (string name, float x, float y, float z, params Type[] more) where T : Component
	{
		// Extra components come first, then the trigger box, and T is added last and returned. The
		// position is set after parenting, so it is a world position.
		GameObject t = Make(name, GameObject.Find("/triggers"), more);
		t.AddComponent(typeof(BoxCollider));
		t.collider.isTrigger = true;
		t.transform.position = new Vector3(x, y, z);
		return (T)t.AddComponent(typeof(T));
	}

	/// <summary>What a chapter scene holds besides the common objects.</summary>
	public static void BuildChapter (string level)
	{
		// Same path as the rig chain built in BuildCommon, down to the main camera.
		GameObject camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
		camera1.AddComponent(typeof(DepthOfField34));
		camera1.AddComponent(typeof(Vignetting));
		// The heat haze starts inactive under the main camera.
		Make("HeatHaze", camera1).active = false;
		Point("cameraWaypoint0", 0, 12, -30);
		// Both day suns are handed to several chapters' triggers and start scripts below.
		Light priSun = Sun("SunPrimaryDay", 0.65f);
		Light secSun = Sun("SunSecondaryDay", 0.2f);
		// The start object is named after the level, e.g. landingSiteStart, and gets that level's
		// start script further down.
		GameObject start = Make(level + "Start", null, typeof(AudioSource));
		// The environment trigger darkens the scene into a cave: thick dark fog, dim suns, no boot dust.
		adjustEnvironment cave = (adjustEnvironment)GameObject.Find("/triggers/caveEnvironment").GetComponent(typeof(adjustEnvironment));
		cave.setSunIntensity = true;
		cave.priSunIntensity = 0.1f;
		cave.secSunIntensity = 0.05f;
		cave.fogDensity = 0.02f;
		cave.fogColor = new Color(0.1f, 0.1f, 0.12f);
		cave.ambientLight = new Color(0.05f, 0.05f, 0.05f);
		cave.cameraFogDensity = 0.5f;
		cave.cameraFogHeightScale = 20;
		cave.cameraFogHeight = 40;
		cave.enableFootDust = false;
		// The title of the scene's first chapter (1, 3, 7... as mainMenu.sceneNames orders them), where
		// the player stands as it starts.
		Trigger<chapterPopUp>("chapterTitle", 0, 0, 0).chapterText = "chap_" + new[]{1, 3, 7, 9, 11, 13, 16, 20}[Array.IndexOf(Chapters, level)] + "_title";
		// Exactly one of these branches matches for any name in Chapters.
		if (level == "landingSite")
		{
			((landingSiteStartScript)start.AddComponent(typeof(landingSiteStartScript))).hillsSpawnPoint = Point("hillsSpawnPoint", 0, 0, 100);
			Trigger<GlobalFogToggle>("fogToggle", 0, 0, 60);
			Trigger<wanderingCamera>("wanderingCamera", 0, 0, 80);
		}
		if (level == "russianTown")
		{
			russianTownStartScript s = (russianTownStartScript)start.AddComponent(typeof(russianTownStartScript));
			// Each underground point sits on its own ground patch. Ground(100, -40, 40, 100) spans
			// z -10 to 90, which covers the spawn at z 0, the waypoint at z 10 and the exit
			// trigger at z 80.
			s.undergroundSpawnPoint = Point("undergroundSpawnPoint", 100, -40, 0);
			s.chasmSpawnPoint = Point("chasmSpawnPoint", 200, -60, 0);
			// The power spawn is at height 0 on the common ground.
			s.powerSpawnPoint = Point("powerSpawnPoint", 300, 0, 0);
			Ground(100, -40, 40, 100);
			Ground(200, -60, 0, 100);
			enterUnderground down = Trigger<enterUnderground>("enterUnderground", 0, 0, 50, typeof(AudioSource));
			down.pitchBlackSky = new Material();
			down.pitchBlackSky.name = "pitchBlackSky";
			down.priSun = priSun;
			down.secSun = secSun;
			down.playerWaypoint = Point("undergroundWaypoint", 100, -40, 10);
			down.BigDustParticlesUnderground = Make("BigDustParticlesUnderground", null, typeof(ParticleEmitter)).transform;
			// Its emitter starts off.
			down.BigDustParticlesUnderground.particleEmitter.emit = false;
			exitUnderground up = Trigger<exitUnderground>("exitUnderground", 100, -40, 80);
			up.daytimeSky = new Material();
			up.daytimeSky.name = "daytimeSky";
			up.priSun = priSun;
			up.secSun = secSun;
			up.newPlayerLocation = Point("surfaceWaypoint", 0, 0, 120);
			Make("cameraShake", null, typeof(cameraShake));
		}
		if (level == "wasteland")
		{
			wastelandStartScript s = (wastelandStartScript)start.AddComponent(typeof(wastelandStartScript));
			s.badlandsSpawnPoint = Point("badlandsSpawnPoint", 0, 0, 200);
			s.priSun = priSun;
			GameObject devil = Make("dustDevil", null, typeof(BoxCollider), typeof(Rigidbody), typeof(AudioSource));
			// The dust devil starts 50 units behind the player's start, and the level's end
			// trigger keeps a reference to it.
			devil.transform.position = new Vector3(0, 0, -50);
			dustDevilActions actions = (dustDevilActions)devil.AddComponent(typeof(dustDevilActions));
			actions.deathCollider = Make("deathCollider", devil, typeof(BoxCollider));
			actions.rootsParent = Make("roots", devil);
			actions.vortexParticles = Make("vortex", devil, typeof(ParticleSystem)).transform;
			actions.trailingParticles = Make("trailing", devil, typeof(ParticleSystem)).transform;
			actions.rockParticles = Make("rocks", devil, typeof(ParticleSystem)).transform;
			wastelandEnd end = Trigger<wastelandEnd>("wastelandEnd", 0, 0, 400);
			end.priSun = priSun;
			end.secSun = secSun;
			end.playerWaypoint = Point("wastelandExit", 50, 0, 420);
			end.dustDevil = devil.transform;
		}
		if (level == "nightfall")
		{
			((nightFallStartScript)start.AddComponent(typeof(nightFallStartScript))).lastStandSpawnPoint = Point("lastStandSpawnPoint", 0, 0, 150);
		}
		if (level == "deadForest")
		{
			((deadForestStartScript)start.AddComponent(typeof(deadForestStartScript))).thePortalSpawnPoint = Point("thePortalSpawnPoint", 0, 0, 300);
			enterPortal portal = Trigger<enterPortal>("portal", 0, 0, 250);
			portal.targetMusic = Make("portalMusic", null, typeof(AudioSource)).transform;
			// The exit is 50 units up, on a 10-wide patch whose top is at 50.
			portal.playerWaypoint = Point("portalExit", 0, 50, 320);
			Ground(0, 50, 320, 10);
		}
		if (level == "cliffs")
		{
			cliffsStartScript s = (cliffsStartScript)start.AddComponent(typeof(cliffsStartScript));
			s.hotspringsSpawnPoint = Point("hotspringsSpawnPoint", 0, 20, 100);
			s.infernoSpawnPoint = Point("infernoSpawnPoint", 0, -30, 200);
			// Both the heat-haze trigger (z 120) and the earthquake trigger (z 60) fall inside the
			// hotsprings patch at height 20, which spans z 50 to 150.
			Ground(0, 20, 100, 100);
			Ground(0, -30, 200, 100);
			Trigger<enableHeatHaze>("heatHaze", 0, 20, 120);
			earthquake quake = Trigger<earthquake>("earthquake", 0, 20, 60, typeof(AudioSource));
			// The rock-slide dust is a child of the earthquake trigger, with its emitter off at
			// first.
			Make("rockSlideDust", quake.gameObject, typeof(ParticleEmitter)).particleEmitter.emit = false;
		}
		if (level == "crater")
		{
			craterStartScript s = (craterStartScript)start.AddComponent(typeof(craterStartScript));
			// Only the crater adds dusk suns, alongside the two day suns.
			s.priSunDusk = Sun("SunPrimaryDusk", 0.5f);
			s.secSunDusk = Sun("SunSecondaryDusk", 0.2f);
			s.ancientsSpawnPoint = Point("ancientsSpawnPoint", 0, 0, 100);
			s.abyssSpawnPoint = Point("abyssSpawnPoint", 0, -50, 200);
			Ground(0, -50, 200, 100);
		}
		if (level == "greenland")
		{
			// Greenland gets its start script but no spawn points or triggers of its own.
			start.AddComponent(typeof(greenlandStartScript));
		}
	}
}
