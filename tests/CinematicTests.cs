/*
 * Drives the hero through scripted control without the player: knockouts, position lerps, timed
 * movement blocks, knock-backs, forced ledge release, physics and sprite switches, the leap of
 * faith, fear intoxication with its ambient fades, and the brightness blend. xUnit builds a new
 * instance for each test, so the constructor gives every test a freshly loaded level after 30
 * settling frames. Tests read the hero through the static shortcuts H, P and V and assert on
 * speeds, positions, animator bools and shared statics after running frames with given inputs.
 * Dispose puts back the statics that tests change.
 */
using System;
using UnityEngine;
using Xunit;

public class CinematicTests : IDisposable {

	static HeroController H => Level.hero;
	static Vector3 P => H.transform.position;
	static Vector2 V => H.thisRigidBody.velocity;
	static bool Trigger(string name) => H.animator.GetBool(name);
	/// <summary>
	/// This is looked up again on every read, so it returns whichever ambient object exists now;
	/// the fight test relies on that to see the old one replaced.
	/// </summary>
	static AudioVolumes Ambient => GameObject.FindGameObjectWithTag("ambient_audio").GetComponent<AudioVolumes>();

	public CinematicTests() {
		Level.Load();
		Level.Run(30);
	}

	/// <summary>
	/// xUnit calls this after each test; these static fields outlive the instance, so the values a
	/// test set are reset here.
	/// </summary>
	public void Dispose() {
		WordCraft.goldenLights.Clear();
		World.worldRenderers				= null;
		Menu.musicVolumeUp					= true;
	}

	[Fact]
	public void KnockOutForceRunsThenBrakesAndStandsUpAfterTheReactionTime() {
		// Going by the asserts, the first argument is the speed and the second its sign: V.x
		// becomes 10 × -1 = -10 and the hero turns left.
		H.KnockOutHero(10.0f, -1.0f, 1.5f);
		Level.Run(29);
		Assert.Equal(-10.0f, V.x);
		Assert.False(H.facingRight);
		// At 41 frames the speed is braked to zero but the hero has not stood up; stand_up appears
		// after 91 frames, about 1.5 s at 60 frames per second.
		Level.Run(12);
		Assert.Equal(0.0f, V.x);
		Assert.True(H.brakeHeroSpeed && Trigger("knockOut") && !Trigger("stand_up"));
		Level.Run(50);
		Assert.True(Trigger("stand_up"));
	}

	[Theory]
	[InlineData(-1)]
	[InlineData(1)]
	public void KnockedOutInTheAirBrakesTowardZeroFromEitherSide(int direction) {
		// The hero is placed high so that he is knocked out while airborne, already moving in the
		// knockout direction.
		H.transform.position				= new Vector3(0.0f, 20.0f, 0.0f);
		H.thisRigidBody.velocity			= new Vector2(4.0f * direction, 0.0f);
		H.KnockOutHero(4.0f, direction, 1.5f);
		Level.Run(60);
		// Multiplying by direction folds both cases onto the positive side: -1 × -1.5 and 1 × 1.5
		// both fall in 1..2, so braking has cut the speed from 4 toward zero without crossing it.
		Assert.InRange(V.x * direction, 1.0f, 2.0f);
	}

