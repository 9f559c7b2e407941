// The hero's level as a Unity scene would hold it, built in code (the host's part), with the
// animation events of the hero's clips as scene data, and the frame runner the start and the
// tests share.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Load resets the shared statics and registers Build as the scene's builder. Run and Hold turn
/// text inputs into held axes, keys and buttons across frames, and Describe prints the hero's
/// state. hero and letter are only set by Build, so Describe needs Load to have run first.
/// </summary>
public static class Level {

	/// <summary>
	/// Each layer number is used both as a GameObject.layer and, through Mask, as a bit position,
	/// so each must stay within 0 to 31.
	/// </summary>
	public const int				triggerLayer		= 2;
	public const int				heroLayer			= 8;
	public const int				groundLayer			= 9;
	public const int				letterLayer			= 10;
	public const int				jumpOverLayer		= 11;
	public const int				mainLayer			= 12;
	public const int				distanceLayer		= 13;

	public static HeroController	hero;
	public static Transform			letter;

	/// <summary>
	/// These are names of HeroController bool fields, static or instance, that Describe reads by
	/// reflection. A name that matches no field makes GetField return null and Describe throw. A
	/// field that is not a bool makes the cast throw.
	/// </summary>
	static readonly string[]		flagNames			= { "climbLadder", "ropeGrabbed", "pushBegin", "pushLetter", "pullingLetter", "letterLifted", "throwing", "jump", "jumpOver", "startCliffHanger", "climbingDown", "inGas", "blockMovent", "heroDied", "respawn", "heroIsScrambling", "showingScrambleTutorial" };

	/// <summary>
	/// A new game: the saved progress and body form, then the level, awake and started.
	/// </summary>
	public static void Load() {
		Host.Reset();
		// Of the body-form flags, only completeHero is set, so the hero starts complete.
		World.completeHero						= true;
		World.bodyAndHead						= false;
		World.headBodyAndFeet					= false;
		World.debugHeroConfig					= false;
		World.heroIsIntoxicated					= false;
		Menu.chapterNumber						= 1;
		Menu.segmentNumber						= 1;
		// wordScramblerTutButtonTextShownDone true marks the scramble tutorial as already shown.
		// Program's second argument can clear it again.
		Menu.scrambleTutChapter					= 1;
		Menu.scrambleTutSegment					= 1;
		Menu.wordScramblerTutButtonTextShownDone	= true;
		// These are statics, so they keep their values across scene loads. HeroEvents.HeroDied
		// relies on heroDied outliving a reload, and here they are cleared for a new game.
		HeroController.heroDied					= false;
		HeroController.respawn					= false;
		HeroController.heroIsScrambling			= false;
		HeroController.showingScrambleTutorial	= false;
		SceneManager.Register("level", Build);
		SceneManager.LoadScene("level");
		Host.Frame();
	}

	/// <summary>
	/// Holds the inputs for that many frames, then lets them go: "Axis=value", a key name or a
	/// button name.
	/// </summary>
	public static void Run(int frames, params string[] inputs) {
		// Every input is held before the first frame and released after the last, so each one is
		// held for all the frames. A frame count of 0 presses and releases with no frame between.
		foreach (string input in inputs) {
			Hold(input, true);
		}
		for (int i = 0; i < frames; i++) {
			Host.Frame();
		}
		foreach (string input in inputs) {
			Hold(input, false);
		}
	}

	/// <summary>
	/// An input that splits into exactly two parts on '=' is an axis and its value. Otherwise a
	/// name KeyCode parses is a key, and anything else is a button. Example: "Horizontal=-1" holds
	/// the Horizontal axis at -1, and releasing it sets 0, not any earlier value.
	/// </summary>
	static void Hold(string input, bool held) {
		KeyCode key;
		string[] axis							= input.Split('=');
		if (axis.Length == 2) {
			// The value is parsed only when held is true, with the invariant culture, so "0.5"
			// reads the same on every locale. A value that does not parse throws FormatException
			// when the input is pressed.
			Input.SetAxis(axis[0], held ? float.Parse(axis[1], System.Globalization.CultureInfo.InvariantCulture) : 0.0f);
		} else if (Enum.TryParse(input, out key)) {
			Input.SetKey(key, held);
		} else {
			Input.SetButton(input, held);
		}
	}

