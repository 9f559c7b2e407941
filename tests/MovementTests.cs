/*
 * Drives the hero through the level frame by frame, holding named inputs for each run, then checks
 * speed, position, facing and flags. Each test first calls Load, which runs 30 frames, and moves
 * the hero either by input or by setting its transform through Place. The asserts count 60 frames
 * to a second: 5 frames of braking at 40 per second lose 5 × 40 / 60 of speed. Footprint checks
 * read the two particle systems found by name and count their emitted positions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MovementTests {

	/// <summary>
	/// Expression-bodied, so each read fetches Level.hero again and still finds the hero after a
	/// test loads the scene a second time.
	/// </summary>
	static HeroController Hero => Level.hero;
	static Vector2 Velocity => Level.hero.thisRigidBody.velocity;

	// the level, past the assembling clip
	static void Load() {
		Level.Load();
		Level.Run(30);
	}

	/// <summary>
	/// The 30 idle frames let ground contact and parenting update before anything is asserted.
	/// </summary>
	static void Place(float x, float y) {
		Hero.transform.position					= new Vector3(x, y, 0.0f);
		Level.Run(30);
	}

	/// <summary>
	/// Side is "left" or "right", matching the footprints_left and footprints_right objects.
	/// </summary>
	static ParticleSystem Prints(string side) {
		return GameObject.Find("footprints_" + side).GetComponent<ParticleSystem>();
	}

	[Fact]
	public void RunWalkBrakeAndTurn() {
		Load();
		Level.Run(30, "Horizontal=1", "Walk=1");
		// Walk speed 6.5 and run speed 7.7 are both reached within 30 frames, half a second.
		Assert.Equal(6.5f, Velocity.x, 2);
		Level.Run(30, "Horizontal=1");
		Assert.Equal(7.7f, Velocity.x, 2);
		Assert.True(Hero.facingRight);
		// Walk from a run eases down
		Level.Run(1, "Horizontal=1", "Walk=1");
		// One frame after Walk is pressed again, the speed sits strictly between the walk and run
		// speeds rather than dropping straight to 6.5.
		Assert.InRange(Velocity.x, 6.6f, 7.6f);
		Level.Run(30);
		Assert.Equal(0.0f, Velocity.x, 2);
		Level.Run(30, "Horizontal=-1");
		Assert.False(Hero.facingRight);
		Assert.Equal(-7.7f, Velocity.x, 2);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void WallsAndVirtualWallsStopInput(bool virtualWall) {
		Load();
		// A virtual wall blocks at x 0, so the hero stops within half a unit of it; from -4 the
		// real wall stops it between -5.55 and -5.0.
		Place(virtualWall ? 0.0f : -4.0f, 0.0f);
		Hero.virtualWallLeft					= virtualWall;
		Level.Run(60, "Horizontal=-1");
		Assert.Equal(0.0f, Velocity.x, 2);
		Assert.InRange(Hero.transform.position.x, virtualWall ? -0.5f : -5.55f, virtualWall ? 0.0f : -5.0f);
	}

	[Fact]
	public void JumpSteerAndLand() {
		Load();
		Level.Run(10, "Jump");
		Assert.False(Hero.isHeroOnGround());
		Assert.True(Hero.jump);
		Assert.True(Hero.transform.position.y > 1.0f);
		Level.Run(20, "Horizontal=1");
		// Steering works in the air, since these 20 frames all run before the landing at y 0.
		Assert.True(Hero.transform.position.x > 1.0f);
		Level.Run(60);
		Assert.True(Hero.isHeroOnGround());
		Assert.Equal(0.0f, Hero.transform.position.y, 2);
		Assert.False(Hero.jump);
		Assert.Equal("landing_0", Hero.heroEvents.landingAudioSource.clip.name);
	}

	[Fact]
	public void NoLandingSoundOnTheMainLayer() {
		Load();
		// Moving the floor onto the main layer must suppress the landing_0 clip; the ?. allows the
		// clip to be null.
		GameObject.Find("floor").layer			= Level.mainLayer;
		Level.Run(10, "Jump");
		Level.Run(80);
		Assert.True(Hero.isHeroOnGround());
		Assert.NotEqual("landing_0", Hero.heroEvents.landingAudioSource.clip?.name);
	}

	[Fact]
	public void CoyoteTimeStillJumpsThenTheHeroFalls() {
		Load();
		// in the air: the ground probe (every 0.05 s) misses, then 0.05 s of coyote time
		Hero.transform.position					= new Vector3(0.0f, 6.0f, 0.0f);
		Level.Run(3);
		Assert.True(Hero.isHeroOnGround());
		Level.Run(2, "Jump");
		Assert.True(Velocity.y > 0.0f);
		Load();
		Hero.transform.position					= new Vector3(0.0f, 6.0f, 0.0f);
		// 7 frames, about 0.117 s, is past both the 0.05 s probe and the 0.05 s of coyote time, so
		// the jump is ignored and the hero keeps falling.
		Level.Run(7);
		Assert.False(Hero.isHeroOnGround());
		Level.Run(2, "Jump");
		Assert.True(Velocity.y < 0.0f);
	}

	[Fact]
	public void IceBuildsSpeedAndSlides() {
		Load();
		Place(18.0f, 0.0f);
		// input 0.25 after one frame, times iceSpeed 90 per second
		Level.Run(1, "Horizontal=1");
		// 0.25 × 90 / 60 = 0.375 in a single frame.
		Assert.Equal(0.375f, Velocity.x, 3);
		Level.Run(10, "Horizontal=1");
		Assert.Equal(7.7f, Velocity.x, 2);
		// iceBrakeIndex 40 per second
		Level.Run(5);
		Assert.Equal(7.7f - 5.0f * 40.0f / 60.0f, Velocity.x, 2);
		Level.Run(30);
		Assert.Equal(0.0f, Velocity.x, 2);
	}

	[Fact]
	public void MovingGroundCarriesTheHero() {
		Load();
		Place(29.5f, 0.5f);
		Assert.Equal(GameObject.Find("moving_ground").transform, Hero.transform.parent);
		float x									= Hero.transform.position.x;
		Level.Run(60);
		// One second of riding moves the hero 1 unit with the platform, checked to one decimal;
		// input then detaches it.
		Assert.Equal(x + 1.0f, Hero.transform.position.x, 1);
		Level.Run(60, "Horizontal=1");
		Assert.Null(Hero.transform.parent);
	}

	[Fact]
	public void WalkingLeavesFootprints() {
		Load();
		Level.Run(60, "Horizontal=1");
		// footfalls every 0.3 s, the feet in turn
		Assert.Equal(2, Prints("left").emittedPositions.Count);
		Assert.Single(Prints("right").emittedPositions);
	}

	[Fact]
	public void FootprintsUnderTheFootOnPlainOrMovingGroundWithRespawnTimes() {
		Load();
		// both feet block both for 3.5 s, one foot itself for 0.5 s
		Hero.checkGroundParticels(2);
		Hero.checkGroundParticels(0);
		// 180 frames make 3 s, still inside the 3.5 s block, so the left call below emits nothing.
		Level.Run(180);
		Hero.checkGroundParticels(1);
		Assert.Equal(new[] { 1, 1 }, new[] { Prints("left").emittedPositions.Count, Prints("right").emittedPositions.Count });
		// 212 frames in all, about 3.53 s, clears the block; the first call emits, the second is
		// stopped by the left foot's own 0.5 s block.
		Level.Run(32);
		Hero.checkGroundParticels(1);
		Hero.checkGroundParticels(1);
		Assert.Equal(2, Prints("left").emittedPositions.Count);
		// 31 frames, about 0.52 s, clears that block, giving a third print.
		Level.Run(31);
		Hero.checkGroundParticels(1);
		Assert.Equal(3, Prints("left").emittedPositions.Count);
		// Emitted positions are relative to the system, so adding its position must give the left
		// foot anchor.
		Assert.Equal(Hero.footprintsLeftPos.position, Prints("left").transform.position + Prints("left").emittedPositions[2]);
		// none on ice
		Place(18.0f, 0.0f);
		Hero.checkGroundParticels(0);
		Assert.Single(Prints("right").emittedPositions);
		Place(GameObject.Find("moving_ground").transform.position.x, 0.5f);
		Hero.checkGroundParticels(0);
		Assert.Equal(2, Prints("right").emittedPositions.Count);
		// On moving ground the right system is reparented to the platform, so the prints ride
		// along with it.
		Assert.Equal("moving_ground", Prints("right").transform.parent.name);
	}

	[Fact]
	public void ButtonPromptFollowsTheDevice() {
		Load();
		SpriteRenderer prompt					= Hero.buttonXTransform.GetComponent<SpriteRenderer>();
		Level.Run(1, "Return");
		Assert.Equal("button_Enter", prompt.sprite.name);
		Level.Run(1, "JoystickButton0");
		Assert.Equal("button_X", prompt.sprite.name);
		Level.Run(1, "Return");
		Assert.Equal("button_Enter", prompt.sprite.name);
	}

	[Fact]
	public void BodyFormsSwitch() {
		Load();
		World.completeHero						= false;
		World.bodyAndHead						= true;
		// The World flags are set first and the scene is loaded directly, so the hero starts in
		// its body-and-head form; Host.Frame runs one frame to apply it.
		SceneManager.LoadScene("level");
		Host.Frame();
		BoxCollider2D body						= Hero.GetComponent<BoxCollider2D>();
		Assert.Equal(new Vector2(0.86f, 1.05f), body.size);
		// the fusion clip releases movement after 1 s
		Level.Run(70);
		Level.Run(60, "Horizontal=1");
		Assert.Equal(6.0f, Velocity.x, 2);
		Level.Run(10, "Horizontal=-1");
		Assert.False(Hero.facingRight);
		Hero.GetFeet();
		Assert.True(World.headBodyAndFeet);
		Assert.Equal(new Vector2(0.7f, 1.3f), body.size);
		Hero.GetBody();
		Assert.Equal(new Vector2(0.86f, 1.05f), body.size);
		SpriteRenderer ink						= GameObject.Find("ink").GetComponent<SpriteRenderer>();
		ink.enabled								= false;
		Hero.HeroIsCompleted();
		Assert.True(ink.enabled);
		Assert.True(Hero.heroComplete);
	}

	[Fact]
	public void QueriesAnswerByStateAndLevel() {
		Load();
		Level.Run(80, "Horizontal=1");
		Assert.True(Hero.isHeroOnGround());
		Assert.True(Hero.LetterHit());
		Assert.False(Hero.LetterOnTopHit());
		Level.letter.position					+= Vector3.up * 2.0f;
		Assert.False(Hero.LetterHit());
		Assert.True(Hero.LetterOnTopHit());
		Level.letter.position					-= Vector3.up * 2.0f;
		Vector2 at								= Hero.transform.position;
		// Offsets of 1.9 and 0.9 fall inside a range of (2, 1), while an offset exactly equal to
		// the range on either axis does not, so each axis is compared strictly.
		Assert.True(Hero.IsInRangeOff(at + new Vector2(1.9f, 0.9f), new Vector2(2.0f, 1.0f)));
		Assert.False(Hero.IsInRangeOff(at + new Vector2(2.0f, 0.0f), new Vector2(2.0f, 1.0f)));
		Assert.False(Hero.IsInRangeOff(at + new Vector2(0.0f, 1.0f), new Vector2(2.0f, 1.0f)));
		LetterBehaviour letter					= Level.letter.GetComponent<LetterBehaviour>();
		Assert.False(Hero.IsLetterLifted(letter));
		// Action alone does not lift; the pair held for 30 more frames lifts this letter and only
		// this one.
		Level.Run(30, "Action");
		Level.Run(30, "Action", "Lift");
		Assert.True(Hero.IsLetterLifted(letter));
		Assert.False(Hero.IsLetterLifted(GameObject.Find("letter_s").GetComponentInChildren<LetterBehaviour>()));
	}
}