	[Fact]
	public void LerpIdleAndTimedBlocksHoldTheHeroForTheirTime() {
		H.startPosition						= P;
		H.lerpToPosition					= new Vector3(4.0f, 0.0f, 0.0f);
		H.flipDirection						= -1.0f;
		H.lerpFinishAnimation				= "cinematic_end";
		H.blockMovent						= true;
		H.lerpHero							= true;
		Level.Run(15);
		// Halfway after 15 frames; the flip, the finish animation and the lerpHero reset are only
		// checked once x reaches the target.
		Assert.Equal(2.0f, P.x, 2);
		Level.Run(16);
		Assert.True(P.x == 4.0f && !H.lerpHero && !H.facingRight && Trigger("cinematic_end"));

		// The block holds him at x 4 through 30 frames of right input until AllowMovement, after
		// which 10 frames of the same input carry him past 4.5.
		H.BlockMovementToIdle();
		Level.Run(30, "Horizontal=1");
		Assert.True(P.x == 4.0f && Trigger("forceIdle"));
		H.AllowMovement();
		Level.Run(10, "Horizontal=1");
		Assert.True(P.x > 4.5f);
		Level.Run(20);

		// A one-second block: at 55 frames both speed and jump are still held, and at 65 frames,
		// past 60, input moves him and blockJump is cleared.
		H.StartCoroutine(H.BlockMovementForSeconds(true, 1.0f, true, true));
		Level.Run(55, "Horizontal=1", "Jump");
		Assert.True(V == Vector2.zero && H.blockJump);
		Level.Run(10, "Horizontal=1");
		Assert.True(V.x > 0.0f && !H.blockJump);

		// Same one-second window, but only the horizontal speed is held while balance_out is set.
		H.StartCoroutine(H.BalanceOutForSeconds(1.0f));
		Level.Run(55, "Horizontal=1");
		Assert.True(V.x == 0.0f && Trigger("balance_out"));
		Level.Run(10, "Horizontal=1");
		Assert.True(V.x > 0.0f);

		// an easter egg reaction keeps the hero blocked
		H.animator.SetInteger("easter_egg_reaction_index", 0);
		// 90 frames is half a second past the one-second block, yet the flag is still set.
		H.StartCoroutine(H.BlockHorizontalMovementForSeconds(true, 1.0f, false, true));
		Level.Run(90, "Horizontal=1");
		Assert.True(V.x == 0.0f && H.blockHorizontalMovement);
	}

	[Fact]
	public void KnockBackBlowAwayAndMarioJumpMoveTheHeroWithoutInput() {
		// He moves left at -5 while still facing right, with knock_back_front set; 80 frames later
		// the speed and movementWithoutInput are both cleared.
		H.KnockBack(-5.0f, 2.0f);
		Level.Run(30);
		Assert.True(V.x == -5.0f && H.facingRight && Trigger("knock_back_front"));
		Level.Run(50);
		Assert.True(V.x == 0.0f && !H.movementWithoutInput);

		// blowingHeroAway is set again before each call, once per frame for 20 frames, and the x
		// speed settles at the first argument, 8.
		for (int i = 0; i < 20; i++) {
			H.blowingHeroAway				= true;
			H.BlowHeroAway(8.0f, 2.0f);
			Level.Run(1);
		}
		Assert.Equal(8.0f, V.x, 2);

		// A fresh level keeps the blow-away speed out of the MarioJump check.
		Level.Load();
		Level.Run(30);
		H.MarioJump();
		Level.Run(10);
		Assert.True(V.x == 7.7f && P.y > 0.5f);
	}

	[Fact]
	public void ForcedLetGoReleasesTheLedge() {
		// Runs once for the immediate release and once for the timed one, each on a fresh level,
		// from x 69.4, where a held jump grabs the ledge.
		foreach (bool timed in new bool[] { false, true }) {
			Level.Load();
			Level.Run(30);
			H.transform.position			= new Vector3(69.4f, 0.0f, 0.0f);
			Level.Run(60, "Jump");
			Assert.True(H.HeroIsCliffHanging());
			if (timed) {
				H.StartCoroutine(H.ForceletgoOfCliffFor(0.5f));
			} else {
				H.ForceLetGoOffCliff();
			}
			Level.Run(10);
			// Released, no longer kinematic, and already below the hanging height of 1.45.
			Assert.True(!H.HeroIsCliffHanging() && P.y < 1.4f && !H.thisRigidBody.isKinematic);
		}
		// After the loop the second hero falls back to the floor at y 0.
		Level.Run(30);
		Assert.Equal(0.0f, P.y, 2);
	}