	public static string Describe() {
		Vector3 position						= hero.transform.position;
		Vector2 velocity						= hero.GetComponent<Rigidbody2D>().velocity;
		List<string> flags						= new List<string>();
		foreach (string flagName in flagNames) {
			// The search covers public and non-public, static and instance fields, so each name is
			// found however it is declared. GetValue then takes null for a static field and the
			// hero for an instance one.
			FieldInfo field						= typeof(HeroController).GetField(flagName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
			if ((bool)field.GetValue(field.IsStatic ? null : hero)) {
				flags.Add(flagName);
			}
		}
		// All numbers use two decimals and the invariant culture, giving a shape such as "t=1.00
		// pos=(3.20,0.00) vel=(0.00,0.00) grounded=True facing=right flags=[jump]
		// letter=(11.00,0.50)".
		return string.Format(System.Globalization.CultureInfo.InvariantCulture,
		                     "t={0:0.00} pos=({1:0.00},{2:0.00}) vel=({3:0.00},{4:0.00}) grounded={5} facing={6} flags=[{7}] letter=({8:0.00},{9:0.00})",
		                     Time.time, position.x, position.y, velocity.x, velocity.y, hero.isHeroOnGround(), hero.facingRight ? "right" : "left",
		                     string.Join(" ", flags), letter.position.x, letter.position.y);
	}

	static void Build() {
		World.layerIndexes[World.LayerNames.main]	= mainLayer;
		// Masks are bit sets of the layer constants. Example: Mask(9, 12) = 512 + 4096 = 4608.
		// staticJustGround leaves out letters and jump-over blocks, so LetterBehaviour.WallHit
		// ignores them.
		World.staticGroundLayer					= Mask(groundLayer, letterLayer, jumpOverLayer, mainLayer);
		World.staticJustGround					= Mask(groundLayer, mainLayer);
		World.mainBrightness					= 0.3f;
		// Along x the boundaries match the floor pieces, which run from -30 to 130.
		World.Boundaries.minX					= -30.0f;
		World.Boundaries.maxX					= 130.0f;
		World.Boundaries.minY					= -10.0f;
		World.Boundaries.maxY					= 50.0f;
		// Unity has layers 0 to 31, so this loop turns off contacts between the distance layer and
		// every layer, itself included.
		for (int i = 0; i < 32; i++) {
			Physics2D.IgnoreLayerCollision(distanceLayer, i, true);
		}

		GameObject camera						= new GameObject("main_camera");
		// The MainCamera tag is what Camera.main looks for.
		camera.tag								= "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<MainCamera>();

		Audio music								= new GameObject("base_music").AddComponent<Audio>();
		music.gameObject.tag					= "base_music";
		// Audio.CrossFadeMusicClips indexes audioClips and volumes with the same clip index, so
		// both arrays must have the same length, four here.
		music.audioClips						= Clips("music", 4);
		music.volumes							= Volumes(4);
		GameObject ambient						= new GameObject("ambient_audio");
		ambient.tag								= "ambient_audio";
		AudioVolumes ambientVolumes				= ambient.AddComponent<AudioVolumes>();
		// AudioVolumes.Update indexes audioSources, fullVolumes, fadeVolumeIn and
		// fadeOutTimeInSeconds by the same i, so all four need the same length. fadeVolumeIn
		// starts all false, so every source fades toward silence at full volume 1 per second.
		ambientVolumes.audioSources				= new AudioSource[4];
		for (int i = 0; i < 4; i++) {
			ambientVolumes.audioSources[i]		= ambient.AddComponent<AudioSource>();
		}
		ambientVolumes.fullVolumes				= Volumes(4);
		ambientVolumes.fadeVolumeIn				= new bool[4];
		ambientVolumes.fadeOutTimeInSeconds		= new float[] { 1.0f, 1.0f, 1.0f, 1.0f };
		ambient.AddComponent<AmbientAudioSpawn>();
		Overlay overlay							= new GameObject("paper_overlay").AddComponent<Overlay>();
		overlay.gameObject.tag					= "paper_overlay";
		overlay.effectSpriteRenderer			= overlay.gameObject.AddComponent<SpriteRenderer>();
		overlay.predefinedColors				= new Color[] { Color.white, new Color(0.6f, 0.8f, 0.3f, 0.0f), new Color(0.4f, 0.6f, 0.1f, 1.0f) };
		World.audioSources						= new AudioSource[] { new GameObject("world_audio").AddComponent<AudioSource>() };
		// The clip counts follow AudioMixer's layouts: 21 rope clips for indexes 0 to 20 with
		// three group volumes, one volume per death clip, and a single volume for the ladder and
		// jump clips.
		AudioMixer.staticRopeAudio				= Clips("rope", 21);
		AudioMixer.staticRopeVolumes			= Volumes(3);
		AudioMixer.staticDeathChords			= Clips("death_chord", 2);
		AudioMixer.staticDeathChordsVolume		= Volumes(2);
		AudioMixer.staticHeroDeathAudio			= Clips("hero_death", 13);
		AudioMixer.staticHerodeathVolume		= Volumes(13);
		AudioMixer.staticClimbingLadderAudio	= Clips("ladder", 5);
		AudioMixer.staticClimbingLadderVolume	= Volumes(1);
		AudioMixer.staticHeroJumpAudio			= Clips("jump", 2);
		AudioMixer.staticHeroJumpVolume			= Volumes(1);
		AudioMixer.staticHeroGrabCliffAudio		= Clips("grab_cliff", 2);
		AudioMixer.staticHeroGrabCliffVolume	= Volumes(2);
		WordScrambler.cancelScrambleClip		= Clips("cancel_scramble", 1)[0];
		WordScrambler.scrambleTutorialClip		= Clips("scramble_tutorial", 1)[0];
		// The word laid out near the end of the level, "settler", has the same seven letters as
		// this solution.
		WordScrambler.tutorialSolution			= "letters";

		BuildHero();

		// the level, left to right along a floor whose top is y 0
		Box("floor", "ground", groundLayer, -30.0f, 16.0f, 0.0f, 2.0f);
		// The three floor pieces share top 0 and height 2 and meet at x 16 and 24, so the surface
		// runs unbroken from -30 to 130, with ice from 16 to 24.
		Box("ice", "ice", groundLayer, 16.0f, 24.0f, 0.0f, 2.0f);
		Box("floor_far", "ground", groundLayer, 24.0f, 130.0f, 0.0f, 2.0f);
		// A Box's top and height put this wall from y 0 to 8, at x -7 to -6.
		Box("wall", "wall", groundLayer, -7.0f, -6.0f, 8.0f, 8.0f);
		// letter holds the inner transform, the one with the Rigidbody2D, so Describe follows the
		// moving letter rather than its wrapper.
		letter									= AddLetter("a", 11.0f, 0.5f).transform;
		Transform brightness					= new GameObject("brightness_points").transform;
		brightness.gameObject.tag				= "brightness_points";
		Child(brightness, "brightness_dark", 3.0f, 0.0f);
		Child(brightness, "brightness_light", 9.0f, 0.0f);
		// Top 0.5 and height 0.5 rest it on the floor at x 28 to 31. Mover slides it up to 6 units
		// right, to 34 to 37. LetterBehaviour checks the moving_ground tag when it reparents
		// letters.
		Box("moving_ground", "moving_ground", groundLayer, 28.0f, 31.0f, 0.5f, 0.5f).AddComponent<Mover>();
		// Triggers are centred on their position, so the ladder spans y 0 to 6 and ladder_top sits
		// at its top, y 6. grippSide -1 is the left side.
		Trigger("ladder", "ladder", 40.0f, 3.0f, 1.0f, 6.0f).AddComponent<LadderSetup>().grippSide	= -1;
		Trigger("ladder_top", "ladder_top", 40.0f, 6.0f, 1.0f, 0.6f);
		Box("ladder_wall", "wall", groundLayer, 38.0f, 38.6f, 6.0f, 3.0f);
		BuildRope(50.0f, 9.0f);
		// The block spans x 60 to 61.5 and y 0 to 1. Its layer is in both the hero's
		// environmentLayer and its jumpOverLayerMask.
		Box("jump_over_block", "jump_over", jumpOverLayer, 60.0f, 61.5f, 1.0f, 1.0f);
		Box("ledge_pillar", "wall", groundLayer, 70.0f, 76.0f, 2.5f, 2.5f);
		// The pillar fills y 0 to 2.5 and the ledge y 2.5 to 3.5, both from x 70 to 76. hang_point
		// lies just left of the ledge's edge, and climb_point lies on its top surface.
		Transform ledge							= Box("ledge", "cliff_hanger", jumpOverLayer, 70.0f, 76.0f, 3.5f, 1.0f).transform;
		Child(ledge, "hang_point", 69.55f, 1.45f);
		Child(ledge, "climb_point", 70.6f, 3.5f);
		// The gas spans x 82 to 88 and y 0 to 4. The spikes span y 0 to 0.5, so they sit on the
		// floor.
		Trigger("gas", "gas", 85.0f, 2.0f, 6.0f, 4.0f);
		Trigger("spikes", "spikes_death", 92.5f, 0.25f, 1.0f, 0.5f);
		List<Letter> word						= new List<Letter>();
		foreach (char character in "settler") {
			// word.Count grows as letters are added, so the letters stand 1 apart: s at 96.5, e at
			// 97.5, and so on, with r at 102.5. horizontalListIndex 0 is this list's place in
			// WordCraft.horizontalWordsLetters.
			Letter wordLetter					= AddLetter(character.ToString(), 96.5f + word.Count, 0.5f);
			wordLetter.horizontalListIndex		= 0;
			// Each trigger is 1.2 wide around a 1-unit letter, so neighbouring triggers overlap by
			// 0.2. It is made at the origin, then parented with local position zero, so it stays
			// centred on its letter and moves with it.
			wordLetter.wcTriggers				= new Collider2D[] { Trigger("wc_trigger", "Untagged", 0.0f, 0.0f, 1.2f, 1.0f).GetComponent<Collider2D>() };
			wordLetter.wcTriggers[0].transform.parent	= wordLetter.transform;
			wordLetter.wcTriggers[0].transform.localPosition	= Vector3.zero;
			wordLetter.triggerNewSizeIncrement	= 0.2f;
			word.Add(wordLetter);
		}
		WordCraft.horizontalWordsLetters		= new List<List<Letter>> { word };
		Box("end_wall", "wall", groundLayer, 110.0f, 111.0f, 8.0f, 8.0f);
	}

	/// <summary>
	/// The hero object is created at the origin. Child sets world positions, so every offset below
	/// is also the child's offset from the hero.
	/// </summary>
	static void BuildHero() {
		GameObject heroObject					= new GameObject("hero");
		heroObject.layer						= heroLayer;
		Rigidbody2D body						= heroObject.AddComponent<Rigidbody2D>();
		body.mass								= 2.0f;
		// Mass 2 and gravity scale 3 set how heavy the hero is and how fast he falls.
		body.gravityScale						= 3.0f;
		// foot without friction, foot with friction, body: the order GetColliders reads them in
		for (int i = 0; i < 2; i++) {
			CircleCollider2D foot				= heroObject.AddComponent<CircleCollider2D>();
			// The radius equals the offset, so each foot circle's bottom touches the object's
			// origin, which is where the feet are.
			foot.radius							= 0.36f;
			foot.offset							= new Vector2(0.0f, 0.36f);
		}
		BoxCollider2D bodyCollider				= heroObject.AddComponent<BoxCollider2D>();
		// The 1.3-high box, offset up 1.3, spans y 0.65 to 1.95, above the foot circles' centre.
		bodyCollider.size						= new Vector2(0.7f, 1.3f);
		bodyCollider.offset						= new Vector2(0.0f, 1.3f);
		for (int i = 0; i < 3; i++) {
			heroObject.AddComponent<AudioSource>();
		}
		heroObject.AddComponent<AudioListener>();
		hero									= heroObject.AddComponent<HeroController>();
		Transform heroTransform					= heroObject.transform;

		Transform sprites						= Child(heroTransform, "hero_sprites", 0.0f, 0.0f);
		// AddComponent runs Awake at once. Footfalls reads the Animator in its Awake, so the
		// Animator must be added before it.
		Animator animator						= sprites.gameObject.AddComponent<Animator>();
		hero.heroEvents							= sprites.gameObject.AddComponent<HeroEvents>();
		// GetComponent returns the first of the hero's three audio sources.
		hero.heroEvents.landingAudioSource		= heroObject.GetComponent<AudioSource>();
		hero.heroEvents.landingClip				= Clips("landing", 1)[0];
		sprites.gameObject.AddComponent<Footfalls>().hero	= hero;
		// The head sprite sits at 1.75, the same height as hero_head.
		hero.headSprite							= Sprite(sprites, "head_sprite", 0.0f, 1.75f);
		hero.armSprites							= new Transform[] { Sprite(sprites, "arm_back", -0.2f, 1.3f), Sprite(sprites, "arm_front", 0.2f, 1.3f) };
		Sprite(sprites, "ink", 0.0f, 1.0f).gameObject.AddComponent<HeroInkController>();
		hero.heroArm							= Child(sprites, "arm", 0.3f, 1.4f);
		hero.liftedLetterpositions				= new Transform[] { Child(sprites, "lift_point", 0.0f, 2.6f), Child(sprites, "lift_point_high", 0.0f, 2.9f) };
		hero.footprintsLeftPos					= Child(sprites, "foot_left", -0.15f, 0.0f);
		hero.footprintsRightPos					= Child(sprites, "foot_right", 0.15f, 0.0f);
		hero.heroTop							= Child(heroTransform, "hero_top", 0.0f, 2.0f);
		hero.heroBottom							= Child(heroTransform, "hero_bottom", 0.0f, 0.0f);
		hero.heroHead							= Child(heroTransform, "hero_head", 0.0f, 1.75f);
		// The head carries its own 0.3-radius circle collider.
		hero.heroHead.gameObject.AddComponent<CircleCollider2D>().radius	= 0.3f;
		hero.heroBody							= Child(heroTransform, "hero_body", 0.0f, 1.0f);
		// The torso and the body are the same transform.
		hero.heroTorso							= hero.heroBody;
		// complete (and head, body and feet), body and head, head
		hero.allGroundChecks					= new Transform[] { Child(heroTransform, "ground_check", 0.0f, 0.0f), Child(heroTransform, "ground_check_body", 0.0f, 1.29f), Child(heroTransform, "ground_check_head", 0.0f, 1.45f) };
		hero.buttonXTransform					= Sprite(heroTransform, "button_x", 0.8f, 2.6f);
		hero.buttonXAnimator					= hero.buttonXTransform.gameObject.AddComponent<Animator>();
		hero.footprintsLeft						= Child(heroTransform, "footprints_left", 0.0f, 0.0f).gameObject;
		hero.footprintsLeft.AddComponent<ParticleSystem>();
		hero.footprintsRight					= Child(heroTransform, "footprints_right", 0.0f, 0.0f).gameObject;
		hero.footprintsRight.AddComponent<ParticleSystem>();
		hero.heroLight							= Child(heroTransform, "hero_light", 0.0f, 1.0f).gameObject.AddComponent<Light>();
		Transform distance						= Child(heroTransform, "distance_trigger", 0.0f, 1.0f);
		distance.gameObject.layer				= distanceLayer;
		BoxCollider2D distanceTrigger			= distance.gameObject.AddComponent<BoxCollider2D>();
		// The 3 by 2.5 box, centred 1 above the feet, covers x -1.5 to 1.5 and y -0.25 to 2.25
		// around the hero.
		distanceTrigger.size					= new Vector2(3.0f, 2.5f);
		distanceTrigger.isTrigger				= true;
		hero.distanceTrigger					= distanceTrigger;
		// Letters are not in the environment mask; they have their own mask in letterLayer.
		hero.environmentLayer					= Mask(groundLayer, jumpOverLayer, mainLayer);
		hero.letterLayer						= Mask(letterLayer);
		hero.jumpOverLayerMask					= Mask(jumpOverLayer);

		// the clips' animation events
		HeroController thisHero					= hero;
		animator.OnParameter("complete_hero", true, 0.25f, () => thisHero.heroAssembling = false);
		// The callback checks pushBegin again, so the push starts only if the parameter is still
		// set when it runs.
		animator.OnParameter("pushBegin", true, 0.25f, () => {
			if (animator.GetBool("pushBegin")) {
				thisHero.pushLetterBools(true);
				thisHero.liftLetter				= true;
			}
		});
		animator.OnParameter("lift", true, 0.3f, () => thisHero.lifting = false);
		// If a letter is held, this callback drops it with throwForce when throwIndex is exactly 1
		// and with dropForce otherwise. The callback registered with 0.5 then resets the throw and
		// clears throwingAnimationRunning.
		animator.OnParameter("throw", true, 0.2f, () => {
			thisHero.throwingAnimationRunning	= true;
			if (thisHero.liftedLetter) {
				thisHero.DropLetter(animator.GetFloat("throwIndex") == 1.0f ? thisHero.throwForce : thisHero.dropForce, true);
			}
		});
		animator.OnParameter("throw", true, 0.5f, () => {
			thisHero.ResetThrowAnimation();
			thisHero.throwingAnimationRunning	= false;
		});
		// Both fusion events end in ReleaseMovement, which clears the block on all movement and on
		// horizontal movement.
		animator.OnParameter("oe_fusion", null, 1.0f, () => ReleaseMovement(thisHero));
		animator.OnParameter("hbf_fusion", true, 1.0f, () => ReleaseMovement(thisHero));
	}

	static void ReleaseMovement(HeroController thisHero) {
		thisHero.blockMovent					= false;
		thisHero.blockHorizontalMovement		= false;
	}

	static void BuildRope(float x, float top) {
		// Four joints hang 2 apart below the top, at x 50 and y 9, 7, 5 and 3. ropeLength 6 is the
		// span from the first joint to the last, 3 × 2.
		Rope rope								= new GameObject("rope").AddComponent<Rope>();
		rope.transform.position					= new Vector3(x, top, 0.0f);
		rope.ropeJoints							= new Transform[4];
		for (int i = 0; i < rope.ropeJoints.Length; i++) {
			Transform joint						= Child(rope.transform, "rope_joint", x, top - 2.0f * i);
			joint.gameObject.tag				= "rope";
			// Each joint is a trigger circle of radius 0.4 on the trigger layer, tagged rope.
			joint.gameObject.layer				= triggerLayer;
			CircleCollider2D jointCollider		= joint.gameObject.AddComponent<CircleCollider2D>();
			jointCollider.radius				= 0.4f;
			jointCollider.isTrigger				= true;
			rope.ropeJoints[i]					= joint;
		}
		// Only the bottom joint gets a Rigidbody2D. Index 3 is the bottom only while the array has
		// four entries.
		rope.ropeJoints[3].gameObject.AddComponent<Rigidbody2D>();
		rope.ropeLength							= 6.0f;
		rope.ropeID								= "rope_1";
	}

	/// <summary>
	/// A letter in its wrapper (the parent it is carried in), its centre at x, y.
	/// </summary>
	public static Letter AddLetter(string character, float x, float y) {
		GameObject wrapper						= new GameObject("letter_" + character);
		// The wrapper and the letter both sit at x, y, so the letter's local position in its
		// wrapper is zero. ParentToOriginalParent(false) restores exactly that.
		wrapper.transform.position				= new Vector3(x, y, 0.0f);
		Transform letterTransform				= Child(wrapper.transform, character, x, y);
		GameObject letterObject					= letterTransform.gameObject;
		wrapper.AddComponent<LetterChilds>().masterLetter	= letterTransform;
		letterObject.tag						= "letter";
		letterObject.layer						= letterLayer;
		// The collider is a 1-unit box; halfscale, set below, is half of it.
		letterObject.AddComponent<BoxCollider2D>().size	= Vector2.one;
		Rigidbody2D body						= letterObject.AddComponent<Rigidbody2D>();
		body.drag								= 2.0f;
		// fixedAngle keeps physics from rotating the letter.
		body.fixedAngle							= true;
		// AddComponent runs Awake at once, and LetterBehaviour's Awake reads the Rigidbody2D and
		// OriginalValues, so both are added before it.
		letterObject.AddComponent<OriginalValues>();
		Letter letterScript						= letterObject.AddComponent<Letter>();
		LetterBehaviour behaviour				= letterObject.AddComponent<LetterBehaviour>();
		letterScript.thisLetter					= character;
		letterScript.letterBehaviour			= behaviour;
		letterScript.masterTransform			= letterTransform;
		letterScript.myEasterEgg				= letterObject.AddComponent<EasterEgg>();
		letterObject.AddComponent<LetterRopeConnection>();
		// The letter and its behaviour point at each other, and originalParent is the wrapper the
		// letter returns to.
		behaviour.letterScript					= letterScript;
		behaviour.originalParent				= wrapper.transform;
		behaviour.halfscale						= new Vector3(0.5f, 0.5f, 0.0f);
		behaviour.overEdgePushForce				= 5.0f;
		return letterScript;
	}

	/// <summary>
	/// Ground, wall or block from x0 to x1; its pivot is on its top surface, as the hero's ground
	/// snap needs.
	/// </summary>
	static GameObject Box(string name, string tag, int layer, float x0, float x1, float top, float height) {
		GameObject box							= new GameObject(name);
		box.tag									= tag;
		box.layer								= layer;
		// The pivot is at the top, and the collider is shifted down half its height. Example: the
		// floor, x -30 to 16 with top 0 and height 2, has its pivot at (-7, 0), a 36 by 2 box, and
		// spans y -2 to 0.
		box.transform.position					= new Vector3((x0 + x1) / 2.0f, top, 0.0f);
		BoxCollider2D collider					= box.AddComponent<BoxCollider2D>();
		collider.size							= new Vector2(x1 - x0, height);
		collider.offset							= new Vector2(0.0f, -height / 2.0f);
		return box;
	}

	/// <summary>
	/// With no offset, the trigger box is centred on x, y.
	/// </summary>
	static GameObject Trigger(string name, string tag, float x, float y, float width, float height) {
		GameObject trigger						= new GameObject(name);
		trigger.tag								= tag;
		trigger.layer							= triggerLayer;
		trigger.transform.position				= new Vector3(x, y, 0.0f);
		BoxCollider2D collider					= trigger.AddComponent<BoxCollider2D>();
		collider.size							= new Vector2(width, height);
		collider.isTrigger						= true;
		return trigger;
	}

	// a child at world x, y
	static Transform Child(Transform parent, string name, float x, float y) {
		// The position is set after parenting, so x and y are world coordinates wherever the
		// parent is.
		Transform child							= new GameObject(name).transform;
		child.parent							= parent;
		child.position							= new Vector3(x, y, 0.0f);
		return child;
	}

	/// <summary>
	/// This is the same as Child, with a SpriteRenderer added for the sprite controllers to use.
	/// </summary>
	static Transform Sprite(Transform parent, string name, float x, float y) {
		Transform child							= Child(parent, name, x, y);
		child.gameObject.AddComponent<SpriteRenderer>();
		return child;
	}

	static AudioClip[] Clips(string name, int count) {
		AudioClip[] clips						= new AudioClip[count];
		for (int i = 0; i < count; i++) {
			// Each clip is 44100 samples on one channel at 44100 Hz, one second long, named like
			// "jump_0", "jump_1".
			clips[i]							= AudioClip.Create(name + "_" + i, 44100, 1, 44100, false);
		}
		return clips;
	}

	static float[] Volumes(int count) {
		float[] volumes							= new float[count];
		for (int i = 0; i < count; i++) {
			volumes[i]							= 1.0f;
		}
		return volumes;
	}

	/// <summary>
	/// Each layer sets one bit. Example: Mask(2) = 4, and no layers gives 0.
	/// </summary>
	static int Mask(params int[] layers) {
		int mask								= 0;
		foreach (int layer in layers) {
			mask								|= 1 << layer;
		}
		return mask;
	}
}

/// <summary>
/// The walk cycle's footfall events: while the hero walks on the ground, each foot in turn.
/// </summary>
public class Footfalls : MonoBehaviour {

