/// <summary>
/// Runs the player's death and respawn cycle in a Unity scene. Each frame, Update watches for hit
/// points at or below zero or for the dieAboveGround or dieThroughGround flags set from outside. On
/// any of them it starts killPlayerFly, which spawns a pushed ragdoll, or killPlayerSink, which
/// spawns a sinking one. Either coroutine hides the live astronaut, turns off lights, particles and
/// footstep audio, and points the camera scripts at the ragdoll. Update counts dead time up to
/// RespawnTime, then destroys the ragdolls, moves the player to respawnPoint.currentRespawn and
/// restores the controller, arm, headlamp and camera state that the kill coroutines changed.
/// Objects are located with GameObject.Find by name or absolute path, so those names must match the
/// scene and the ragdoll prefab clones.
/// </summary>
[System.Serializable]
public class characterDamage : UnityEngine.MonoBehaviour {
	   public UnityEngine.Transform deadReplacementAboveGround ;
	public UnityEngine.Transform deadReplacementThroughGround ;
	public UnityEngine.Transform deadReplacementAelita ;
	public UnityEngine.Transform firePrefab ;
	/// <summary>
	/// Set at the start of each kill coroutine to either the above-ground or through-ground prefab;
	/// when it is null, no player ragdoll is spawned.
	/// </summary>
	private UnityEngine.Transform deadReplacement ;
	public UnityEngine.AudioClip dieSound ;
	public bool silentDeath = false;
	[UnityEngine.HideInInspector]
	public bool fireDeath = false;
	private UnityEngine.GameObject player ;
	private UnityEngine.GameObject visor ;
	private UnityEngine.GameObject playerHoldPoint ;
	private UnityEngine.GameObject pickUpArea ;
	private UnityEngine.GameObject mcCamera ;
	private UnityEngine.GameObject robotArm ;
	private UnityEngine.GameObject headlamp ;
	private UnityEngine.GameObject headlampGlow ;
	private UnityEngine.GameObject jetLight ;
	private UnityEngine.GameObject jet1 ;
	private UnityEngine.GameObject jet2 ;
	private UnityEngine.GameObject footsteps ;
	private UnityEngine.GameObject footstepsWalk ;
	private UnityEngine.GameObject bootDust ;
	private UnityEngine.GameObject landingDust ;
	private UnityEngine.GameObject armAnimated ;
	/// <summary>
	/// Renderers under the player's animated robot arm, cached in Start; they are hidden on death
	/// and shown again on respawn, but only while inventory.hasArm is true.
	/// </summary>
	private UnityEngine.Component[] propRenderers ;
	private UnityEngine.Transform ragArmAnimated ;
	private UnityEngine.Component[] ragPropRenderers ;
	[UnityEngine.HideInInspector]
	public bool dieAboveGround = false ;
	[UnityEngine.HideInInspector]
	public bool dieThroughGround = false ;
	public bool justFall = false ;
	[UnityEngine.HideInInspector]
	public float explosiveBlast = 0.0f ;
	[System.NonSerialized]
	public static bool checkpointRestart = true ;
	/// <summary>
	/// Seconds from death to respawn. Update counts RespawnTimeout up to this value, and both kill
	/// coroutines split it into a 70% wait and a 30% fade, so the fade ends as Update respawns the
	/// player.
	/// </summary>
	private float RespawnTime = 5.0f ;
	private float RespawnTimeout = 0.0f ;
	public bool isDead = false ;
	private UnityEngine.GameObject ragdoll ;
	private UnityEngine.GameObject aelitaRagdoll ;
	private UnityEngine.GameObject aelita ;
	[UnityEngine.HideInInspector]
	public float hitPoints = 100.0f ;
	/// <summary>
	/// The armAnimated object must exist when Start runs, because its renderers are read at once;
	/// every other lookup is only stored and used later.
	/// </summary>
	public virtual void Start() {
		this.player = UnityEngine.GameObject.Find("/Player") ;
		this.mcCamera = UnityEngine.GameObject.Find("/MasterCameraRig") ;
		this.aelita = UnityEngine.GameObject.Find("/Aelita") ;
		this.playerHoldPoint = UnityEngine.GameObject.Find("/Player/Armature_001/master/spine_base/holdPoint") ;
		this.pickUpArea = UnityEngine.GameObject.Find("/Player/pickUpArea") ;
		this.robotArm = UnityEngine.GameObject.Find("robotArm") ;
		this.headlamp = UnityEngine.GameObject.Find("Headlamp") ;
		this.headlampGlow = UnityEngine.GameObject.Find("HeadlampGlow") ;
		this.jetLight = UnityEngine.GameObject.Find("JetLight") ;
		this.jet1 = UnityEngine.GameObject.Find("Jet1") ;
		this.jet2 = UnityEngine.GameObject.Find("Jet2") ;
		this.footsteps = UnityEngine.GameObject.Find("/Player/Footsteps") ;
		this.footstepsWalk = UnityEngine.GameObject.Find("/Player/FootstepsWalk") ;
		this.bootDust = UnityEngine.GameObject.Find("BootDust") ;
		this.landingDust = UnityEngine.GameObject.Find("landingDust") ;
		this.armAnimated = UnityEngine.GameObject.Find("/Player/Armature_001/master/spine_base/robotArmAnimated") ;
		this.propRenderers = this.armAnimated.GetComponentsInChildren(typeof(UnityEngine.Renderer)) ;
	}
	public virtual void Update() {
		// Written as not-greater-than so that zero and negative values both count as dead. Hit
		// points go straight back to 100, so the check does not fire again on the next frame while
		// the player is dead.
		if (!(this.hitPoints > 0)) {
			this.hitPoints = 100.0f ;
			this.StartCoroutine_Auto(this.killPlayerFly()) ;
			(this.player.GetComponent("LPThirdPersonController") as LPThirdPersonController).hardLanding = false ;
			this.isDead = true ;
		}
		if (this.dieAboveGround) {
			this.dieAboveGround = false ;
			this.StartCoroutine_Auto(this.killPlayerFly()) ;
			(this.player.GetComponent("LPThirdPersonController") as LPThirdPersonController).hardLanding = false ;
			this.isDead = true ;
		}
		if (this.dieThroughGround) {
			this.dieThroughGround = false ;
			// The through-ground death starts the sink coroutine instead of the fly one;
			// everything else matches the two branches above.
			this.StartCoroutine_Auto(this.killPlayerSink()) ;
			(this.player.GetComponent("LPThirdPersonController") as LPThirdPersonController).hardLanding = false ;
			this.isDead = true ;
		}
		// Respawn runs once the dead time reaches RespawnTime. With the default 5 seconds and
		// frames of 0.02 s, that takes about 250 frames of the else-branch below adding deltaTime.
		if (this.isDead && ! (this.RespawnTimeout < this.RespawnTime)) {
			this.isDead = false ;
			// If both ragdoll kinds are present, the sink clone wins because it is checked second;
			// if neither is found, the field keeps whatever it held before.
			if (UnityEngine.GameObject.Find("/PlayerRagdollFly(Clone)") != null) {
				this.ragdoll = UnityEngine.GameObject.Find("/PlayerRagdollFly(Clone)") ;
			}
			if (UnityEngine.GameObject.Find("/PlayerRagdollSink(Clone)") != null) {
				this.ragdoll = UnityEngine.GameObject.Find("/PlayerRagdollSink(Clone)") ;
			}
			UnityEngine.Object.Destroy(this.ragdoll) ;
			if (UnityEngine.GameObject.Find("/AelitaRagdoll(Clone)") != null) {
				this.aelitaRagdoll = UnityEngine.GameObject.Find("/AelitaRagdoll(Clone)") ;
			}
			UnityEngine.Object.Destroy(this.aelitaRagdoll) ;
			// The player is placed one unit above the current respawn point, taken from the static
			// respawnPoint.currentRespawn.
			UnityEngine.Vector3 respawnPosition = respawnPoint.currentRespawn.transform.position ;
			this.player.transform.position = (respawnPosition + UnityEngine.Vector3.up) ;
			((UnityEngine.SkinnedMeshRenderer)UnityEngine.GameObject.Find("AstronautMesh").GetComponent(typeof(UnityEngine.SkinnedMeshRenderer))).enabled = true ;
			(this.player.GetComponent("LPThirdPersonController") as LPThirdPersonController).enabled = true ;
			// Aelita's meshes are shown again only while she is carried, which matches the
			// condition under which the kill coroutine hid them.
			if (inventory.carryAelita) {
				((UnityEngine.SkinnedMeshRenderer)UnityEngine.GameObject.Find("Body").GetComponent(typeof(UnityEngine.SkinnedMeshRenderer))).enabled = true ;
				((UnityEngine.SkinnedMeshRenderer)UnityEngine.GameObject.Find("Eyes").GetComponent(typeof(UnityEngine.SkinnedMeshRenderer))).enabled = true ;
			}
			if (inventory.hasArm) {
				foreach (UnityEngine.Renderer renderer in this.propRenderers) {
					renderer.enabled = true ;
				}
			}
			// The CharacterController is enabled before the zero Move at the end of this block, so
			// that call runs on an active controller and refreshes collisionFlags.
			UnityEngine.CharacterController controller = (UnityEngine.CharacterController)this.GetComponent(typeof(UnityEngine.CharacterController)) ;
			controller.enabled = true ;
			// Clears held input so that keys pressed while dead do not move the player on the
			// first frame after respawn.
			UnityEngine.Input.ResetInputAxes() ;
			(this.player.GetComponent("LPThirdPersonController") as LPThirdPersonController).moveSpeed = 0 ;
			(this.player.GetComponent("LPThirdPersonController") as LPThirdPersonController).verticalSpeed = 0 ;
			(this.player.GetComponent("LPThirdPersonController") as LPThirdPersonController).inAirVelocity = UnityEngine.Vector3.zero ;
			(this.player.GetComponent("LPThirdPersonController") as LPThirdPersonController).isSliding = false ;
			(this.player.GetComponent("LPThirdPersonController") as LPThirdPersonController).slideTimeout = 0 ;
			(this.player.GetComponent("LPThirdPersonController") as LPThirdPersonController).Frozen = false ;
			(this.player.GetComponent("LPThirdPersonController") as LPThirdPersonController)._characterState = CharacterState.Idle ;
			(this.player.GetComponent("LPThirdPersonController") as LPThirdPersonController).walkOnly = false ;
			(this.player.GetComponent("LPThirdPersonController") as LPThirdPersonController).stumbleBackwards = false ;
			(this.player.GetComponent("LPThirdPersonController") as LPThirdPersonController).walkTimeStart = UnityEngine.Time.time ;
			(this.player.GetComponent("LPThirdPersonController") as LPThirdPersonController).targetSpeed = 0 ;
			(this.player.GetComponent("LPThirdPersonController") as LPThirdPersonController).movement = UnityEngine.Vector3.zero ;
			(this.player.GetComponent("LPThirdPersonController") as LPThirdPersonController).collisionFlags = controller.Move(UnityEngine.Vector3.zero) ;
			// Arm use is restored only when the arm is owned, undoing the canUseArm = false set at
			// death.
			if (inventory.hasArm) {
				inventory.canUseArm = true ;
				inventory.disableArm = false ;
			}
			(this.headlamp.GetComponent("toggleHeadlamp") as toggleHeadlamp).lightEnabled = true ;
			(this.headlampGlow.GetComponent("toggleHeadlamp") as toggleHeadlamp).lightEnabled = true ;
			(this.mcCamera.GetComponent("MasterCamera") as MasterCamera).playerRespawned = true ;
			(this.mcCamera.GetComponent("MCScroll") as MCScroll).playerRespawned = true ;
			// Clearing explosiveBlast and the timer here means the next death starts with the
			// default ragdoll force and a fresh countdown.
			this.explosiveBlast = 0 ;
			this.RespawnTimeout = 0 ;
			// Any existing /FadeInOut object is destroyed before a new fade starts.
			UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("/FadeInOut")) ;
			FadeInOrOut.FadeAndLoadLevel(true, new UnityEngine.Color(0.0f, 0.0f, 0.0f), 1.0f, 1.0f) ;
			// Pausing was turned off at the start of either kill coroutine and is allowed again
			// only after the respawn completes.
			pauseMenu.pauseEnabled = true ;
		}
		else if (this.isDead) {
			this.RespawnTimeout += UnityEngine.Time.deltaTime ;
		}
	}
	/// <summary>
	/// Fly death. It hides and freezes the live player, spawns a ragdoll posed like the player and
	/// pushes it, optionally does the same for Aelita, then fades the screen. Pausing is turned off
	/// for the whole death.
	/// </summary>
	public virtual System.Collections.IEnumerator killPlayerFly() {
		this.deadReplacement = this.deadReplacementAboveGround ;
		pauseMenu.pauseEnabled = false ;
		(this.player.GetComponent("LPThirdPersonController") as LPThirdPersonController).enabled = false ;
		((UnityEngine.SkinnedMeshRenderer)UnityEngine.GameObject.Find("AstronautMesh").GetComponent(typeof(UnityEngine.SkinnedMeshRenderer))).enabled = false ;
		// The visors are looked up by name and deactivated only if present, so a missing visor is
		// skipped.
		if (UnityEngine.GameObject.Find("basicVisor")) {
			UnityEngine.GameObject.Find("basicVisor").active = false ;
		}
		if (UnityEngine.GameObject.Find("reflectiveVisor")) {
			UnityEngine.GameObject.Find("reflectiveVisor").active = false ;
		}
		if (inventory.hasArm) {
			foreach (UnityEngine.Renderer renderer in this.propRenderers) {
				renderer.enabled = false ;
			}
		}
		if (inventory.carryAelita) {
			((UnityEngine.SkinnedMeshRenderer)UnityEngine.GameObject.Find("Body").GetComponent(typeof(UnityEngine.SkinnedMeshRenderer))).enabled = false ;
			((UnityEngine.SkinnedMeshRenderer)UnityEngine.GameObject.Find("Eyes").GetComponent(typeof(UnityEngine.SkinnedMeshRenderer))).enabled = false ;
		}
		UnityEngine.Input.ResetInputAxes() ;
		UnityEngine.CharacterController controller = (UnityEngine.CharacterController)this.GetComponent(typeof(UnityEngine.CharacterController)) ;
		controller.enabled = false ;
		// A held object is flagged for the pickUpObjects script only when something hangs from the
		// hold point and Aelita is not the one being carried.
		if (this.playerHoldPoint.transform.childCount > 0 && ! inventory.carryAelita) {
			(this.pickUpArea.GetComponent("pickUpObjects") as pickUpObjects).playerDead = true ;
		}
		inventory.canUseArm = false ;
		(this.headlamp.GetComponent("toggleHeadlamp") as toggleHeadlamp).turnOff() ;
		(this.headlampGlow.GetComponent("toggleHeadlamp") as toggleHeadlamp).turnOff() ;
		(this.headlamp.GetComponent("toggleHeadlamp") as toggleHeadlamp).lightEnabled = false ;
		(this.headlampGlow.GetComponent("toggleHeadlamp") as toggleHeadlamp).lightEnabled = false ;
		((UnityEngine.Light)this.jetLight.GetComponent(typeof(UnityEngine.Light))).enabled = false ;
		((UnityEngine.ParticleRenderer)this.jet1.GetComponent(typeof(UnityEngine.ParticleRenderer))).enabled = false ;
		((UnityEngine.ParticleRenderer)this.jet2.GetComponent(typeof(UnityEngine.ParticleRenderer))).enabled = false ;
		this.bootDust.particleEmitter.emit = false ;
		this.landingDust.particleEmitter.emit = false ;
		this.transform.gameObject.animation.Play("Standing") ;
		this.footsteps.audio.Stop() ;
		this.footstepsWalk.audio.Stop() ;
		(this.transform.GetComponent("LPThirdPersonController") as LPThirdPersonController).footstepsPlaying = "stopped" ;
		// silentDeath suppresses the sound for one death only, because it is reset right after
		// whether or not a sound played.
		if (this.dieSound && ! this.silentDeath) {
			this.playDeathSound() ;
		}
		this.silentDeath = false ;
		if (this.deadReplacement) {
			// The ragdoll is created at the player's pose and its bones are then matched to the
			// live skeleton, so it starts in the same stance the player died in.
			UnityEngine.Transform dead = (UnityEngine.Transform)UnityEngine.Object.Instantiate(this.deadReplacement, this.transform.position, this.transform.rotation) ;
			characterDamage.CopyTransformsRecurse(this.transform, dead) ;
			UnityEngine.GameObject deadSpine = UnityEngine.GameObject.Find("/PlayerRagdollFly(Clone)/Armature_001/master/spine_base") ;
			// Ragdoll force on the spine. A normal death uses velocity times 1000, justFall uses
			// velocity times 300, and a positive blast uses -velocity + 1000*blast per axis. For
			// example, velocity (2,-10,0) with blast 1 gives (998,1010,1000). A negative blast
			// applies no force.
			if (!this.justFall && this.explosiveBlast == 0) {
				deadSpine.rigidbody.AddForce(controller.velocity * 1000.0f) ;
			}
			else if (this.justFall && this.explosiveBlast == 0) {
				deadSpine.rigidbody.AddForce(controller.velocity * 300.0f) ;
			}
			else if (this.explosiveBlast > 0) {
				deadSpine.rigidbody.AddForce(- (controller.velocity.x) + 1000 * this.explosiveBlast,- (controller.velocity.y) + 1000 * this.explosiveBlast,- (controller.velocity.z) + 1000 * this.explosiveBlast) ;
			}
			// The ragdoll prefab always includes the arm; if the player has not collected it, the
			// ragdoll's arm renderers are hidden so the body matches the live model.
			this.ragArmAnimated = dead.Find("Armature_001/master/spine_base/robotArmAnimated") ;
			this.ragPropRenderers = this.ragArmAnimated.gameObject.GetComponentsInChildren(typeof(UnityEngine.Renderer)) ;
			if (!inventory.hasArm) {
				foreach (UnityEngine.Renderer renderer in this.ragPropRenderers) {
					renderer.enabled = false ;
				}
			}
			if (this.fireDeath && this.firePrefab) {
				// Flames spawn at the player's position and are parented to the ragdoll spine, so
				// they move with the falling body.
				UnityEngine.Transform flames = (UnityEngine.Transform)UnityEngine.Object.Instantiate(this.firePrefab, this.transform.position, this.transform.rotation) ;
				flames.parent = deadSpine.transform ;
			}
		}
		// Aelita's ragdoll is spawned only when she is carried and a prefab is assigned. It takes
		// the same force rule as the player's ragdoll, using the player's controller velocity.
		if (inventory.carryAelita && this.deadReplacementAelita) {
			UnityEngine.Transform deadAelita = (UnityEngine.Transform)UnityEngine.Object.Instantiate(this.deadReplacementAelita, this.aelita.transform.position, this.aelita.transform.rotation) ;
			characterDamage.CopyTransformsRecurse(this.aelita.transform, deadAelita) ;
			UnityEngine.GameObject deadSpineAelita = UnityEngine.GameObject.Find("/AelitaRagdoll(Clone)/Armature_001/master/spine_base") ;
			if (!this.justFall && this.explosiveBlast == 0) {
				deadSpineAelita.rigidbody.AddForce(controller.velocity * 1000.0f) ;
			}
			else if (this.justFall && this.explosiveBlast == 0) {
				deadSpineAelita.rigidbody.AddForce(controller.velocity * 300.0f) ;
			}
			else if (this.explosiveBlast > 0) {
				deadSpineAelita.rigidbody.AddForce(- (controller.velocity.x) + 1000 * this.explosiveBlast,- (controller.velocity.y) + 1000 * this.explosiveBlast,- (controller.velocity.z) + 1000 * this.explosiveBlast) ;
			}
			if (this.fireDeath && this.firePrefab) {
				// Aelita's flames spawn at the player's position, not hers, before being parented
				// to her ragdoll spine.
				UnityEngine.Transform aelitaFlames = (UnityEngine.Transform)UnityEngine.Object.Instantiate(this.firePrefab, this.transform.position, this.transform.rotation) ;
				aelitaFlames.parent = deadSpineAelita.transform ;
			}
		}
		// justFall is cleared only when a ragdoll was spawned, after both ragdolls have read it.
		if (this.deadReplacement) {
			this.justFall = false ;
		}
		if (this.fireDeath) {
			this.fireDeath = false ;
		}
		// Called with a half-transparent dark red colour and a 0.25 argument right at death,
		// separate from the black fade at the end of the coroutine.
		FadeInOrOut.FadeAndLoadLevel(true, new UnityEngine.Color(0.2f, 0.0f, 0.0f, 0.5f), 0.25f, 0.0f) ;
		(this.mcCamera.GetComponent("MasterCamera") as MasterCamera).playerDied = true ;
		(this.mcCamera.GetComponent("MCScroll") as MCScroll).playerDied = true ;
		(this.mcCamera.GetComponent("MasterCamera") as MasterCamera).ragdollBody = "/PlayerRagdollFly(Clone)/Armature_001/master/spine_base" ;
		(this.mcCamera.GetComponent("MCScroll") as MCScroll).ragdollBodyMesh = "/PlayerRagdollFly(Clone)" ;
		// With RespawnTime 5, the coroutine waits 3.5 s and then starts a 1.5 s black fade, ending
		// at the 5 s mark when Update respawns the player.
		yield return new UnityEngine.WaitForSeconds(this.RespawnTime * 0.7f) ;
		FadeInOrOut.FadeAndLoadLevel(false, new UnityEngine.Color(0.0f, 0.0f, 0.0f), this.RespawnTime * 0.3f, 0.0f) ;
	}
	/// <summary>
	/// Sink death. It shuts down the player the same way as killPlayerFly, but it plays no death
	/// sound, applies no force, adds no flames, spawns no Aelita ragdoll and starts no red fade.
	/// </summary>
	public virtual System.Collections.IEnumerator killPlayerSink() {
		this.deadReplacement = this.deadReplacementThroughGround ;
		pauseMenu.pauseEnabled = false ;
		(this.transform.GetComponent("LPThirdPersonController") as LPThirdPersonController).enabled = false ;
		((UnityEngine.SkinnedMeshRenderer)UnityEngine.GameObject.Find("AstronautMesh").GetComponent(typeof(UnityEngine.SkinnedMeshRenderer))).enabled = false ;
		if (UnityEngine.GameObject.Find("basicVisor")) {
			UnityEngine.GameObject.Find("basicVisor").active = false ;
		}
		if (UnityEngine.GameObject.Find("reflectiveVisor")) {
			UnityEngine.GameObject.Find("reflectiveVisor").active = false ;
		}
		UnityEngine.CharacterController controller = (UnityEngine.CharacterController)this.GetComponent(typeof(UnityEngine.CharacterController)) ;
		controller.enabled = false ;
		if (inventory.hasArm) {
			foreach (UnityEngine.Renderer renderer in this.propRenderers) {
				renderer.enabled = false ;
			}
		}
		// Unlike the fly path, a held object is flagged whenever the hold point has a child, even
		// while Aelita is carried.
		if (this.playerHoldPoint.transform.childCount > 0) {
			(this.pickUpArea.GetComponent("pickUpObjects") as pickUpObjects).playerDead = true ;
		}
		inventory.canUseArm = false ;
		(this.headlamp.GetComponent("toggleHeadlamp") as toggleHeadlamp).turnOff() ;
		(this.headlampGlow.GetComponent("toggleHeadlamp") as toggleHeadlamp).turnOff() ;
		(this.headlamp.GetComponent("toggleHeadlamp") as toggleHeadlamp).lightEnabled = false ;
		(this.headlampGlow.GetComponent("toggleHeadlamp") as toggleHeadlamp).lightEnabled = false ;
		((UnityEngine.Light)this.jetLight.GetComponent(typeof(UnityEngine.Light))).enabled = false ;
		((UnityEngine.ParticleRenderer)this.jet1.GetComponent(typeof(UnityEngine.ParticleRenderer))).enabled = false ;
		((UnityEngine.ParticleRenderer)this.jet2.GetComponent(typeof(UnityEngine.ParticleRenderer))).enabled = false ;
		this.bootDust.particleEmitter.emit = false ;
		this.landingDust.particleEmitter.emit = false ;
		this.transform.gameObject.animation.Play("Standing") ;
		this.footsteps.audio.Stop() ;
		this.footstepsWalk.audio.Stop() ;
		(this.transform.GetComponent("LPThirdPersonController") as LPThirdPersonController).footstepsPlaying = "stopped" ;
		// The sink ragdoll is posed like the player but gets no push; the camera is then pointed
		// at the Sink clone's spine by path.
		if (this.deadReplacement) {
			UnityEngine.Transform dead = (UnityEngine.Transform)UnityEngine.Object.Instantiate(this.deadReplacement, this.transform.position, this.transform.rotation) ;
			characterDamage.CopyTransformsRecurse(this.transform, dead) ;
		}
		(this.mcCamera.GetComponent("MasterCamera") as MasterCamera).playerDied = true ;
		(this.mcCamera.GetComponent("MCScroll") as MCScroll).playerDied = true ;
		(this.mcCamera.GetComponent("MasterCamera") as MasterCamera).ragdollBody = "/PlayerRagdollSink(Clone)/Armature_001/master/spine_base" ;
		(this.mcCamera.GetComponent("MCScroll") as MCScroll).ragdollBodyMesh = "/PlayerRagdollSink(Clone)" ;
		// Uses the same 70%/30% split of RespawnTime as killPlayerFly.
		yield return new UnityEngine.WaitForSeconds(this.RespawnTime * 0.7f) ;
		FadeInOrOut.FadeAndLoadLevel(false, new UnityEngine.Color(0.0f, 0.0f, 0.0f), this.RespawnTime * 0.3f, 0.0f) ;
	}
	/// <summary>
	/// Copies world position and rotation from src to dst, then recurses into each child of dst
	/// that has a direct child of the same name under src. A dst child with no match keeps its
	/// prefab pose, and its subtree is not visited.
	/// </summary>
	public static void CopyTransformsRecurse(UnityEngine.Transform src, UnityEngine.Transform dst) {
		dst.position = src.position ;
		dst.rotation = src.rotation ;
		foreach (UnityEngine.Transform child in dst) {
			UnityEngine.Transform curSrc = src.Find(child.name) ;
			// Find only searches src's direct children here, so the two hierarchies must share
			// names level by level for the pose to carry down.
			if (curSrc) {
				characterDamage.CopyTransformsRecurse(curSrc, child) ;
			}
		}
	}
	public virtual void playDeathSound() {
		// Plays at full volume at the player's position through PlayClipAtPoint, so the sound
		// still plays after the player's own audio is stopped.
		UnityEngine.AudioSource.PlayClipAtPoint(this.dieSound, this.transform.position, 1.0f) ;
	}
	public virtual void Main() { }
}