	[Fact]
	public void PhysicsInputsAndSpritesAreSwitchedAsCalled() {
		// With inputs and physics off, 30 frames of right and jump input leave him exactly at the
		// origin.
		H.DeactivateAllInputs();
		H.DeactivateAllPhysics();
		Level.Run(30, "Horizontal=1", "Jump");
		Assert.Equal(0.0f, P.magnitude, 2);
		Assert.True(H.thisRigidBody.isKinematic && !H.bodyCollider.enabled);
		// Turned back on because the collider check below needs a falling body.
		H.ActivateAllPhysics();
		H.AllowMovement();

		H.transform.position				= new Vector3(0.0f, 10.0f, 0.0f);
		// 0.5 s is 30 frames: the collider is still off at 29 and back on at 31.
		H.StartCoroutine(H.DeactivateCollidersFor(0.5f));
		Level.Run(29);
		Assert.False(H.bodyCollider.enabled);
		Level.Run(2);
		Assert.True(H.bodyCollider.enabled);

		// stopped mid-fall, without gravity he hovers
		H.ResetVelocity();
		H.ChangePhysics(0.0f, 0.0f);
		float height						= P.y;
		Level.Run(30);
		Assert.Equal(height, P.y);

		// Both bools are read at once, with no frame run in between.
		H.GoToScared(-1);
		H.GoToCinematicIdle();
		Assert.True(!H.facingRight && Trigger("hero_scared") && Trigger("cinematic_switch_idle"));

		Transform sprites					= H.transform.FindChild("hero_sprites");
		// Hiding acts at once, while the coroutine that shows the sprites again waits for the end
		// of a frame, so the first child stays hidden until one frame runs.
		H.HideHeroSprites(true);
		H.StartCoroutine(H.HideHeroSpritesAtEndFrame(false));
		Assert.False(sprites.GetChild(0).gameObject.activeSelf);
		Level.Run(1);
		Assert.True(sprites.GetChild(0).gameObject.activeSelf);
		H.DisableHeroSprites();
		Assert.False(sprites.gameObject.activeSelf);
		// DisableHero turns off the AudioListener at once, but the object stays active until the
		// next frame.
		H.StartCoroutine(H.DisableHero());
		Assert.True(!H.GetComponent<AudioListener>().enabled && H.gameObject.activeSelf);
		Level.Run(1);
		Assert.False(H.gameObject.activeSelf || H.enabled);
	}

	[Fact]
	public void LeapOfFaithStopsOnEachLetterAndEndsOnGround() {
		// Three kinematic letters one unit apart at x 76.5, 77.5 and 78.5, tagged moving_letter
		// and given animators; the array holds their parents, and the hero's parent is checked by
		// the name l0 or l1.
		Transform[] letters					= new Transform[3];
		for (int i = 0; i < 3; i++) {
			Letter letter					= Level.AddLetter("l" + i, 76.5f + i, 3.0f);
			letter.gameObject.tag			= "moving_letter";
			letter.gameObject.AddComponent<Animator>();
			letter.GetComponent<Rigidbody2D>().isKinematic	= true;
			letters[i]						= letter.transform.parent;
		}
		H.transform.position				= new Vector3(74.0f, 3.5f, 0.0f);
		Level.Run(20);
		H.ConfigureLeapOfFaith(letters);
		Level.Run(30);
		// After 30 frames he stands kinematic on the first letter, parented to it, with its
		// animator at lof_idle and the special music playing.
		Assert.True(P.x == 76.5f && H.thisRigidBody.isKinematic && H.transform.parent.name == "l0");
		Assert.True(letters[0].GetChild(0).GetComponent<Animator>().GetBool("lof_idle"));
		Assert.True(GameObject.Find("special_music").GetComponent<AudioSource>().isPlaying);
		// Horizontal input does not move him on a letter; only Jump carries him one unit on to the
		// next.
		Level.Run(30, "Horizontal=1");
		Assert.Equal(76.5f, P.x);
		Level.Run(1, "Jump");
		Level.Run(60);
		Assert.True(P.x == 77.5f && H.transform.parent.name == "l1" && H.thisRigidBody.isKinematic);
		Level.Run(1, "Jump");
		// The second jump takes him past x 79 down to the ground and clears leap_of_faith.
		Level.Run(90);
		Assert.True(P.x > 79.0f && P.y < 0.01f && !H.animator.GetBool("leap_of_faith"));
	}

	[Fact]
	public void FearIntoxicatesStopsScramblingAndDisplayUseAndGoldenLightEndsIt() {
		// He scrambles and is flagged as using a display, and the intoxication clears both flags.
		H.transform.position				= new Vector3(95.0f, 0.0f, 0.0f);
		Level.Run(10);
		Level.Run(1, "Scramble");
		new GameObject("display").AddComponent<Display>();
		HeroController.heroIsUsingDisplay	= true;
		H.InitiateIntoxicationByFear(false);
		Level.Run(1);
		Assert.True(H.isIntoxicated && World.heroIsIntoxicated && H.stinging);
		Assert.False(HeroController.heroIsScrambling || HeroController.heroIsUsingDisplay);
		MainCamera camera					= Camera.main.GetComponent<MainCamera>();
		camera.stingEffect					= true;
		// The light box, 2 wide and 4 tall and centred 1 above the hero at x 95, covers him, so
		// one frame inside it ends the intoxication and the camera's sting effect.
		WordCraft.goldenLights.Add(new Bounds(new Vector3(95.0f, 1.0f, 0.0f), new Vector3(2.0f, 4.0f, 0.0f)));
		Level.Run(1);
		Assert.False(H.isIntoxicated || World.heroIsIntoxicated || camera.stingEffect);
	}