	public HeroController			hero;
	Animator						animator;
	/// <summary>
	/// timer counts seconds of walking since the last footfall, and foot flips between 0 and 1.
	/// </summary>
	float							timer;
	int								foot;

	void Awake() {
		animator								= GetComponent<Animator>();
	}

	void Update() {
		// The timer only moves while the Animator reports the hero grounded with WalkRunIndex
		// above 0.1. It is not reset when walking stops, so the next footfall after a pause can
		// come sooner.
		if (animator.GetBool("heroIsGrounded") && animator.GetFloat("WalkRunIndex") > 0.1f) {
			timer								+= Time.deltaTime;
			if (timer >= 0.3f) {
				timer							= 0.0f;
				// foot starts at 0, so the first footfall passes 1, the next 0, and so on, one
				// every 0.3 seconds of walking.
				foot							= 1 - foot;
				hero.checkGroundParticels(foot);
			}
		}
	}
}

/// <summary>
/// The moving ground's path: back and forth 6 units to the right of where it starts.
/// </summary>
public class Mover : MonoBehaviour {

	Vector3							start;

	void Start() {
		// start is read in Start, after Build has placed the object, so the path begins at its
		// built position.
		start									= transform.position;
	}

	void FixedUpdate() {
		// PingPong(Time.time, 6) rises from 0 to 6 over 6 seconds and then falls back. At time 4
		// the offset is 4, and at time 8 it is 12 − 8 = 4.
		transform.position						= start + new Vector3(Mathf.PingPong(Time.time, 6.0f), 0.0f, 0.0f);
	}
}
