/// <summary>
/// Moves a player character through a CharacterController each frame. It reads camera-relative
/// input, smooths heading and speed, applies gravity, ground jumps and mid-air jet boosts, and
/// slope sliding, then moves the controller and picks animations, footstep audio and dust. Update
/// runs a fixed order: jump-press timestamp, UpdateSmoothedMovementDirection, ApplyGravity,
/// ApplyJumping, slide logic, Move, then landing, fall-state and death checks. State is shared
/// through fields: collisionFlags from the latest Move decides IsGrounded, OnControllerColliderHit
/// supplies groundNormal and hitTag to the slide test, and DidJump arrives through SendMessage from
/// ApplyJumping. DoHardLanding runs as a coroutine that holds Frozen for 0.4 seconds.
/// </summary>
[System.Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.CharacterController))]
public class LPThirdPersonController : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Lowest vertical velocity the controller has reported, updated near the end of Update.
    /// Because it starts at zero and is only lowered, it records downward speeds only.
    /// </summary>
    private float maxSpeed;
    /// <summary>
    /// Built as a velocity in Update, then scaled by deltaTime just before Move. After Update it
    /// holds this frame's displacement, not a velocity.
    /// </summary>
    [UnityEngine.HideInInspector]
    public UnityEngine.Vector3 movement = UnityEngine.Vector3.zero;
    /// <summary>
    /// When set, ground jumps and jet boosts use 0.75 of their height, and the holding clip is
    /// layered over the upper body each frame.
    /// </summary>
    [UnityEngine.HideInInspector]
    public bool holdObject;
    private UnityEngine.GameObject footsteps;
    private UnityEngine.GameObject footstepsWalk;
    /// <summary>
    /// Footstep state compared against "running", "trotting", "walking" and "stopped". Each audio
    /// branch in Update restarts sound only when this value changes, and OnControllerColliderHit
    /// swaps surface clips only while it is not "stopped".
    /// </summary>
    public string footstepsPlaying = "stoppped";
    private UnityEngine.GameObject bootDust;
    private UnityEngine.GameObject landingDust;
    public bool dustEnabled = true;
    /// <summary>
    /// Speed that moveSpeed is lerped toward: the input magnitude, capped at 1, times the gait
    /// speed chosen in UpdateSmoothedMovementDirection.
    /// </summary>
    [UnityEngine.HideInInspector]
    public float targetSpeed;
    public UnityEngine.AnimationClip idleAnimation;
    public UnityEngine.AnimationClip walkAnimation;
    public UnityEngine.AnimationClip staggerAnimation;
    public UnityEngine.AnimationClip runAnimation;
    public UnityEngine.AnimationClip jumpPoseAnimation;
    public UnityEngine.AnimationClip landingAnimation;
    public UnityEngine.AnimationClip landingHardAnimation;
    public UnityEngine.AnimationClip pickUpObjectAnimation;
    public UnityEngine.AnimationClip holdingObjectAnimation;
    public UnityEngine.AnimationClip holdingAelitaAnimation;
    /// <summary>
    /// Spine bone that confines the holding layer to that bone and its children. It is looked up
    /// again on every frame the layer is active.
    /// </summary>
    private UnityEngine.Transform mixTransform;
    private UnityEngine.Transform mixTransformA;
    /// <summary>
    /// The walk, trot and run caps limit clip playback speed to the controller's velocity magnitude
    /// clamped to the cap. When stumbling backwards without input, the negated cap plays the clip
    /// in reverse.
    /// </summary>
    public float walkMaxAnimationSpeed = 0.75f;
    public float trotMaxAnimationSpeed = 1f;
    public float runMaxAnimationSpeed = 1f;
    public float jumpAnimationSpeed = 1.15f;
    public float landAnimationSpeed = 1f;
    private UnityEngine.Animation _animation;
    /// <summary>
    /// Set to Idle, Walking, Trotting or Running by UpdateSmoothedMovementDirection, to Jumping by
    /// DidJump or a long fall, and read by Update to pick the animation and footstep audio.
    /// </summary>
    public CharacterState _characterState;
    public float walkSpeed = 2f;
    public float trotSpeed = 4f;
    public float runSpeed = 6f;
    /// <summary>
    /// Downward speed past which touching anything kills the character. 1.5 times this value (18 by
    /// default) is the total-speed limit for a smack.
    /// </summary>
    public float deathSpeed = 12f;
    /// <summary>
    /// Static, so every instance shares it and other code can read it without a reference. Update
    /// sets it to the controller's total speed for the frame.
    /// </summary>
    [System.NonSerialized]
    [UnityEngine.HideInInspector]
    public static float curSpeed;
    public CharacterMotorSliding sliding = new CharacterMotorSliding();
    /// <summary>
    /// Set when standing on ground steeper than the controller's slope limit that is not tagged
    /// "climbable", and cleared on walkable ground.
    /// </summary>
    [UnityEngine.HideInInspector]
    public bool isSliding;
    /// <summary>
    /// Grows by deltaTime only while isSliding is set and the character is neither on flat ground
    /// nor newly starting a slide (mainly while airborne mid-slide). It adds 4 units per second of
    /// timeout to slide speed, up to 12.
    /// </summary>
    [UnityEngine.HideInInspector]
    public float slideTimeout;
    /// <summary>
    /// Counts consecutive hits whose normal y is 0.8 or less and resets on any flatter hit.
    /// </summary>
    private float slipThreshold;
    /// <summary>
    /// Tag of the last collider the controller touched. "climbable" stops steep ground from
    /// starting a slide.
    /// </summary>
    private string hitTag;
    /// <summary>
    /// Time landing dust was switched on. Update switches it off 0.1 seconds later.
    /// </summary>
    private float dustTime;
    /// <summary>
    /// Forces the Walk-button speed branch and makes ApplyJumping return at once, so no jumps or
    /// jets happen.
    /// </summary>
    public bool walkOnly;
    /// <summary>
    /// On the ground in the Walk branch, raises speed to 1.75 times runSpeed and replaces the run
    /// clip with the stagger clip.
    /// </summary>
    public bool staggering;
    public bool stumbleBackwards;
    /// <summary>
    /// While set, jumping is skipped, only vertical motion is applied, the character is not turned
    /// on the ground, gait animations stop and footsteps are silenced. DoHardLanding sets it.
    /// </summary>
    public bool Frozen;
    /// <summary>
    /// The fall and smack flags are paired with counters from 0 to 10. Each frame over the limit
    /// raises the counter, each frame under it lowers it, and a flag clears only when its counter
    /// reaches 0. Three frames over the limit therefore need three frames under before the flag
    /// drops.
    /// </summary>
    private bool deathFall;
    private bool deathCollide;
    private bool deathSmack;
    private bool deathSlide;
    private int deathFallThreshold;
    private int deathSmackThreshold;
    public float inAirControlAcceleration = 3f;
    /// <summary>
    /// With gravity 20, a 1.5 jump gives sqrt(2*1.5*20) ≈ 7.75 units per second of initial upward
    /// speed.
    /// </summary>
    private float jumpHeight = 1.5f;
    /// <summary>
    /// Remaining jet budget, refilled on landing to 2 with canJet or 1.5 without. Each boost costs
    /// gravity*0.02 (0.4) or gravity*0.2 (4). A character without canJet empties it in one boost.
    /// </summary>
    private float jetHeight;
    private float jetLimit;
    /// <summary>
    /// Marks that a boost or power-down happened. The jet visuals and audio are then started once
    /// in ApplyJumping and the flag is cleared.
    /// </summary>
    private bool fireJets = true;
    public float gravity = 20f;
    public float speedSmoothing = 10f;
    /// <summary>
    /// Base turn rate in degrees per second, scaled by 2.5 or 0.5 in
    /// UpdateSmoothedMovementDirection.
    /// </summary>
    private float rotateSpeed = 500f;
    /// <summary>
    /// Seconds of continuous movement after walkTimeStart before full input switches from walking
    /// to trotting. Standing still or a hard landing resets walkTimeStart.
    /// </summary>
    public float trotAfterSeconds = 3f;
    public bool canJump = true;
    /// <summary>
    /// Gives a larger jet budget at a smaller cost per boost, and enables the power-down sound,
    /// dust and fall braking once the budget is empty.
    /// </summary>
    public bool canJet;
    /// <summary>
    /// Grows by 0.1 on each ApplyGravity call, so it counts frames, not seconds. Once past 1.0,
    /// after about ten frames, the jets and jet light are hidden and the light intensity is
    /// restored.
    /// </summary>
    private float jetTime;
    public bool hasArm = true;
    private float jumpRepeatTime = 0.05f;
    private float jetRepeatTime = 0.3f;
    /// <summary>
    /// A jump press stays buffered for this many seconds. The same value times 1.5 (0.225 s) is the
    /// minimum gap between jet boosts.
    /// </summary>
    private float jumpTimeout = 0.15f;
    /// <summary>
    /// Grace period for IsGroundedWithTimeout and onPlatform.
    /// </summary>
    private float groundedTimeout = 0.25f;
    private float lastPlatformTouch;
    private UnityEngine.GameObject mcCameraRig;
    private UnityEngine.GameObject robotArm;
    /// <summary>
    /// Coyote window. For this long after leaving the ground without jumping, input still steers as
    /// if grounded and a jump is still allowed. Once it passes, the fall pose plays and footsteps
    /// stop.
    /// </summary>
    public float fallingTimeout = 0.4f;
    private float fallingTime;
    [UnityEngine.HideInInspector]
    public bool falling;
    [UnityEngine.HideInInspector]
    public bool geyserFall;
    /// <summary>
    /// Counts up while on the ground or in the coyote window, and resets to 0 whenever movement
    /// starts or stops. It is exposed through GetLockCameraTimer.
    /// </summary>
    private float lockCameraTimer;
    /// <summary>
    /// Horizontal unit heading. It is seeded from the transform's forward in Awake so LookRotation
    /// never gets a zero vector.
    /// </summary>
    public UnityEngine.Vector3 moveDirection = UnityEngine.Vector3.zero;
    /// <summary>
    /// Signed, with positive meaning upward. It is zeroed on the ground, reduced by gravity in the
    /// air, and replaced by jumps and boosts.
    /// </summary>
    public float verticalSpeed;
    public float moveSpeed;
    /// <summary>
    /// Result of the latest Move. IsGrounded reads it, so logic that runs before Move in Update
    /// sees the previous frame's contact.
    /// </summary>
    [UnityEngine.HideInInspector]
    public UnityEngine.CollisionFlags collisionFlags;
    [UnityEngine.HideInInspector]
    public bool jumping;
    private bool jumpingReachedApex;
    private bool movingBack;
    private bool isMoving;
    /// <summary>
    /// Start of the current stretch of movement for the trot timer. It is reset while horizontal
    /// velocity is near zero and after a hard landing.
    /// </summary>
    [UnityEngine.HideInInspector]
    public float walkTimeStart;
    /// <summary>
    /// Starts far in the past so no buffered jump fires at startup. DidJump sets it back to -10 to
    /// consume the press.
    /// </summary>
    private float lastJumpButtonTime = -10f;
    private float lastJumpTime = -1f;
    private float lastJetTime;
    private float lastJumpStartHeight;
    /// <summary>
    /// Steering added while airborne, accumulated across frames and cleared on every grounded
    /// frame.
    /// </summary>
    public UnityEngine.Vector3 inAirVelocity = UnityEngine.Vector3.zero;
    private float lastGroundedTime;
    /// <summary>
    /// When false, Update zeroes the input axes and ApplyGravity does nothing.
    /// </summary>
    private bool isControllable = true;
    /// <summary>
    /// Normal of the last controller hit, from walls as well as floors. TooSteep and the slide
    /// direction read it.
    /// </summary>
    [System.NonSerialized]
    public UnityEngine.Vector3 groundNormal = UnityEngine.Vector3.zero;
    private UnityEngine.Vector3 lastGroundNormal = UnityEngine.Vector3.zero;
    private UnityEngine.CharacterController controller;
    public UnityEngine.AudioClip hardLandingSound;
    public UnityEngine.AudioClip softLandingSound;
    public bool hardLanding;
    private UnityEngine.GameObject masterC;
    private UnityEngine.GameObject jet1;
    private UnityEngine.GameObject jet2;
    private UnityEngine.GameObject jetLight;
    private UnityEngine.GameObject jetPowerDown;
    /// <summary>
    /// Ensures the power-down sound plays once per empty budget. It is rearmed by each boost while
    /// canJet is set, and it also decides whether the jet light is switched on.
    /// </summary>
    private bool powerDownSound = true;
    private UnityEngine.GameObject jetFailDust;
    public UnityEngine.AudioClip footstepsMetal;
    public UnityEngine.AudioClip footstepsSand;
    public UnityEngine.AudioClip footstepsWalkMetal;
    public UnityEngine.AudioClip footstepsWalkSand;
    /// <summary>
    /// Shared by soft and hard landing sounds so that at most one plays per 0.25 seconds.
    /// </summary>
    private float lastLandSoundPlay;
    public UnityEngine.AudioClip[] jumpSounds;
    public UnityEngine.GameObject basicVisor;
    public UnityEngine.GameObject reflectiveVisor;
    /// <summary>
    /// Caches the controller and named scene objects (names starting with "/" are searched from the
    /// scene root). It then disables animation entirely by nulling _animation if any required clip
    /// is missing; the jump clip is required only when canJump is set. All later animation code
    /// checks (bool)_animation first.
    /// </summary>
    public virtual void Awake()
    {
        this.controller = (UnityEngine.CharacterController)this.GetComponent(typeof(UnityEngine.CharacterController));
        this.mcCameraRig = UnityEngine.GameObject.Find("/MasterCameraRig");
        this.robotArm = UnityEngine.GameObject.Find("/Player/robotArm");
        this.jet1 = UnityEngine.GameObject.Find("Jet1");
        this.jet2 = UnityEngine.GameObject.Find("Jet2");
        this.jetLight = UnityEngine.GameObject.Find("JetLight");
        this.jetPowerDown = UnityEngine.GameObject.Find("jetPowerDown");
        this.jetFailDust = UnityEngine.GameObject.Find("jetFailDust");
        this.footsteps = UnityEngine.GameObject.Find("Footsteps");
        this.footstepsWalk = UnityEngine.GameObject.Find("FootstepsWalk");
        this.bootDust = UnityEngine.GameObject.Find("BootDust");
        this.landingDust = UnityEngine.GameObject.Find("landingDust");
        this.masterC = UnityEngine.GameObject.Find("/triggers/masterController");
        // Gives the character an initial heading before any input arrives.
        this.moveDirection = this.transform.TransformDirection(UnityEngine.Vector3.forward);
        this._animation = (UnityEngine.Animation)this.GetComponent(typeof(UnityEngine.Animation));
        if (!(bool)this._animation)
            UnityEngine.Debug.Log(
                "The character you would like to control doesn't have animations. Moving him might look weird."
            );
        // Each missing clip nulls the reference independently, so a single missing clip is enough
        // to turn animation off.
        if (!(bool)this.idleAnimation)
        {
            this._animation = null;
            UnityEngine.Debug.Log("No idle animation found. Turning off animations.");
        }
        if (!(bool)this.walkAnimation)
        {
            this._animation = null;
            UnityEngine.Debug.Log("No walk animation found. Turning off animations.");
        }
        if (!(bool)this.runAnimation)
        {
            this._animation = null;
            UnityEngine.Debug.Log("No run animation found. Turning off animations.");
        }
        if (!(bool)this.jumpPoseAnimation && this.canJump)
        {
            this._animation = null;
            UnityEngine.Debug.Log(
                "No jump animation found and the character has canJump enabled. Turning off animations."
            );
        }
        // ClampForever holds the pick-up clip on its last frame instead of looping or resetting
        // it.
        if ((bool)this._animation)
            this._animation[this.pickUpObjectAnimation.name]
                .wrapMode = UnityEngine.WrapMode.ClampForever;
        this.basicVisor = UnityEngine.GameObject.Find("basicVisor");
        this.reflectiveVisor = UnityEngine.GameObject.Find("reflectiveVisor");
    }

    /// <summary>
    /// Turns raw axes into a camera-relative target direction, rotates moveDirection toward it, and
    /// chooses gait state and targetSpeed while grounded or in the coyote window. The previous
    /// frame's contact flags decide grounded. While airborne past the window, input instead
    /// accumulates into inAirVelocity at inAirControlAcceleration per second, for example 3 units
    /// per second for each second the stick is held.
    /// </summary>
    public virtual void UpdateSmoothedMovementDirection()
    {
        UnityEngine.Transform cameraTransform = UnityEngine.Camera.main.transform;
        bool grounded = this.IsGrounded();
        UnityEngine.Vector3 forward = cameraTransform.TransformDirection(UnityEngine.Vector3.forward);
        // Flattening keeps a tilted camera from aiming movement into the ground or sky.
        // Normalizing restores unit length after y is removed.
        forward.y = 0;
        forward = forward.normalized;
        // Rotates forward 90 degrees clockwise about the y axis. For example, forward (0,0,1)
        // gives right (1,0,0).
        UnityEngine.Vector3 right = new UnityEngine.Vector3(forward.z, 0, -forward.x);
        float vertical = UnityEngine.Input.GetAxisRaw("Vertical");
        float horizontal = UnityEngine.Input.GetAxisRaw("Horizontal");
        if (vertical < -0.2f)
            this.movingBack = true;
        else
            this.movingBack = false;
        bool wasMoving = this.isMoving;
        // A 0.1 deadzone on either axis. The public IsMoving method uses a different test.
        this.isMoving = UnityEngine.Mathf.Abs(horizontal) > 0.1f || UnityEngine.Mathf.Abs(vertical) > 0.1f;
        // Not normalized, so a diagonal can reach length √2. The length is capped at 1 when
        // targetSpeed is computed.
        UnityEngine.Vector3 targetDirection = horizontal * right + vertical * forward;
        // True while falling without a jump for less than fallingTimeout, which lets a character
        // that walked off an edge still steer and jump.
        bool inCoyoteWindow =
            !this.jumping
            && this.falling
            && !(UnityEngine.Time.time >= this.fallingTime + this.fallingTimeout);
        // Horizontal speed is only recalculated here. When this block is skipped, moveSpeed keeps
        // its last value, and the air branch adds steering on top through inAirVelocity.
        if (grounded || inCoyoteWindow)
        {
            this.lockCameraTimer += UnityEngine.Time.deltaTime;
            // Starting or stopping movement restarts the camera-lock count from zero.
            if (this.isMoving != wasMoving)
                this.lockCameraTimer = 0f;
            // With no input the heading is left alone, so the character keeps facing where it last
            // moved.
            if (targetDirection != UnityEngine.Vector3.zero)
            {
                // The sharp turn rate needs both ground contact and a speed under trotSpeed.
                // Faster movement and the coyote window use the slower rate.
                if (this.moveSpeed < this.trotSpeed && grounded != false)
                {
                    // The angle is converted from degrees to radians. 500 * 2.5 turns at 1250
                    // degrees per second below trot speed on the ground. The else branch turns
                    // at 250 degrees per second. The 1000 limit lets the length change freely, and
                    // the normalize restores a unit vector.
                    this.moveDirection = UnityEngine.Vector3.RotateTowards(
                        this.moveDirection,
                        targetDirection,
                        this.rotateSpeed * 2.5f * 0.017453292f * UnityEngine.Time.deltaTime,
                        1000f
                    );
                    this.moveDirection = this.moveDirection.normalized;
                }
                else
                {
                    this.moveDirection = UnityEngine.Vector3.RotateTowards(
                        this.moveDirection,
                        targetDirection,
                        this.rotateSpeed * 0.5f * 0.017453292f * UnityEngine.Time.deltaTime,
                        1000f
                    );
                    this.moveDirection = this.moveDirection.normalized;
                }
            }
            // Fraction of the gap closed this frame. At 60 fps, 10 * 0.0167 ≈ 0.17, so moveSpeed
            // covers about a sixth of the remaining difference each frame.
            float speedBlend = this.speedSmoothing * UnityEngine.Time.deltaTime;
            this.targetSpeed = UnityEngine.Mathf.Min(targetDirection.magnitude, 1f);
            this._characterState = CharacterState.Idle;
            // Only grounded frames change the state away from Idle. In the coyote window the same
            // speed multipliers apply without the light-deflection test, and the state stays Idle.
            if (grounded)
            {
                // Holding Walk, walkOnly, or a light deflection where |h|+|v| is below 0.7 (for
                // example 0.3+0.3) takes the runSpeed multiplier and the Running state. A full
                // deflection goes to trot or walk depending on elapsed time.
                if (
                    UnityEngine.Input.GetButton("Walk")
                    || this.walkOnly
                    || UnityEngine.Mathf.Abs(horizontal) + UnityEngine.Mathf.Abs(vertical) < 0.7f
                )
                {
                    // Staggering raises the multiplier from 6 to 10.5 with the default runSpeed.
                    if (!this.staggering)
                        this.targetSpeed = this.targetSpeed * this.runSpeed;
                    else
                        this.targetSpeed = this.targetSpeed * (this.runSpeed * 1.75f);
                    this._characterState = CharacterState.Running;
                }
                else if (
                    !(UnityEngine.Time.time - this.trotAfterSeconds <= this.walkTimeStart)
                )
                {
                    this.targetSpeed = this.targetSpeed * this.trotSpeed;
                    this._characterState = CharacterState.Trotting;
                }
                else
                {
                    this.targetSpeed = this.targetSpeed * this.walkSpeed;
                    this._characterState = CharacterState.Walking;
                }
            }
            else if (UnityEngine.Input.GetButton("Walk") || this.walkOnly)
                this.targetSpeed = this.targetSpeed * this.runSpeed;
            else if (
                !(UnityEngine.Time.time - this.trotAfterSeconds <= this.walkTimeStart)
            )
                this.targetSpeed = this.targetSpeed * this.trotSpeed;
            else
                this.targetSpeed = this.targetSpeed * this.walkSpeed;
            // A per-frame lerp gives exponential easing toward targetSpeed rather than a fixed
            // acceleration.
            this.moveSpeed = UnityEngine.Mathf.Lerp(this.moveSpeed, this.targetSpeed, speedBlend);
        }
        else if (this.isMoving)
            this.inAirVelocity +=
                targetDirection.normalized
                * UnityEngine.Time.deltaTime
                * this.inAirControlAcceleration;
    }

    /// <summary>
    /// Handles both ground jumps (on the ground or in the coyote window) and repeated mid-air jet
    /// boosts drawn from the jetHeight budget. A press counts if it came within jumpTimeout. Every
    /// path that acts sends DidJump, which marks the jump and consumes the buffered press.
    /// </summary>
    public virtual void ApplyJumping()
    {
        // Blocks a new jump for 0.05 s after the last one. walkOnly disables jumping and jets
        // entirely.
        if (this.lastJumpTime + this.jumpRepeatTime > UnityEngine.Time.time || this.walkOnly)
            return;
        bool inCoyoteWindow =
            !this.jumping
            && this.falling
            && !(UnityEngine.Time.time >= this.fallingTime + this.fallingTimeout);
        if (this.IsGrounded() || inCoyoteWindow)
        {
            if (this.canJump)
            {
                // The press must be less than jumpTimeout (0.15 s) old. This buffers a press made
                // just before touching down.
                if (!(UnityEngine.Time.time >= this.lastJumpButtonTime + this.jumpTimeout))
                {
                    // While holding an object, the height drops to 1.125, giving sqrt(45) ≈ 6.7
                    // units per second instead of about 7.75.
                    if (!this.holdObject)
                        this.verticalSpeed = this.CalculateJumpVerticalSpeed(this.jumpHeight);
                    else
                        this.verticalSpeed = this.CalculateJumpVerticalSpeed(
                            this.jumpHeight * 0.75f
                        );
                    // Clearing falling ends the coyote window, so the same fall cannot give a
                    // second ground jump.
                    this.falling = false;
                    // DidJump on this component sets jumping and resets lastJumpButtonTime. Other
                    // components on the object may also receive it.
                    this.SendMessage("DidJump", UnityEngine.SendMessageOptions.DontRequireReceiver);
                    this.footsteps.audio.Stop();
                    this.footstepsWalk.audio.Stop();
                    this.footstepsPlaying = "stopped";
                    this.bootDust.particleEmitter.emit = false;
                    // Random.Range with integers excludes the upper bound, so an index from 0 to 5
                    // is picked. jumpSounds needs at least six clips.
                    UnityEngine.AudioSource.PlayClipAtPoint(
                        this.jumpSounds[UnityEngine.Random.Range(0, 6)],
                        this.transform.position,
                        1f
                    );
                }
            }
        }
        else if (
            this.canJump
            && !(UnityEngine.Time.time >= this.lastJumpButtonTime + this.jumpTimeout)
            && !(UnityEngine.Time.time <= this.lastJetTime + this.jumpTimeout * 1.5f)
        )
        {
            // Reached only when airborne outside the coyote window, with a buffered press, and
            // with at least jumpTimeout*1.5 (0.225 s) since the last boost. The holding and
            // non-holding paths differ only in the 0.75 height factor.
            if (!this.holdObject)
            {
                if (!(this.jetHeight <= 0.0))
                {
                    // With a full budget of 2 and gravity 20, the boost is sqrt(80)+0.1 ≈ 9.04
                    // units per second.
                    this.verticalSpeed = this.CalculateJumpVerticalSpeed(this.jetHeight) + 0.1f;
                    // When falling faster than 1 unit per second, the negative fall speed is
                    // added, which weakens the boost. Falling at -5 turns 9.04 into about 4.04.
                    if (!(this.controller.velocity.y >= -1f))
                        this.verticalSpeed += this.controller.velocity.y;
                    // Each boost raises pitch and lowers volume by 0.05. Both return to 1 on
                    // landing.
                    this.audio.pitch = this.audio.pitch + 0.05f;
                    this.audio.volume = this.audio.volume - 0.05f;
                    // The jet light dims by 0.2 per boost and is restored to 1 when ApplyGravity
                    // hides the jets.
                    this.jetLight.light.intensity = this
                        .jetLight
                        .light
                        .intensity - 0.2f;
                    if (this.canJet)
                        this.powerDownSound = true;
                    this.fireJets = true;
                }
                else if (!(this.controller.velocity.y >= -1f) && this.canJet)
                {
                    // With an empty budget and canJet, this adds twice gravity upward.
                    // ApplyGravity already subtracted gravity once this frame, so the fall slows
                    // instead of speeding up.
                    this.verticalSpeed += this.gravity * 2f * UnityEngine.Time.deltaTime;
                    // Plays the power-down effects only on the first empty press after a boost,
                    // because powerDownSound stays false until the next boost rearms it.
                    if (this.powerDownSound && this.canJet)
                    {
                        this.jetPowerDown.audio.Play();
                        this.powerDownSound = false;
                        this.audio.pitch = 0.5f;
                        this.audio.volume = 0.5f;
                        (this.jetFailDust.GetComponent("ParticleSystem") as UnityEngine.ParticleSystem).Play();
                        this.fireJets = true;
                    }
                }
            }
            else if (!(this.jetHeight <= 0.0))
            {
                // Same boost as the non-holding path with 0.75 of the remaining budget. A full
                // budget of 2 gives sqrt(60)+0.1 ≈ 7.85.
                this.verticalSpeed = this.CalculateJumpVerticalSpeed(this.jetHeight * 0.75f)
                    + 0.1f;
                if (!(this.controller.velocity.y >= -1f))
                    this.verticalSpeed += this.controller.velocity.y;
                this.audio.pitch = this.audio.pitch + 0.05f;
                this.audio.volume = this.audio.volume - 0.05f;
                this.jetLight.light.intensity = this
                    .jetLight
                    .light
                    .intensity - 0.2f;
                if (this.canJet)
                    this.powerDownSound = true;
                this.fireJets = true;
            }
            else if (!(this.controller.velocity.y >= -1f) && this.canJet)
            {
                // Same fall braking as the non-holding path when the budget is empty.
                this.verticalSpeed += this.gravity * 2f * UnityEngine.Time.deltaTime;
                if (this.powerDownSound && this.canJet)
                {
                    this.jetPowerDown.audio.Play();
                    this.powerDownSound = false;
                    this.audio.pitch = 0.5f;
                    this.audio.volume = 0.5f;
                    (this.jetFailDust.GetComponent("ParticleSystem") as UnityEngine.ParticleSystem).Play();
                    this.fireJets = true;
                }
            }
            // Sent even when no boost happened. This still consumes the press and marks the
            // character as jumping.
            this.SendMessage("DidJump", UnityEngine.SendMessageOptions.DontRequireReceiver);
            // Shows the jets, lights the jet light only if powerDownSound is armed, and plays the
            // jet audio once per trigger.
            if (this.fireJets)
            {
                this.jet1.renderer.enabled = true;
                this.jet2.renderer.enabled = true;
                if (this.powerDownSound)
                    this.jetLight.light.enabled = true;
                this.audio.Play();
                this.fireJets = false;
            }
            this.falling = false;
            this.footsteps.audio.Stop();
            this.footstepsWalk.audio.Stop();
            this.footstepsPlaying = "stopped";
            this.bootDust.particleEmitter.emit = false;
            // With canJet the cost is 20*0.02 = 0.4 of a 2.0 budget. Without it the cost is 4,
            // which empties a 1.5 budget in one boost.
            if (this.canJet)
                this.jetHeight -= this.gravity * 0.02f;
            else
                this.jetHeight -= this.gravity * 0.2f;
            // Clamping keeps the budget at exactly zero, so the jetHeight <= 0 checks pick the
            // empty-budget paths.
            if (!(this.jetHeight >= 0.0))
                this.jetHeight = 0f;
            // Starts the 0.225 s gap before the next boost.
            this.lastJetTime = UnityEngine.Time.time;
        }
    }

    /// <summary>
    /// Applies gravity, tracks the jump apex, and starts or ends the falling state. It runs before
    /// ApplyJumping in Update, so a jump replaces the zero vertical speed set here on the ground.
    /// The contact flags it reads come from the previous frame's Move.
    /// </summary>
    public virtual void ApplyGravity()
    {
        if (this.isControllable)
        {
            // Counts frames rather than seconds, so jet visuals stay on for about ten frames
            // whatever the frame rate.
            this.jetTime += 0.1f;
            if (!(this.jetTime <= 1.0))
            {
                this.jet1.renderer.enabled = false;
                this.jet2.renderer.enabled = false;
                this.jetLight.light.enabled = false;
                this.jetLight.light.intensity = 1f;
                this.jetTime = 0f;
            }
            // The apex is the first frame of a jump where vertical speed is no longer positive. It
            // is signalled once per jump because jumpingReachedApex stays set until DidJump clears
            // it.
            if (
                this.jumping
                && !this.jumpingReachedApex
                && !(this.verticalSpeed > 0.0)
            )
            {
                this.jumpingReachedApex = true;
                this.SendMessage("DidJumpReachApex", UnityEngine.SendMessageOptions.DontRequireReceiver);
            }
            if (this.IsGrounded())
            {
                this.verticalSpeed = 0f;
                // Falling is cleared only if the character was also grounded within
                // groundedTimeout. Update separately clears falling on every grounded frame after
                // Move.
                if (this.IsGroundedWithTimeout())
                {
                    this.falling = false;
                    this.fallingTime = 0f;
                }
            }
            else
            {
                this.verticalSpeed -= this.gravity * UnityEngine.Time.deltaTime;
                // Records only the first airborne frame, which starts the coyote window and the
                // fall-animation delay.
                if (!this.falling)
                {
                    this.falling = true;
                    this.fallingTime = UnityEngine.Time.time;
                }
            }
        }
    }

    /// <summary>
    /// Launch speed that reaches the given height under constant gravity, v = sqrt(2gh). For
    /// example, h 1.5 with g 20 gives about 7.75.
    /// </summary>
    public virtual float CalculateJumpVerticalSpeed(float targetJumpHeight)
    {
        return UnityEngine.Mathf.Sqrt(2f * targetJumpHeight * this.gravity);
    }

    /// <summary>
    /// Receiver of the DidJump message. Resetting lastJumpButtonTime to -10 stops the same press
    /// from firing again during the next 0.15 s.
    /// </summary>
    public virtual void DidJump()
    {
        this.jumping = true;
        this.jumpingReachedApex = false;
        this.lastJumpTime = UnityEngine.Time.time;
        this.lastJumpStartHeight = this.transform.position.y;
        this.lastJumpButtonTime = -10f;
        this._characterState = CharacterState.Jumping;
    }

    public virtual void Update()
    {
        // The visor variant follows the quality setting every frame, so a change takes effect
        // immediately.
        if (userPrefs.highQuality)
        {
            this.basicVisor.active = false;
            this.reflectiveVisor.active = true;
        }
        else
        {
            this.basicVisor.active = true;
            this.reflectiveVisor.active = false;
        }
        // Any frame falling faster than 14 units per second marks the next landing as hard. The
        // mark is cleared after a landing is handled.
        if (!(this.verticalSpeed >= -14f))
            this.hardLanding = true;
        if (!this.isControllable)
            UnityEngine.Input.ResetInputAxes();
        // Only the time of the press is stored. ApplyJumping decides within jumpTimeout whether it
        // still counts.
        if (UnityEngine.Input.GetButtonDown("Jump"))
            this.lastJumpButtonTime = UnityEngine.Time.time;
        // The order matters. Direction and gravity read the previous Move's flags, and
        // ApplyJumping must follow ApplyGravity or its jump speed would be zeroed.
        this.UpdateSmoothedMovementDirection();
        this.ApplyGravity();
        if (!this.Frozen)
            this.ApplyJumping();
        // When Frozen, the slide state is left unchanged and only vertical speed is applied, so
        // the character drops or stays put without horizontal motion.
        if (!this.Frozen)
        {
            // Starting a slide does not reset slideTimeout, so the speed bonus from a previous
            // airborne stretch carries into it.
            if (this.IsGrounded() && this.TooSteep() && this.hitTag != "climbable")
                this.isSliding = true;
            else if (this.IsGrounded() && !this.TooSteep())
            {
                this.isSliding = false;
                this.slideTimeout = 0f;
            }
            else if (this.isSliding)
                this.slideTimeout += UnityEngine.Time.deltaTime;
            // While the smack flag is set, slide movement is skipped and normal movement is used.
            if (this.isSliding && !this.deathSmack)
            {
                // Points down the slope. For example, normal (0.6, 0.8, 0) gives (0.6, -1, 0)
                // normalized to about (0.51, -0.86, 0).
                this.sliding.direction = new UnityEngine.Vector3(
                    this.groundNormal.x * 1f,
                    -1f,
                    this.groundNormal.z * 1f
                ).normalized;
                // Both vectors have unit length, so a distance above 1.6 means they are more than
                // about 106 degrees apart. When facing that far uphill, steering is dropped and
                // only the slide carries the character. Otherwise moveDirection*moveSpeed is kept
                // alongside the slide.
                if (
                    !(
                        UnityEngine.Vector3.Distance(
                            this.moveDirection,
                            this.sliding.direction
                        ) <= 1.6f
                    )
                )
                    this.movement =
                        this.sliding.direction
                        * UnityEngine.Mathf.Clamp(
                            this.sliding.slidingSpeed * 0.5f
                                + this.slideTimeout * 4f,
                            0f,
                            12f
                        );
                else
                    this.movement =
                        this.moveDirection * this.moveSpeed
                        + this.sliding.direction
                        * UnityEngine.Mathf.Clamp(
                            this.sliding.slidingSpeed * 0.5f
                                + this.slideTimeout * 4f,
                            0f,
                            12f
                        );
                // inAirVelocity is left out while sliding.
                this.movement += new UnityEngine.Vector3(0f, this.verticalSpeed, 0f);
            }
            else
                this.movement =
                    this.moveDirection * this.moveSpeed
                    + new UnityEngine.Vector3(0f, this.verticalSpeed, 0f)
                    + this.inAirVelocity;
        }
        else
            this.movement = new UnityEngine.Vector3(0f, this.verticalSpeed, 0f);
        // Converts the velocity to this frame's displacement. The returned flags then drive
        // IsGrounded for the rest of this frame and the start of the next.
        this.movement = this.movement * UnityEngine.Time.deltaTime;
        this.collisionFlags = this.controller.Move(this.movement);
        // On the ground the character faces moveDirection. In the air, when not sliding, it faces
        // its horizontal travel.
        if (this.IsGrounded() && !this.Frozen)
            this.transform.rotation =
                UnityEngine.Quaternion.LookRotation(this.moveDirection);
        else if (!this.isSliding)
        {
            UnityEngine.Vector3 flatMovement = this.movement;
            flatMovement.y = 0;
            // The threshold is on per-frame displacement (about 0.03 units). It avoids
            // LookRotation on a near-zero vector, which would snap the facing.
            if (!(flatMovement.sqrMagnitude <= 0.001f))
                this.transform.rotation =
                    UnityEngine.Quaternion.LookRotation(flatMovement);
        }
        if (this.IsGrounded())
        {
            // Landing from a jump plays the soft sound or starts the hard landing. Resetting
            // walkTimeStart after a hard landing restarts the trot timer.
            if (this.jumping)
            {
                if (!this.hardLanding)
                {
                    if (!(UnityEngine.Time.time <= this.lastLandSoundPlay + 0.25f))
                    {
                        UnityEngine.AudioSource.PlayClipAtPoint(
                            this.softLandingSound,
                            this.transform.position
                        );
                        this.lastLandSoundPlay = UnityEngine.Time.time;
                    }
                    this.hardLanding = false;
                }
                else
                {
                    this.StartCoroutine_Auto(this.DoHardLanding());
                    this.hardLanding = false;
                    this.walkTimeStart = UnityEngine.Time.time;
                }
            }
            // Falls without a jump count as a landing when faster than 8 units per second
            // downward. On the first grounded frame verticalSpeed still holds the impact speed,
            // because ApplyGravity zeroed it based on the previous Move. If both this and the jump
            // block fire, the 0.25 s sound limit stops a second sound.
            if (this.falling && !(this.verticalSpeed >= -8.0))
            {
                if (!this.hardLanding)
                {
                    if (!(UnityEngine.Time.time <= this.lastLandSoundPlay + 0.25f))
                    {
                        UnityEngine.AudioSource.PlayClipAtPoint(
                            this.softLandingSound,
                            this.transform.position
                        );
                        this.lastLandSoundPlay = UnityEngine.Time.time;
                    }
                    this.hardLanding = false;
                }
                else
                {
                    this.StartCoroutine_Auto(this.DoHardLanding());
                    this.hardLanding = false;
                    this.walkTimeStart = UnityEngine.Time.time;
                }
            }
            // Feeds IsGroundedWithTimeout. Clearing inAirVelocity stops air steering from carrying
            // over into ground movement.
            this.lastGroundedTime = UnityEngine.Time.time;
            this.inAirVelocity = UnityEngine.Vector3.zero;
            if (this.jumping)
            {
                this.jumping = false;
                // Landing dust and DidLand are sent once per jump, since jumping is cleared here.
                if (!this.Frozen && (bool)this._animation)
                    this._animation.Play(
                        this.landingAnimation.name
                    );
                this.SendMessage("DidLand", UnityEngine.SendMessageOptions.DontRequireReceiver);
                if (this.dustEnabled)
                    this.landingDust.particleEmitter.emit = true;
                this.dustTime = UnityEngine.Time.time;
            }
            // Every grounded frame refills the jet budget and restores jet audio pitch and volume,
            // so boosts are available again after any touch of the ground.
            this.falling = false;
            inventory.canUseArm = true;
            if (this.canJet)
                this.jetHeight = 2f;
            else
                this.jetHeight = 1.5f;
            this.audio.pitch = 1f;
            this.audio.volume = 1f;
        }
        // A fall lasting longer than fallingTimeout switches to the Jumping state (unless Frozen)
        // and silences footsteps and dust.
        if (
            this.falling
            && !(UnityEngine.Time.time <= this.fallingTime + this.fallingTimeout)
        )
        {
            if (!this.Frozen)
                this._characterState = CharacterState.Jumping;
            this.footsteps.audio.Stop();
            this.footstepsWalk.audio.Stop();
            this.footstepsPlaying = "stopped";
            this.bootDust.particleEmitter.emit = false;
        }
        // Layer 10 with Blend mode and the spine mixing transform overlays the holding pose on the
        // upper body while lower layers keep animating the legs.
        if (this.holdObject && (bool)this._animation)
        {
            UnityEngine.AnimationState animationState =
                this._animation[
                    this.holdingObjectAnimation.name
                ];
            this.mixTransform = this.transform.Find(
                "Armature_001/master/spine_base/spine_middle"
            );
            animationState.weight = 1f;
            animationState.wrapMode = UnityEngine.WrapMode.ClampForever;
            animationState.layer = 10;
            animationState.blendMode = UnityEngine.AnimationBlendMode.Blend;
            animationState.AddMixingTransform(this.mixTransform);
            animationState.enabled = true;
        }
        else if ((bool)this._animation)
        {
            UnityEngine.AnimationState animationState =
                this._animation[
                    this.holdingObjectAnimation.name
                ];
            animationState.enabled = false;
        }
        // Same upper-body overlay for the inventory.carryAelita flag, using its own clip and a
        // separate transform field.
        if (inventory.carryAelita && (bool)this._animation)
        {
            UnityEngine.AnimationState animationState =
                this._animation[
                    this.holdingAelitaAnimation.name
                ];
            this.mixTransformA = this.transform.Find(
                "Armature_001/master/spine_base/spine_middle"
            );
            animationState.weight = 1f;
            animationState.wrapMode = UnityEngine.WrapMode.ClampForever;
            animationState.layer = 10;
            animationState.blendMode = UnityEngine.AnimationBlendMode.Blend;
            animationState.AddMixingTransform(this.mixTransformA);
            animationState.enabled = true;
        }
        else if ((bool)this._animation)
        {
            UnityEngine.AnimationState animationState =
                this._animation[
                    this.holdingAelitaAnimation.name
                ];
            animationState.enabled = false;
        }
        // Gait animation and footstep audio are chosen in a fixed order: the Jumping state first,
        // then near-zero horizontal velocity as idle, then Running, Trotting and Walking.
        if ((bool)this._animation && !this.Frozen)
        {
            if (this._characterState == CharacterState.Jumping)
            {
                // Before the apex the jump pose plays. After it, the landing clip is blended in
                // and held on its last frame.
                if (!this.jumpingReachedApex)
                {
                    this._animation[
                        this.jumpPoseAnimation.name
                    ].speed = this.jumpAnimationSpeed;
                    this._animation[
                        this.jumpPoseAnimation.name
                    ].wrapMode = UnityEngine.WrapMode.ClampForever;
                    this._animation.CrossFade(
                        this.jumpPoseAnimation.name
                    );
                }
                else
                {
                    this._animation[
                        this.landingAnimation.name
                    ].speed = this.landAnimationSpeed;
                    this._animation[
                        this.landingAnimation.name
                    ].wrapMode = UnityEngine.WrapMode.ClampForever;
                    this._animation.CrossFade(
                        this.landingAnimation.name
                    );
                }
            }
            else if (
                new UnityEngine.Vector3(
                    this.controller.velocity.x,
                    0f,
                    this.controller.velocity.z
                ).sqrMagnitude < 0.1f
            )
            {
                // Reached when horizontal speed is below about 0.32 (a squared magnitude under
                // 0.1). With stumbleBackwards and no input, the walk clip plays in reverse;
                // otherwise the idle clip plays.
                if (this.stumbleBackwards && !this.isMoving)
                {
                    this._animation[
                        this.walkAnimation.name
                    ].speed = this.walkMaxAnimationSpeed * -1f;
                    this._animation.CrossFade(
                        this.walkAnimation.name
                    );
                }
                else
                    this._animation.CrossFade(
                        this.idleAnimation.name
                    );
                this.footsteps.audio.Stop();
                this.footstepsWalk.audio.Stop();
                this.footstepsPlaying = "stopped";
                this.bootDust.particleEmitter.emit = false;
                // Standing still keeps pushing walkTimeStart forward, so the trot delay counts
                // only continuous movement.
                this.walkTimeStart = UnityEngine.Time.time;
            }
            else if (this._characterState == CharacterState.Running)
            {
                // Playback speed follows actual controller speed, clamped to the cap. With the
                // default cap of 1, any speed of 1 or more plays at normal rate.
                if (this.stumbleBackwards && !this.isMoving)
                    this._animation[
                        this.runAnimation.name
                    ].speed = this.runMaxAnimationSpeed * -1f;
                else
                    this._animation[
                        this.runAnimation.name
                    ].speed = UnityEngine.Mathf.Clamp(
                        this.controller.velocity.magnitude,
                        0f,
                        this.runMaxAnimationSpeed
                    );
                if (!this.staggering)
                    this._animation.CrossFade(
                        this.runAnimation.name
                    );
                else
                {
                    // The stagger clip's cap is 1.75 times the run cap, matching the 1.75 speed
                    // multiplier for staggering.
                    this._animation[
                        this.staggerAnimation.name
                    ].speed = UnityEngine.Mathf.Clamp(
                        this.controller.velocity.magnitude,
                        0f,
                        this.runMaxAnimationSpeed * 1.75f
                    );
                    this._animation.CrossFade(
                        this.staggerAnimation.name
                    );
                }
                // Audio starts only when the footstep state changes. Running uses the
                // footstepsWalk source.
                if (this.footstepsPlaying != "running")
                {
                    if (!this.footstepsWalk.audio.isPlaying)
                    {
                        this.footstepsWalk.audio.Play();
                        this.footsteps.audio.Stop();
                    }
                    this.footstepsPlaying = "running";
                    if (this.dustEnabled)
                        this.bootDust.particleEmitter.emit = true;
                }
            }
            else if (this._characterState == CharacterState.Trotting)
            {
                // Trotting reuses the walk clip with its own speed cap.
                if (this.stumbleBackwards && !this.isMoving)
                    this._animation[
                        this.walkAnimation.name
                    ].speed = this.trotMaxAnimationSpeed * -1f;
                else
                    this._animation[
                        this.walkAnimation.name
                    ].speed = UnityEngine.Mathf.Clamp(
                        this.controller.velocity.magnitude,
                        0f,
                        this.trotMaxAnimationSpeed
                    );
                this._animation.CrossFade(
                    this.walkAnimation.name
                );
                // Trotting is the only gait that uses the footsteps source, which is why
                // OnControllerColliderHit checks for "trotting" when choosing which source to
                // re-clip.
                if (this.footstepsPlaying != "trotting")
                {
                    if (!this.footsteps.audio.isPlaying)
                    {
                        this.footsteps.audio.Play();
                        this.footstepsWalk.audio.Stop();
                    }
                    this.footstepsPlaying = "trotting";
                    if (this.dustEnabled)
                        this.bootDust.particleEmitter.emit = true;
                }
            }
            else if (this._characterState == CharacterState.Walking)
            {
                if (this.stumbleBackwards && !this.isMoving)
                    this._animation[
                        this.walkAnimation.name
                    ].speed = this.walkMaxAnimationSpeed * -1f;
                else
                    this._animation[
                        this.walkAnimation.name
                    ].speed = UnityEngine.Mathf.Clamp(
                        this.controller.velocity.magnitude,
                        0f,
                        this.walkMaxAnimationSpeed
                    );
                this._animation.CrossFade(
                    this.walkAnimation.name
                );
                // Walking switches to the footstepsWalk source and does not start boot dust.
                if (this.footstepsPlaying != "walking")
                {
                    if (!this.footstepsWalk.audio.isPlaying)
                    {
                        this.footsteps.audio.Stop();
                        this.footstepsWalk.audio.Play();
                    }
                    this.footstepsPlaying = "walking";
                }
            }
        }
        // Total speed for the frame, published for other code through the static field.
        LPThirdPersonController.curSpeed = this.controller.velocity.magnitude;
        if (!(this.controller.velocity.y >= this.maxSpeed))
            this.maxSpeed = this.controller.velocity.y;
        // Death checks are skipped entirely during a geyser fall.
        if (!this.geyserFall)
        {
            // Falling faster than deathSpeed (12) sets the fall flag and counts up to 10. Slower
            // frames count back down.
            if (!(this.controller.velocity.y >= -this.deathSpeed))
            {
                this.deathFall = true;
                if (this.deathFallThreshold < 10)
                    this.deathFallThreshold++;
            }
            else if (this.deathFallThreshold > 0)
                this.deathFallThreshold--;
            if (this.deathFallThreshold == 0)
                this.deathFall = false;
            // A smack needs total speed above 18 and above twice the upward component. When
            // falling, the second test always holds. When rising, speed 20 with vertical velocity
            // 12 fails, because 20 ≤ 24.
            if (
                !(LPThirdPersonController.curSpeed <= this.deathSpeed * 1.5f)
                && !(LPThirdPersonController.curSpeed <= this.controller.velocity.y * 2f)
            )
            {
                this.deathSmack = true;
                if (this.deathSmackThreshold < 10)
                    this.deathSmackThreshold++;
            }
            else if (this.deathSmackThreshold > 0)
                this.deathSmackThreshold--;
            if (this.deathSmackThreshold == 0)
                this.deathSmack = false;
            // Either flag kills only on a frame where Move reported some contact. Only the flags
            // are cleared here; their counters keep decaying on later frames.
            if (this.deathFall || this.deathSmack)
                if (this.collisionFlags != UnityEngine.CollisionFlags.None)
                {
                    ((characterDamage)this.GetComponent("characterDamage")).hitPoints = 0;
                    UnityEngine.MonoBehaviour.print(
                        "fall:" + this.deathFall + "  smack: " + this.deathSmack
                    );
                    this.deathFall = false;
                    this.deathSmack = false;
                }
            // Sliding while falling faster than deathSpeed kills at once, with no counter.
            if (this.isSliding)
                if (!(this.controller.velocity.y >= -this.deathSpeed * 1f))
                    this.deathSlide = true;
            if (this.deathSlide)
            {
                ((characterDamage)this.GetComponent("characterDamage")).hitPoints = 0;
                UnityEngine.MonoBehaviour.print("death slide");
                this.deathSlide = false;
            }
        }
        // Kills only when the latest Move's contact equals Sides exactly, with no Below or Above
        // flag.
        if (this.deathCollide && this.collisionFlags == UnityEngine.CollisionFlags.Sides)
        {
            ((characterDamage)this.GetComponent("characterDamage")).hitPoints = 0;
            UnityEngine.MonoBehaviour.print("death collide");
            this.deathCollide = false;
        }
        // Re-applies the fall pose after gait selection, so a fall longer than fallingTimeout
        // overrides the idle or gait clip chosen above.
        if (
            this.falling
            && !(UnityEngine.Time.time <= this.fallingTime + this.fallingTimeout)
            && !this.Frozen
            && (bool)this._animation
        )
        {
            this._animation[
                this.jumpPoseAnimation.name
            ].speed = this.jumpAnimationSpeed;
            this._animation[
                this.jumpPoseAnimation.name
            ].wrapMode = UnityEngine.WrapMode.ClampForever;
            this._animation.CrossFade(
                this.jumpPoseAnimation.name
            );
        }
        if (this.Frozen)
        {
            this.footsteps.audio.Stop();
            this.footstepsWalk.audio.Stop();
            this.footstepsPlaying = "stopped";
        }
        // Ends the landing dust burst 0.1 seconds after it started.
        if (!(UnityEngine.Time.time <= this.dustTime + 0.1f))
            this.landingDust.particleEmitter.emit = false;
    }

    /// <summary>
    /// Called by the CharacterController during Move for each collision, so these fields reflect
    /// the last hit of the latest Move. It records slope and tag data and matches footstep clips to
    /// the surface.
    /// </summary>
    public virtual void OnControllerColliderHit(UnityEngine.ControllerColliderHit hit)
    {
        if (!(hit.normal.y <= 0.8f))
            this.slipThreshold = 0f;
        else
            this.slipThreshold += 1f;
        // Wall hits also overwrite the normal, so a wall touched last in a Move can make TooSteep
        // true while standing.
        this.groundNormal = hit.normal;
        this.hitTag = hit.collider.tag;
        // Marks platform contact for onPlatform's 0.25 s window.
        if (hit.gameObject.tag == "platform")
            this.lastPlatformTouch = UnityEngine.Time.time;
        // Only the "metal" tag selects metal clips. Any other tag gets the sand clips. Trotting
        // re-clips the footsteps source and every other non-stopped state re-clips footstepsWalk.
        if (this.footstepsPlaying != "stopped")
            if (hit.gameObject.tag == "metal")
            {
                if (this.footstepsPlaying != "trotting")
                {
                    this.footstepsWalk.audio.clip = this.footstepsWalkMetal;
                    if (!this.footstepsWalk.audio.isPlaying)
                        this.footstepsWalk.audio.Play();
                }
                else
                {
                    this.footsteps.audio.clip = this.footstepsMetal;
                    if (!this.footsteps.audio.isPlaying)
                        this.footsteps.audio.Play();
                }
            }
            else if (this.footstepsPlaying != "trotting")
            {
                this.footstepsWalk.audio.clip = this.footstepsWalkSand;
                if (!this.footstepsWalk.audio.isPlaying)
                    this.footstepsWalk.audio.Play();
            }
            else
            {
                this.footsteps.audio.clip = this.footstepsSand;
                if (!this.footsteps.audio.isPlaying)
                    this.footsteps.audio.Play();
            }
    }

    /// <summary>
    /// True for groundedTimeout (0.25 s) after the last platform touch.
    /// </summary>
    public virtual bool onPlatform()
    {
        return UnityEngine.Time.time < this.lastPlatformTouch + this.groundedTimeout;
    }

    public virtual float GetSpeed()
    {
        return this.moveSpeed;
    }

    public virtual bool IsJumping()
    {
        return this.jumping;
    }

    /// <summary>
    /// Reads the Below bit from the latest Move, so it can lag one frame when called before Move in
    /// Update.
    /// </summary>
    public virtual bool IsGrounded()
    {
        return (this.collisionFlags & UnityEngine.CollisionFlags.Below) != 0;
    }

    public virtual UnityEngine.Vector3 GetDirection()
    {
        return this.moveDirection;
    }

    public virtual bool IsMovingBackwards()
    {
        return this.movingBack;
    }

    public virtual float GetLockCameraTimer()
    {
        return this.lockCameraTimer;
    }

    /// <summary>
    /// Uses the sum of both axes above 0.5, a stricter test than the isMoving field, which needs
    /// only one axis above 0.1.
    /// </summary>
    public virtual bool IsMoving()
    {
        return UnityEngine.Mathf.Abs(UnityEngine.Input.GetAxisRaw("Vertical"))
            + UnityEngine.Mathf.Abs(UnityEngine.Input.GetAxisRaw("Horizontal")) > 0.5f;
    }

    public virtual bool ReachedApex()
    {
        return this.jumpingReachedApex;
    }

    /// <summary>
    /// Stays true for groundedTimeout after the last grounded Update.
    /// </summary>
    public virtual bool IsGroundedWithTimeout()
    {
        return this.lastGroundedTime + this.groundedTimeout > UnityEngine.Time.time;
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor. It tags the object as
    /// the player.
    /// </summary>
    public virtual void Reset()
    {
        this.gameObject.tag = "Player";
    }

    /// <summary>
    /// Too steep when the normal's y is at or below the cosine of the slope limit. With a 45-degree
    /// limit, cos is about 0.707, so a normal y of 0.6 (about 53 degrees) counts as too steep.
    /// </summary>
    public virtual bool TooSteep()
    {
        return !(
                this.groundNormal.y
                > UnityEngine.Mathf.Cos(this.controller.slopeLimit * 0.017453292f)
            );
    }

    /// <summary>
    /// Hard landing coroutine. The Frozen guard makes overlapping starts do nothing. It freezes
    /// movement, zeroes vertical speed, plays the hard-landing clip at 0.6 speed held on its last
    /// frame, plays the sound subject to the 0.25 s limit, and triggers a 0.25 s camera shake.
    /// After 0.4 seconds it unfreezes, unless the PDA is open, in which case Frozen stays set.
    /// </summary>
    public virtual System.Collections.IEnumerator DoHardLanding()
    {
        if (!this.Frozen)
        {
            this.Frozen = true;
            this.verticalSpeed = 0f;
            if ((bool)this._animation)
            {
                this._animation[
                    this.landingHardAnimation.name
                ].speed = 0.6f;
                this._animation[
                    this.landingHardAnimation.name
                ].wrapMode = UnityEngine.WrapMode.ClampForever;
                this._animation.Play(
                    this.landingHardAnimation.name
                );
            }
            if (!(UnityEngine.Time.time <= this.lastLandSoundPlay + 0.25f))
            {
                UnityEngine.AudioSource.PlayClipAtPoint(
                    this.hardLandingSound,
                    this.transform.position,
                    1f
                );
                this.lastLandSoundPlay = UnityEngine.Time.time;
            }
            cameraShake.shakeDuration = 0.25f;
            cameraShake.customShake = 0.25f;
            cameraShake.doShake = true;
            yield return new UnityEngine.WaitForSeconds(0.4f);
            if (!showHidePDA.pdaIsOpen)
                this.Frozen = false;
        }
    }
}