	[Fact]
	public void CaveFadesFollowStingGoldenLightAndDeath() {
		// In chapter 2 with true, the fade moves to index 1 and the music is lowered; a golden
		// light over the spawn at x 0 moves it to index 0, and once the light is gone index 0
		// stops and the music comes back up.
		Menu.chapterNumber					= 2;
		H.InitiateIntoxicationByFear(true);
		Level.Run(1);
		Assert.Equal(new bool[] { false, true, false, false }, Ambient.fadeVolumeIn);
		Assert.False(Menu.musicVolumeUp);
		WordCraft.goldenLights.Add(new Bounds(new Vector3(0.0f, 1.0f, 0.0f), new Vector3(2.0f, 4.0f, 0.0f)));
		Level.Run(1);
		Assert.Equal(new bool[] { true, false, false, false }, Ambient.fadeVolumeIn);
		WordCraft.goldenLights.Clear();
		Level.Run(1);
		Assert.True(Menu.musicVolumeUp && !Ambient.fadeVolumeIn[0]);

		H.InitiateIntoxicationByFear(false);
		// Kept in a local so both asserts read the same object across the death, whose 4 s reset
		// (240 frames) falls between the 200th and 260th frame.
		AudioVolumes ambient				= Ambient;
		H.BulletKill();
		Level.Run(200);
		Assert.True(ambient.fadeVolumeIn[1]);
		Level.Run(60);
		Assert.False(ambient.fadeVolumeIn[1]);
	}

	[Fact]
	public void FearAndHateFightFadesAndEndsAfterTwoKills() {
		// In the fight, intoxication fades index 2, ending the sting returns to index 0, and two
		// kills fade index 3 and clear the flag; 61 frames later the old object, marked
		// destroyOnCero, has been replaced.
		HeroController.fearAndHateFightStarted	= true;
		H.InitiateIntoxicationByFear(false);
		Level.Run(1);
		Assert.Equal(new bool[] { false, false, true, false }, Ambient.fadeVolumeIn);
		H.EndStingEffect();
		Level.Run(1);
		Assert.Equal(new bool[] { true, false, false, false }, Ambient.fadeVolumeIn);
		HeroController.hateAndFearKillCount	= 2;
		Level.Run(1);
		AudioVolumes ambient				= Ambient;
		Assert.Equal(new bool[] { false, false, false, true }, ambient.fadeVolumeIn);
		Assert.False(HeroController.fearAndHateFightStarted);
		Level.Run(61);
		Assert.True(ambient.destroyOnCero && !ambient.fadeVolumeIn[3] && Ambient != ambient);
	}

	[Fact]
	public void BrightnessAndHeroLightBlendBetweenTheBrightnessPoints() {
		// The registered renderer takes its red from the brightness; at the start that is 0.3,
		// with the hero light on at 2.
		SpriteRenderer tinted				= new GameObject("tinted").AddComponent<SpriteRenderer>();
		World.worldRenderers				= new SpriteRenderer[] { tinted };
		Level.Run(1);
		Assert.True(tinted.color.r == 0.3f && H.heroLight.enabled && H.heroLight.intensity == 2.0f);
		H.transform.position				= new Vector3(2.5f, 0.0f, 0.0f);
		Level.Run(28, "Horizontal=1");
		// The blend runs between the brightness points at x 3 and x 9: for example, x 6 gives 0.5,
		// a red of 0.5 and a light of 2 × 0.5 = 1.
		float blend							= (P.x - 3.0f) / 6.0f;
		Assert.InRange(blend, 0.4f, 0.6f);
		Assert.Equal(blend, World.renderBrightness, 4);
		Assert.Equal(blend, tinted.color.r, 4);
		Assert.Equal(2.0f * (1.0f - blend), H.heroLight.intensity, 4);
		// Past x 9 the renderer is fully bright and the hero light is off.
		Level.Run(30, "Horizontal=1");
		Assert.True(tinted.color.r == 1.0f && !H.heroLight.enabled);
	}
}
