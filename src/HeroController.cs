/*
 * Runs a 2D platformer character on a Rigidbody2D. Each unpaused Update samples the ground on a
 * timer and casts horizontal body rays for walls, letters, ledges and jump-over targets.
 * MoveCharacter then turns axis input into heroVelocity, writes it to the rigidbody, and runs any
 * scripted motion such as a jump-over, a ledge climb or a cinematic lerp. Trigger and collision
 * callbacks move the hero onto ropes and ladders, into gas, or into one of many death branches.
 * Each death branch starts KillHero, which blocks movement, drops any carried letter and later
 * calls HeroDied. Shared flags carry state between these paths: blockMovent, heroDied, jump,
 * heroIsgrounded, lerpIndex and the static scramble flags read by other classes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class HeroController : MonoBehaviour {

	//external objects
	public HeroEvents				heroEvents;
	
	/// <summary>
	/// HeroMeasurments takes the hero's height from the vertical distance between heroTop and
	/// heroBottom, so both transforms must be placed before Awake runs.
	/// </summary>
	public Transform				heroTop;
	public Transform				heroBottom;
	public Transform				heroHead;
	public Transform				heroBody;
	public Transform				headSprite;
	/// <summary>
	/// ArmsVisible switches the SpriteRenderer on every transform in this array, and most death
	/// branches hide them after a short delay.
	/// </summary>
	public Transform[]				armSprites; 
	public Transform 				thisTransform;
	Transform 						tmpgroundTransform;	
	public Rigidbody2D 				thisRigidBody;
	public Transform				heroSprites;
	/// <summary>
	/// x holds the lossy scale and y holds the measured top-to-bottom height; WallsExist uses y to
	/// place its upper and lower rays.
	/// </summary>
	Vector3							heroSize;
	/// <summary>
	/// Packs the body BoxCollider2D size into x,y and its offset into z,w, the layout that
	/// BodyColliderSize unpacks. Awake captures it from the collider as set in the inspector.
	/// </summary>
	public Vector4					normalBodyColliderSize;
	/// <summary>
	/// Uses the same x,y size and z,w offset packing, applied when only body and head are
	/// assembled.
	/// </summary>
	Vector4							headAndBodyColliderSize;
	/// <summary>
	/// Local y offsets for the two feet circle colliders, applied by ChangeFeetColliderHeight for
	/// the complete and head-and-body configurations.
	/// </summary>
	float							normalFeetColliderPosition;
	float							headAndBodyFeetColliderPosition;

	//Hero movement
	public float					slideIndex;
	public float					brakeIndex;
	public float					iceBrakeIndex;
	public float					collisionBreakIndex;	
	
	//colliders 
	public Transform				heroTorso;
	public Transform				feetPosition;
	/// <summary>
	/// Two circle colliders. SwitchFeetColliders enables index 0 from its first argument and index
	/// 1 from its second. ChangeFeetPhysics picks index 0 on ice, in the air and while moving, and
	/// index 1 otherwise.
	/// </summary>
	CircleCollider2D[]				feetColliders;
	/// <summary>
	/// Cast radius for SidesGrounding, set by GetColliders to 5% more than the first feet
	/// collider's radius.
	/// </summary>
	float							sideCollisionradius;
	public BoxCollider2D			bodyCollider;
	/// <summary>
	/// Collider size read once in GetColliders; BodyRays writes it back whenever the hero is
	/// airborne outside the head-and-body configuration.
	/// </summary>
	Vector2							bodycolliderSize;
	public Vector2					bodyColliderPushSize;
	public Vector2					bodyColliderCenter;
	/// <summary>
	/// Mirrors the last CollidersActive call so that SwitchFeetColliders does not re-enable feet
	/// colliders that were switched off as a group.
	/// </summary>
	bool							collidersActive;

	//hero measurments:		
	public float					heroHalfWidth;
	/// <summary>
	/// Half the measured height; body rays, letter rays and scrambler checks start at this height
	/// above the transform.
	/// </summary>
	float							heroHalfHeight;
	float							headHalfSize;
	/// <summary>
	/// Gravity scale captured in Awake; ladders set gravity to zero and ResetLadderHero or the feet
	/// configuration puts this value back.
	/// </summary>
	float							originalGravityScale;
	float							originalDrag;

	//Hero speeds
	Vector2							heroVelocity;	
	public Vector2					velocityOnDeath;
	/// <summary>
	/// While true, Update skips ground probing. Awake sets it, and in this class only the
	/// head-and-body branch of ConfigureHero clears it.
	/// </summary>
	public bool						heroAssembling;
	public float					runningSpeed;
	public float					bodyAndHeadSpeed;
	public float					walkingSpeed;
	public float					climbingSpeed;
	public float					pushingSpeed;
	public float					pullingSpeed;
	public float					pushingInGasSpeed;
	public float					pullDistance;
	public float					iceSpeed;	
	/// <summary>
	/// Picked each frame by MoveCharacter from the configuration and the action. It also serves as
	/// the sideways push when leaving a ladder.
	/// </summary>
	float							maxSpeed;	

	//Hero Jumping 
	public float					verticalJumpForce;
	public Vector2					marioJumpForce;
	public float					hoppForce ;

	//ground collison checks:		
	public float 					groundRadius ;
	/// <summary>
	/// Update probes the ground every physicsGroundingInterval seconds and keeps the result here,
	/// and snaps the hero onto ground every repositionOnGroundInterval seconds.
	/// </summary>
	bool							physicsGrounding;
	float							physicsGroundingInterval;
	float							physicsGroundingTimer;
	float							repositionOnGroundInterval;
	float 							repositionOnGroundTimer;
	float							repositionOnGroundRayLegth;
	/// <summary>
	/// Set only through ResetGroundingJumpTimer and GroundingJumpTimer, so it can stay true for up
	/// to 0.05 s after the probe stops finding ground.
	/// </summary>
	public bool 					heroIsgrounded;
	/// <summary>
	/// Indexed by the groundChecks enum; GetGroundCheckPosition copies the entry for the current
	/// body configuration into usedGroundCheck.
	/// </summary>
	public Transform[]				allGroundChecks;
	Transform						usedGroundCheck;
	public LayerMask 				environmentLayer;
	public LayerMask 				letterLayer;
	public LayerMask				jumpOverLayerMask;
	/// <summary>
	/// Written as an out value by every PhysicsGrounding probe. The code compares it with "ice",
	/// "wall", "cliff_hanger", "falling_ground", "lie_monster" and "ground".
	/// </summary>
	public string			 		groundTag;
	public Transform				groundTransform;

	//Horizontal movement not ruled by physics
	public bool						facingRight;
	/// <summary>
	/// Smoothed horizontal input that HorizontalInput accumulates and brakes. It lies in -1..1 (or
	/// a smaller stick range) and differs from the raw axis value.
	/// </summary>
	public float 					horizontalInput;
	public float					horizontalSpeedAtJump;
	public float					jumpHorizontalSpeed;
	public float					jumpHorizontalSpeedIndex;
	float							normalJumpHorizontalSpeedIndex;
	/// <summary>
	/// Rates for in-air horizontal control: JumpHorizontalSpeed adds input times
	/// jumpHorizontalSpeedIndex, and BreakAllHorizontalSpeeds brakes with jumpHorizontalBrakeIndex.
	/// </summary>
	public float					jumpHorizontalBrakeIndex;

	//Jump
	public bool 					jump;
	/// <summary>
	/// Counts up to 0.05 s after the ground probe fails, keeping heroIsgrounded true until it
	/// reaches the cap.
	/// </summary>
	float 							groundingJumpTimer ;
	/// <summary>
	/// Cleared on every airborne frame in Update and set on the first qualifying landing contact,
	/// so the landing sound plays once per landing.
	/// </summary>
	bool							touchedGround;
	
	//Hero Side Collisions
	bool							rightCollision;
	bool							leftCollision;
	/// <summary>
	/// Forward wall hits at torso and head height from CastWallCheckRays. LerpOutOfWall reads them
	/// together with the hit points stored below.
	/// </summary>
	public bool						wallCollisionWide;
	public bool						wallCollisionHeadHeight;
	/// <summary>
	/// Holds x = -1000 after a miss (see BodyHitWithHitPoint), and LerpOutOfWall tests for that
	/// value.
	/// </summary>
	Vector2							wallCollisionPosition;
	Vector2							mLetterThrowCollisionPosition;
	Vector2							wallCollisionPositionHeadHeight;
	/// <summary>
	/// Hero x when a throw or drop animation starts; LerpOutOfWall lerps from here.
	/// </summary>
	float							heroHorizontalPositionAtStartTrow;
	/// <summary>
	/// Set to cancelationThrowDistance for a throw and to cancelationDropDistance for a drop.
	/// LerpOutOfWall compares it with the first value to tell the two apart.
	/// </summary>
	float							throwLerpFromWallDistance;
	bool							wallCollisionShort;
	public float					cancelationThrowDistance;
	public float					cancelationDropDistance;

	//body collisionRay2D
	float							collisionDistance;
	public float					normalCollisionDistance;
	public float					liftedLetterCollisionDistance;

	//head actions
	public float					headSpeed; 	
	public float					headRotationSpeed; 
	public float					headGravityScale;
	public float					headJumpForce;
	CircleCollider2D				headCollider;

	//climbing ladders behaviour

	public bool 					climbLadder;
	public bool						getOutOfLadder;
	/// <summary>
	/// Velocity that MoveCharacter forces while getOutOfLadder is true. Its y is rebuilt by
	/// GetOutOfLadder from verticalPushOutLadderConstant.
	/// </summary>
	Vector2							pushOutLadderForce;
	int								verticalPushOutLadderConstant;
	bool							ladderTopReached;
	Vector3							ladderPosition;
	/// <summary>
	/// Read from the ladder's LadderSetup; it offsets the climbing x by 0.3 per unit and sets which
	/// way the hero faces on the ladder.
	/// </summary>
	int								laddergrippSide;

	//feet colliders switch
	public bool						blockFeetColliderSwitch;

	//letter behaviour
	public bool						rightLetterHit;
	public bool						leftLetterHit;
	Vector2							letterHitPoint;
	public Transform				letterHit;
	/// <summary>
	/// Filled by the same CheckLetterHits call as the matching letter-hit flag, and read by
	/// HorizontalInput to allow push start.
	/// </summary>
	bool							rightGripDistance;
	bool							leftGripDistance;
	public bool						pushBegin;
	public bool						pushLetter;
	/// <summary>
	/// Set by the gamepad lift path in HorizontalInput so the grip survives releasing the action
	/// key until the lift happens or fails.
	/// </summary>
	bool							directLiftStarted;
	public float					letterHitDistance;
	float							letterHitNormalDistance;
	public float					letterHitPushDistance;
	/// <summary>
	/// The transform currently gripped, which may be a letter or a Lever; BodyRaycast sets it and
	/// ClearTouchedLetter or release clears it.
	/// </summary>
	public Transform				pullLetter;
	public bool						pullingLetter;	
	bool							letterConfigured;

	[Header("Lift Letter values")]
	public Transform				liftedLetter;
	public bool						liftLetter;
	public bool						lifting;
	public bool						letterLifted;
	/// <summary>
	/// Target anchor chosen by LiftedLetterPosition; LerpLetterToLiftPosition moves the container
	/// from positionAtStartLift to it.
	/// </summary>
	Transform						liftedLetterposition;
	public Transform[]				liftedLetterpositions;
	Vector3							positionAtStartLift;
	/// <summary>
	/// Grows by 5 per second, so the lift lerp finishes in 0.2 s.
	/// </summary>
	float							lerpToLetterLiftPosIndex;
	bool							simplePressForLift;
	public Transform				heroArm;
	
	//Throw Actions	
	public Vector2					throwForce;
	public Vector2					dropForce;
	public Vector2					dropOnDeathForce;
	public Vector2					dropForceWithLetterHit;
	public bool 					throwing;
	public bool						throwingAnimationRunning;
	
	/// <summary>
	/// When set, parenting helpers keep the hero attached to a trap or water collider instead of
	/// dropping it back to masterParent or null.
	/// </summary>
	public bool						keepParentHood;
	bool							waterTriggerEntered;
	bool							deathTriggered;
	public bool						deathStarted;
	/// <summary>
	/// Static, so the value outlives this instance; Awake reads it to raise respawn, and Start
	/// clears it.
	/// </summary>
	public static bool				heroDied;
	public static bool				spikesDeath;
	[HideInInspector] public bool 	blockJump;
	public bool 					blockMovent;
	public bool						makeKinematic;
	public bool						blockHorizontalMovement;

	public static bool				heroHitByTrap;

	//rope behaviour
	public bool						ropeGrabbed;
	Rope							ropeScript;
	bool							jumpingOutOfRope;
	/// <summary>
	/// Progress 0..1 shared by the rope slide, JumpOver, the cliff lerps, ClimbDown and LerpHero.
	/// Each of these resets it to 0 when it finishes.
	/// </summary>
	public float					lerpIndex;
	
	Transform						ropeGripJointTransform;
	Transform						jointBelow;
	/// <summary>
	/// Joints of the last grabbed rope; SameRope uses them to refuse a regrab until grounding
	/// clears them in Update.
	/// </summary>
	Transform[]						allRopeJoints;
	Rigidbody2D						jointBelowRigidBody;
	float							ropeVelocity;

	public float					gripRopeForceMultiplyer ;
	public float					ropeSlideSpeed ;
	public float					forceAtRope ;
	public float					maxAngleForForce ;
	public Vector2					minJumpOutOfRopeForce;
	public Vector2					ropeFixedVelocityMultiplicator;
	public Vector2					ropePhysicsVelocityMultiplicator;	
	public float					maxVerticalRopeJumpForceMultiplicator;
	public Vector2					fixedGetOutOfRopeVelocity;
	public string					ropeID;
	/// <summary>
	/// Set to 90% of the rope's length; ApplyForceAtRope pushes only while the hero is farther than
	/// this from the top joint.
	/// </summary>
	float							ropeLength;

	//Animation
	public Animator					animator;

	public AudioSource[]			audioSources;
	
	public bool						blowingHeroAway;
	public bool						firstBlowDone;

	/// <summary>
	/// Set true on action key down or up; ResetLiftedLetterBools clears it, and HorizontalInput
	/// needs it to begin a push.
	/// </summary>
	public bool						actionKeyActive;
	bool							debugHeroConfig;

	//body behaviours
	public bool 					justHead;
	bool							bodyAndHead;
	bool							bodyHeadAndFeet;	
	public bool						heroComplete;
	bool							resetInputEnabled;
	/// <summary>
	/// When set, input toward that side brakes all horizontal speeds hard in HorizontalInput.
	/// </summary>
	public bool						virtualWallLeft;
	public bool						virtualWallRight;

	bool							deathForced;

	bool							grippingAllowed;

	/// <summary>
	/// Tag of the last jump-over-layer ray hit, or empty after a miss; Update starts either a
	/// jump-over or a ledge grab from it.
	/// </summary>
	string							jumpOverTag;
	bool							jumpOverHit;	
	public bool						jumpOver;
	Vector2							startLerpPosition;
	Vector2							jumpOverLepPosition;
	public float					jumpOverSpeed;


	//ledge hanging Stuff
	public Transform				cliffHanger;
	bool							startCliffHanger;
	bool							climbOverCliff;
	bool							lettingGoCliff;
	public float					startCliffHangerLerpSpeed;
	public float					climbOverSpeed;
	/// <summary>
	/// Vertical axis thresholds: above 0.9 climbs or jumps from a ledge, and below -0.9 lets go or
	/// starts a climb down.
	/// </summary>
	float							verticalAxeMinInput;
	float							hangDownInput;

	bool							jumpingOutClifHanger;
	public Vector2					jumpOutCliffHangerForce;


	bool							climbDownStarted;
	public bool						climbingDown;
	public float					climbDownSpeed;

	//cinematic behaviours
	public bool						lerpHero;
	public bool						forceRunning;
	public int 						forceRunningDirection;
	public float					forceRunningSpeed;
	public bool						brakeHeroSpeed;
	public float					groundbrakeSpeed;
	public float					airBrakeSpeed;
	public float					lerpSpeed;
	public Vector3					startPosition;
	public Vector3					lerpToPosition;
	public float					flipDirection;
	public string					lerpFinishAnimation;

	//Gas Behaviours
	float							energy;
	float							energyLoss;
	bool							inGas;
	public bool						gasp;
	public Vector2					gaspPosition;

	//Things used for debuggin:
	bool 							debuggingMovemet;
	public float 					debuggingHeroSpeed;

	public bool						heroSwallowed;
	public bool						blockThrowAndDrop;
	public bool						marioJump;

	SpriteRenderer					paperOverlay;
	Overlay							overlayScript;

	public float					gasEnergyLossSpeed;
	/// <summary>
	/// For 0.5 s after MarioJump, the x velocity is set to runningSpeed in the facing direction.
	/// </summary>
	bool							forceMaxSpeed;

	/// <summary>
	/// Ramp from 0 to 1 shared by MoveWithoutInput and BlowHeroAway; MovementWithoutInputFor resets
	/// it when its time ends.
	/// </summary>
	public float					movementWithoutInputAccelerationIndex;
	public bool						movementWithoutInput;
	public float					movementWithoutInputSpeed;
	public float					movementWithoutInputAcceleration;

	//Leap Of Faith Behaviour
	bool							leapOfFaith;
	/// <summary>
	/// Transforms of the letters walked in LeapOfFaith, stepped through by lOFLetterIndex.
	/// </summary>
	Transform[]						lOFLetterTransforms;
	int								lOFLetterIndex;
	bool							heroIsOnLofLetter;

	//Scrambler and Display behaviour
	bool							scramblerEnabled;
	/// <summary>
	/// Static flags that other scramble and display classes read to learn the hero's scramble,
	/// display and tutorial state.
	/// </summary>
	public static bool				scrambleIsPossible;
	public static bool				heroIsScrambling;
	public static bool				heroIsUsingDisplay;
	static bool						heroWasInDisplayTriggerWhileScrambling;

	//Intoxicated Behaviour
	public bool						isIntoxicated;
	public bool						stinging;

	MainCamera						mainCameraScript;

	//Axe input Strings
	string							horizontalAxeString;
	string							verticalAxeString;
	public bool						forceIdle;

	//Brightness behaviour
	float[]							brightnessPoints;
	public Light					heroLight;
	float							heroLightIntensity;

	public static bool				inDisplayTrigger;
	public static Display			displaySript;

	public SoundMaterial.SoundMaterials 	thisSoundMaterial;

	/// <summary>
	/// Parent the hero returns to when it leaves moving ground; when null the hero is unparented.
	/// </summary>
	public Transform				masterParent;
	/// <summary>
	/// Collider tested against the scrambler's white bubbles each frame to set inCover, which
	/// spares the hero from the spike and fire triggers.
	/// </summary>
	public Collider2D				distanceTrigger;

	public bool						inCover;

	AudioVolumes					ambientMusicVolumes;

	public static bool				fearAndHateFightStarted;
	/// <summary>
	/// Counted outside this class; FearAndHateFight ends the fight music state once it reaches 2.
	/// </summary>
	public static int				hateAndFearKillCount;
	Audio							baseMusicAudio;

	bool							forceLetGoOffCliff;

	//Tutorial
	public static bool				showingScrambleTutorial;
	public static bool				inScrambleTutorial;
	public static bool				inScrambleTutorialCinematic;

	/// <summary>
	/// When true, Flip does nothing.
	/// </summary>
	[HideInInspector] public bool	flippingDisabled = false;

	public Transform				buttonXTransform;
	public Animator					buttonXAnimator;
	SpriteRenderer					buttonXSpriteRenderer;

	public ParticleSpawner			footprintsLeftSpawner;
	public ParticleSpawner			footprintsRightSpawner;
	public GameObject				footprintsLeft;
	public GameObject				footprintsRight;
	public Transform				footprintsLeftPos;
	public Transform				footprintsRightPos;

	/// <summary>
	/// Footprint cooldowns in seconds counted down in Update; a foot may spawn again once its value
	/// is 0 or below.
	/// </summary>
	private float					mGroundParticelsTimeAliveLeft = 0.0f;
	private float					mGroundParticelsTimeAliveRight = 0.0f;

	public bool						mLetterThrowCollision;

	private 	bool 	mIsKeyboardInUse = true;

	/// <summary>
	/// Index 0 is the keyboard prompt sprite and index 1 the other input's prompt; Update swaps
	/// them when the input device changes.
	/// </summary>
	private 	Sprite[]								mButtonXSprites = new Sprite[2];

	/// <summary>
	/// Static: true from Awake, when the previous life ended in death, until ResetRespawn clears it
	/// 0.1 s after Start.
	/// </summary>
	public static 	bool 							respawn = false;
	public static 	bool 							waterToLow = false;

	public float			mGPRespawnTime = 0.5f;		//time a single footprint is spawned
	public float			mGPRespawnTimeBothFeet = 3.5f;	// time the footprints both spawned
	public float			mGPLifeTime = 1.5f;			// footprints lifespan
	public float			mGPLifeTimeBothFeet = 3.0f;	// footprints lifespan both footprints

	private int				mLerpingOutIndex = 0;	// prevents both lerps happening in the same second

	/// <summary>
	/// Caches components and builds the starting body configuration. GetColliders and the collider
	/// size vectors must be ready before ConfigureHero, which resizes colliders and picks the
	/// animator state.
	/// </summary>
	void Awake()
	{
		//Assign Objects:
		thisTransform						= this.transform;
		thisRigidBody						= GetComponent<Rigidbody2D>();
		heroSprites							= thisTransform.FindChild("hero_sprites").transform;
		// The Animator sits on the hero_sprites child, the same child that FlipHeroSprite mirrors
		// through its local scale.
		animator 							= thisTransform.FindChild("hero_sprites").GetComponent<Animator>();
		mainCameraScript					= Camera.main.GetComponent<MainCamera>();

		//setup configuration
		HeroMeasurments();
		GetColliders();
		originalGravityScale				= thisRigidBody.gravityScale;
		
		headGravityScale					= 25;
		headSpeed							= 20;
		headCollider						= heroHead.GetComponent<CircleCollider2D>();
		heroAssembling						= true;
		justHead							= false;
		debugHeroConfig						= World.debugHeroConfig;
		bodyAndHead 						= World.bodyAndHead;
		bodyHeadAndFeet						= World.headBodyAndFeet;
		heroComplete						= World.completeHero;

		// Captured before ConfigureHero can shrink the collider; capturing it later in the
		// head-and-body configuration would store the small size as normal.
		normalBodyColliderSize				= new Vector4(bodyCollider.size.x,bodyCollider.size.y,bodyCollider.offset.x, bodyCollider.offset.y);
		headAndBodyColliderSize				= new Vector4(0.86f, 1.05f, 0.0f, 2.18f);
		normalFeetColliderPosition			= 0.36f;
		headAndBodyFeetColliderPosition		= 1.65f;
		// Runs after the configuration flags are copied from World, because it picks the ground
		// check from them.
		GetGroundCheckPosition();
		ConfigureHero();
		blockMovent							= false;
		makeKinematic						= false;
		GetAmbientMusicVolumes();

		//assign prefabs
		buttonXSpriteRenderer				= buttonXTransform.gameObject.GetComponentInChildren<SpriteRenderer>();
		mButtonXSprites[0]					= Resources.Load("ControllButtons/button_Enter", typeof(Sprite)) as Sprite;
		mButtonXSprites[1]					= Resources.Load("ControllButtons/button_X", typeof(Sprite)) as Sprite; 

		// The footprint particle systems are detached from the hero and their emission rate is set
		// to zero. Particles then appear only through the ParticleSpawner Emit calls in
		// SpawnGroundParticels.
		footprintsLeft.SetActive(true);
		footprintsRight.SetActive(true);
		footprintsLeft.GetComponent<ParticleSystem>().simulationSpace = ParticleSystemSimulationSpace.Local;
		footprintsRight.GetComponent<ParticleSystem>().simulationSpace = ParticleSystemSimulationSpace.Local;
		footprintsLeft.transform.parent = null;  
		footprintsRight.transform.parent = null;
		footprintsLeft.GetComponent<ParticleSystem>().playOnAwake = true;
		footprintsRight.GetComponent<ParticleSystem>().playOnAwake = true;
		ParticleSystem.EmissionModule leftEmission = footprintsLeft.GetComponent<ParticleSystem>().emission;		// set left foot emission to 0
		leftEmission.enabled = true;
		leftEmission.rate = new ParticleSystem.MinMaxCurve(0.0f);
		ParticleSystem.EmissionModule rightEmission = footprintsRight.GetComponent<ParticleSystem>().emission;	// set right foot emission to 0
		rightEmission.enabled = true;
		rightEmission.rate = new ParticleSystem.MinMaxCurve(0.0f);

		footprintsLeft.GetComponent<ParticleSystem>().Play();	//initial run time for the footprints
		footprintsRight.GetComponent<ParticleSystem>().Play();	//initial run time for the footprints

		// heroDied is static and still holds the previous life's value because Start, which clears
		// it, has not run yet.
		if(HeroController.heroDied)
		{
			HeroController.respawn	= true;
		}

		// A negative index lets BlockHorizontalMovementForSeconds release its block; a reaction
		// index of 0 or more keeps the block in place.
		animator.SetInteger("easter_egg_reaction_index", -1);
	}

	// Use this for initialization
	void Start () {

		GetAxisInputStrings();
		//set start values
		heroVelocity						= Vector2.zero;
		velocityOnDeath						= Vector2.zero;
		runningSpeed 						= 7.7f;
		bodyAndHeadSpeed					= 6.0f;
		// maxSpeed is still its default 0 here, so this starts as a zero push; GetOutOfLadder sets
		// the real values.
		pushOutLadderForce					= new Vector2(this.maxSpeed,0);
		verticalPushOutLadderConstant		= 6;
		walkingSpeed 						= 6.5f;
		pushingSpeed						= 6.5f;
		pullingSpeed						= 2.5f;
		pushingInGasSpeed					= 5.0f;
		pullDistance						= 0.65f;
		climbingSpeed						= 3.7f;
		iceSpeed 							= 90.0f;
		verticalJumpForce					= 1620.0f;
		marioJumpForce						= new Vector2(5.0f, 1010.0f);
		hoppForce							= 3000.0f;
		slideIndex 							= 15.0f;
		brakeIndex 							= 30.0f;
		iceBrakeIndex 						= 40.0f;
		collisionBreakIndex 				= 7.5f;
		jumpHorizontalSpeedIndex			= 80.0f;
		normalJumpHorizontalSpeedIndex		= jumpHorizontalSpeedIndex;

		originalDrag						= thisRigidBody.drag;

		groundRadius 						= 0.7f; ;
		physicsGroundingInterval			= 0.05f;
		physicsGroundingTimer				= 0f;
		repositionOnGroundInterval			= 0.95f;
		repositionOnGroundTimer				= 0;
		repositionOnGroundRayLegth			= 1.5f;
		groundTag							= string.Empty;
		facingRight							= true;

		//head Actions
		headRotationSpeed					= 17.0f;
		headJumpForce						= 15.0f;

		horizontalSpeedAtJump				= 0.0f;
		horizontalInput						= 0.0f; 
		jumpHorizontalSpeed					= 0.0f;
		jumpHorizontalBrakeIndex			= 10;
		jump								= false;
		groundingJumpTimer					= 0f;
		touchedGround						= true;
		heroIsgrounded						= false;
		rightCollision 						= false;
		leftCollision 						= false;
		wallCollisionWide					= false;
		wallCollisionShort					= false;
		wallCollisionHeadHeight				= false;

		cancelationThrowDistance			= 2.5f;
		cancelationDropDistance				= 2.3f;
		normalCollisionDistance				= 0.6f;
		liftedLetterCollisionDistance		= 1.6f;		
		collisionDistance 					= 0.8F;

		climbLadder 						= false;
		getOutOfLadder						= false;
		ladderTopReached 					= false;
		laddergrippSide						= 0;

		blockFeetColliderSwitch				= false;

		rightLetterHit 						= false;
		leftLetterHit 						= false;
		letterHit	 						= null;
		rightGripDistance 					= false;
		leftGripDistance 					= false;
		pushBegin 							= false;
		pushLetter 							= false;
		pushBegin							= false;
		letterHitNormalDistance				= 0.8F;		
		letterHitPushDistance 				= 1.2F;
		letterHitDistance 					= letterHitNormalDistance;
		pullLetter 							= null;
		pullingLetter 						= false;
		letterConfigured 					= false;

		liftedLetter 						= null;
		lifting 							= false;
		liftLetter 							= false;
		letterLifted 						= false;
		positionAtStartLift					= Vector3.zero;
		lerpToLetterLiftPosIndex			= 0.0f;
		
		simplePressForLift					= true; 

		throwForce							= new Vector2(10f,16); 
		dropForce							= new Vector2(1.0f,1.0f); 
		dropOnDeathForce					= new Vector3(0,6,0);
		dropForceWithLetterHit				= new Vector2(2.0f,13.0f);
		throwing 							= false;

		throwingAnimationRunning			= false;

		waterToLow							= false;

		keepParentHood						= false;
		waterTriggerEntered					= false;

		deathTriggered						= false;
		deathStarted						= false;
		heroDied							= false;
		spikesDeath							= false;
		blockJump							= false;

		blockHorizontalMovement				= false;

		heroHitByTrap						= false;

		//rope behaviour
		ropeGrabbed							= false;
		ropeScript							= null;
		jumpingOutOfRope					= false;
		lerpIndex							= 0.0f;

		ropeGripJointTransform				= null;
		allRopeJoints						= null;
		jointBelowRigidBody					= null;
		ropeVelocity						= 0.0f;

		gripRopeForceMultiplyer				= 10.0f;
		ropeSlideSpeed						= 1.2f;
		forceAtRope							= 10.0f;
		maxAngleForForce					= 40.0f;
		minJumpOutOfRopeForce				= new Vector2(150.0f, 1200.0f);
		ropeFixedVelocityMultiplicator		= new Vector2(150.0f,75.0f);
		ropePhysicsVelocityMultiplicator	= new Vector2(40.0f,75.0f);
		maxVerticalRopeJumpForceMultiplicator= 1500.0f;
		fixedGetOutOfRopeVelocity			= new Vector2(1200.0f,1500.0f);
		ropeLength							= 0.0f;

		//Animation
		audioSources						= GetComponents<AudioSource>();

		//blowing away
		blowingHeroAway						= false;
		firstBlowDone 						= false;

		actionKeyActive 					= true;

		//Change colliders to start setup
		SwitchFeetColliders(false,true);

		resetInputEnabled					= false;

		virtualWallLeft						= false;
		virtualWallRight					= false;
		deathForced							= false;

		grippingAllowed						= true;

		jumpOverTag							= string.Empty;
		jumpOverHit							= false;
		mLetterThrowCollision				= true;

		jumpOver							= false;
		startLerpPosition					= Vector3.zero;
		jumpOverLepPosition					= Vector2.zero;
		jumpOverSpeed						= 2.0f;

		cliffHanger							= null;
		startCliffHanger					= false;
		climbOverCliff						= false;
		lettingGoCliff						= false;
		startCliffHangerLerpSpeed			= 10.0f;
		climbOverSpeed						= 2.0f;
		verticalAxeMinInput					= 0.9f;
		hangDownInput						= -0.9f;

		jumpingOutClifHanger				= false;
		jumpOutCliffHangerForce				= new Vector2(20.0f,12.0f);

		climbDownStarted					= false;
		climbingDown						= false;
		climbDownSpeed						= 2;

		//commandDriven movement bolleans
		lerpHero							= false;
		forceRunning						= false;
		forceRunningDirection				= 0;
		forceRunningSpeed					= 0.0f;
		brakeHeroSpeed						= false;
		airBrakeSpeed						= 0.0f;
		groundbrakeSpeed					= 0.0f;
		lerpSpeed							= 2.0f;
		startLerpPosition					= Vector3.zero;
		lerpToPosition						= Vector3.zero;
		flipDirection						= 1.0f;

		//Gas Behaviours
		energy								= 0.0f;
		energyLoss							= 8.0f;
		inGas								= false;
		gasp								= false;
		gaspPosition						= Vector2.zero;

		debuggingMovemet					= false;
		debuggingHeroSpeed					= 3.5f;

		heroSwallowed						= false;
		blockThrowAndDrop					= false;
		marioJump							= false;
		collidersActive						= true;

		gasEnergyLossSpeed					= 0.012f;
		forceMaxSpeed						= false;


		movementWithoutInputAccelerationIndex=0.0f;
		movementWithoutInput				= false;
		movementWithoutInputSpeed			= 0.0f;
		movementWithoutInputAcceleration	= 0.0f;

		leapOfFaith							= false;
		lOFLetterIndex						= 0;
		heroIsOnLofLetter					= false;

		scramblerEnabled					= true;
		scrambleIsPossible					= false;
		heroIsScrambling					= false;
		showingScrambleTutorial				= false;

		inScrambleTutorialCinematic			= false;
		inScrambleTutorial					= false;

		heroIsUsingDisplay					= false;
		heroWasInDisplayTriggerWhileScrambling=false;

		forceIdle							= false;
		GetBrightnessPoints();
		heroLightIntensity					= 2;

		inDisplayTrigger					= false;		
		displaySript						= null;

		masterParent						= null;
		inCover								= true;
		baseMusicAudio						= GameObject.FindGameObjectWithTag("base_music").GetComponent<Audio>();

		fearAndHateFightStarted				= false;
		hateAndFearKillCount				= 0;
		forceLetGoOffCliff					= false;

		WordCraft.usingScrambler			= false;

		// forces the button sprite to be refreshed on the first update
		mIsKeyboardInUse					= !MyInput.IsKeyboardInUse();

		footprintsLeftSpawner				= new ParticleSpawner(footprintsLeft.GetComponent<ParticleSystem>());
		footprintsRightSpawner				= new ParticleSpawner(footprintsRight.GetComponent<ParticleSystem>());

		// Keeps respawn true for 0.1 s so other scripts can read it during their first frames.
		StartCoroutine(ResetRespawn());
	}

	IEnumerator ResetRespawn ()
	{
		yield return new WaitForSeconds(0.1f);
		HeroController.respawn	= false;
	}

	/// <summary>
	/// The tag checks form one if/else chain, so only the first matching branch runs. The gas check
	/// that follows is separate and runs for any collider. Most death branches mark the hero dead
	/// and clear respawn before starting KillHero.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collider) {

		// SameRope refuses a joint of the rope just released, because allRopeJoints is only
		// cleared once the hero is grounded again.
		if (collider.tag == "rope" && !ropeGrabbed && !SameRope(collider) && !deathStarted && !lifting && !liftLetter && liftedLetter == null) {
			GrabRope(collider);
			CeroOutHorizontalMovement(true);
		} else if (collider.tag == "spikes_death" || collider.tag == "firerun" || collider.tag == "fire_death" || collider.tag == "just_hero_press") {
			if (!deathTriggered && !inCover) {
				// Unity's integer Random.Range excludes the maximum, so this passes death audio
				// index 5 or 6.
				SpikesDeath (Random.Range (5, 7));
				DeactivateAllPhysics ();
			}
		} else if (collider.tag == "lightning_death") {
			// The lightning branch has no deathTriggered or inCover check, so each entry calls
			// SpikesDeath again.
			SpikesDeath (Random.Range (3, 5));
		} else if (collider.tag == "glas_trap_death") {
			if (!heroDied) {
				heroDied	= true;
				HeroController.respawn	= false;
				// forceKill is true, so KillHero proceeds even while movement is already blocked.
				StartCoroutine (KillHero (string.Empty, 4.0f, 1.0f, 7, 0, 0.0f, true));
			}
		} else if (collider.tag == "trap_death") {
			// The static heroHitByTrap lets this branch run only once, but the hero is parented to
			// the trap collider on every entry so it moves with the trap.
			if (!heroHitByTrap) {
				heroHitByTrap = true;
				keepParentHood = true;
				heroDied = true;
				HeroController.respawn	= false;
				collider.transform.parent.parent.GetComponent<Strap> ().HeroDied ();
				StartCoroutine(KillHero (collider.tag, 4.0f, 1.0f, Random.Range (0, 3), 0, 0, false));
				Flip (1);
				thisRigidBody.isKinematic = true;
				ResetJump ();
				thisRigidBody.velocity = Vector2.zero;
				if (liftedLetter) {
					DestroyLetter (liftedLetter);
				}
				StartCoroutine (ArmsVisible (0.15f, false));
			}
			thisTransform.parent = collider.transform;
		} else if (collider.tag == "stone_death" && !heroDied) {
			heroDied = true;
			HeroController.respawn	= false;
			StartCoroutine(KillHero ("crush_death", 4.0f, 1.0f, 0, 0, 0.0f, false));
			thisRigidBody.velocity = Vector2.zero;
			// Clearing the camera's hero reference stops the camera following. The hero is
			// parented to the stone only when airborne, so a grounded hero keeps its parent.
			CameraFollow.hero	= null;
			if (!heroIsgrounded) {
				thisTransform.parent = collider.transform;
			}
			StartCoroutine (ArmsVisible (0.15f, false));
			if (liftedLetter) {
				DestroyLetter (liftedLetter);
			}
		} else if (collider.tag == "gillotine_death" && !heroDied) {
			heroDied = true;
			HeroController.respawn	= false;
			Debug.Log("gillotine_death");
			StartCoroutine(KillHero (collider.tag, 4.0f, 1.0f, 8, 0, 0.0f, false));
			thisRigidBody.isKinematic = true;
			StartCoroutine (ArmsVisible (0.15f, false));
		} else if (collider.tag == "monster" && !heroDied) {
			// The monster kills only while its doomIsFalling flag is set; touching it otherwise
			// has no effect here.
			if (collider.GetComponent<DoomMonster> ().doomIsFalling) {
				heroDied = true;
				HeroController.respawn	= false;
				collider.GetComponent<DoomMonster> ().makeKinematicWhenGrounded = true;
				StartCoroutine(KillHero ("trap_death", 4.0f, 1, 0, 0, 0f, false));
				CollidersActive (false);
				StartCoroutine (ArmsVisible (0.15f, false));
			}
		} else if (collider.tag == "doom_death_trigger" && !heroDied) {
			heroDied = true;
			HeroController.respawn	= false;
			StartCoroutine(KillHero ("trap_death", 4.0f, 1.0f, 0, 0, 0f, false));
			CollidersActive (false);
			StartCoroutine (ArmsVisible (0.15f, false));
		} else if (collider.tag == "DoomFallingCollider" && !heroDied) {
			heroDied = true;
			HeroController.respawn	= false;
			StartCoroutine(KillHero ("trap_death", 4.0f, 1.0f, 0, 0, 0f, false));
			CollidersActive (false);
			StartCoroutine (ArmsVisible (0.15f, false));
		}else if (collider.tag == "water" && !deathTriggered && !waterToLow) {
			deathTriggered = true;
			keepParentHood = true;
			heroDied = true;
			HeroController.respawn	= false;
			StartCoroutine(KillHero (collider.tag, 4.0f, 1.0f, Random.Range (9, 11), 1, 0, false));
			CollidersActive (false);
			waterTriggerEntered = true;
			if (!heroIsgrounded) {
				thisTransform.parent = collider.transform;
			}
			StartCoroutine (ArmsVisible (0.0f, false));
		} else if (collider.tag == "ladder_region") {
			blockFeetColliderSwitch = true;
		} else if (collider.tag == "ladder" && !climbLadder && !liftedLetter && !lifting && !pullLetter && heroComplete ) {
			PlayGrabLadderSound();
			MyInput.horizontalInputDownAlready = true;
			horizontalInput = 0.0f;
			jumpHorizontalSpeed = 0.0f;
			horizontalSpeedAtJump = 0.0f;
			pushOutLadderForce = Vector2.zero;
			animator.SetBool ("climbLadder", true);
			climbLadder = true;
			jump = false;
			thisRigidBody.gravityScale = 0;
			ladderPosition = collider.transform.position;
			laddergrippSide = collider.GetComponent<LadderSetup> ().grippSide;
		} 
		 
		if (collider.tag == "gas") {
			inGas = true;
		}
	}
	/// <summary>
	/// Set on every stay frame and cleared on exit, so VerticalMovement stops upward climbing while
	/// the hero overlaps ladder_top.
	/// </summary>
	void OnTriggerStay2D(Collider2D collider) {
		if (collider.tag == "ladder_top") {
			ladderTopReached = true;
		}
	}

	/// <summary>
	/// Leaving a trigger undoes the state its enter branch set. For ladders this happens only when
	/// ZindependentIntersection reports no overlap between the ladder bounds and the body collider
	/// bounds.
	/// </summary>
	void OnTriggerExit2D(Collider2D collider) {
		if (collider.tag == "trap_trigger") {
			blockJump = false;
		} else if (collider.tag == "ladder") {
			if (heroComplete && climbLadder && !MyObjectManager.MyIntersections.ZindependentIntersection (collider.bounds, bodyCollider.bounds)) {
				animator.SetBool ("climbLadder", false);
				climbLadder = false;
				// ResetLadderHero sets getOutOfLadder now, and this call clears it by name 0.05 s
				// later. MoveCharacter applies pushOutLadderForce during that window.
				StartCoroutine (myClasses.Wait.CallMethod (0.05f, "ResetGetOutOfLadder", gameObject));
				ResetLadderHero ();
			}
		} else if (collider.tag == "ladder_region") {
			blockFeetColliderSwitch = false;
		}
		
		if (collider.tag == "ladder_top") {
			ladderTopReached = false;
		}
		if (collider.tag == "gas") {
			inGas = false;
		}
	}
	
	/// <summary>
	/// A contact counts as landing when it lies below the ground check by less than groundRadius
	/// above it; with the check at y = 0 and radius 0.7, any contact below y = 0.7 qualifies.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision) {

		foreach (ContactPoint2D contact in collision.contacts) {

			if (contact.point.y < usedGroundCheck.position.y + groundRadius) {
				if (jump) {
					ResetJump ();
				}
				// The landing sound plays only on the first landing after being airborne, only
				// once heroIsgrounded is true, and never for colliders on the main layer.
				if (!touchedGround && heroIsgrounded && collision.collider.gameObject.layer != World.layerIndexes[World.LayerNames.main]) {
					touchedGround = true;
					heroEvents.PlayLandingSound ();
					ResetLettingGoOffCliff ();
				} 
				if (heroDied && touchedGround && thisRigidBody.isKinematic) {
					thisRigidBody.isKinematic = true;
				}
			}
		}
	}

	/// <summary>
	/// A contact to the right of the hero's x clears rightCollision and one to the left clears
	/// leftCollision; a contact exactly at the hero's x changes neither.
	/// </summary>
	void OnCollisionExit2D (Collision2D collision) {
		foreach (ContactPoint2D contact in collision.contacts) {
			float distance = contact.point.x - thisTransform.position.x;
			if (distance > 0) {
				rightCollision 	= false;
			} else if (distance < 0) {
				leftCollision = false;
			}
		}
	}

	/// <summary>
	/// Rope forces are applied in the physics step, where ApplyForceAtRope also records the bottom
	/// joint's velocity for its next comparison.
	/// </summary>
	void FixedUpdate() {
		if (ropeGrabbed) {
			ApplyForceAtRope ();
		}
	}

	/// <summary>
	/// Everything up to LerpOutOfWall is skipped while a menu is active or was just active.
	/// Intoxication music, the world-boundary kill and brightness still run every frame.
	/// </summary>
	void Update() {

		if (!Menu.menuActive && !Menu.menuWasActive) {

			// Footprint cooldowns tick down only while play is running.
			if (mGroundParticelsTimeAliveLeft > 0.0f) {
				mGroundParticelsTimeAliveLeft -= Time.deltaTime;
			}
			if(mGroundParticelsTimeAliveRight > 0.0f) {
				mGroundParticelsTimeAliveRight -= Time.deltaTime;
			}

		if (MyInput.IsKeyboardInUse () != mIsKeyboardInUse) {
			mIsKeyboardInUse = MyInput.IsKeyboardInUse ();
			if (mIsKeyboardInUse) {
				buttonXSpriteRenderer.sprite = mButtonXSprites [0];
			} else {
				buttonXSpriteRenderer.sprite = mButtonXSprites [1];
			}
		}

		//checks for ground
		if (!ropeGrabbed && !waterTriggerEntered && !heroAssembling) {

				// On ground tagged falling_ground with a downward speed beyond 11, the hero is
				// marked airborne and the probes and timers are skipped for that frame.
				if (groundTag == "falling_ground" && thisRigidBody.velocity.y < -11.0f) {
					heroIsgrounded = false;
				} else {
					physicsGroundingTimer += Time.deltaTime;
					repositionOnGroundTimer += Time.deltaTime;

					// The probe runs at most every 0.05 s, and physicsGrounding keeps its result
					// for the frames in between.
					if (physicsGroundingTimer > physicsGroundingInterval) {
						physicsGroundingTimer = 0;
						physicsGrounding = PhysicsGrounding();
					}

					// Snapping to ground every 0.95 s is skipped during ledge climbs and
					// climb-downs, which set the position themselves.
					if (heroComplete || bodyHeadAndFeet) {
						if (!heroSwallowed && !climbOverCliff && !startCliffHanger && !climbDownStarted && !lettingGoCliff) {
							if (repositionOnGroundTimer > repositionOnGroundInterval) {
								repositionOnGroundTimer = 0;
								RepositionOnGround ();
							}
						}
					}

					if (groundTransform) {
						GetSoundMaterial (groundTransform.GetComponent<SoundMaterial> ());
						// Down on a ledge top, facing its edge, climbs down to its hang point; here,
						// as CheckIfGroundMoves clears groundTransform on static ground.
						if (heroComplete && !blockMovent && groundTag == "cliff_hanger" && HeroIsFacingCliff() && Input.GetAxis(verticalAxeString) < hangDownInput) {
							StartClimbDown();
						}
					}

					// A positive probe makes the hero grounded at once. A negative one lets
					// GroundingJumpTimer keep the hero grounded briefly, and drops parenting to
					// moving ground.
					if (physicsGrounding) {					
						ResetGroundingJumpTimer();	
						ResetJumpHorizontalSpeedIndex();

					} else {
						GroundingJumpTimer ();
						ResetMovingGroundsParenting();
					}
				}
			}

			// The animator is written only when the value differs from what it already holds.
			if (animator.GetBool("heroIsGrounded") != heroIsgrounded) {
				animator.SetBool("heroIsGrounded", heroIsgrounded);
			}

			// Normal play runs here; the else branch drives the scramble tutorial, an open
			// scrambler or display use instead.
			if (!heroIsScrambling && !heroIsUsingDisplay && !showingScrambleTutorial) {

				inCover = WordCraft.WhiteBubblesIntersectWithCollider(distanceTrigger);
				
				if (MyInput.ActionKeyDown ()) {
					actionKeyActive = true;
				}
				
				if (!ropeGrabbed && !leapOfFaith) {
				
					CheckIfGroundMoves ();
					
					// Landing clears the rope memory, so the same rope can be grabbed again and
					// SameRope returns false.
					if (heroIsgrounded) {
						if (marioJump) {
							marioJump = false;
						}
						ropeGripJointTransform = null;
						allRopeJoints = null;
						
						jumpingOutOfRope = false;

						// Until the scrambler tutorial's button text has been shown, landing next
						// to a letter may start that tutorial; after that, the scrambler prompt
						// and activation are checked here.
						if (Menu.wordScramblerTutButtonTextShownDone) {
							if(!WordCraft.usingScrambler && !WordScrambler.scramble && Menu.ScrambleTutSegmentReached() && scramblerEnabled && !inDisplayTrigger && !blockMovent && !liftedLetter && !stinging && !heroDied)
							{
								WordScrambler.CheckIfScramblerIsPossible(thisTransform, heroHalfWidth, heroHalfHeight, true);
								if(WordScrambler.ScramblerConditionsMet() && !heroDied)
								{
									ShowXramblerHelper(true);
									// Opening the scrambler turns off any active display
									// (remembering it for ReactivateDisplay), ends a push, and
									// makes the hero kinematic and stopped before
									// ActivateScrambler runs.
									if(MyInput.ScrambleActivationDown() && !WordScrambler.passScramble)
									{
										WordScrambler.CheckIfScramblerIsPossible(thisTransform, heroHalfWidth, heroHalfHeight, false);
										if(inDisplayTrigger)
										{
											displaySript.ActivateDisplay(false, string.Empty);
											heroWasInDisplayTriggerWhileScrambling = true;
										}
										ResetPushLetter ();
										WordScrambler.InitializeScramble(true);
										thisRigidBody.isKinematic = true;
										StopHero();
										WordCraft.usingScrambler = true;
										ActivateScrambler (true, false);
										ShowXramblerHelper(false);
										scrambleIsPossible = false;
										TypomanAchievement.WorldScramblerUsed();
									}
								}else {
									ShowXramblerHelper(false);
								}
							}
						}else{
							if(!letterLifted)
							{
								ShowScrambleTutorialText(letterHit);
							}
						}
					} else {
						// Cleared every airborne frame so OnCollisionEnter2D can report the next
						// landing.
						touchedGround = false;
					}
					
					if (!heroDied && !heroAssembling && !blockMovent && !blowingHeroAway) {
						BodyRays ();
						if (lifting) {
							LerpLetterToLiftPosition ();
						}
						
						// jumpOverHit comes from this frame's BodyRays. A grounded hero pressing
						// toward a jump_over obstacle starts the jump-over. A cliff_hanger hit
						// starts a ledge grab only while the hero is not rising at 1 or faster.
						if (jumpOverHit && heroComplete) {
							if (grippingAllowed && !thisRigidBody.isKinematic && !throwing && !throwingAnimationRunning && !liftedLetter) {
								if (heroIsgrounded && !jump && jumpOverTag == "jump_over" && !letterLifted && !throwing) {
									if (facingRight && MyInput.HorizontalKeyPressed ("right")) {
										GetJumpOverLerppositions (1);
									} else if (!facingRight && MyInput.HorizontalKeyPressed ("left")) {
										GetJumpOverLerppositions (-1);
									}
								} else if (jumpOverTag == "cliff_hanger") {
									if (!lettingGoCliff && !climbingDown) {
										if (thisRigidBody.velocity.y < 1.0f) {
											StartCliffHanger ();
										}
									}
								}
							}
						} else {
							// With no ledge ray hit, lettingGoCliff is cleared so the next ledge
							// can be grabbed.
							lettingGoCliff = false;
						}
						
						if(!blockMovent && !WordCraft.usingScrambler)
						{
							MoveCharacter(HorizontalInput());
							// StartCliffHanger sets blockMovent first, so the ledge reference set
							// by this frame's ray survives this check in the frame the grab
							// starts.
							if(groundTag != "cliff_hanger" && cliffHanger != null)
							{
								cliffHanger = null;
							}
						}

					} else {
						// While movement is blocked, only one scripted mover runs per frame, in
						// the priority forced run, brake, lerp.
						if (blockMovent) {
							if (forceRunning){
								ForceRunning ();
							} else if (brakeHeroSpeed) {
								BrakeHeroSpeed (groundbrakeSpeed, airBrakeSpeed);
							} else if (lerpHero) {
								LerpHero ();
							}
						}
					}
					
					// Jump-over, ledge and climb-down motions run even while blockMovent is set,
					// because they set it themselves.
					if (jumpOver) {
						JumpOver ();
					} else if (startCliffHanger) {
						ClimbOverCliff ();
					} else if (climbingDown) {
						ClimbDown ();
					} 
					
				} else {
					if (leapOfFaith) {
						CheckIfGroundMoves ();
						LeapOfFaith ();
					} else {
						// On a rope, jump is cleared every frame so Jump can act on a key press,
						// which releases the rope with a force taken from the swing.
						ResetJump ();
						Jump (Vector2.zero, false);
					}
				}
				// While blocked, dead or scrambling, the grip collider is forced outside the
				// scripted climbs, and a landed hero freezes when makeKinematic is set or it is
				// dead.
				if (blockMovent || heroDied || heroIsScrambling || showingScrambleTutorial) {
					if (!waterTriggerEntered && !jumpOverHit && !climbDownStarted && !climbingDown  && !climbOverCliff && !forceRunning) {
						SwitchFeetColliders (false,true);
					}
					if (touchedGround && !thisRigidBody.isKinematic) {
						if (makeKinematic || heroDied) {
							thisRigidBody.velocity = Vector3.zero;
							thisRigidBody.isKinematic = true;
						}
					}
					if (forceIdle) {
						ForceIdle ();
					}
				} else if (!ropeGrabbed && !climbDownStarted && thisRigidBody.isKinematic && !heroSwallowed && !leapOfFaith) {
					thisRigidBody.isKinematic = false;
				}
				
				
				if (waterTriggerEntered) {
					BrakeHorizontalSpeed (3);
				}
				
				if (MyInput.ActionKeyUp ()) {
					actionKeyActive = true;
				}
				
				
				// After a death, EnableResetInput sets resetInputEnabled, and any key press then
				// calls HeroDied without waiting for KillHero's timer.
				if (resetInputEnabled && Input.anyKeyDown) {
					HeroDied ();
					resetInputEnabled = false;
				}
				
				
				ResetJumpHorizontalSpeedIndex ();
				CheckGas ();
				DebugMethod ();
			} else {
				// The tutorial phase uses post-increment, so GoThroughScramblerTutorial receives
				// the current phase and the static counter then moves to the next one.
				if (showingScrambleTutorial) {
					if (WordScrambler.TutorialPhaseIsSTart()) {

						if (MyInput.ScrambleActivationDown() && !Menu.menuWasActive) {
							WordScrambler.CheckIfScramblerIsPossible (thisTransform, heroHalfWidth, heroHalfHeight, false);
							WordScrambler.InitializeScramble (false);
							WordScrambler.ResetButtonXMaster ();
							WordScrambler.GoThroughScramblerTutorial ((int)WordScrambler.tutorialPhase++);
							WordScrambler.mScramblerActive = true;
						}
						
					}else if(!WordScrambler.TutorialPhaseIsTutorialDone() && !Menu.menuWasActive)
					{
						if(MyInput.PassScrambleKeyDown())
						{
							WordScrambler.GoThroughScramblerTutorial((int)WordScrambler.tutorialPhase++);
						}
					}else if(WordScrambler.TutorialPhaseIsTutorialDone())
					{


						showingScrambleTutorial = false;
						heroIsScrambling = true;
						WordScrambler.scramble = true;
						EndTutorial();
					}
				} else if (heroIsScrambling) {
					if (WordScrambler.checkingTutorialWord) {
						if (WordScrambler.TutorialWordScrambled ()) {
							if (MyInput.PassScrambleKeyDown ()) {
								WordScrambler.GoThroughScramblerTutorial ((int)WordScrambler.tutorialPhase++);
								thisRigidBody.isKinematic = false;
								PassScramblerToWC ();
								blockMovent = false;
								inScrambleTutorial = false;
								inScrambleTutorialCinematic = false;
								WordScrambler.checkingTutorialWord = false;
							}
						} else if (!Menu.menuWasActive) {
							if (MyInput.PassScrambleKeyDown () || MyInput.ScrambleDeactivationDown()) {
								WordScrambler.HighLightTutorialRegion ();
							}
						}
					} else if (!inScrambleTutorial) {
						// In a normal scramble, the pass key cancels when nothing changed and
						// otherwise hands the letters over; the deactivation key always cancels.
						if (MyInput.PassScrambleKeyDown ()) {
							if (WordScrambler.ScramblerContentNotChanged ()) {
								CancelScramble();
							} else {
								PassScramblerToWC ();
							}
						}else if(MyInput.ScrambleDeactivationDown())
						{
							CancelScramble();
						}
					}
				} else {
					// While a display is in use, a grounded hero's x velocity is zeroed each frame
					// so it cannot slide.
					if (heroIsUsingDisplay && isHeroOnGround ()) {
						Vector3 velocity = thisRigidBody.velocity;
						velocity.x = 0.0f;
						thisRigidBody.velocity = velocity;
					}
				}
			}
			LerpOutOfWall();
		}
		UpdateIntoxicationEnd ();
		
		// Leaving the world bounds kills the hero once, guarded by the static heroDied.
		if (!heroDied && World.Boundaries.IsOutside (this)) {
			heroDied = true;
			HeroController.respawn	= false;
			StartCoroutine (KillHero ("spikes_death", 4.0f, 1.0f, 7, 0, 0.0f, false));
		}
		
		if (brightnessPoints != null) {
			ChangeRenderBrightness ();
		}
	}

	// Info / Return Function
	public bool isHeroOnGround()
	{
		return heroIsgrounded;
	}

	// Info / Return Function
	public bool checkGroundParticlesReadyLeft()
	{
		if (mGroundParticelsTimeAliveLeft > 0.0f)
		{
			return false;
		}
		return true;
	}

	// Info / Return Function
	public bool checkGroundParticlesReadyRight()
	{
		if (mGroundParticelsTimeAliveRight > 0.0f)
		{
			return false;
		}
		return true;
	}

	// Spawner ParticleFunction
	public void SpawnGroundParticels(ParticleSpawner _pSpawner, Vector3 _PosToSpawn, float _aliveTime)
	{
		string	thisGroundTag;
		Transform thisGroundTransform = groundTransform;
		thisGroundTag = string.Empty;
		bool isHeroGrounded = checkGroundForGroundParticles(_PosToSpawn, out thisGroundTag, out thisGroundTransform);
		if(!isHeroGrounded || thisGroundTransform == null)
		{
		return;
		}
		_pSpawner.Emit(1, _aliveTime, _PosToSpawn, thisGroundTransform);
	}

	// Info / Return Function
	private bool checkGroundForGroundParticles(Vector3 _position, out string _groundTag, out Transform _groundTransform)
	{
		// raycast to check ground
		Vector3 newGroundCheckPos = this.usedGroundCheck.position;
		newGroundCheckPos.x = _position.x;
		bool isHeroGrounded = myClasses.Rays.GroundCheck(newGroundCheckPos, this.heroHalfWidth, this.groundRadius, World.staticGroundLayer, out _groundTag, out _groundTransform);

		if(!isHeroGrounded || (_groundTag != "moving_ground" && _groundTag != "ground" ))
		{
		return false;
		}
		
		return isHeroGrounded;
	}

	// Generic ParticleFunction
	public void checkGroundParticels(int _foot)
	{
		if( !checkGroundParticlesReadyRight() && !checkGroundParticlesReadyLeft())
		{
		return;
		}
		
		switch(_foot)
		{
		case 0:
			if( !checkGroundParticlesReadyRight() )
			{
				return;
			}
			
			SpawnGroundParticels(footprintsRightSpawner, footprintsRightPos.position, mGPLifeTime);
			
			mGroundParticelsTimeAliveRight = mGPRespawnTime;
			break;
		case 1:
			if( !checkGroundParticlesReadyLeft() )
			{
				return;
			}
			
			SpawnGroundParticels(footprintsLeftSpawner, footprintsLeftPos.position , mGPLifeTime);	
				
			mGroundParticelsTimeAliveLeft = mGPRespawnTime;
			break;
		case 2:
			if( !checkGroundParticlesReadyLeft() || !checkGroundParticlesReadyRight() )
			{
				return;
			}
			
			SpawnGroundParticels(footprintsLeftSpawner, footprintsLeftPos.position , mGPLifeTimeBothFeet);
			SpawnGroundParticels(footprintsRightSpawner, footprintsRightPos.position , mGPLifeTimeBothFeet);
			
			mGroundParticelsTimeAliveRight = mGPRespawnTimeBothFeet;
			mGroundParticelsTimeAliveLeft = mGPRespawnTimeBothFeet;
			break;
		default:
			break;
		}
	} 


	/// <summary>
	/// Clears only the horizontal target velocity; the rigidbody keeps its current velocity until
	/// MoveCharacter writes heroVelocity again.
	/// </summary>
	private void StopHero()
	{
		heroVelocity.x = 0;
		animator.SetFloat("WalkRunIndex", 0f); // standard falldown would trigger the fallback animation 
	}

	/// <summary>
	/// Closes the scrambler without handing letters over, then restores a display that was active
	/// when scrambling began.
	/// </summary>
	private void CancelScramble()
		{
			ActivateScrambler (false, false);
			WordScrambler.PlayCancelScrambleSound();
			ReactivateDisplay();
		}

	/// <summary>
	/// Closes an open scramble first; the scrambler stays unavailable until ReActivateScrambler.
	/// </summary>
	public void DeactivateScrambler()
		{
			if(heroIsScrambling)
				{	
					CancelScramble();
				}
			scramblerEnabled = false;
		}

	public void ReActivateScrambler()
		{
			scramblerEnabled = true;
		}

	/// <summary>
	/// Runs only when the scrambler was opened inside a display trigger; the flag is cleared first
	/// so the display is restored once.
	/// </summary>
	private void ReactivateDisplay()
		{
			if(heroWasInDisplayTriggerWhileScrambling)
			{
				heroWasInDisplayTriggerWhileScrambling = false;
				displaySript.ActivateDisplay(true, "0-0");
				displaySript.useMachine.ResetInstantiationTimer();
			}
		}

	/// <summary>
	/// Runs after the physics step and animation, so the hero's position is pinned to the rope end
	/// after the rope has moved.
	/// </summary>
	void LateUpdate() {
		if (ropeGrabbed) {
			RepositionheroAtRope ();
		}
	}
	/// <summary>
	/// Fallback for PhysicsGrounding. It casts from the hero toward a point 1 unit to the right,
	/// then toward 1 unit to the left, and reports grounded only when both hit static ground and
	/// the left hit is not tagged wall.
	/// </summary>
	bool SidesGrounding()
	{
		bool stateTemp = false;
		Vector3 tempRaycast = new Vector3(thisTransform.position.x + 1, thisTransform.position.y, thisTransform.position.z);
		RaycastHit2D hit = myClasses.Rays.CastRay(thisTransform.position, tempRaycast, sideCollisionradius, World.staticGroundLayer, true);
		if(hit.transform != null)
			{
				tempRaycast.x = tempRaycast.x - 2;
				hit = myClasses.Rays.CastRay(thisTransform.position, tempRaycast, sideCollisionradius, World.staticGroundLayer, true);
				if(hit.transform!= null && hit.collider.tag != "wall"){
					stateTemp = true;
				}
			}
		return stateTemp;
	}

	/// <summary>
	/// Also writes groundTag and groundTransform as out values on every call, even when it returns
	/// false. Ground tagged wall never counts as ground.
	/// </summary>
	private bool PhysicsGrounding() {

		bool tempState 			= myClasses.Rays.GroundCheck(usedGroundCheck.position, heroHalfWidth, groundRadius, World.staticGroundLayer, out groundTag, out groundTransform);	
		

		if (groundTag == "wall") {
			tempState			= false;
		}

		if (!tempState) {
			if(SidesGrounding())
				{
					tempState = true;
				}
		}
		return tempState;
	}

	private void GetAxisInputStrings()
	{
		horizontalAxeString 				= MyInput.horizontalAxe;
		verticalAxeString					= MyInput.verticalAxe;
	}
	
	/// <summary>
	/// Precedence is complete or head-body-feet first, then body and head, then head alone. With
	/// none of these set, usedGroundCheck keeps its previous value.
	/// </summary>
	public void GetGroundCheckPosition(){

		if (heroComplete || bodyHeadAndFeet) {
			usedGroundCheck					= allGroundChecks[(int)groundChecks.complete];
		} else if (bodyAndHead) {
			usedGroundCheck					= allGroundChecks[(int)groundChecks.bodyAndHead];
		} else if (justHead) {
			usedGroundCheck					= allGroundChecks[(int)groundChecks.head];
		}
	}

	/// <summary>
	/// Changes only the y offset of both feet colliders and leaves their x and radius.
	/// </summary>
	private void ChangeFeetColliderHeight(float height) {
		for (int i = 0; i < feetColliders.Length; i++) {
			Vector2 heroFeetBoxTemp				= feetColliders[i].offset;
			heroFeetBoxTemp.y					= height;
			feetColliders[i].offset				= heroFeetBoxTemp;
		}
	}

	private void BodyColliderSize(Vector4 size) {
		bodyCollider.size				= new Vector2(size.x, size.y);
		bodyCollider.offset				= new Vector2(size.z, size.w);
	}

	/// <summary>
	/// Coroutine that waits, then enables or disables every arm SpriteRenderer, so callers can hide
	/// the arms after a death animation has started.
	/// </summary>
	public IEnumerator ArmsVisible(float waitTime, bool condition) {
		yield return new WaitForSeconds(waitTime);
		for (int i = 0; i < armSprites.Length; i++) {
			armSprites [i].GetComponent<SpriteRenderer> ().enabled = condition;
		}
	}

	/// <summary>
	/// Branch precedence is bodyAndHead, then bodyHeadAndFeet, then heroComplete; with only the
	/// head, just the head sprite is activated. In every assembled branch the head collider is
	/// disabled and CollidersActive(true) turns on both feet colliders and the body collider.
	/// </summary>
	public void ConfigureHero() {
		headSprite.gameObject.SetActive(true);
		if (bodyAndHead) {
			heroAssembling					= false;
			blockHorizontalMovement			= true;
			headCollider.enabled			= false;
			BodyColliderSize(headAndBodyColliderSize);
			ChangeFeetColliderHeight(headAndBodyFeetColliderPosition);
			CollidersActive(true);
			animator.SetTrigger ("oe_fusion");
			if (debugHeroConfig) {
				heroAssembling				= false;
				animator.SetBool("head_body",true);
			}
		} else if (bodyHeadAndFeet) {
			blockHorizontalMovement			= false;
			headCollider.enabled			= false;
			CollidersActive(true);
			BodyColliderSize(normalBodyColliderSize);
			ChangeFeetColliderHeight(normalFeetColliderPosition);
			animator.SetBool("complete_hero",true);
			thisRigidBody.gravityScale 		= originalGravityScale;
		} else if (heroComplete) {
			headCollider.enabled			= false;
			CollidersActive(true);
			StartCoroutine(ArmsVisible(0.0f,true));
			animator.SetBool("complete_hero",true);
		}
	}

	/// <summary>
	/// Does nothing while swallowed. Otherwise it forgets the ground and returns to masterParent or
	/// null. With keepParentHood set, it detaches only a grounded hero and keeps an airborne one
	/// parented.
	/// </summary>
	public void ResetParenthood() {
		if(!heroSwallowed)
		{
			groundTransform 				= null;
			if (!keepParentHood) {
				if (masterParent != null) {
					if (thisTransform.parent != masterParent) {
						thisTransform.parent = masterParent;
					}
				} else if (thisTransform.parent != null) {
					thisTransform.parent 	= null;
				}
			} else {
				if(heroIsgrounded)
				{
					if(thisTransform.parent != null)
					{
						thisTransform.parent = null;
					}
				}else{
					Debug.Log ("hero not grounded!");
				}
			}
		}
	}

	/// <summary>
	/// For a box ground, the hero is inside when its x lies within the box's world span. A box at x
	/// = 10 with width 4 and offset 0.5 spans 8.5 to 12.5. Other collider types count as inside
	/// unless the hero is airborne, which also clears the hero's rotation.
	/// </summary>
	bool HeroInMovingGroundBounds() {
		bool tempState 									= true;
		if (groundTransform.GetComponent<Collider2D>() as BoxCollider2D) {
			BoxCollider2D moviingGroundCollider 		= groundTransform.GetComponent<Collider2D>() as BoxCollider2D;
			float offset								= moviingGroundCollider.size.x/2;
			Vector2 colliderSize						= Vector2.zero;
			colliderSize.x								= groundTransform.position.x - offset + moviingGroundCollider.offset.x;
			colliderSize.y								= groundTransform.position.x + offset + moviingGroundCollider.offset.x;
			if (thisTransform.position.x < colliderSize.x || thisTransform.position.x > colliderSize.y) {
				tempState 								= false;
			}
		} else {
			if(!heroIsgrounded)
			{
				tempState								= false;
				thisTransform.eulerAngles 				= Vector3.zero;
			}
		}
		return tempState;
	}

	/// <summary>
	/// Runs when the ground probe fails or a jump starts, releasing the hero from a moving platform
	/// or letter unless keepParentHood holds it.
	/// </summary>
	void ResetMovingGroundsParenting() {
		if (groundTransform && !keepParentHood) {
			if (groundTransform.tag == "moving_ground" || groundTransform.tag == "moving_letter") {
				if (masterParent != null) {
					if (thisTransform.parent != masterParent) {
						thisTransform.parent = masterParent;
					}
				} else if (thisTransform.parent != null) {
					thisTransform.parent 			= null;
				}
				groundTransform 					= null;
			}
		}
	}
	/// <summary>
	/// On ground tagged moving_ground or moving_letter, the hero is parented to it so it rides
	/// along, and released once it is airborne and outside the ground's bounds. On any other ground
	/// ResetParenthood clears groundTransform.
	/// </summary>
	void CheckIfGroundMoves() {
		if (groundTransform) {
			if (groundTransform.tag == "moving_ground" || groundTransform.tag == "moving_letter") {				
				if (!heroIsgrounded && !HeroInMovingGroundBounds()) {
					ResetParenthood();
				} else {
					if (thisTransform.parent != groundTransform) {
						thisTransform.parent = groundTransform;
					}
				}
			} else {
				ResetParenthood();
			}
		}
	}
	/// <summary>
	/// Rolls the head sprite against its x velocity, at headRotationSpeed degrees per unit of speed
	/// per second.
	/// </summary>
	void RotateHead() {
		Vector3 headRotation 							= headSprite.eulerAngles;
		headRotation.z 									-= Time.deltaTime * thisRigidBody.velocity.x * headRotationSpeed;
		headSprite.eulerAngles 							= headRotation;	
	}

	/// <summary>
	/// Adds a random upward force while grounded and moving faster than 2. At speed 4 with
	/// headJumpForce 15 the force lies between 4 and 60.
	/// </summary>
	void AplyVerticalForce() {
		float velocity 							= Mathf.Abs (thisRigidBody.velocity.x);
		if (velocity > 2.0f && heroIsgrounded) {
			thisRigidBody.AddForce(new Vector2(0,Random.Range(velocity, velocity * headJumpForce)));
		}
	}
	void CeroOutVerticalSpeed() {
		Vector2 velocity						= thisRigidBody.velocity;
		velocity.y 								= 0.0f;
		heroVelocity.y							= 0.0f;
		thisRigidBody.velocity					= velocity;
	}

	/// <summary>
	/// Clears all three horizontal input accumulators as well as the rigidbody's x velocity, so
	/// nothing carries over into the next frame's movement.
	/// </summary>
	public void CeroOutHorizontalMovement(bool setWalkRunIndex) {
		horizontalSpeedAtJump					= 0.0f;
		jumpHorizontalSpeed						= 0.0f;	
		horizontalInput							= 0.0f; 
		
		Vector2 velocity						= thisRigidBody.velocity;
		velocity.x								= 0.0f;
		thisRigidBody.velocity					= velocity;

		if(setWalkRunIndex)
		{
			animator.SetFloat("WalkRunIndex", 0.0f);
		}
	}

	/// <summary>
	/// Switches to the head-and-body configuration and leaves movement blocked; ConfigureHero then
	/// starts its fusion animation.
	/// </summary>
	public void GetBody() {
		SwitchFeetColliders(false, true);
		blockMovent								= true;
		CeroOutHorizontalMovement(false);
		justHead								= false;
		bodyAndHead								= true;
		GetGroundCheckPosition();
		ConfigureHero();
	}

	/// <summary>
	/// Switches to the head-body-feet configuration and records it in World, leaving movement
	/// blocked until blockMovent is cleared elsewhere.
	/// </summary>
	public void GetFeet() {
		SwitchFeetColliders(false, true);
		blockMovent								= true;
		CeroOutHorizontalMovement(false);
		bodyAndHead								= false;
		bodyHeadAndFeet							= true;
		GetGroundCheckPosition();
		ConfigureHero();
		animator.SetBool("hbf_fusion",true);
		World.headBodyAndFeet					= true;
	}

	void ResetGetOutOfLadder() {
		getOutOfLadder							= false;
	}

	void EnableBodyCollider(bool condition) {
		if (bodyCollider.enabled != condition) {
			bodyCollider.enabled				= condition;
		}
	}

	/// <summary>
	/// Switches every feet collider and the body collider at once. With true both feet colliders
	/// are on until the next SwitchFeetColliders call picks one.
	/// </summary>
	public void CollidersActive(bool condition) {
		for (int i = 0; i < feetColliders.Length; i++) {
			feetColliders[i].enabled			= condition;
		}
		EnableBodyCollider(condition);
		collidersActive							= condition;
	}

	/// <summary>
	/// Pushes the bottom rope joint only in the direction it already moves, or when its x velocity
	/// is zero. Against a joint moving left at -2, a rightward force of +10 is ignored.
	/// </summary>
	void AplyForceToRope(float force) {
		Vector3 tempForceVector					= Vector3.zero;
		tempForceVector.x						= force;
		if (jointBelowRigidBody.velocity.x <= 0.0f && tempForceVector.x < 0.0f ||
			jointBelowRigidBody.velocity.x >= 0.0f && tempForceVector.x > 0.0f) {
			jointBelowRigidBody.AddForce(tempForceVector);
		}
	}

	bool SameRope(Collider2D ropeCollider) {
		bool tempState								= false;
		if (allRopeJoints != null) {
			foreach (Transform point in allRopeJoints) {
				if (point == ropeCollider.transform) {
					tempState 						= true;
					break;
				}
			}
		}
		return tempState;
	}

	/// <summary>
	/// The swing animation index rises toward the input size when input and swing share a
	/// direction, facing the hero that way, and decays toward zero otherwise.
	/// </summary>
	void TweenSwingAnimations(float input) {
		if (input < 0.0f && jointBelowRigidBody.velocity.x < 0.0f ||
			input > 0.0f && jointBelowRigidBody.velocity.x > 0.0f) {
									
				Flip(input);
				animator.SetFloat("swingIndex", Mathf.Lerp(animator.GetFloat("swingIndex"),Mathf.Abs(input), Time.deltaTime * 5f));
		} else {
			animator.SetFloat("swingIndex", Mathf.Lerp(animator.GetFloat("swingIndex"),0.0f, Time.deltaTime));
		}
	}

	/// <summary>
	/// Folds the second joint's 0..360 z angle into a 0..180 distance from upright, so 350 becomes
	/// 10.
	/// </summary>
	float JointAngle() {
		float THEangle 								= allRopeJoints[1].transform.localEulerAngles.z; 			
		if (THEangle > 180) {
			THEangle 								= 360 - THEangle;
		}
		return THEangle;
	}

	/// <summary>
	/// Integer Random.Range excludes its maximum, so the rope clip array holds grab clips at 0-2,
	/// release at 3-7, long swings at 8-13 and short swings at 14-20.
	/// </summary>
	void PlayGrabRopeSound() {
		myClasses.Sound.ReplaceClipAndPlayAudio(audioSources[0],
		                                        AudioMixer.staticRopeAudio[Random.Range(0, 3)],
		                                        AudioMixer.staticRopeVolumes[0],
		                                        false,
		                                        0.0f,
		                                        true);
	}

	void PlayReleaseRopeSound() {
		myClasses.Sound.ReplaceClipAndPlayAudio(audioSources[0],
		                                        AudioMixer.staticRopeAudio[Random.Range(3, 8)],
		                                        AudioMixer.staticRopeVolumes[1],
		                                        false,
		                                        0.0f,
		                                        true);
	}

	void PlayLongRopeSwingSound(float volumeMultiplyer) {
		myClasses.Sound.ReplaceClipAndPlayAudio(audioSources[1],
		                                        AudioMixer.staticRopeAudio[Random.Range(8, 14)],
		                                        AudioMixer.staticRopeVolumes[2] * volumeMultiplyer,
		                                        false,
		                                        0.0f,
		                                        true);
	}

	void PlayShortRopeSwingSound(float volumeMultiplyer) {
		myClasses.Sound.ReplaceClipAndPlayAudio(audioSources[1],
		                                        AudioMixer.staticRopeAudio[Random.Range(14, 21)],
		                                        AudioMixer.staticRopeVolumes[2] * volumeMultiplyer,
		                                        false,
		                                        0.0f,
		                                        true);
	}

	/// <summary>
	/// Takes the touched joint as the grip point and the last joint as the swinging bottom. The
	/// hero's horizontal velocity times gripRopeForceMultiplyer is passed to the bottom joint. The
	/// hero becomes kinematic, and collisions between layers 20 and 8 stay off until
	/// ResetLetterPhysicsDetection after release.
	/// </summary>
	void GrabRope(Collider2D collider) {
		ropeGrabbed								= true;
		jumpingOutOfRope						= false;
		horizontalInput							= 0.0f;
		animator.SetBool("ropeGrabbed", ropeGrabbed);
		
		ropeGripJointTransform					= collider.transform;
		ropeScript								= ropeGripJointTransform.parent.GetComponent<Rope>();
		allRopeJoints							= ropeScript.ropeJoints;
		ropeLength								= ropeScript.ropeLength * 0.9f;
		ropeID									= ropeScript.ropeID;
		jointBelow								= (allRopeJoints[allRopeJoints.Length - 1]).transform;
		jointBelowRigidBody						= jointBelow.GetComponent<Rigidbody2D>();
		
		
		Vector2 jointBelowRigidBodyForce		= thisRigidBody.velocity * gripRopeForceMultiplyer;
		jointBelowRigidBodyForce.y				= 0.0f;
		jointBelowRigidBody.AddForce(jointBelowRigidBodyForce);
		thisRigidBody.isKinematic				= true;
		thisRigidBody.drag						= 0.0f;
		Physics2D.IgnoreLayerCollision(20, 8, true);
		PlayGrabRopeSound();
		PlayLongRopeSwingSound(1.0f);
	}

	/// <summary>
	/// A swing sound plays when the bottom joint's x velocity changes sign between physics steps.
	/// Volume is the horizontal distance to the top joint clamped to 0..2 and halved, so 1.2 gives
	/// 0.6. Below 4 the short clip plays, otherwise the long one. Force from input is applied only
	/// while the hero hangs below ropeLength and the joint angle is under maxAngleForForce.
	/// </summary>
	void ApplyForceAtRope() {
		float distanceToNextJoint				= Mathf.Abs(allRopeJoints[0].transform.position.x - thisTransform.position.x);
		float minSoundDistance					= 0.1f;
		float playSoundVolume					= Mathf.Clamp(distanceToNextJoint, 0.0f, 2.0f) / 2.0f;

		if (ropeVelocity <= 0.0f && jointBelowRigidBody.velocity.x >= 0.0f ||
		    ropeVelocity >= 0.0f && jointBelowRigidBody.velocity.x <= 0.0f) {
				if (distanceToNextJoint > minSoundDistance) {
					if(distanceToNextJoint < 4.0f)
					{
						PlayShortRopeSwingSound(playSoundVolume);
					} else {
						PlayLongRopeSwingSound(playSoundVolume);
					}
				} 

		} else if (distanceToNextJoint <= 0.5f && playSoundVolume < 0.25f) {
				if (MyInput.HorizontalAxeDown ("left", 0.7f) || (MyInput.HorizontalAxeDown ("right", 0.7f))) {
						PlayLongRopeSwingSound (0.7f);
			}

		}
		float input								= Input.GetAxis (horizontalAxeString);
		float tempForce							= input * forceAtRope;							
		TweenSwingAnimations(input);
		float angle								= JointAngle();
		if (Vector3.Distance(thisTransform.position, allRopeJoints[0].transform.position) > ropeLength && angle < maxAngleForForce) {	

			AplyForceToRope(tempForce);
		}
		ropeVelocity							= jointBelowRigidBody.velocity.x;
	}

	bool HangingLetter() {
		return ropeScript.ropeLetter != null && ropeScript.ropeLetter.hangingLetter;
	}

	/// <summary>
	/// Each frame lerps from the current position toward the rope end, which gives an eased
	/// approach. At ropeSlideSpeed 1.2 the index reaches 0.12 after 0.1 s; a hanging letter then
	/// detaches and drops the hero. The rotation turns the hero's up axis toward the grip joint.
	/// </summary>
	void RepositionheroAtRope() {
		Quaternion targetRotation				= thisTransform.rotation;
		Vector3 tempVector						= ropeScript.ropeEndPosition;
		tempVector.z							= thisTransform.position.z;
		if (lerpIndex > 0.12f && HangingLetter()) {
			ropeScript.ropeLetter.DetachFromRope (ropeScript);
			LetGoOffRope (Vector3.zero);
		}
		if (lerpIndex != 1.0f) {
			lerpIndex							= Mathf.Clamp (lerpIndex += Time.deltaTime * ropeSlideSpeed, 0.0f, 1.0f);
			thisTransform.position				= Vector3.Lerp (thisTransform.position, tempVector, lerpIndex);	
			targetRotation						= Quaternion.Lerp (targetRotation, Quaternion.LookRotation (-Vector3.back, ropeGripJointTransform.position - thisTransform.position),lerpIndex);
		} else {
			thisTransform.position				= tempVector;	
			targetRotation						= Quaternion.LookRotation (-Vector3.back, ropeGripJointTransform.position - thisTransform.position);
		}
		thisTransform.rotation					= targetRotation;
	}

	/// <summary>
	/// Moves x velocity a fraction of Time.deltaTime times brakeSpeed toward zero each frame, so
	/// the slowdown is gradual rather than linear.
	/// </summary>
	void BrakeHorizontalSpeed(float brakeSpeed) {
		Vector3 tempVector						= thisRigidBody.velocity;
		tempVector.x							= Mathf.Lerp(tempVector.x, 0.0f, Time.deltaTime * brakeSpeed);
		thisRigidBody.velocity 					= tempVector;
	}

	public void PlayDeathChord(int dethChordIndex) {
		myClasses.Sound.ReplaceClipAndPlayAudio(World.audioSources[0],
		                                         AudioMixer.staticDeathChords[dethChordIndex],
		                                         AudioMixer.staticDeathChordsVolume[dethChordIndex],
		                                         false,
		                                         0.0f,
		                                         true);
	}

	/// <summary>
	/// Waits before playing the hero's death clip and then the world death chord.
	/// </summary>
	IEnumerator PlayDeathAudio(float waitTime, int deathAudioIndex, int dethChordIndex) {
		yield return new WaitForSeconds(waitTime);
		myClasses.Sound.ReplaceClipAndPlayAudio(audioSources[1],
		                                        AudioMixer.staticHeroDeathAudio[deathAudioIndex],
		                                        AudioMixer.staticHerodeathVolume[deathAudioIndex],
		                                        false,
		                                        0.0f,
		                                        true);
		PlayDeathChord(dethChordIndex);
	}

	//measurments
	void HeroMeasurments() {
		heroSize 								= thisTransform.lossyScale;
		heroSize.y 								= heroTop.position.y - heroBottom.position.y;
		heroHalfWidth 							= heroSize.x/3.1f;
		heroHalfHeight 							= heroSize.y / 2;
	}

	/// <summary>
	/// Depends on component order on this GameObject: the first two Collider2D components must be
	/// the feet circles and the third the body box.
	/// </summary>
	void GetColliders() {
		feetColliders							= new CircleCollider2D[2];
		for (int i = 0; i < 2; i++) {
			feetColliders[i]					= thisTransform.GetComponents<Collider2D>()[i] as CircleCollider2D;
		}
		bodyCollider							= thisTransform.GetComponents<Collider2D>()[2] as BoxCollider2D;
		bodycolliderSize						= bodyCollider.size;
		bodyColliderPushSize					= new Vector2(1.086f,0.8f);
		bodyColliderCenter						= new Vector2(0.121f,0.84f);
		sideCollisionradius						= 1.05f * feetColliders[0].radius;
	}

	/// <summary>
	/// Leaves the letter's gravity unchanged while a scramble or its tutorial is running, but sets
	/// mass, drag and rotation lock either way.
	/// </summary>
	void ConfigureLetter(Transform letter, float mass, float linearDrag, float gravityScale, float angularDrag, bool fixedAngle) {
		
		
		if (letter && letter.GetComponent<Rigidbody2D>()) {
			Rigidbody2D theletterRigidbody		= letter.GetComponent<Rigidbody2D>();
			theletterRigidbody.mass 			= mass;
			theletterRigidbody.drag 			= linearDrag;

			if (!heroIsScrambling & !showingScrambleTutorial) {
				theletterRigidbody.gravityScale = gravityScale;
			}
			
			theletterRigidbody.angularDrag 		= angularDrag;
			theletterRigidbody.fixedAngle		= fixedAngle;
		}
	}

	/// <summary>
	/// Turns off every Collider2D directly on the transform, and tells its LetterBehaviour, if
	/// present, the same state.
	/// </summary>
	void CollidersEnabled(Transform theTransform, bool condition) {
		if (theTransform.GetComponent <LetterBehaviour> ()) {
			theTransform.GetComponent <LetterBehaviour> ().enableColliders = condition;
		}
		Collider2D[] allColliders				= theTransform.GetComponents<Collider2D>();	
		foreach (Collider2D collider in allColliders) {
			collider.enabled 					= condition;
		}
	}

	int LetterScaleX() {
		int theScaleX 							= 1;
		
		if (!facingRight) {
			theScaleX 							= -1;
		}
		return theScaleX;
	}

	int LetterScaleY() {
		int theScaleY 							= 1;
		if (!facingRight) {
			theScaleY 							= -1;
		}
		return theScaleY;
	}

	/// <summary>
	/// Letters "i" and "y" use the second lift anchor; every other letter uses the first.
	/// </summary>
	Transform LiftedLetterPosition(string letter) {
		Transform positionTransform				= null;
		switch(letter) {
		case "i":
		case "y":
			positionTransform					= liftedLetterpositions[1];
			break;
		default:
			positionTransform					= liftedLetterpositions[0];
			break;
		}
		return positionTransform;
	}

	/// <summary>
	/// Returns every LetterBehaviour under the hero to its original parent. Each letter except "o"
	/// has its rotation reset.
	/// </summary>
	void DeparentChildLetters() {
		LetterBehaviour[] masterLetters			= GetComponentsInChildren<LetterBehaviour>();
		
		foreach (LetterBehaviour masterLetter in masterLetters) {
			if (masterLetter != this) {
				masterLetter.ParentToOriginalParent(false);
				if (masterLetter.letterScript.thisLetter != "o") {
					masterLetter.transform.eulerAngles		= Vector3.zero; 
				}
			} 
		}
	}

	/// <summary>
	/// Removes the letter's rigidbody, moves its originalParent container to the letter, and places
	/// the letter at the container's origin. The container then goes under heroArm. From here
	/// liftedLetter names the container, which is why IsLetterLifted compares against
	/// letter.transform.parent.
	/// </summary>
	void LiftLetter() {
		if (!liftedLetter) {
			collisionDistance						= liftedLetterCollisionDistance;
			letterHitDistance						= liftedLetterCollisionDistance;
			liftedLetter							= World.letterBeingTouched;
			World.letterLifted						= liftedLetter;
			LetterBehaviour liftedLetterBehaviour	= liftedLetter.GetComponent<LetterBehaviour>();
			liftedLetterBehaviour.letterLifted 		= true;
			liftedLetterBehaviour.letterGripped 	= false;
			liftedLetterBehaviour.letterScript.WcTriggerEnabled (false);
			
			//deactivate easter egg:
			liftedLetterBehaviour.letterScript.myEasterEgg.ResetActiveEasterEgg();
			Destroy(liftedLetter.GetComponent<Rigidbody2D>());
			pullLetter								= null;
			
			
			//attach the letter to the hero
			liftedLetterBehaviour.originalParent.position 	= liftedLetter.position;
			liftedLetter.parent								= liftedLetterBehaviour.originalParent;
			liftedLetter.localPosition						= Vector3.zero;
			liftedLetter									= liftedLetter.parent;
			liftedLetter.parent								= heroArm;	
			liftedLetter.localScale							= new Vector3 (LetterScaleX (), 1, 1);
			CollidersEnabled(liftedLetter, false);
			DeparentChildLetters();
			
			lifting									= true;
			lerpToLetterLiftPosIndex				= 0.0f;
			liftedLetterposition					= LiftedLetterPosition (liftedLetterBehaviour.letterScript.thisLetter);
			
			positionAtStartLift						= liftedLetter.position;
			animator.SetBool ("lift", true);
			animator.ResetTrigger ("idle");
			letterLifted							= true;
			// Horizontal movement and jumping stay blocked for 0.4 s while the lift animation
			// starts.
			StartCoroutine(BlockHorizontalMovementForSeconds(true,0.4f, true, true));
		} 
	}

	/// <summary>
	/// Lerps from the fixed start position rather than the current one, so the move is linear and
	/// ends exactly on the anchor after 0.2 s.
	/// </summary>
	void LerpLetterToLiftPosition() {
		if (lerpToLetterLiftPosIndex != 1.0f) {
			lerpToLetterLiftPosIndex					= Mathf.Clamp(lerpToLetterLiftPosIndex + Time.deltaTime * 5.0f, 0.0f, 1.0f);  
			liftedLetter.position 						= Vector3.Lerp(positionAtStartLift, liftedLetterposition.position, lerpToLetterLiftPosIndex);
		} 
	}

	/// <summary>
	/// A throw index of 1 starts the throw animation and 0 the drop. The start x is stored for
	/// LerpOutOfWall.
	/// </summary>
	void SwitchThrowIndex(float throwIndex) {
		if (letterLifted && !throwing) {
			heroHorizontalPositionAtStartTrow 			= thisTransform.position.x;
			animator.SetBool ("throw", true);
			animator.SetFloat("throwIndex", throwIndex);
			throwing 									=  true;
		}  
	}
	
	/// <summary>
	/// When simplePressForLift is set, a throw or action key press throws and a held lay-down key
	/// drops. When it is cleared, any frame without the lay-down key held starts a drop. If the
	/// carried letter disappeared elsewhere, only the lift animation state is reset.
	/// </summary>
	void StartThrowLetter() { 
		if(heroDied)
			return;
		
		if (liftedLetter && !lifting) {
			if (!simplePressForLift && (MyInput.ThrowKeyDown () || MyInput.ActionKeyDown ()) || 
			    simplePressForLift && (MyInput.ThrowKeyDown () || MyInput.ActionKeyDown ())) {
				throwLerpFromWallDistance			= cancelationThrowDistance;
				SwitchThrowIndex(1.0f);
			} else if (!simplePressForLift && !MyInput.LayDownKeyPressed () || 
			           simplePressForLift && MyInput.LayDownKeyPressed ()) {
				throwLerpFromWallDistance			= cancelationDropDistance;
				SwitchThrowIndex(0.0f);
			}
		} else if (liftedLetter == null && letterLifted) {
			ResetLiftedLetterBools();
			letterLifted		= false;
		} 
	}

	/// <summary>
	/// liftedLetter may still be the container, so the LetterBehaviour is found through
	/// LetterChilds when it is not on the transform itself.
	/// </summary>
	public IEnumerator ActivateLiftedLetterColliders(float waitTime, bool nullifyLiftedLetter) {
		yield return new WaitForSeconds(waitTime);
		
		if (liftedLetter) {
			LetterBehaviour letterBehaviour				= liftedLetter.GetComponent<LetterBehaviour>();
			if (letterBehaviour == null) {
				letterBehaviour 							= liftedLetter.GetComponent<LetterChilds>().masterLetter.GetComponent<LetterBehaviour>();
			}
			letterBehaviour.letterThrownNoColliders 	= false;
			if (letterBehaviour.letterLifted) {
				letterBehaviour.letterLifted			= false;
				CollidersEnabled(liftedLetter, true);
			}
			if (nullifyLiftedLetter) {
				liftedLetter              			= null;
			}
		}
	}

	/// <summary>
	/// Moves the letter from the carried container back to a free master letter with a new
	/// Rigidbody2D. Its rotation is kept, gravity is set to 1 and drag to 0. With facingForces the
	/// x force is mirrored when facing left, so (10,16) becomes (-10,16). Colliders come back after
	/// 0.1 s, when liftedLetter is also cleared.
	/// </summary>
	public void ThrowLetter(Vector2 throwForce, bool facingForces) {
		collisionDistance								= this.normalCollisionDistance;
		letterLifted									= false;
		
		
		// Letters whose name contains "falling_s" are parented under the trap_trigger object
		// instead of being unparented.
		if (liftedLetter.name.Contains("falling_s")) {
			liftedLetter.parent							= GameObject.FindGameObjectWithTag ("trap_trigger").transform;
		} else {
			liftedLetter.parent 						= null;
		}
		
		
		liftedLetter.localScale 						= Vector3.one;
		Vector3 originalEuler							= liftedLetter.eulerAngles;
		liftedLetter.eulerAngles						= Vector3.zero;
		liftedLetter									= liftedLetter.GetComponent<LetterChilds>().masterLetter;
		
		liftedLetter.localPosition						= Vector3.zero;
		liftedLetter.eulerAngles						= originalEuler;
		liftedLetter.localScale							= Vector3.one;
		
		//addng physics behaviour:
		Rigidbody2D	liftedLetterRigidbody				= liftedLetter.gameObject.AddComponent<Rigidbody2D>();
		OriginalValues	originalValues					= liftedLetter.GetComponent<OriginalValues>();
		ConfigureLetter(liftedLetter, originalValues.letterMass,0.0f, 1.0f, originalValues.letterAngularDrag, originalValues.fixedAngle);
		LetterBehaviour liftedLetterBehaviour			= liftedLetter.GetComponent<LetterBehaviour>();
		liftedLetterBehaviour.thisRigisbody2D			= liftedLetterRigidbody;
		liftedLetterBehaviour.physcisLerpIndex			= 0.0f;
		liftedLetterBehaviour.rotationLerpIndex			= 0.0f;
		liftedLetterBehaviour.startRotation				= liftedLetterBehaviour.transform.eulerAngles.z;
		
		liftedLetterBehaviour.letterThrownNoColliders	= true;
		liftedLetterBehaviour.letterScript.WcTriggerEnabled (true);
		StartCoroutine(ActivateLiftedLetterColliders(0.1f, true));
		
		Vector2 tempThrowForce							= throwForce;
		letterConfigured								= false;
		if (facingForces) {
			if (!facingRight) {
				tempThrowForce.x						= -throwForce.x;

				liftedLetterBehaviour.throwDirection	= -1;
			} else {
				liftedLetterBehaviour.throwDirection	= 1;
			}
		}
		liftedLetterRigidbody.velocity					= tempThrowForce;
		World.letterBeingTouched						= null;
		World.letterLifted								= null;
	}

	public void ResetLiftedLetterBools() {
		animator.SetBool ("lift", false);
		animator.SetTrigger ("idle");
		actionKeyActive									= false;
	}

	public void ResetVelocity()
		{
			// reset velocity - needed to stop the hero when 'falling' mid air between letters
			thisRigidBody.velocity						= Vector3.zero;
			heroVelocity.x 								= 0.0f;
			heroVelocity.y 								= 0.0f;
		}

	/// <summary>
	/// Unparents and forgets a carried letter without giving it physics, then restores the normal
	/// ray reaches.
	/// </summary>
	public void ResetLiftedLetter() {
		if (liftedLetter) {
			liftedLetter.parent							= null;
			liftedLetter 								= null;
		}
		ResetLiftedLetterBools();
		collisionDistance								= normalCollisionDistance;
		letterHitDistance								= letterHitNormalDistance;
	}

	public void DropLetter(Vector3 force, bool facingForces) {
		ThrowLetter(force, facingForces);
		ResetLiftedLetterBools();
	}

	/// <summary>
	/// Used on death: ends throwing and drops a carried letter with dropOnDeathForce, (0,6).
	/// </summary>
	public void DropLetter() {
		throwing										= false;
		if (liftedLetter) {
			DropLetter(dropOnDeathForce, true);
		}
	}

	public bool IsLetterLifted(LetterBehaviour letter) {
		return liftedLetter == letter.transform.parent;
	}
	
	public void ResetThrowAnimation() {
		throwing										        =  false;
		animator.SetBool("lift", false);
		animator.SetBool ("throw", false);
	}

	//state if letter can be lifted
	bool LetterCanBeLifted() {
		bool status										= true;
		//check if not a lever:
		if (pullLetter.GetComponent<Lever>() || pullLetter.GetComponent<LetterBehaviour>() == null) {
			status 										= false;
		} else if (pullLetter.GetComponent<LetterBehaviour>() != null) {
			if (World.letterBeingTouched.tag == "moving_letter") {
				pullLetter.GetComponent<LetterBehaviour>().ResetMovingGroundParenting();
			}

			Letter letterScript 						= pullLetter.GetComponent<LetterBehaviour>().letterScript;
			if (letterScript.inTrigger || letterScript.fixedLetter || letterScript.specialDescription == "no_lift") {
				status									= false;
			}
		}
		return status;
	}

	/// <summary>
	/// Touches only an "o" letter that has a rigidbody, is not part of goo and has
	/// horizontalWCIndex -1. Writing originalValues as well keeps later ConfigureLetter restores
	/// from undoing the lock.
	/// </summary>
	void FixedAngle(bool condition){

		if(World.letterBeingTouched && World.letterBeingTouched.GetComponent<LetterBehaviour>()){
			LetterBehaviour theLetter = World.letterBeingTouched.GetComponent<LetterBehaviour>();
			if(theLetter && theLetter.letterScript && theLetter.letterScript.thisLetter == "o"&&!theLetter.letterIsPartOfGoo && theLetter.thisRigisbody2D && theLetter.letterScript.horizontalWCIndex == -1){
				if(theLetter.thisRigisbody2D.fixedAngle != condition){
					theLetter.thisRigisbody2D.fixedAngle = condition;
					theLetter.originalValues.fixedAngle = condition;
				}
			}

		}
	}
	
	/// <summary>
	/// Returns the gripped letter to its stored physics values and clears all grip references.
	/// </summary>
	void ClearTouchedLetter() {
		if (pullLetter) {
			if (pullLetter.GetComponent<LetterBehaviour>()) {
				pullLetter.GetComponent<LetterBehaviour>().letterGripped	= false;
				FixedAngle(false);
				OriginalValues	originalValues					= pullLetter.GetComponent<OriginalValues>();
				ConfigureLetter(pullLetter, originalValues.letterMass, 
				                originalValues.letterLinearDrag, originalValues.letterGravityScale, 
				                originalValues.letterAngularDrag, originalValues.fixedAngle);

				}
			World.letterBeingTouched								= null;
			pullLetter												= null;
			letterConfigured										= false;
		} 
	}

	/// <summary>
	/// A 2.5-unit ray toward the sprite's facing, starting 1.5 above the hero's half height;
	/// LetterHit is the same ray at half height.
	/// </summary>
	public bool LetterOnTopHit() {
		float distance 									= 2.5f;
		Vector2 rayOrigin								= new Vector2(thisTransform.position.x, thisTransform.position.y + 1.5f + heroHalfHeight);
		Ray2D ray2D										= new Ray2D(rayOrigin, new Vector2(heroSprites.localScale.x, 0.0f));
		RaycastHit2D rayCastHit							= Physics2D.Raycast(ray2D.origin,ray2D.direction, distance, letterLayer);
		return rayCastHit;
	}

	public bool LetterHit() {
		float distance 									= 2.5f;
		Vector2 rayOrigin								= new Vector2(thisTransform.position.x, thisTransform.position.y + heroHalfHeight); 
		Ray2D ray2D										= new Ray2D(rayOrigin, new Vector2(heroSprites.localScale.x, 0.0f));
		RaycastHit2D rayCastHit							= Physics2D.Raycast(ray2D.origin,ray2D.direction, distance, letterLayer);
		return rayCastHit;
	}

	/// <summary>
	/// Loosens the rope letter after 0.07 s through a by-name call, and blocks horizontal movement
	/// and jumping for 0.4 s.
	/// </summary>
	void LoosenRopeLetterAndKillInputs() {
		StartCoroutine (myClasses.Wait.CallMethod (0.07f, "LoosenRopeLetter", gameObject));
		StartCoroutine(BlockHorizontalMovementForSeconds(true, 0.4f, true, true));
	}

	/// <summary>
	/// Clearing specialDescription makes this happen once per letter. The letter moves to layer 20,
	/// its master rigidbody becomes dynamic and its rope triggers are switched on.
	/// </summary>
	void LoosenRopeLetter() {
		if (World.letterBeingTouched) {
			Letter letterScript 							= World.letterBeingTouched.GetComponent<LetterBehaviour>().letterScript;
			letterScript.specialDescription					= string.Empty;
			World.letterBeingTouched.gameObject.layer 		= 20;
			letterScript.masterTransform.GetComponent<Rigidbody2D>().isKinematic = false;
			letterScript.thisTransform.GetComponent<LetterRopeConnection>().ActivateRopeTriggers(true);
		}
	}

	bool TransformIgnoresHit(string transformTag) {
		bool status = false;
		switch (transformTag) {
		case "monster_reaction":
		case "lie_monster":
			status = true;
			break;
		default:
			break;
		};
		return status;
	}

	bool LetterIsAbsoluteFixed(Transform letterTransform) {
		bool tempState 									= false;
		LetterBehaviour absoluteFixedLetter				= letterTransform.GetComponent<LetterBehaviour>();
		if (absoluteFixedLetter) {
			if (absoluteFixedLetter.absoluteFixed) {
				tempState								= true;
			}
		}
		return tempState;
	}

	void EndTutorial() {
		ActivateScrambler(true , false);
		WordScrambler.checkingTutorialWord				= true;
		Menu.wordScramblerTutButtonTextShownDone		= true;
		if(!myClasses.PlatformIndependant.RunsOnNintendoPlatform())
		{
			WordScrambler.lerpCameraForTutorial = false;
		}
	}

	/// <summary>
	/// Starts the scrambler tutorial only inside its segment, next to a letter of a seven-letter
	/// horizontal word, and only once. The hero is frozen facing right and the menu is disabled.
	/// </summary>
	void ShowScrambleTutorialText(Transform letter)
	{
		if(Menu.InScrambleTutSegment())
			{
				if(letter != null)
					{
						int wordIndex = letter.GetComponent<LetterBehaviour>().letterScript.horizontalListIndex;
						if(wordIndex != -1)
							{
								Letter[] wordLetters = WordCraft.horizontalWordsLetters[wordIndex].ToArray();
								if(wordLetters.Length == 7)
									{
										if(!showingScrambleTutorial)
											{
												thisRigidBody.isKinematic 			= true;
												heroVelocity.x						= 0.0f;
												Flip(1);
												blockMovent 						= true;
												showingScrambleTutorial				= true;
												inScrambleTutorial					= true;
												ResetPushLetter();
												animator.SetBool("pushBegin",false);
												animator.SetFloat("WalkRunIndex",0.0f);							
												mainCameraScript.ToggleBlurMainCamera(1);
												WordCraft.usingScrambler			= true;
												WordScrambler.EnableAllInstructionButtons(false);
												WordScrambler.TutorialPhaseAsSTart();
												WordScrambler.MakeWcLettersKinematic(wordIndex);
												WordScrambler.ShowButtonXTutorial(true);
												WordScrambler.DisableHintSystem();
												WordScrambler.RumbleGamePad();
												WordScrambler.PlayScrambleTutorialSound();
												Menu.menuNotAllowed 				= true;
												if(!myClasses.PlatformIndependant.RunsOnNintendoPlatform())
													{
														WordScrambler.EnableScrambleCamera(true);
														WordScrambler.lerpCameraForTutorial	= true;
														WordScrambler.PutButtonXMasterAtCameraPosition();
													}	
											}
									}
							}
					}
			}
	}

	/// <summary>
	/// Mirrors the prompt's local x with facing, so a local x of -0.4 becomes 0.4 facing right and
	/// -0.4 facing left.
	/// </summary>
	void ShowHeadBottonX(bool condition)
		{
			buttonXAnimator.SetBool("on", condition);
			
			if(condition)
				{
					Vector3 buttonXLocPos = new Vector3(Mathf.Abs(buttonXTransform.localPosition.x), buttonXTransform.localPosition.y, 0);
					
					if(!facingRight)
						{
							buttonXLocPos.x = buttonXLocPos.x * (-1);
						}
					buttonXTransform.localPosition = buttonXLocPos;
				}
		}

	/// <summary>
	/// When the scrambler icon setting is off and _showAlways is false, the prompt is switched off
	/// whatever condition asks.
	/// </summary>
	public void ShowXramblerHelper(bool condition, bool _showAlways = false)
		{
			if(!Menu.IsWorldScramblerIcon() && !_showAlways)
				{							
					buttonXAnimator.SetBool("on", false);
					return;
				}
			ShowHeadBottonX(condition);
		}



	public void ClearLetter() {
		if (letterHit != null) {
				ShowXramblerHelper(false);
				scrambleIsPossible							= false;
				letterHit									= null;
				ClearTouchedLetter();
		}
	}

	public void ResetLiftLetter() {
		if (!directLiftStarted && liftLetter) {
			liftLetter									= false;
		}
	}

	void ResetDirectLift() {
		if (directLiftStarted) {
			directLiftStarted							= false;
		}
	}

	/// <summary>
	/// Shared by every body ray. Hits on tags listed in TransformIgnoresHit count as misses. The
	/// jump-over mask records the hit tag and the ledge, and the letter mask runs gripping,
	/// velocity passing, lifting and release. The same hit therefore has different side effects
	/// depending on which mask is passed.
	/// </summary>
	bool BodyRaycast(RaycastHit2D rayCastHit, LayerMask layerMask,Ray2D bodyRay, bool checkAngle) {
		bool resultState								= rayCastHit;
		if (rayCastHit && TransformIgnoresHit(rayCastHit.transform.tag)) {
			resultState									= false;
		} else {
			if (layerMask == jumpOverLayerMask) {
				if (resultState) {
					jumpOverTag							= rayCastHit.transform.tag;
					if (jumpOverTag == "cliff_hanger") {
							cliffHanger					= rayCastHit.transform;
					}
				} else {
					jumpOverTag							= string.Empty;
				}
			}
			
			if (layerMask == letterLayer) {
				if (resultState && !stinging) {
					letterHit							= rayCastHit.collider.transform;
					letterHitPoint						= new Vector2(rayCastHit.point.x, rayCastHit.point.y);
					// A letter is gripped only in push mode, when it is not absolutely fixed and
					// nothing is carried. The grip makes it World.letterBeingTouched and
					// pullLetter.
					if (pushLetter && !LetterIsAbsoluteFixed(letterHit) && !liftedLetter) {
						World.letterBeingTouched		= letterHit;
						pullLetter						= letterHit;
						if (World.letterBeingTouched.GetComponent<LetterBehaviour>()) {
							if (World.letterBeingTouched.GetComponent<LetterBehaviour>().letterScript.specialDescription == "kinematik_rope_letter") {
								LoosenRopeLetterAndKillInputs();
							}
							LetterBehaviour temToched	= World.letterBeingTouched.GetComponent<LetterBehaviour>();
							temToched.physcisLerpIndex	= 1.0f;
							if (!temToched.letterGripped) {
								temToched.letterGripped	= true;
							}
							if (!heroIsScrambling && !showingScrambleTutorial && !deathStarted && !temToched.forceKinematic) {
								PassHeroVelocityToLetter(temToched);
							}

						}

						// An "o" letter's rotation is locked while no raw horizontal input is
						// held, and unlocked while pushing or pulling it.
						if (Input.GetAxisRaw(horizontalAxeString) == 0) {
							FixedAngle(true);
						}else{
							FixedAngle(false);
						}
					
						if (!letterConfigured) {
							letterConfigured			= true;
						}
						// Lifting needs liftLetter. On the gamepad path it is set 0.4 s after the
						// lift key by SetLiftLetterinSeconds, and a failed check ends that path.
						if (MyInput.LiftKeyPressed() || directLiftStarted) {
							if (liftLetter) {
								if (pullLetter && LetterCanBeLifted() && !stinging && !inScrambleTutorialCinematic) {
									LiftLetter ();
									ResetDirectLift();
								} else if (directLiftStarted && !LetterCanBeLifted()) {
									ResetDirectLift();
								}
							}
						} 
					} else {
						FixedAngle(false);
						World.letterBeingTouched		= null;
					}
					// Releasing the action key ends the grip unless a gamepad lift is pending; the
					// letter gets its stored physics back and horizontal input is cleared.
					if (pullLetter && !MyInput.ActionKeyPressed() && !directLiftStarted) {

						if (pullLetter.GetComponent<LetterBehaviour>()) {
							OriginalValues	originalValues					= pullLetter.GetComponent<OriginalValues>();
							ConfigureLetter(pullLetter, originalValues.letterMass, 
							                originalValues.letterLinearDrag, originalValues.letterGravityScale, 
							                originalValues.letterAngularDrag, originalValues.fixedAngle);
							LetterBehaviour tempScript	= pullLetter.GetComponent<LetterBehaviour>();
							tempScript.letterGripped	= false;
							pushLetter					= false;
						}
						pullLetter						= null;
						letterConfigured				= false;
						horizontalInput					= 0.0f;									
					}    
				} else {
					// With no letter in reach, all letter and lift state is cleared.
					ClearLetter();
					ResetLiftLetter();
					ResetDirectLift();
				}
			}
		} 		
		return resultState;
	}

	bool BodyHit(LayerMask layerMask, Ray2D bodyRay, float rayDistance, bool drawRay, bool checkAngle) {
		RaycastHit2D rayCastHit							= Physics2D.Raycast(bodyRay.origin,bodyRay.direction, rayDistance, layerMask);
		
		return BodyRaycast(rayCastHit, layerMask, bodyRay, checkAngle);
	}

	/// <summary>
	/// BodyHit that also gives the hit point; a miss gives x = -1000, which LerpOutOfWall tests.
	/// </summary>
	bool BodyHitWithHitPoint(LayerMask layerMask, Ray2D bodyRay, float rayDistance, bool drawRay, bool checkAngle, out Vector2 hitPoint) {
		RaycastHit2D rayCastHit							= Physics2D.Raycast(bodyRay.origin,bodyRay.direction, rayDistance, layerMask);
		hitPoint										= rayCastHit ? rayCastHit.point : new Vector2(-1000.0f, -1000.0f);
		
		return BodyRaycast(rayCastHit, layerMask, bodyRay, checkAngle);
	}



	public void pushLetterBools(bool condition)
		{
			pushLetter = condition;
			animator.SetBool ("pushLetter", condition);
		}

	public void GoToPush(bool condition)
		{
			animator.SetBool ("pushBegin", condition);
		}

	void pushBeginBools(bool condition)
		{
				pushBegin = condition;
			GoToPush(condition);
		}

	/// <summary>
	/// Puts the body collider back to its normal size. The letter reach drops back to normal only
	/// when nothing is carried, because a carried letter needs the longer reach.
	/// </summary>
	void ResetPushLetter() {
		pushLetterBools(false);
		BodyColliderSize(normalBodyColliderSize);
		if (!letterLifted) {
			letterHitDistance						= letterHitNormalDistance;
		}
	}

	void debugBodyRay(Ray2D bodyRay, float direction)
		{
			Vector2 debugTarget = bodyRay.origin;
			debugTarget.x = bodyRay.origin.x + letterHitDistance * direction;
			Debug.DrawLine(bodyRay.origin, debugTarget);
		}

	/// <summary>
	/// Runs only for the complete hero, with the same reach as the wall rays.
	/// </summary>
	void 	CheckJumpOverHit(Ray2D bodyRay, ref bool wallCollision) {
		if (heroComplete) {
			jumpOverHit										= BodyHit(jumpOverLayerMask,bodyRay, collisionDistance, false, false);
		} else {
			jumpOverHit										= false;
		}
	}

	/// <summary>
	/// The throw ray starts at head height plus a quarter of the body height, shifted forward by a
	/// quarter height, and points diagonally up and forward. With heroHalfHeight 1.5 facing right
	/// it starts 0.75 ahead and points along (1,1).
	/// </summary>
	void 	CheckLetterThrow(Ray2D bodyRay, ref bool wallCollision) {
		Vector3		originHigher 						= bodyRay.origin;
		originHigher.y 									= heroHead.position.y + heroHalfHeight / 2;
		originHigher.x 									+= heroHalfHeight/ 2 * bodyRay.direction.x;
		bodyRay.origin									= originHigher;
		bodyRay.direction								= bodyRay.direction + Vector2.up;
		if (heroComplete) {
			mLetterThrowCollision						= BodyHitWithHitPoint(World.staticJustGround, bodyRay, cancelationThrowDistance, false,false, out mLetterThrowCollisionPosition);
			Debug.DrawLine(bodyRay.origin, bodyRay.origin + bodyRay.direction * cancelationThrowDistance);
		} else {
			mLetterThrowCollision						= false;
		}
	}

	/// <summary>
	/// Casts the straight ray first and then one tilted 45 degrees upward with 10% more reach, so a
	/// 0.8 reach becomes 0.88; either hit counts.
	/// </summary>
	bool CheckLetterHits(Ray2D thisBodyRay, float hitDistance) {
		bool tempLetterHit 								= false;
		// extra toprays for falling monster bug
		Ray2D[] letterBodyRays							= new Ray2D[2];
		for (int i = 0; i < letterBodyRays.Length; i++) {
			letterBodyRays[i]							= thisBodyRay;
		}
		letterBodyRays[1].direction 					= (letterBodyRays[1].direction + Vector2.up).normalized;
		float tempHitDistance 							= hitDistance;
		for (int i = 0; i < letterBodyRays.Length; i++) {
			if (i > 0) {
				tempHitDistance							= hitDistance * 1.1f;
			} 

			if (BodyHit(letterLayer, letterBodyRays[i], tempHitDistance, true, false)) {
				tempLetterHit 							= true;
				break;
			}
		}
		return tempLetterHit;
	}


	/// <summary>
	/// Only the facing side is cast, so the opposite side's flags are cleared to keep stale hits
	/// from blocking movement.
	/// </summary>
	void CastRayRight(Vector2 rayPosition) {
		Ray2D bodyRay									= new Ray2D(rayPosition, Vector2.right);
		rightCollision 									= BodyHit(environmentLayer ,bodyRay, collisionDistance, false, true);
		rightLetterHit									= CheckLetterHits(bodyRay, letterHitDistance);
		rightGripDistance 								= CheckLetterHits(bodyRay, letterHitDistance);
		wallCollisionShort								= BodyHit(World.staticJustGround, bodyRay, cancelationDropDistance, true, true);

		CheckJumpOverHit(bodyRay, ref rightCollision);
		
		bool dummyCollisionResultWithHitpoint			= false;
		CheckLetterThrow(bodyRay, ref dummyCollisionResultWithHitpoint);
		
		leftCollision 									= false;
		leftLetterHit 									= false; 
		leftGripDistance								= false;	
		debugBodyRay(bodyRay, 1);
	}

	void CastRayLeft(Vector2 rayPosition) {
		Ray2D bodyRay									= new Ray2D(rayPosition, -Vector2.right);
		leftCollision 									= BodyHit(environmentLayer ,bodyRay, collisionDistance, false, true);

		leftLetterHit 									= CheckLetterHits(bodyRay, letterHitDistance);
		leftGripDistance								= CheckLetterHits(bodyRay, letterHitDistance);
		wallCollisionShort								= BodyHit(World.staticJustGround, bodyRay, cancelationDropDistance, true, true);

		CheckJumpOverHit(bodyRay, ref leftCollision);
		
		bool dummyCollisionResultWithHitpoint			= false;
		CheckLetterThrow(bodyRay, ref dummyCollisionResultWithHitpoint);
			
		rightCollision 									= false;
		rightLetterHit 									= false;
		rightGripDistance 								= false;

		debugBodyRay(bodyRay, -1);
	}

	bool CastWallCheckRays(Vector2 rayPosition, int direction, out Vector2 wallCollisionPosition) {
		Vector2	facingDirection							= Vector2.right;
		facingDirection.x								*= direction;
		Ray2D bodyRay									= new Ray2D(rayPosition, facingDirection);
		bool result										= BodyHitWithHitPoint(World.staticJustGround, bodyRay, cancelationThrowDistance, true, true, out wallCollisionPosition);
		debugBodyRay(bodyRay, direction);
		return result;
	}

	/// <summary>
	/// The ray start depends on the configuration: head top for the head alone, the head sprite's
	/// height for body and head, and half height otherwise. The forward wall checks run at half
	/// height and at 1.7 above the transform.
	/// </summary>
	void BodyRays() {
		Vector2 rayPosition 							= Vector2.zero;	
		Vector2 wallCheckHeightHeroTorso				= Vector2.zero;
		Vector2 wallCheckHeightHeadHeight				= Vector2.zero;
		
		if (justHead) {
			rayPosition 								= new Vector2(heroHead.position.x, heroHead.position.y + headHalfSize);
		}  else if (bodyAndHead) {
			rayPosition 								= new Vector2(heroTorso.position.x, heroTorso.position.y + (headSprite.position.y - heroTorso.position.y)); 
		} else {
			rayPosition 								= new Vector2(thisTransform.position.x, thisTransform.position.y + heroHalfHeight); 
			wallCheckHeightHeroTorso					= new Vector2(thisTransform.position.x, thisTransform.position.y + heroHalfHeight);
			wallCheckHeightHeadHeight					= new Vector2(thisTransform.position.x, thisTransform.position.y + 1.7f);
		}
		
		if (facingRight) {
			CastRayRight(rayPosition);
			wallCollisionWide							= CastWallCheckRays(wallCheckHeightHeroTorso, 1, out wallCollisionPosition);
			wallCollisionHeadHeight						= CastWallCheckRays(wallCheckHeightHeadHeight, 1, out wallCollisionPositionHeadHeight);

			if (justHead) {
				CastRayLeft(rayPosition);
			}
		} else {
			CastRayLeft(rayPosition);
			wallCollisionWide							= CastWallCheckRays(wallCheckHeightHeroTorso, -1, out wallCollisionPosition);
			wallCollisionHeadHeight						= CastWallCheckRays(wallCheckHeightHeadHeight, -1, out wallCollisionPositionHeadHeight);
		}
		
		// In the air the body collider goes back to its inspector size, undoing any push-size
		// change.
		if (!heroIsgrounded && !bodyAndHead) {
			bodyCollider.size							= bodycolliderSize;
		}
	}

	/// <summary>
	/// Does nothing while CollidersActive has switched the colliders off, so the two switches do
	/// not fight.
	/// </summary>
	public void SwitchFeetColliders(bool noFriction, bool friction) {
		if (collidersActive) {
			feetColliders[0].enabled					= noFriction;
			feetColliders[1].enabled					= friction;
		}
	}

	/// <summary>
	/// On ice or in the air the no-friction collider is used. On other ground, raw input below 0.2,
	/// a ladder region or blocked movement selects the grip collider, and stronger input selects
	/// the no-friction one.
	/// </summary>
	void ChangeFeetPhysics(float rawHorizontalInput) {
		if (!ropeGrabbed && !justHead && !waterTriggerEntered && !climbDownStarted) {
			if (groundTag == "ice" || !heroIsgrounded) {
				SwitchFeetColliders(true,false);
			} else {
				if (rawHorizontalInput < 0.2f || blockFeetColliderSwitch || blockMovent) {
					SwitchFeetColliders(false,true);
				} else {
					SwitchFeetColliders(true,false);
				}
			}
		}
	}

	/// <summary>
	/// A push starts only when no push is running and nothing is carried; the result also goes to
	/// the animator.
	/// </summary>
	bool PushBegin() {
		pushBegin									= false;
		if (!pushLetter && !liftedLetter) {
			pushBegin								= true;
		} else {
			pushBegin								= false;
		}
		animator.SetBool("pushBegin",pushBegin);
		return pushBegin;
	}

	/// <summary>
	/// Each accumulator moves the fraction Time.deltaTime times index toward zero. With brakeIndex
	/// 30 at 60 fps that is half the remaining value per frame.
	/// </summary>
	public void BreakAllHorizontalSpeeds(float groundBrakeIndex, float airBrakeIndex) {
		horizontalInput								= Mathf.Lerp (horizontalInput, 0.0f, Time.deltaTime * groundBrakeIndex); 
		jumpHorizontalSpeed							= Mathf.Lerp(jumpHorizontalSpeed,0.0f, Time.deltaTime * airBrakeIndex);
		horizontalSpeedAtJump						= Mathf.Lerp(horizontalSpeedAtJump, 0.0f, Time.deltaTime * airBrakeIndex);
	}

	/// <summary>
	/// Blocked when moving into a side collision or into a letter that is not being pushed, and
	/// always blocked while a push is starting.
	/// </summary>
	bool FacingCollisions(float input) {
		bool collisionState 						= false;
		if ((input > 0.0f && (rightCollision || (rightLetterHit && !pushLetter))) ||
		    (input < 0.0f && (leftCollision || (leftLetterHit && !pushLetter))) ||
		    pushBegin) {
			collisionState 							= true;
		}
		return (collisionState);
	}

	bool GroundTransformBlocksHorizontalMovement() {
		bool blockState								= false;
		switch(groundTag) {
		case "lie_monster":
			blockState								= true;
			break;
		default:
			break;
		}
		return blockState;
	}

	IEnumerator SetLiftLetterinSeconds(float seconds) {
		yield return new WaitForSeconds(seconds);
		liftLetter 									= true;
	}
	
	/// <summary>
	/// Accumulates horizontalInput at slideIndex per second: at 60 fps full input adds 0.25 a frame
	/// and reaches 1 in 4 frames. Without a horizontal key the limit is the stick amount, so half
	/// tilt caps at ±0.5. Rising faster than 1 in the air marks a jump, which freezes the
	/// accumulator. A facing collision or block lerps with 160 times Time.deltaTime, which clamps
	/// to 1 at 60 fps and zeroes the value at once.
	/// </summary>
	float HorizontalInput()
		{
			float input								= Input.GetAxis (horizontalAxeString);
			float absInput							= Mathf.Abs(input);
			
			if (bodyAndHead) {
				if (leftCollision || rightCollision) {
					animator.SetFloat("walkRawInput", 0.0f);
				} else {
					animator.SetFloat ("walkRawInput", Mathf.Abs (input));
				}
			} else {
				animator.SetFloat ("walkRawInput", Mathf.Abs (input));
			}
			ChangeFeetPhysics(absInput);
			
			if (!heroIsgrounded) {
				Vector2 rigidbodyVelocity 				= thisRigidBody.velocity;
				if (rigidbodyVelocity.y > 1.0f) {
					jump 								= true;
				}
			}
			
			if (heroIsgrounded) {
				if (justHead || bodyAndHead) {
					jump 								= false;
				}
			}
			
			if (!jump) {
				if ((getOutOfLadder || climbLadder) && heroComplete) {
					horizontalInput						= 0.0f;
				} else {	
					
					float speedLimit					= 1.0f;
					if (!MyInput.HorizontalKey()) {
						speedLimit						= absInput;
					} 
					
					if (absInput > 0.2f && !blockHorizontalMovement && !FacingCollisions (input)) {
						horizontalInput					= Mathf.Clamp (horizontalInput + (input * Time.deltaTime * slideIndex), -speedLimit, speedLimit);
					}
				}
			}
			
			if (!MyInput.HorizontalInput() && !marioJump) {
				BreakAllHorizontalSpeeds(brakeIndex , jumpHorizontalBrakeIndex);
			}

		// The action key begins a push and the gamepad lift key begins a push with a delayed lift.
		// Both need the action to be active, no throw animation, a letter in grip reach on the
		// facing side, no pending lift and no sting. Otherwise push and lift state are reset.
		if (heroComplete) {
			bool shouldPushBegin = actionKeyActive && !throwingAnimationRunning
			&& ((facingRight && rightGripDistance) || (!facingRight && leftGripDistance)) 
			&& !directLiftStarted 
			&& !stinging;

			if (MyInput.ActionKeyPressed() && shouldPushBegin) {
				PushBegin();
			} else if (MyInput.GamePadLiftKeyDown() && shouldPushBegin && !Menu.menuWasActive) {
				PushBegin();
				directLiftStarted							= true;
				StartCoroutine(SetLiftLetterinSeconds(0.4f));
			} else {
				if (!directLiftStarted) {
					pushBeginBools(false);
					ResetLiftLetter();
					ResetPushLetter();
				}
			}
		}
		if (FacingCollisions(horizontalInput) || blockHorizontalMovement || GroundTransformBlocksHorizontalMovement()) {
			horizontalInput							= Mathf.Lerp(horizontalInput, 0.0f, Time.deltaTime * 160.0f);
		}

		if ((input > 0 && virtualWallRight) || (input < 0 && virtualWallLeft)) {
			BreakAllHorizontalSpeeds(160,150);
		}
		return (horizontalInput);
	}

	/// <summary>
	/// Running speed unless the walk axis is held or a letter is carried. Walking speed then
	/// applies, and from a higher speed the value eases down toward it instead of jumping.
	/// </summary>
	float HeroMaxSpeed() {
		float theSpeed								= runningSpeed;
		float axeInputAbs							= Input.GetAxis("Walk");
		if (axeInputAbs != 0 || liftedLetter) {
			float horizontalRigidBodyForce				= Mathf.Abs (thisRigidBody.velocity.x);
			if (horizontalRigidBodyForce <= walkingSpeed) {
				theSpeed								= walkingSpeed;
			} else {
				theSpeed								= Mathf.Lerp(horizontalRigidBodyForce, walkingSpeed, Time.deltaTime * 15);
			}
		} 
		
		return theSpeed;
	}

	void FlipHeroSprite() {
		facingRight 								= !facingRight;
		Vector3 theFlipValue 						= heroSprites.localScale;
		theFlipValue.x 								*= -1;
		heroSprites.localScale 						= theFlipValue;

	}
	/// <summary>
	/// A nonzero direction sets facing from its sign; zero uses horizontalInput's sign; an exact
	/// zero input keeps the current facing.
	/// </summary>
	public void Flip(float direction) {
		if(!flippingDisabled) {
			if (Mathf.Abs (direction) > 0) {
			
				if (direction > 0 && !facingRight) {
					FlipHeroSprite();
				} else if (direction < 0 && facingRight) {
					FlipHeroSprite();
				}

			} else {
				if (horizontalInput > 0 && !facingRight) {
					FlipHeroSprite();
				} else if (horizontalInput < 0 && facingRight)
					FlipHeroSprite();
			}
		}
	}

	/// <summary>
	/// While airborne, input adds to jumpHorizontalSpeed at jumpHorizontalSpeedIndex per second; at
	/// 80 and 60 fps full input adds about 1.33 a frame. At maxSpeed only input against the motion
	/// is accepted.
	/// </summary>
	float JumpHorizontalSpeed() {
		if (!heroIsgrounded) {
			float jumpinpuTemp = Input.GetAxis(horizontalAxeString) * Time.deltaTime * jumpHorizontalSpeedIndex;
			if(Mathf.Abs(thisRigidBody.velocity.x) < maxSpeed) {
				jumpHorizontalSpeed += jumpinpuTemp;
			} else if (thisRigidBody.velocity.x <= -maxSpeed && jumpinpuTemp > 0) {
				jumpHorizontalSpeed += jumpinpuTemp;
			} else if (thisRigidBody.velocity.x >= maxSpeed && jumpinpuTemp < 0) {
				jumpHorizontalSpeed += jumpinpuTemp;
			}
		}
		return jumpHorizontalSpeed;
	}

	void PlayGrabLadderSound() {
		// The integer range 4 to 5 always selects clip 4.
		myClasses.Sound.ReplaceClipAndPlayAudio(audioSources[2], AudioMixer.staticClimbingLadderAudio[Random.Range(4, 5)], AudioMixer.staticClimbingLadderVolume[0], false, 0, true);
	}

	/// <summary>
	/// Eases the hero toward the ladder x plus 0.3 times the grip side, 10 times Time.deltaTime per
	/// frame. Within 2 units it faces against the grip side.
	/// </summary>
	void LerpToLaddersCenter() {
		heroVelocity.x							= 0;
		Vector3 tempVector						= thisTransform.position;
		float lerpTo							= ladderPosition.x + 0.3f * laddergrippSide;
		tempVector.x 							= Mathf.Lerp(tempVector.x, lerpTo, Time.deltaTime * 10);
		if (Mathf.Abs(tempVector.x - lerpTo) < 2) {
			Flip(-laddergrippSide);
		}
		thisTransform.position 					= tempVector;
	}

	/// <summary>
	/// Casts 1.5 units sideways from heights level with the top and the bottom of the hero; either
	/// hit against static ground means a wall.
	/// </summary>
	bool WallsExist(int direction) {
		bool collision							= false;
		Ray2D[] rays							= new Ray2D[2];
		Vector2 wallCheckHeight					= new Vector2(thisTransform.position.x, heroBottom.position.y);
		wallCheckHeight.y						+= heroSize.y;
		if (direction > 0) {
			rays[0]								= new Ray2D(wallCheckHeight, Vector2.right);
			wallCheckHeight.y					-= heroSize.y;
			rays[1]								= new Ray2D(wallCheckHeight, Vector2.right);
		} else if (direction < 0) {
			rays[0]								= new Ray2D(wallCheckHeight, -Vector2.right);
			wallCheckHeight.y					-= heroSize.y;
			rays[1]								= new Ray2D(wallCheckHeight, -Vector2.right);
		}
		foreach (Ray2D ray2d in rays) {
			RaycastHit2D rayhit					= Physics2D.Raycast(ray2d.origin,ray2d.direction, 1.5f, World.staticJustGround);
			if (rayhit) {
				collision						= true;
				DebugClimbRays(ray2d, direction);
				break;
			}
		}
		return collision;
	}

	void DebugClimbRays(Ray2D ray, int direction) {
		Vector2 hitTarget						= ray.origin;
		hitTarget.x								+= 15 * direction;
		Debug.DrawLine(ray.origin, hitTarget, Color.green);
	}

	/// <summary>
	/// Up and down input scaled by climbingSpeed drives y on a ladder. The animation index maps
	/// -climbingSpeed..climbingSpeed onto 0..1, so standing still gives 0.5. Climbing up at
	/// ladder_top or down while grounded eases y toward zero.
	/// </summary>
	float VerticalMovement() {
		float theVerticalForce					= thisRigidBody.velocity.y;
		if (climbLadder) {
			theVerticalForce					= Input.GetAxis(verticalAxeString) * climbingSpeed;
			float verticalAnimationIndex		= (thisRigidBody.velocity.y / climbingSpeed + 1) / 2;
			animator.SetFloat("climbingSpeedIndex", verticalAnimationIndex);
			if (ladderTopReached && theVerticalForce > 0 ||
				heroIsgrounded && theVerticalForce < 0) {
				theVerticalForce					= Mathf.Lerp(thisRigidBody.velocity.y, 0.0f, Time.deltaTime * 10); 
			}
		}
		return theVerticalForce;
	}

	void ResetLadderHero() {
		jump 										= true;
		getOutOfLadder 								= true;
		thisRigidBody.gravityScale 					= originalGravityScale;
	}

	/// <summary>
	/// Restores normal air control after a ladder exit lowered it to 30, once the stick pushes
	/// against the facing direction by 0.7.
	/// </summary>
	void ResetJumpHorizontalSpeedIndex() {
		if(jumpHorizontalSpeedIndex != normalJumpHorizontalSpeedIndex && !getOutOfLadder) {
			if(facingRight && MyInput.HorizontalAxeDown("left", 0.7f) ||
				!facingRight && MyInput.HorizontalAxeDown("right", 0.7f)) {
				jumpHorizontalSpeedIndex 			= normalJumpHorizontalSpeedIndex;
			}
		}
	}

	/// <summary>
	/// pushForce is ±maxSpeed; at 7.7 the air speeds start at 1.925 and horizontalInput is clamped
	/// to ±1. Holding up adds 6 to the current vertical speed, and otherwise y is set to 6.
	/// </summary>
	void GetOutOfLadder(float pushForce) {
		jumpHorizontalSpeedIndex 					= 30.0f;
		pushOutLadderForce.x 						= pushForce;
		if (Input.GetAxis(verticalAxeString) > 0.2f) {
			pushOutLadderForce.y 					= thisRigidBody.velocity.y + verticalPushOutLadderConstant;
		} else {
			pushOutLadderForce.y					= verticalPushOutLadderConstant;
		}
		Flip(pushForce);
		float jumpPushFactor 						= pushForce / 4;
		horizontalSpeedAtJump						= jumpPushFactor;
		jumpHorizontalSpeed							= jumpPushFactor;
		horizontalInput 							= Mathf.Clamp(pushForce, -1.0f, 1.0f);
		ResetLadderHero();
		PlayJumpSound();
  	}

	void ClimbHorizontalBehaviour() {
		if (!getOutOfLadder) {
			LerpToLaddersCenter();
		} 
		
		//activate horizontal jump out of ladder
		if (Input.GetAxisRaw(horizontalAxeString) > 0 && MyInput.JumpKeyDown() ||
		    MyInput.DiferentialRightKeyDown() && MyInput.JumpKeyPressed()) {
			ExitLadderToTheRight();
		}
		if (Input.GetAxisRaw(horizontalAxeString) < 0 && MyInput.JumpKeyDown() ||
		    MyInput.DiferentialLeftKeyDown() && MyInput.JumpKeyPressed()) {
			ExitLadderToTheLeft();
		}
	}

	public void ExitLadderToTheLeft() {
		if (climbLadder && !WallsExist(-1)) {
			GetOutOfLadder(-maxSpeed);
		}
	}
	
	public void ExitLadderToTheRight() {
		if (climbLadder && !WallsExist(1)) {
			GetOutOfLadder(maxSpeed);
		}
	}

	/// <summary>
	/// Exits left when nothing blocks that side, otherwise tries the right.
	/// </summary>
	public void ExitLadder() {
		if (!WallsExist(-1)) {
			ExitLadderToTheLeft();
		} else {
			ExitLadderToTheRight();
		}
	}

	/// <summary>
	/// Linear decrement toward zero that never overshoots; at 40 per second and 60 fps x loses
	/// about 0.67 a frame.
	/// </summary>
	void CeroOutHorizontalSpeed(float brakeIndex) {
		if (heroVelocity.x > 0) {
			heroVelocity.x 				= Mathf.Clamp(heroVelocity.x - Time.deltaTime * brakeIndex, 0,heroVelocity.x);
		} else {
			heroVelocity.x				= Mathf.Clamp(heroVelocity.x + Time.deltaTime * brakeIndex, heroVelocity.x, 0);
		}
	}

	/// <summary>
	/// Forced max speed runs in the sprite's facing. On ice, input accelerates at iceSpeed up to
	/// ±maxSpeed, and release or a facing collision brakes linearly. Elsewhere x is input times
	/// maxSpeed directly; y always comes from VerticalMovement.
	/// </summary>
	void DefineHeroVelocity(float thisHorizontalInput) {
		if (forceMaxSpeed) {
			heroVelocity									= new Vector2 (heroSprites.localScale.x * runningSpeed, VerticalMovement ());
		} else if (groundTag == "ice") {
			if (MyInput.HorizontalInput() && !FacingCollisions(heroVelocity.x)) {
				heroVelocity								= new Vector2(Mathf.Clamp(heroVelocity.x + thisHorizontalInput * iceSpeed * Time.deltaTime, -maxSpeed, maxSpeed), VerticalMovement());				
			} else {
				CeroOutHorizontalSpeed(iceBrakeIndex);
				heroVelocity.y								= VerticalMovement();
				if (FacingCollisions(heroVelocity.x)) {
					CeroOutHorizontalSpeed(collisionBreakIndex);
				}
			}
		} else {
			heroVelocity 									= new Vector2(thisHorizontalInput * maxSpeed, VerticalMovement());
		}
	}

	float WalkRunIndex() {
		float speedFactoreAbs													= Mathf.Abs(thisRigidBody.velocity.x) / runningSpeed;

		return speedFactoreAbs;
	}
	/// <summary>
	/// Mid-range changes above 0.05 are smoothed to three parts old and one part new, so 0.5 and
	/// 0.7 give 0.55. Values above 0.9 or below 0.1 are written directly. On ice the index is 1
	/// under free input and 0 otherwise.
	/// </summary>
	void SetAnimatorValues() {
		//SetVelociyValues
		float velocityFactoreAbs 												= 0;
		if (groundTag == "ice") {
			if (!FacingCollisions(Input.GetAxis(horizontalAxeString)) && MyInput.HorizontalInput()) {
				velocityFactoreAbs 												= 1;
			} else if (!MyInput.HorizontalInput() || FacingCollisions(Input.GetAxis(horizontalAxeString))) {
				velocityFactoreAbs 												= 0 ;
			} else {
				velocityFactoreAbs												= WalkRunIndex();
			}
		} else {
			velocityFactoreAbs													= WalkRunIndex();
		}
		float walkIdleFactoreAbs												= Mathf.Abs(thisRigidBody.velocity.x) / walkingSpeed;
		animator.SetFloat("walkIdleIndex", walkIdleFactoreAbs);
		if (Mathf.Abs (animator.GetFloat ("WalkRunIndex") - velocityFactoreAbs) > 0.05f || velocityFactoreAbs > 0.9f || velocityFactoreAbs < 0.1f) {
			if (velocityFactoreAbs < 0.9f && velocityFactoreAbs > 0.1f) {
				velocityFactoreAbs													= (animator.GetFloat ("WalkRunIndex") * 3 + velocityFactoreAbs) / 4;
			}
			animator.SetFloat ("WalkRunIndex", velocityFactoreAbs);
		}
		
		//setPushValues:
		float pushFactoreAbs													= Mathf.Abs(thisRigidBody.velocity.x) / pushingSpeed;
		animator.SetFloat("pushWalkIndex" , pushFactoreAbs);
		animator.SetFloat("fallingSpeed", heroVelocity.y);
		
		if (inGas) {
			//modify time for push in gas
			float pushGasFactoreAbs												= Mathf.Abs(thisRigidBody.velocity.x) /pushingInGasSpeed;
			animator.SetFloat("push_gas_idle_index", pushGasFactoreAbs);
		}
	}

	/// <summary>
	/// Chooses maxSpeed by state, then builds heroVelocity. In the air, horizontalInput is cleared
	/// and facing follows held keys. While jumping, x becomes the take-off speed plus air control
	/// within ±runningSpeed. Ladder exits, rope jumps, grounded throws and input-free motion then
	/// override x before the rigidbody is written.
	/// </summary>
	void MoveCharacter(float thisHorizontalInput) {
		if (bodyAndHead) {	//hero bodyAndHead
			maxSpeed															= bodyAndHeadSpeed;
			Flip(Input.GetAxis(MyInput.horizontalAxe));
		} else if (heroIsgrounded && !climbLadder) {  
			maxSpeed 															= HeroMaxSpeed();
			
			if (pullingLetter) {
				maxSpeed														= pullingSpeed;
			} else if (pushLetter) {
				if (!inGas) {
					maxSpeed													= pushingSpeed;
				} else {
					maxSpeed													= pushingInGasSpeed;
				}
			}
			
			if (justHead) {
				maxSpeed														= headSpeed;
			} else if (!justHead && !bodyAndHead) {
				// Called every grounded frame so the jump key is polled here; Jump itself checks
				// for the key press.
				Jump (new Vector2 (0, verticalJumpForce), false);
				
			}

			if (!pullLetter && !pushBegin && !lifting && !throwing && !justHead && MyInput.HorizontalInput()) {
				if(groundTag == "ice") {
					Flip (Input.GetAxisRaw (horizontalAxeString));
				} else {
					Flip (0);
				}
			} else if (pushBegin && letterLifted) {
				if (MyInput.HorizontalKeyPressed("left")) {
					Flip(-1);
				} else if (MyInput.HorizontalKeyPressed("right")) {
					Flip(1);
				}
			}
			
			if (heroComplete && !blockThrowAndDrop) {
				StartThrowLetter();
			}
			
		} else {   
			if (!climbLadder && heroComplete && !blockThrowAndDrop) {
				StartThrowLetter();
			}
			if (justHead) {
				maxSpeed														= headSpeed/2;
			} else {
				horizontalInput													= 0;
				if (MyInput.HorizontalKeyPressed("left")) {
					Flip(-1);
				} else if (MyInput.HorizontalKeyPressed("right")) {
					Flip(1);
				}
				maxSpeed 														= runningSpeed;
			}
		}
		
		
		
		DefineHeroVelocity(thisHorizontalInput);
		
		//check if hero jumps and horiontalSpeedFactor should be applyed:
		if (jump) {
			if (forceMaxSpeed) {
				heroVelocity.x												= runningSpeed * heroSprites.lossyScale.x;
			} else {
				heroVelocity.x												= Mathf.Clamp(horizontalSpeedAtJump + JumpHorizontalSpeed(),-runningSpeed, runningSpeed);	
			}
		}
		
		if (heroComplete) {
			AllowPullLetter();
			if (climbLadder && !getOutOfLadder) {
				ClimbHorizontalBehaviour();
			} else if(getOutOfLadder){
				heroVelocity.x = pushOutLadderForce.x;
				heroVelocity.y = pushOutLadderForce.y;
			}
			
			if (jumpingOutOfRope) {
				heroVelocity.x 											= thisRigidBody.velocity.x;
			}
			
			if (throwing && heroIsgrounded) {
				heroVelocity.x 											= 0;
			}
			
			if(blockHorizontalMovement && movementWithoutInput)
			{
				MoveWithoutInput();
			} 
		}

		// The rigidbody velocity is replaced every frame; gravity survives only because
		// VerticalMovement copies the current y velocity outside ladders.
		thisRigidBody.velocity 												= heroVelocity;
		SetAnimatorValues();
		
	}

	/// <summary>
	/// Turns collisions between layers 20 and 8 back on 0.8 s after release.
	/// </summary>
	IEnumerator ResetLetterPhysicsDetection() {
		yield return new WaitForSeconds(0.8f);
		Physics2D.IgnoreLayerCollision(20,8,false);
	}

	void ResetJumpingOutOfRope() {
		if (jumpingOutOfRope && !ropeGrabbed) {
			jumpingOutOfRope						= false;	
			jumpHorizontalSpeed						= 0;
		}
	}

	/// <summary>
	/// The hero leaves with the bottom joint's velocity, upright, dynamic and with its original
	/// drag. jumpingOutOfRope makes MoveCharacter keep the physics x velocity until the by-name
	/// reset 0.6 s later.
	/// </summary>
	void LetGoOffRope(Vector2 jumpForce) {
		jumpingOutOfRope							= true;
		StartCoroutine (myClasses.Wait.CallMethod (0.6f, "ResetJumpingOutOfRope", gameObject));
		thisRigidBody.isKinematic 					= false;
		thisRigidBody.drag							= originalDrag;
		ropeGrabbed									= false;
		lerpIndex									= 0.0f;
		thisTransform.eulerAngles 					= Vector3.zero;
		heroVelocity.x 								= jointBelowRigidBody.velocity.x;
		thisRigidBody.velocity 						= jointBelowRigidBody.velocity;
		Flip(thisRigidBody.velocity.x);
		StartCoroutine(ResetLetterPhysicsDetection());
		animator.SetBool("ropeGrabbed", ropeGrabbed);
		PlayReleaseRopeSound();
	}

	/// <summary>
	/// A swing faster than 1 either way throws the hero that way; a slower one keeps an x of 1.
	/// </summary>
	Vector2 MinGetOutOfRopeForce(float swingDirection) {
		Vector2 minForce							= new Vector2(1.0f, minJumpOutOfRopeForce.y);
		if (swingDirection > 1) {
			minForce.x 								= minJumpOutOfRopeForce.x;
		} else if (swingDirection < -1) {
			minForce.x 								= -minJumpOutOfRopeForce.x;
		}
		return minForce;
	}

	void PlayJumpSound() {
		myClasses.Sound.ReplaceClipAndPlayAudio(audioSources[2],
		                                        AudioMixer.staticHeroJumpAudio[Random.Range(0, AudioMixer.staticHeroJumpAudio.Length)],
		                                        AudioMixer.staticHeroJumpVolume[0],
		                                         false,
		                                         0,
		                                         true);
	}

	/// <summary>
	/// Acts only when no jump is active and jumps are not blocked. Vertical velocity is zeroed
	/// before the force is added, so the jump height does not depend on a current fall. From a rope
	/// with the bottom joint at x velocity 3, 0.5 right of the top, the force is (150 + 150 × 0.5,
	/// 1200) = (225, 1200). jump stays false while a side ray reports a wall.
	/// </summary>
	public void Jump(Vector2 jumpForce, bool forceJump) {
		if (!blockJump && !jump) {

			ResetRotation ();
			
			jumpHorizontalSpeed						= 0;
			if ((MyInput.JumpKeyDown() && !pullLetter && !throwing) || forceJump) {
				if (ropeGrabbed) {
					float theDirection				= jointBelow.position.x - allRopeJoints[0].position.x;
					if (!forceJump) {
						jumpForce					= MinGetOutOfRopeForce (jointBelowRigidBody.velocity.x);
						jumpForce.x					+= ropeFixedVelocityMultiplicator.x * theDirection;
						jumpForce.y					= minJumpOutOfRopeForce.y;	
					}
					LetGoOffRope (jumpForce);
				} else {
					ResetMovingGroundsParenting();
				}
				Vector2 tempVector					= thisRigidBody.velocity;
				tempVector.y 						= 0;
				thisRigidBody.velocity				= tempVector;
				thisRigidBody.AddForce(jumpForce);
				if (!leftCollision && !rightCollision) {
					jump							= true;
				}
				horizontalSpeedAtJump				= thisRigidBody.velocity.x;
				PlayJumpSound();
			}
		}
	}

	void ResetJump() {
		if (jump) {
			jump 									= false;
		}
		if (jumpHorizontalSpeed != 0) {
			jumpHorizontalSpeed 					= 0;
		}
	}

	public void PullingBools(bool pulling) {
		if (pullingLetter != pulling) {
			pullingLetter							= pulling;
			animator.SetBool("pulling", pulling);
			animator.SetBool("pullingKeyDown", MyInput.ActionKeyPressed());
		}
	}

	/// <summary>
	/// Pushes the gripped letter away from the hero with its over-edge force when the hero is
	/// airborne, unless a push is already running.
	/// </summary>
	void ForceLetterOverEdge() {
		LetterBehaviour theLetterBehaviour			= pullLetter.GetComponent<LetterBehaviour>();
		if (theLetterBehaviour) {
			if (heroTop.transform.position.x < pullLetter.position.x) {
				theLetterBehaviour.pushDirection	= -1;
			} else {
				theLetterBehaviour.pushDirection	= 1;
			}
			if (!theLetterBehaviour.push) {
				theLetterBehaviour.push				= true;
				theLetterBehaviour.pushForce		= theLetterBehaviour.overEdgePushForce;
			}
		}
	}
	
	/// <summary>
	/// Eases the letter's x toward the hero's x plus maxDistance at 20 times Time.deltaTime per
	/// frame, without touching y.
	/// </summary>
	void FixLetterDistanceToHero(float maxDistance) {
		Vector3 distance							= pullLetter.transform.position;
		float lerpedLetterMaxDistance				= thisTransform.position.x + maxDistance;
		distance.x									= Mathf.Lerp(distance.x, lerpedLetterMaxDistance, Time.deltaTime * 20);
		pullLetter.transform.position 				= distance;
	}
	/// <summary>
	/// Facing right tests the word's last letter to the right, otherwise its first letter to the
	/// left. An index outside the word list reports no wall.
	/// </summary>
	bool LastLetterHitsWall(int letterWordIndex) {
		bool hitWall								= false;
		int lastIndex								= 0;
		string direction							= "left";
		if (letterWordIndex < WordCraft.horizontalWordsLetters.Count) {
			if (facingRight) {
				lastIndex							= WordCraft.horizontalWordsLetters[letterWordIndex].Count - 1;
				direction							= "right";
			}
			if (WordCraft.horizontalWordsLetters[letterWordIndex][lastIndex].letterBehaviour.WallHit(direction)) {
				hitWall								= true;
			}
		}
		return hitWall;
	}
	/// <summary>
	/// Compares the right trigger bound of each letter with the left bound of the next. When their
	/// distance is below the letter's trigger increment minus a threshold (0.2, or 0.05 next to an
	/// "o"), the word counts as not touching.
	/// </summary>
	bool AllLettersTouching(int letterWordIndex) {
		bool status									= true;
		string dummyString;
		
		dummyString									= "right";					
		string dummyString1							= "left";
		
		for (int i = 0; i < WordCraft.horizontalWordsLetters[letterWordIndex].Count - 1; i++) {
			Letter actLetter						= WordCraft.horizontalWordsLetters[letterWordIndex][i];
			Letter nextLetter 						= WordCraft.horizontalWordsLetters[letterWordIndex][i + 1];
			float touchThreshold					= 0.2f;;
			if (actLetter.thisLetter == "o" || nextLetter.thisLetter == "o") {
				touchThreshold						= 0.05f;
			}
			if (Mathf.Abs(actLetter.TriggerBound(0, dummyString) - nextLetter.TriggerBound(0, dummyString1)) < actLetter.triggerNewSizeIncrement - touchThreshold) {
				status								= false;
				break;
			}
		}
		return status;
	}
	/// <summary>
	/// A free letter, or one in a word whose end is not against a wall, takes the hero's x
	/// velocity. Against a wall with all letters touching, it is pushed back at half the hero's
	/// speed with no vertical speed.
	/// </summary>
	void PassHeroVelocityToLetter(LetterBehaviour thisletterBehaviour) {
		int letterWordIndex							= thisletterBehaviour.letterScript.horizontalListIndex;

		Rigidbody2D pullLetterRigidBody				= pullLetter.GetComponent<Rigidbody2D>();
		if (letterWordIndex == -1 || ( letterWordIndex != -1 && !LastLetterHitsWall(letterWordIndex) )) {
			Vector2 letterRigidbodyVelocity			= pullLetterRigidBody.velocity;
			letterRigidbodyVelocity.x				= heroVelocity.x;
			pullLetterRigidBody.velocity			= letterRigidbodyVelocity;
		} else if (AllLettersTouching(letterWordIndex)) {
			pullLetterRigidBody.velocity			= new Vector2(-heroVelocity.x/2,0);
		}
	}

	/// <summary>
	/// Moving away from the gripped letter's side pulls it. The letter gets pull physics, and
	/// FixLetterDistanceToHero keeps it pullDistance behind when it falls back: facing right with
	/// pullDistance 0.65, the target offset is the letter's offset from the hit point plus 0.65. A
	/// lever is pulled instead. Without pulling, stored physics come back.
	/// </summary>
	void AllowPullLetter()
		{
			if (pullLetter && !letterLifted)
				{
					if  (rightLetterHit && horizontalInput < 0.0f || leftLetterHit && horizontalInput > 0.0f) {
			
						ShowXramblerHelper(false);
						scrambleIsPossible				= false;
						if (pullLetter.GetComponent <LetterBehaviour>()) {
							OriginalValues	originalValues	= pullLetter.GetComponent <OriginalValues>();
							ConfigureLetter(pullLetter, 1.0f, 0.0f, 1.0f, 50.0f, originalValues.fixedAngle);
							float theSpriteSign			= (thisTransform.position.x + pullDistance - thisTransform.position.x) * heroSprites.lossyScale.x;
							float fromForceSign			= pullLetter.position.x - letterHitPoint.x + theSpriteSign;
								if (MyInput.HorizontalInput ()) {
											if (Mathf.Abs(pullLetter.transform.position.x - thisTransform.position.x) >= Mathf.Abs(fromForceSign) - pullDistance) {
													FixLetterDistanceToHero(fromForceSign);
												}
										}
						} else if (pullLetter.GetComponent<Lever>()) {
							pullLetter.GetComponent<Lever>().PullLeverIfPossible();
						}	
						PullingBools(true);			
					} else {
						if (pullLetter.GetComponent<LetterBehaviour>()) {
							OriginalValues originalValues = pullLetter.GetComponent<OriginalValues>();
							ConfigureLetter(pullLetter, originalValues.letterMass, 
							                originalValues.letterLinearDrag, originalValues.letterGravityScale, 
							                originalValues.letterAngularDrag, originalValues.fixedAngle);
						}				

						PullingBools(false);
					}

					if (!heroIsgrounded) {
						ForceLetterOverEdge();
					}

				} else {
					PullingBools(false);
				}
		}

	/// <summary>
	/// After the delay, a dropped letter moves to layer 10 and the any-key shortcut in Update is
	/// enabled.
	/// </summary>
	IEnumerator EnableResetInput(float waitForInputReset, GameObject tempLiftedLetter) {
		yield return new WaitForSeconds(waitForInputReset);
		if (tempLiftedLetter) {
			tempLiftedLetter.layer					= 10;
		}
		resetInputEnabled							= true;
	}

	/// <summary>
	/// True only in chapter 3, segment 8.
	/// </summary>
	bool InsideFearAndHateArea
		{
			get
				{
					if(Menu.chapterNumber == 3 && Menu.segmentNumber == 8)
						{
							return true;
						}
					return false;

				}
		}
	
	/// <summary>
	/// The guard lets only the first unforced kill through, because this sets blockMovent itself.
	/// It closes the scrambler and display, leaves the rope and drops a carried letter. Death audio
	/// plays only for an index above 0, and the empty deathType sets no animator trigger. After
	/// waitTimeForReset it calls HeroDied, unless the any-key shortcut already did.
	/// </summary>
	public IEnumerator KillHero(	string	deathType,
	                             	float	waitTimeForReset,
	                             	float	waitForInputReset,
	                             	int		deathAudioIndex,
	                             	int		deathChordIndex,
	                             	float	waitTimeForAudio,
	                            	bool	forceKill){
		ShowXramblerHelper(false);
		if(!blockMovent || forceKill)
			{
				GameObject tempLiftedLetter					= null;
				throwing	= false;
				
				deathStarted								= true;
				if(heroIsScrambling)
					{
						ActivateScrambler(false, false);
					}
				
				if(heroIsUsingDisplay)
					{
						StartCoroutine(FindObjectOfType<Display>().CancelDisplayUse());
					}
				if (ropeGrabbed) {
					LetGoOffRope (Vector2.zero);
				}
				if (liftedLetter) { 
					tempLiftedLetter						= liftedLetter.GetChild(0).gameObject;
					
					tempLiftedLetter.layer					= 27;
					DropLetter(dropOnDeathForce, true);
					makeKinematic							= true;
					CollidersActive(false);	
				}
				if (World.heroIsIntoxicated) {
					World.heroIsIntoxicated		= false;
				}
				Menu.MusicVolumeUp(false, 1.0f);
				if (deathAudioIndex > 0) {
					StartCoroutine(PlayDeathAudio(waitTimeForAudio, deathAudioIndex, deathChordIndex));
				}
				blockMovent									= true;
				if (deathType != string.Empty) {
					animator.SetTrigger(deathType);
				}
				StartCoroutine(EnableResetInput(waitForInputReset, tempLiftedLetter));
				yield return new WaitForSeconds(waitTimeForReset);
				HeroDied ();
			}
	}

	/// <summary>
	/// Fades the music for chapter 2 segments below 5, resets the fear-and-hate hint area inside
	/// that area, sets up industrial ambience if present, then notifies heroEvents and the
	/// achievement tracker.
	/// </summary>
	void HeroDied() {
		if (Incave ()) {
			FadeCaveStingAndGoldenOut();
		}
		if(InsideFearAndHateArea)
			{
				 FindObjectOfType<FearAndHateHintArea>().ResetAbsorbationBools();
			}
		CheckAmbientAudio();
		heroEvents.HeroDied();
		TypomanAchievement.HeroDied();
	}

	/// <summary>
	/// The P key kills an assembled hero once per life, dropping any letter first. debuggingMovemet
	/// turns the hero into a free-flying kinematic body drawn behind the background.
	/// </summary>
	void DebugMethod() {
		if (Input.GetKeyDown(KeyCode.P)) {
			if (heroComplete || bodyHeadAndFeet) {
			if (!deathForced) {
				deathForced 							= true;
				if (liftedLetter && !blockThrowAndDrop) {
					DropLetter(Vector3.zero,true);
				}
				StartCoroutine(KillHero("spikes_death", 0.0f, 1.0f, 0, 0, 0.0f, true));
				}
			}
		}
		if (debuggingMovemet) {
			thisRigidBody.isKinematic						= true;
			CollidersActive(false);
			Vector2 temposition								= thisTransform.position;
			temposition.x									+= debuggingHeroSpeed *  Time.deltaTime * Input.GetAxis(horizontalAxeString);
			temposition.y									+= debuggingHeroSpeed *  Time.deltaTime * Input.GetAxis(verticalAxeString);
			thisTransform.position							= temposition;
			SpriteRenderer[] allSpriteRenderer				= GetComponentsInChildren<SpriteRenderer>();
			foreach (SpriteRenderer spriteRenderer in allSpriteRenderer) {
				spriteRenderer.sortingLayerName 			= "BackGround";
				spriteRenderer.sortingOrder					= -1;
			}
		}
	}

	public void DestroyLetter(Transform letter) {
		letter.GetComponent<LetterBehaviour>().DestroyLetter(2.0f, "smash", null);
	}
	
	//Jump Over logic:
	void GetJumpOverLerppositions(float direction) {
		blockMovent										= true;
		startLerpPosition								= thisTransform.position;
		float distance									= collisionDistance + 0.15f;
		Vector2 jumpOverHit								= new Vector2(thisTransform.position.x + distance * direction, heroHead.position.y + 5.0f);
		jumpOverLepPosition								= myClasses.Rays.RayHitPoint(jumpOverHit, new Vector3(jumpOverHit.x, -1.0f, 0.0f), 10.0f, jumpOverLayerMask, true);
		animator.SetBool("jump_over", true);
		jumpOver										= true;
	}

	/// <summary>
	/// The first frame disables physics. The lerp runs at jumpOverSpeed per second, 0.5 s at speed
	/// 2, then hands lerpIndex and movement back.
	/// </summary>
	void JumpOver() {
		if (lerpIndex == 0.0f) {
			CollidersActive(false);
			thisRigidBody.isKinematic		= true;
		}
		lerpIndex							= Mathf.Clamp(lerpIndex += Time.deltaTime * jumpOverSpeed, 0.0f, 1.0f);		
		thisTransform.position				= Vector3.Lerp(startLerpPosition, jumpOverLepPosition, lerpIndex);

		if (lerpIndex == 1.0f) {
			jumpOver						= false;
			blockMovent 					= false;
			lerpIndex						= 0.0f;	
			animator.SetBool("jump_over", false);
			CollidersActive(true);			
		}
	}

	//Cliff Hanging
	void PlayGrabCliffAudio(int	audioClipindex) {
		myClasses.Sound.ReplaceClipAndPlayAudio(audioSources[0],
		                                        AudioMixer.staticHeroGrabCliffAudio[audioClipindex],
		                                        AudioMixer.staticHeroGrabCliffVolume[audioClipindex],
		                                        false,
		                                        0f,
		                                        true);
	}

	/// <summary>
	/// Freezes the hero on a ledge. ClimbOverCliff then lerps it from the grab point to the ledge's
	/// first child.
	/// </summary>
	void StartCliffHanger() {
		jumpingOutClifHanger				= false;
		blockMovent							= true;
		CollidersActive(false);
		thisRigidBody.isKinematic			= true;
		startCliffHanger					= true;
		startLerpPosition					= thisTransform.position;
		animator.SetBool("cliff_hanger", true);
		PlayGrabCliffAudio(Random.Range(0, 2));
		jump 								= false;
	}

	/// <summary>
	/// Facing right flips x, so the hero leaps away from the wall: (20,12) becomes (-20,12), with
	/// air speeds of 20/6, about 3.33.
	/// </summary>
	void JumpOutOffCliff(Vector2 jumpOutCliffHangerForce) {
		if (facingRight) {
			jumpOutCliffHangerForce.x 		*= -1;
		}
		thisRigidBody.velocity				= jumpOutCliffHangerForce;
		float accelerationForce				= jumpOutCliffHangerForce.x / 6;
		horizontalSpeedAtJump				= accelerationForce;
		jumpHorizontalSpeed					= accelerationForce;
		heroVelocity.y						= jumpOutCliffHangerForce.y;
		Flip(jumpOutCliffHangerForce.x);
	}

	void ResetLettingGoOffCliff() {
		if (lettingGoCliff) {
			lettingGoCliff					= false;
		}
	}

	/// <summary>
	/// Marks the ledge jump and clears every ledge state, restoring movement and colliders.
	/// </summary>
	void ResetCliffHanger() {
		jumpingOutClifHanger				= true;
		blockMovent							= false;
		startCliffHanger					= false;
		climbingDown						= false;
		climbOverCliff						= false;
		lerpIndex							= 0.0f;
		animator.SetBool("cliff_hanger", false);
		CollidersActive(true);
	}

	/// <summary>
	/// Called by name 0.05 s after up or jump input. Up without pressing away starts the climb
	/// over, and jump while pressing away leaps off the wall.
	/// </summary>
	void CheckJumpInputs() {

		if ((facingRight && !MyInput.HorizontalKeyPressed("left")) || 
		    (!facingRight && !MyInput.HorizontalKeyPressed("right"))) {
			if(!jumpingOutClifHanger && 
			   Input.GetAxisRaw(verticalAxeString) > 0.0f)  {
				if(!climbOverCliff || !startCliffHanger || climbDownStarted) {


					LerpToCliffTop();
					animator.SetTrigger("climb_over_cliff");
					if (!startCliffHanger) {
						startCliffHanger		= true;
						climbingDown			= false;
					}
				}
				return;
			}
		}

		if(!jumpingOutClifHanger && MyInput.JumpKeyPressed()) {
			if ((facingRight && MyInput.HorizontalKeyPressed("left")) || 
			    (!facingRight && MyInput.HorizontalKeyPressed("right"))) {
					JumpOutOffCliff(jumpOutCliffHangerForce);
					ResetCliffHanger();
				return;
			}
		}
	}

	public void LerpToCliffTop() {
		climbOverCliff				= true;	
		lerpIndex					= 0.0f;
	}

	/// <summary>
	/// Phase one lerps to child 0 at startCliffHangerLerpSpeed (0.1 s at 10) and waits there for
	/// input. Phase two lerps from child 0 to child 1 at climbOverSpeed (0.5 s at 2) and ends with
	/// the hero dynamic on top.
	/// </summary>
	void ClimbOverCliff() {
		if (!climbOverCliff) {
			lerpIndex							= Mathf.Clamp(lerpIndex += Time.deltaTime * startCliffHangerLerpSpeed, 0.0f, 1.0f);
			thisTransform.position				= Vector3.Lerp(startLerpPosition, cliffHanger.GetChild(0).transform.position, lerpIndex);
			if (lerpIndex == 1.0f) {
				if(Input.GetAxis (verticalAxeString) > verticalAxeMinInput || MyInput.JumpKeyDown() ) {
					StartCoroutine(myClasses.Wait.CallMethod(0.05f, "CheckJumpInputs", gameObject));
				} else if (Input.GetAxis (verticalAxeString) < hangDownInput || forceLetGoOffCliff) {
					LetGoOfCliif();
				}
			}
		} else {
			lerpIndex							= Mathf.Clamp(lerpIndex += Time.deltaTime * climbOverSpeed, 0.0f, 1.0f);
			thisTransform.position				= Vector3.Lerp(cliffHanger.GetChild(0).transform.position, cliffHanger.GetChild(1).transform.position, lerpIndex);
			if (lerpIndex == 1.0f) {
				thisRigidBody.isKinematic		= false;
				climbOverCliff					= false;
				startCliffHanger				= false;
				blockMovent						= false;
				lerpIndex						= 0.0f;
				animator.SetBool("cliff_hanger", false);
				CollidersActive(true);
			}
			
		}
	}

	/// <summary>
	/// The ledge's x scale sign marks its open side; the hero must face the same way.
	/// </summary>
	bool HeroIsFacingCliff() {
		bool correctDiection 			= false;
		if (facingRight && groundTransform.localScale.x > 0.0f || !facingRight && groundTransform.localScale.x < 0.0f) {
			correctDiection				= true;
		}
		return correctDiection;
	}

	/// <summary>
	/// jumpOverHit is set so Update keeps the ledge branch; the ledge the hero stands on becomes
	/// cliffHanger, and ClimbDown lerps to its hang point.
	/// </summary>
	void StartClimbDown() {
		jumpOverHit						= true;
		thisRigidBody.isKinematic 		= true;
		climbDownStarted 				= true;
		blockMovent						= true;
		startLerpPosition				= thisTransform.position;
		animator.SetTrigger("climb_down");
		animator.SetBool("climbing_down",true);
		cliffHanger						= groundTransform;
		climbingDown					= true;
	}

	/// <summary>
	/// During the descent the hero lerps to the hang point at climbDownSpeed; afterward it hangs
	/// and waits for up, jump or down input, just like phase one of ClimbOverCliff.
	/// </summary>
	void ClimbDown() {
		if (climbDownStarted) {
			lerpIndex								= Mathf.Clamp(lerpIndex += Time.deltaTime * climbDownSpeed, 0.0f, 1.0f);

			thisTransform.position					= Vector3.Lerp(startLerpPosition, cliffHanger.GetChild(0).transform.position, lerpIndex);
			if (lerpIndex == 1.0f) {
				jumpingOutClifHanger				= false;
				climbDownStarted					= false;
				animator.SetBool("cliff_hanger", true);
				animator.SetBool("climbing_down",false);
			}
		} else {
			if(Input.GetAxis (verticalAxeString) > verticalAxeMinInput || MyInput.JumpKeyDown() ) {
				StartCoroutine(myClasses.Wait.CallMethod(0.05f, "CheckJumpInputs", gameObject));
			} else if (Input.GetAxis (verticalAxeString) < hangDownInput || forceLetGoOffCliff) {
				LetGoOfCliif();
			}
		}
		
	}

	public IEnumerator ForceletgoOfCliffFor(float	seconds)
		{
			forceLetGoOffCliff						= true;
			yield return new WaitForSeconds(seconds);
			forceLetGoOffCliff						= false;
		}

	/// <summary>
	/// lettingGoCliff blocks a regrab until the next landing or a frame without a ledge hit clears
	/// it.
	/// </summary>
	public void LetGoOfCliif() {
		thisRigidBody.isKinematic					= false;
		lerpIndex									= 0.0f;
		climbingDown								= false;
		startCliffHanger							= false;
		lettingGoCliff								= true;
		animator.SetBool("cliff_hanger", false);
		blockMovent									= false;
		thisRigidBody.velocity						= Vector2.zero;
		CollidersActive(true);
		cliffHanger = null;
	}

	public void ForceLetGoOffCliff() {
		thisRigidBody.velocity						= Vector2.zero;
		grippingAllowed								= false;
		blockMovent									= false;
		animator.SetTrigger("force_fall");
		startCliffHanger							= false;
		animator.SetBool("cliff_hanger", false);
		ResetParenthood();
	}

	public bool HeroIsCliffHanging()
	{
		bool tempState = false;
		if(startCliffHanger || climbingDown)
			{
				tempState = true;
			}
		return tempState;
	}

	/// <summary>
	/// Stores the velocity at death and kills with the spikes animation. Physics are switched off
	/// entirely, and the arms are hidden after 0.2 s.
	/// </summary>
	public void SpikesDeath(int deathAudioIndex)
		{
		velocityOnDeath							= thisRigidBody.velocity;
		deathTriggered							= true;
		heroDied								= true;
		HeroController.respawn	= false;
		spikesDeath								= true;
		StartCoroutine(KillHero("spikes_death", 4.0f, 1.0f, deathAudioIndex, 0, 0.0f, false));
		SwitchFeetColliders(false,true);
		blockMovent 							= true;
		StartCoroutine(ArmsVisible(0.2f, false));
		DeactivateAllPhysics();
	}

	/// <summary>
	/// Lerps between positions set from outside at lerpSpeed, then faces flipDirection and fires
	/// lerpFinishAnimation.
	/// </summary>
	void LerpHero() {
		lerpIndex							= Mathf.Clamp(lerpIndex += Time.deltaTime * lerpSpeed, 0.0f, 1.0f);
		
		thisTransform.position				= Vector3.Lerp(startPosition, lerpToPosition, lerpIndex);
		animator.SetFloat("WalkRunIndex", 1);
		if (lerpIndex == 1.0f) {
			CeroOutHorizontalMovement(false);
			Flip(flipDirection);
			animator.SetTrigger(lerpFinishAnimation);
			lerpHero							= false;
			lerpIndex							= 0.0f;
			if (bodyHeadAndFeet) {
				StartCoroutine(ArmsVisible(0.3f, true));
			}
		}
	}

	/// <summary>
	/// Drives x only while grounded and keeps the current vertical speed.
	/// </summary>
	void ForceRunning() {

		if (heroIsgrounded) {
			thisRigidBody.velocity				= new Vector2(forceRunningSpeed * forceRunningDirection, thisRigidBody.velocity.y);


			Flip(forceRunningDirection);
			animator.SetFloat("WalkRunIndex", 1);

		}
	}

	public void BrakeHeroSpeed(float groundBreakSpeed, float airBrakeSpeed) {
		Vector3 tempVelocity				= thisRigidBody.velocity;
		// In the air this brakes the inputs and removes airBrakeSpeed per second from x velocity,
		// toward zero from either side.
		if (!heroIsgrounded) {
			BreakAllHorizontalSpeeds(groundBreakSpeed,airBrakeSpeed);
			// With airBrakeSpeed 5 and a 0.02 s frame, 0.1 is removed, and a velocity of 0.05
			// becomes exactly 0.
			tempVelocity.x					-= Mathf.Clamp(tempVelocity.x, -Time.deltaTime * airBrakeSpeed, Time.deltaTime * airBrakeSpeed);
			thisRigidBody.velocity			= tempVelocity;
			animator.SetFloat("WalkRunIndex",groundBreakSpeed != 0.0f ? horizontalInput/groundBreakSpeed : 0.0f);
		} else {
			CeroOutHorizontalMovement(true);
		}
	}

	public void ReactFromKnockout() {
		animator.SetTrigger("stand_up");
	}

	public void ResetCinematicBools() {
		forceRunning							= false;
		brakeHeroSpeed							= false;
	}

	/// <summary>
	/// Energy is clamped, so exactly 1 is reached; the ledge state is cleared before the kill.
	/// </summary>
	void CheckEnergyDeath() {
		if (energy == 1.0f && !heroDied) {
			HeroController.respawn	= false;
			heroDied							= true;
			ResetCliffHanger();
			StartCoroutine(KillHero("doom_death", 5.0f, 1.0f, 12, 0, 1.4f, false));
		}
	}

	/// <summary>
	/// Inside gas energy rises at 8 × 0.012 = 0.096 per second, five times faster below 0.2, so 0
	/// to 0.2 takes about 0.42 s and the rest about 8.3 s. Outside gas or while gasping it falls
	/// ten times faster.
	/// </summary>
	void CheckGas() {
		if (inGas) {
			if (!gasp) {
				EnergyChange(gasEnergyLossSpeed);
			} else {
				EnergyChange(-gasEnergyLossSpeed * 10);
			}
			CheckEnergyDeath();
		}else  {
			EnergyChange(-gasEnergyLossSpeed * 10);
		}
		LerpPushGasPushIndexSwitch();
	}

	/// <summary>
	/// Finds the overlay once by tag. Above 0.8 energy in gas the tint blinks with a factor between
	/// 0.5 and 1; at zero energy the overlay's own color control is restored.
	/// </summary>
	void GasOverlay() {
		if (paperOverlay == null) {
			GameObject overlayGameObject			= GameObject.FindGameObjectWithTag("paper_overlay");
			overlayScript							= overlayGameObject.GetComponent<Overlay>();
			paperOverlay							= overlayScript.effectSpriteRenderer;
			overlayScript.predefinedColors[1].a		= 0.0f;
		}
		if (energy > 0.0f) {
			float frequenceForBlinking				= 1.0f;
			if (!heroDied && energy > 0.8f && inGas) {
				//sinusfunctin for highest energy -> blinking
				frequenceForBlinking				= Mathf.PingPong(Time.time * energy * 1.2f, 0.5f) + 0.5f;
			} else if(heroDied && frequenceForBlinking > 0.95) {
				frequenceForBlinking 				= 1.0f;
			}
			if (!overlayScript.outsideScriptIsChangingColor) {
				overlayScript.outsideScriptIsChangingColor = true;
			}
			Color toColor							= Color.Lerp(overlayScript.predefinedColors[1], overlayScript.predefinedColors[2], energy * frequenceForBlinking);
			paperOverlay.color						= toColor;
		} else if (energy == 0.0f && overlayScript.outsideScriptIsChangingColor) {
			overlayScript.outsideScriptIsChangingColor = false;
			paperOverlay.color						= overlayScript.predefinedColors[0];
			overlayScript.predefinedColors[1].a		= 0.0f;
		}
	}

	void EnergyChange(float speed) {
		float multiPlier							= 1.0f;
		if (energy < 0.2 && speed > 0.0f) {
			multiPlier								= 5.0f;
		}
		energy 										= Mathf.Clamp(energy + energyLoss * Time.deltaTime * speed * multiPlier, 0.0f, 1.0f);
		GasOverlay();
	}

	/// <summary>
	/// Uses the water death animation with death audio 9 or 10 and forceKill, then hides the arms
	/// after 0.5 s.
	/// </summary>
	public void SwallowDeath() {
		heroDied									= true;
		HeroController.respawn	= false;
		StartCoroutine(KillHero("water", 4.0f, 1.0f, Random.Range(9, 11), 1, 0.0f, true));
		StartCoroutine(ArmsVisible(0.5f, false));
	}

	/// <summary>
	/// Blocks movement and brakes the hero, then plays forced idle once grounded; AllowMovement
	/// clears all three flags.
	/// </summary>
	public void BlockMovementToIdle() {
		blockMovent									= true;
		brakeHeroSpeed								= true;
		heroVelocity								= Vector2.zero;
		forceIdle									= true;
	}

	public void AllowMovement() {
		blockMovent									= false;
		brakeHeroSpeed								= false;
		forceIdle									= false;

	}

	/// <summary>
	/// Waits until grounded, then fires the idle trigger once and clears the request.
	/// </summary>
	void ForceIdle() {
		if (heroIsgrounded) {
			animator.SetTrigger("forceIdle");
			animator.SetFloat("WalkRunIndex", 0f);
			forceIdle								= false;
		}
	}

	public IEnumerator GoToScared(float waitTime, int direction) {
		yield return new WaitForSeconds(waitTime);
		GoToScared(direction);
	}

	public void GoToScared(int direction) {
		if (direction != 0) {
			Flip(direction);
		}
		animator.SetTrigger("hero_scared");
	}

	public void GoToCinematicIdle() {
		animator.SetTrigger("cinematic_switch_idle");
	}
	
	void BlockMovement(bool blockCondition, bool blockHeroJump, bool ceroOutVelocity) {
		blockMovent 								= blockCondition;
		if (ceroOutVelocity) {
			heroVelocity.x 							= 0;
		}
		blockJump									= blockHeroJump;
	}

	/// <summary>
	/// blockMovent is cleared after the wait whatever blockCondition was, and blockJump only if it
	/// was set here.
	/// </summary>
	public IEnumerator BlockMovementForSeconds(bool blockCondition, float waitTime, bool blockJumpHero, bool ceroOutVelocity) {
		BlockMovement(blockCondition, blockJumpHero, ceroOutVelocity);
		yield return new WaitForSeconds(waitTime);
		blockMovent 								= false;
		if (blockJumpHero) {
			blockJump								= false;
		}
	}

	public void BlockHorizontalMovement(bool blockCondition, bool blockHeroJump, bool ceroOutVelocity) {
		blockHorizontalMovement 					= blockCondition;
		if (ceroOutVelocity) {
			heroVelocity.x 							= 0;
		}
		blockJump									= blockHeroJump;
	}

	/// <summary>
	/// When an easter egg reaction index is 0 or more at the end, the block stays in place.
	/// </summary>
	public IEnumerator BlockHorizontalMovementForSeconds(bool blockCondition, float waitTime, bool blockJumpHero, bool ceroOutVelocity) {
		BlockHorizontalMovement(blockCondition, blockJumpHero, ceroOutVelocity);
		yield return new WaitForSeconds(waitTime);
		
		if (animator.GetInteger("easter_egg_reaction_index") < 0)
			{
				blockHorizontalMovement 					= false;
				if (blockJumpHero) {
					blockJump								= false;
				}
			}
	}

	IEnumerator ForceMaxSpeedForSeconds(float seconds)
		{
			forceMaxSpeed = true;
			yield return new WaitForSeconds(seconds);
			forceMaxSpeed = false;
		}

	/// <summary>
	/// Clears vertical speed and forces a jump with marioJumpForce. For 0.5 s horizontal speed is
	/// held at runningSpeed in the facing direction.
	/// </summary>
	public void MarioJump()
		{
			marioJump = true;
			jump = false;
			CeroOutVerticalSpeed();
			StartCoroutine(ForceMaxSpeedForSeconds(0.5f));
			Jump(marioJumpForce, true);
		}


	/// <summary>
	/// Moves the push-in-gas blend toward 1 inside gas and toward 0 outside or while gasping, at
	/// 0.5 per second, so a full switch takes 2 s.
	/// </summary>
	void LerpPushGasPushIndexSwitch() {
		float pushGasPushIndex							= animator.GetFloat("push_gasPush_index_switch");
		float speed										= 0.5f;
		
		if (inGas && pushGasPushIndex < 1.0f) {
			pushGasPushIndex							= Mathf.Clamp(pushGasPushIndex + speed * Time.deltaTime, 0.0f, 1.0f);
		} else if (!inGas || gasp) {
			if (pushGasPushIndex > 0.0f) {
				pushGasPushIndex						= Mathf.Clamp(pushGasPushIndex - speed * Time.deltaTime, 0.0f, 1.0f);
			}
		}
		animator.SetFloat("push_gasPush_index_switch", pushGasPushIndex);
	}

	public void DeactivateAllPhysics() {
		thisRigidBody.isKinematic						= true;
		CollidersActive(false);
	}

	public void ActivateAllPhysics() {
		thisRigidBody.isKinematic						= false;
		CollidersActive(true);
	}

	public IEnumerator DeactivateCollidersFor(float waitTime) {
		CollidersActive(false);
		yield return new WaitForSeconds(waitTime);
		CollidersActive(true);
	}

	public void DeactivateAllInputs() {
		blockMovent										= true;
		blockJump										= true;
	}

	/// <summary>
	/// Blocks horizontal movement and jumping for 2.5 s and cancels pushing and throwing.
	/// </summary>
	public void HeroInGaspBehaviour(Vector3 theGaspPosition) {
		if (!heroDied) {
			gasp 										= true;
			gaspPosition								= theGaspPosition;
			animator.SetTrigger("gasp");
			StartCoroutine(BlockHorizontalMovementForSeconds(true, 2.5f, true, true));
			ResetPushLetter();
			ResetThrowAnimation();
		}
	}

	/// <summary>
	/// Keeps heroIsgrounded true for up to 0.05 s after the probe fails, then clears it.
	/// ResetGroundingJumpTimer restarts the window.
	/// </summary>
	void GroundingJumpTimer() {
		float	maxTime						= 0.05f;
		
		if (groundingJumpTimer != maxTime) {
			groundingJumpTimer 				= Mathf.Clamp(groundingJumpTimer += Time.deltaTime, 0 ,maxTime);
			if (!heroIsgrounded) {
				heroIsgrounded 				= true;
			}  
		} else if(heroIsgrounded){
			heroIsgrounded	 				= false;
		}
	}

	void ResetGroundingJumpTimer() {
		if (groundingJumpTimer != 0) {
			groundingJumpTimer				= 0;
		} 
		if (!heroIsgrounded) {
			heroIsgrounded	 				= true;
		}
	}

	void ResetRotation() {
		if (thisTransform.eulerAngles != Vector3.zero) {
			thisTransform.eulerAngles 		= Vector3.zero;
		}
	}

	/// <summary>
	/// The local heroVelocity hides the field, so only the rigidbody changes; the ramp index is
	/// shared with MoveWithoutInput.
	/// </summary>
	public void BlowHeroAway(float speed, float acceleration) {
		Vector2 heroVelocity					= thisRigidBody.velocity;
		movementWithoutInputAccelerationIndex	= Mathf.Clamp(movementWithoutInputAccelerationIndex + acceleration * Time.deltaTime, 0.0f, 1.0f);
		heroVelocity.x							= Mathf.Lerp(heroVelocity.x, speed, movementWithoutInputAccelerationIndex);
		thisRigidBody.velocity					= heroVelocity;
	}

	/// <summary>
	/// The hero turns against the knockback direction and is pushed for 1.2 s with input blocked.
	/// </summary>
	public void KnockBack(float knockbackSpeed, float acceleration) {
		BlockHorizontalMovement(true, true, true);
		animator.SetTrigger("knock_back_front");
		StartCoroutine(MovementWithoutInputFor(1.2f, knockbackSpeed, acceleration));
		Flip(-knockbackSpeed);
	}

	public void MovementWithoutInput(bool condition, float speed, float acceleration) {
		movementWithoutInput					= condition;
		movementWithoutInputSpeed				= speed;
		movementWithoutInputAcceleration		= acceleration;
	}

	public IEnumerator MovementWithoutInputFor(float waitTime, float speed, float acceleration) {
		MovementWithoutInput(true, speed, acceleration);
		yield return new WaitForSeconds(waitTime);
		MovementWithoutInput(false, 0.0f, 0.0f);
		movementWithoutInputAccelerationIndex	= 0;
	}

	/// <summary>
	/// Ramps x from 0 to the set speed; at acceleration 2 full speed is reached in 0.5 s.
	/// </summary>
	public void MoveWithoutInput() {
		movementWithoutInputAccelerationIndex	= Mathf.Clamp(movementWithoutInputAccelerationIndex + Time.deltaTime * movementWithoutInputAcceleration, 0.0f, 1.0f);
		heroVelocity.x							= Mathf.Lerp(0, movementWithoutInputSpeed, movementWithoutInputAccelerationIndex);
	}

	/// <summary>
	/// Kills with the press animation and forceKill, leaving the body kinematic and colliderless; a
	/// carried letter is dropped with no force.
	/// </summary>
	void PressDestroy() {
		velocityOnDeath							= thisRigidBody.velocity;
		thisRigidBody.isKinematic				= true;
		CollidersActive(false);
		heroDied								= true;
		HeroController.respawn	= false;
		StartCoroutine(KillHero("press_walls", 4.0f, 1.0f, 0, 0, 0.0f, true));
		SwitchFeetColliders(false,true);
		BlockHorizontalMovement(true, true, false);
		StartCoroutine(ArmsVisible(0.1f, false));

		if (liftedLetter) {
			DropLetter(Vector3.zero, true);
		}
	}

	public void ConfigureLeapOfFaith(Transform[] passedLOFTransforms) {
		leapOfFaith												= true;
		lOFLetterTransforms										= passedLOFTransforms;
		GoToLeapofFaith(true);
	}

	void GoToLofIdle() {
		animator.SetTrigger("lof_idle");
	}

	void GoToJump() {
		animator.SetFloat("fallingSpeed", thisRigidBody.velocity.y);
		animator.SetBool("heroIsGrounded", heroIsgrounded);
	}

	void GoToLeapofFaith(bool condition) {
		animator.SetBool("leap_of_faith", condition);
	}

	/// <summary>
	/// Makes the current letter fixed ground, jumps right with the normal jump force and moves to
	/// the next letter.
	/// </summary>
	void JumpToNextLetter() {
		thisRigidBody.isKinematic								= false;
		ActulalLOFLetterBehaviour().SwitchToFixedground();
		Flip(1);
		jump 													= false;
		Jump(new Vector2(0 , verticalJumpForce), true);
		lOFLetterIndex++;
		heroIsOnLofLetter 										= false;
	}

	LetterBehaviour ActulalLOFLetterBehaviour() {
		return lOFLetterTransforms[lOFLetterIndex].GetComponent<LetterChilds>().masterLetter.GetComponent<LetterBehaviour>();
	}
	
	/// <summary>
	/// Runs right at runningSpeed toward the current letter. The clamp, with its minimum equal to
	/// the value, caps x at the letter's x. On landing on that letter the hero becomes kinematic
	/// and idles until a jump; the first landing starts the music. After the last letter it runs
	/// until ground tagged "ground".
	/// </summary>
	void LeapOfFaith() {
		if (!heroIsOnLofLetter) {
			GoToJump();
			if (lOFLetterIndex < lOFLetterTransforms.Length - 1) {
				if (thisTransform.position.x != lOFLetterTransforms[lOFLetterIndex].position.x) {
					thisRigidBody.velocity							= new Vector3(runningSpeed, thisRigidBody.velocity.y, 0.0f);
				}
				Vector3 tempPos									= thisTransform.position;
				tempPos.x 										= Mathf.Clamp (tempPos.x, tempPos.x, lOFLetterTransforms [lOFLetterIndex].position.x);
				if (touchedGround) {
					if (tempPos.x == lOFLetterTransforms [lOFLetterIndex].position.x) {
						tempPos.x 								= lOFLetterTransforms[lOFLetterIndex].position.x;
						LetterBehaviour tempLOFBehaviour		= ActulalLOFLetterBehaviour();

						float lofLetterY						= tempLOFBehaviour.thisTransform.position.y + tempLOFBehaviour.halfscale.y - 0.1f;
						if (thisTransform.parent == tempLOFBehaviour.thisTransform && heroIsgrounded) {
							tempPos.y							= lofLetterY;
							heroIsOnLofLetter 					= true;
							GoToLofIdle();
							tempLOFBehaviour.GoToLeapOfFaithIdLe();						
							thisRigidBody.isKinematic 			= true;
							if (lOFLetterIndex == 0) {
								StartLeapOfFaithMusic();
							}
						}

					}
				} 
				thisTransform.position 							= tempPos;
			} else {
				thisRigidBody.velocity							= new Vector3(runningSpeed, thisRigidBody.velocity.y,0.0f);
				if (groundTag == "ground") {
					leapOfFaith									= false;
					GoToLeapofFaith(false);
				}
			}
		} else {
			if (Input.GetAxis(horizontalAxeString) != 0.0f) {
				Flip(Input.GetAxis(horizontalAxeString));
			}
			
			if (MyInput.JumpKeyDown()) {
				JumpToNextLetter();
				
			}
		}
	}

	/// <summary>
	/// Marks the scramble as passing and closes the scrambler with letters handed over.
	/// </summary>
	void PassScramblerToWC()
		{
				WordScrambler.passingScramble = true;
				ActivateScrambler(false, true);
				ReactivateDisplay();
		}

	/// <summary>
	/// Closing resets time scale to 1; blur, menu lock and the static scramble flag follow the
	/// condition.
	/// </summary>
	public void ActivateScrambler(bool condition, bool passWsLetters) {
		if (!condition) {
			Time.timeScale								= 1.0f;
		}

		mainCameraScript.ToggleBlurMainCamera(condition ? 1 : -1);

			WordScrambler.SetupScramble(condition, passWsLetters);
			Menu.menuNotAllowed											= condition;
			StartCoroutine(WordScrambler.ActivateAssetAnimatorIn(0f,0f));
		
		heroIsScrambling											= condition;
	}

	/// <summary>
	/// Stops display use and scrambling and starts the sting music; UpdateIntoxicationEnd ends the
	/// state inside golden light.
	/// </summary>
	public void InitiateIntoxicationByFear(bool stingFromCeiling) {
		isIntoxicated												= true;
		World.heroIsIntoxicated										= true;
		stinging													= true;
		FadeStingMusicIn(stingFromCeiling);

		if (heroIsUsingDisplay) {
			StartCoroutine(FindObjectOfType<Display>().CancelDisplayUse());
		}

		if (heroIsScrambling) {
			ActivateScrambler(false, false);
		}

	}

	/// <summary>
	/// The audio listener is turned off first; the object is deactivated at the end of the frame.
	/// </summary>
	public IEnumerator DisableHero() {
		GetComponent<AudioListener>().enabled						= false;
		yield return new WaitForEndOfFrame();
		thisTransform.gameObject.SetActive(false);
		enabled														= false;
	}

	public void HideHeroSprites(bool condition) {
		for (int i = 0; i < heroSprites.childCount; i++) {
			heroSprites.GetChild(i).gameObject.SetActive(!condition);
		}
	}

	public IEnumerator HideHeroSpritesAtEndFrame(bool condition) {
		yield return new WaitForEndOfFrame();
		HideHeroSprites(condition);
	}

	public void ChangePhysics(float gravityScale, float linearDrag) {
		thisRigidBody.gravityScale					= gravityScale;
		thisRigidBody.drag							= linearDrag;
	}

	/// <summary>
	/// Only a grounded hero balances; BalanceOutForSeconds clears the horizontal block after the
	/// wait.
	/// </summary>
	public void BalanceOut() {
		if (heroIsgrounded) {
			blockHorizontalMovement					= true;
			heroVelocity.x							= 0;
			animator.SetTrigger("balance_out");
		}
	}

	public IEnumerator BalanceOutForSeconds(float seconds) {
		BalanceOut();
		yield return new WaitForSeconds(seconds);
		if(blockHorizontalMovement)
		{
			blockHorizontalMovement					= false;
		}
	}

	/// <summary>
	/// Kills with the guillotine animation and forceKill after stopping all motion.
	/// </summary>
	public void BulletKill()
		{
			BlockHorizontalMovement(true, true, false);
			heroVelocity.x							= 0;
			thisRigidBody.velocity					= Vector3.zero;
			StartCoroutine(KillHero("gillotine_death", 4.0f, 1.0f, 0, 0, 0.0f, true));
			heroDied								= true;
			HeroController.respawn	= false;
			StartCoroutine(ArmsVisible(0.15f, false));
		}

	public bool InsideGoldenSonar {
		get {
			return WordCraft.GoldenLightIntersectsWithCollider(bodyCollider);
		}
	}

	public bool InsideOtherGoldenSonar {
		get {
			return WordCraft.OtherGoldenLightIntersects(bodyCollider.bounds.center);
		}
	}

	/// <summary>
	/// Runs even while paused: golden light ends intoxication and fades its music in, and otherwise
	/// neutral music fades in.
	/// </summary>
	void UpdateIntoxicationEnd () {
		if (InsideGoldenSonar || InsideOtherGoldenSonar) {
			if (isIntoxicated) {
				EndStingEffect ();
			}
			FadeGoldenSonarMusicIn();
		} else {
			FadeNeutralMusicIn();
		}
	}
 
	public void EndStingEffect () {
		isIntoxicated									= false;
		World.heroIsIntoxicated							= false;
		mainCameraScript.EndStingEffect();
	}
	
	/// <summary>
	/// Reads the x of the first two children of the brightness_points object, left edge first.
	/// </summary>
	void GetBrightnessPoints() {
		if (GameObject.FindGameObjectWithTag("brightness_points")) {
			brightnessPoints									= new float[2];
			Transform brigthnessPoint							= GameObject.FindGameObjectWithTag("brightness_points").transform;
			for (int i = 0; i < 2; i++) {
				brightnessPoints[i]								= brigthnessPoint.GetChild(i).transform.position.x;
			}
		}
	}

	void ChangeHeroLight(bool enabled, float positionIndex) {
		if (heroLight.enabled != enabled) {
			heroLight.enabled					= enabled;
		}
		heroLight.intensity						= heroLightIntensity * positionIndex;
	}

	/// <summary>
	/// Left of the first point the world uses mainBrightness with full hero light. Right of the
	/// second it is full brightness with no light. Between points 0 and 10 at x = 4 the blend is
	/// 0.4, raised to at least mainBrightness, and the light is 0.6 × 2 = 1.2.
	/// </summary>
	void ChangeRenderBrightness() {
		if (thisTransform.position.x < brightnessPoints[0]) {
			World.ChangeRenderColor(new Color(Menu.brightness,Menu.brightness,Menu.brightness) * World.mainBrightness, World.mainBrightness);
			ChangeHeroLight(true, 1);
		} else if (thisTransform.position.x > brightnessPoints[1]) {
			World.ChangeRenderColor(new Color(Menu.brightness,Menu.brightness,Menu.brightness), 1);
			ChangeHeroLight(false, 0);
		} else {
			float tempBrightness				= Mathf.Clamp((thisTransform.position.x - brightnessPoints[0])/
			                                                  (brightnessPoints[1] - brightnessPoints[0]),0.0f, 1.0f);
			float dummyToBrightness				= Mathf.Clamp (tempBrightness, World.mainBrightness, 1.0f);
			World.ChangeRenderColor(new Color(Menu.brightness,Menu.brightness,Menu.brightness) * dummyToBrightness,dummyToBrightness);
			ChangeHeroLight(true, 1 - tempBrightness);
		}
	}

	/// <summary>
	/// Ground without a SoundMaterial counts as stone.
	/// </summary>
	void GetSoundMaterial(SoundMaterial soundMaterialScript) {
		if (soundMaterialScript == null) {
			if (thisSoundMaterial != SoundMaterial.SoundMaterials.stone) {
				thisSoundMaterial			= SoundMaterial.SoundMaterials.stone;
			}
		} else {
			if (thisSoundMaterial != soundMaterialScript.thisMaterial) {
				thisSoundMaterial			= soundMaterialScript.thisMaterial;
			}
		}
	}

	IEnumerator BrakeHero() {
		yield return new WaitForSeconds(0.5f);
		forceRunning						= false;
		brakeHeroSpeed						= true;
		groundbrakeSpeed					= 5.0f;
		airBrakeSpeed						= 5.0f;
	}


	/// <summary>
	/// Runs the hero at the given force and direction. After 0.5 s BrakeHero switches to braking at
	/// 5, and the stand-up trigger fires after reactionTimeAfter.
	/// </summary>
	public void KnockOutHero(float force, float direction, float reactionTimeAfter) {
		animator.SetTrigger("knockOut");
		forceRunningSpeed					= force;
		blockMovent							= true;
		forceRunning						= true;
		forceRunningDirection				= (int)direction;
		Flip(direction);
		StartCoroutine(BrakeHero());
		StartCoroutine(myClasses.Wait.CallMethod(reactionTimeAfter, "ReactFromKnockout", gameObject));
	}

	public void BlockMovementWhenGrounded() {
		if (heroIsgrounded) {
			if (!blockMovent) {
				blockMovent						= true;
			}
		}
	}

	void GetAmbientMusicVolumes() {
		if (ambientMusicVolumes == null) {
			GameObject ambientAudioGameObject	= GameObject.FindGameObjectWithTag("ambient_audio");
			if (ambientAudioGameObject) {
				ambientMusicVolumes				= ambientAudioGameObject.GetComponent<AudioVolumes>();
			}
		}
	}

	/// <summary>
	/// True for chapter 2 segments below 5.
	/// </summary>
	bool Incave() {
		if (Menu.chapterNumber == 2 && Menu.segmentNumber < 5) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Fades clip 3 out, marks the current ambient object to destroy at zero volume, spawns a new
	/// one and looks it up again.
	/// </summary>
	void FadeCleanBubbleOut() {
		FadeAmbientMusicVolume(3, false);
		ambientMusicVolumes.destroyOnCero			= true;
		ambientMusicVolumes.gameObject.GetComponent<AmbientAudioSpawn>().SpawnNewAmbientMusicPrefab();
		ambientMusicVolumes							= null;
		GetAmbientMusicVolumes();
	}

	void GotoCleanBubbleAudio() {
		FadeAmbientMusicVolume(0, false);
		FadeAmbientMusicVolume(1, false);
		FadeAmbientMusicVolume(2, false);
		FadeAmbientMusicVolume(3, true);
		StartCoroutine(myClasses.Wait.CallMethod(1.0f, "FadeCleanBubbleOut", gameObject));
	}

	/// <summary>
	/// Once two kills are counted, the fight ends and the ambience switches to the clean-bubble
	/// clip.
	/// </summary>
	bool FearAndHateFight() {
		if (fearAndHateFightStarted) {
			GetAmbientMusicVolumes();
			if (hateAndFearKillCount == 2) {
				fearAndHateFightStarted 			= false;
				GotoCleanBubbleAudio();
			}
		}
		return fearAndHateFightStarted;
	}

	void FadeAmbientMusicVolume(int clipIndex, bool condition) {
		if (ambientMusicVolumes.fadeVolumeIn[clipIndex] != condition) {
			ambientMusicVolumes.fadeVolumeIn[clipIndex]		= condition;
		}
	}

	void FadeCaveStingAndGoldenOut() {
		FadeAmbientMusicVolume(0, false);
		FadeAmbientMusicVolume(1, false);
	}

	void FadeNeutralMusicIn() {
		if (Incave()) {
			if (!Menu.musicVolumeUp && !isIntoxicated) {
				Menu.MusicVolumeUp(true, 1.0f);
				FadeCaveStingAndGoldenOut();
			}
		} else if (FearAndHateFight() && !isIntoxicated){
			FadeAmbientMusicVolume(0, true);
			FadeAmbientMusicVolume(1, false);
			FadeAmbientMusicVolume(2, false);
		}
	}

	void FadeStingMusicIn(bool stingFromCeiling) {
		if (Incave()) {
			if (stingFromCeiling) {
				Menu.MusicVolumeUp(false, 1.0f);
			} else {
				Menu.MusicVolumeUp(true, 1.0f);
			}			
			FadeAmbientMusicVolume(0, false);
			FadeAmbientMusicVolume(1, true);
		} else if (FearAndHateFight()) {
			FadeAmbientMusicVolume(0, false);
			FadeAmbientMusicVolume(1, false);
			FadeAmbientMusicVolume(2, true);

		}
	}

	void FadeGoldenSonarMusicIn() {
		if (Incave()) {
			if (!ambientMusicVolumes.fadeVolumeIn[0]) {
				Menu.MusicVolumeUp(false, 1.0f);
				FadeAmbientMusicVolume(0, true);
				FadeAmbientMusicVolume(1, false);
			}
		} else if (FearAndHateFight()) {
			FadeAmbientMusicVolume(0, false);
			FadeAmbientMusicVolume(1, true);
			FadeAmbientMusicVolume(2, false);
		}
	}

	/// <summary>
	/// Starts the special music and fades ambience clips 0 and 1 out over 10 s before their object
	/// is destroyed.
	/// </summary>
	void StartLeapOfFaithMusic() {
		Menu.LoadSpecialMusicAudio(baseMusicAudio.audioClips[2], baseMusicAudio.volumes[2], false);
		Menu.PlaySpecialMusic();
		baseMusicAudio.CrossFadeMusicClips(3, 0.01f);
		Menu.PlayMusicDeaf();
		AudioVolumes temp						= GameObject.FindWithTag("ambient_audio").GetComponent<AudioVolumes>();
		float fadeTime							= 10.0f;
		temp.destroyOnCero						= true;
		temp.fadeOutTimeInSeconds[0]			= fadeTime;
		temp.fadeOutTimeInSeconds[1]			= fadeTime;
		FadeCaveStingAndGoldenOut();
	}

	void CheckAmbientAudio() {
		GameObject ambientObject 				= GameObject.FindWithTag("ambient_audio");
		if (ambientObject) {
			if(ambientObject.GetComponent<AmbientAudioSetupIndustrial>()) {
				GameObject.FindWithTag("ambient_audio").GetComponent<AmbientAudioSetupIndustrial>().SetupIndustrialMusic();
			}
		}
	}

	/// <summary>
	/// Casts up to 1.5 from the ground check toward a point 1 above it against static ground, and
	/// sets the hero's y to the hit transform's y, not to the hit point.
	/// </summary>
	void RepositionOnGround() {
		Transform hitTransform					= myClasses.Rays.RayHit(usedGroundCheck.position,
		                                                               new Vector3(usedGroundCheck.position.x, usedGroundCheck.position.y + 1.0f, usedGroundCheck.position.z),
		                                                               repositionOnGroundRayLegth, World.staticJustGround, false);
		if (hitTransform != null) {
			Vector3 newHeroPosition				= thisTransform.position;
			newHeroPosition.y					= hitTransform.position.y;
			thisTransform.position				= newHeroPosition;
		}
	}


	/// <summary>
	/// True only when both the x and the y distances are strictly below the given range.
	/// </summary>
	public bool IsInRangeOff(Vector2 position, Vector2 range) {
		bool isInRange = false;
		if (Mathf.Abs (this.thisTransform.position.x - position.x) < range.x)
			{
				if (Mathf.Abs (this.thisTransform.position.y - position.y) < range.y)
				{
					isInRange = true;
				}
			}
		return isInRange;
	}



	// NESTED STRUCTURES
	private enum groundChecks {
		complete = 0,
		bodyAndHead = 1,
		head = 2
	}

	/// <summary>
	/// Releases both footprint spawners created in Start.
	/// </summary>
	void OnDestroy()
	{
		footprintsLeftSpawner.Dispose();
		footprintsRightSpawner.Dispose();
		footprintsLeftSpawner = null;
		footprintsRightSpawner = null;
	}

	/// <summary>
	/// Only one of the two pushes away from a wall runs until a throw ends, as mLerpingOutIndex
	/// records. A diagonal throw hit places the hero 1.5 times the distance from it: a throw (2.5)
	/// with the hero right of a hit at x = 10 ends at 13.75. A forward hit uses the plain distance,
	/// and a throw needs both the torso and head rays to hit.
	/// </summary>
	void LerpOutOfWall() {
		
		// true when the last action was a throw rather than a drop
		bool dissableMaxLerpdistance = throwLerpFromWallDistance == cancelationThrowDistance;
		bool lerpingOut = false;

		if (mLetterThrowCollision && throwingAnimationRunning && mLetterThrowCollisionPosition.x != -1000.0f) {

			if ((mLerpingOutIndex == 2) || (mLerpingOutIndex == 0)) {
				mLerpingOutIndex = 2;
				float newX = Mathf.Lerp(heroHorizontalPositionAtStartTrow, mLetterThrowCollisionPosition.x + ((thisTransform.position.x > mLetterThrowCollisionPosition.x) ? throwLerpFromWallDistance * 1.5f : - throwLerpFromWallDistance * 1.5f), heroEvents.throwLerpIndex);
				thisTransform.position = new Vector3 (newX, thisTransform.position.y, thisTransform.position.z);
				blockMovent = true;
				lerpingOut = true;
			}

		}

		if (!lerpingOut && ((dissableMaxLerpdistance && (wallCollisionWide && wallCollisionHeadHeight)) || (!dissableMaxLerpdistance && wallCollisionWide))) {

			if (throwingAnimationRunning && wallCollisionPosition.x != -1000.0f) {

				if ((mLerpingOutIndex == 1) || (mLerpingOutIndex == 0)) {
					mLerpingOutIndex = 1;
					float newX 						= Mathf.Lerp(heroHorizontalPositionAtStartTrow, wallCollisionPosition.x + ((thisTransform.position.x > wallCollisionPosition.x) ? throwLerpFromWallDistance : - throwLerpFromWallDistance), heroEvents.throwLerpIndex);
					thisTransform.position 			= new Vector3(newX, thisTransform.position.y, thisTransform.position.z);
					blockMovent						= true;
					lerpingOut						= true;
				}
				

			}

		}
		
		// Once no lerp ran and the throw animation has ended, the choice is reset and movement is
		// released.
		if (!lerpingOut && mLerpingOutIndex != 0 && !throwingAnimationRunning) {
			mLerpingOutIndex = 0;
			blockMovent							= false;
		}
	}

	public void DisableHeroSprites ()
		{
			thisTransform.FindChild("hero_sprites").gameObject.SetActive(false);
		}

	/// <summary>
	/// Switches to the complete animation and activates every HeroInkController sprite under the
	/// hero.
	/// </summary>
	public void HeroIsCompleted ()
		{
			animator.SetTrigger("switchToComplete");
			heroComplete	= true;

			HeroInkController[] controllers	= GetComponentsInChildren<HeroInkController>();

			for (int i = 0; i < controllers.Length; i++) {
				controllers[i].SetSpriteRendererActive(true);
			}
		}
}
