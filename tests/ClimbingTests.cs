/*
 * Checks the hero's climbing moves on the test level: the ladder near x 37, the rope whose end is
 * its fourth joint, the jump-over block near x 57 and the ledge near x 69.5. LoadAt reloads the
 * level with the hero on the floor at a given x and runs 30 frames. GrabRope and JumpToTheLedge
 * bring him into the hanging state that several tests start from. Positions are compared to two
 * decimals.
 */
using UnityEngine;
using Xunit;

public class ClimbingTests {

	static HeroController hero => Level.hero;
	static Vector3 position => hero.transform.position;
	static Vector2 velocity => hero.thisRigidBody.velocity;
	/// <summary>
	/// The joint the hero hangs from, as AssertAt confirms after the grab.
	/// </summary>
	static Transform ropeEnd => GameObject.Find("rope").GetComponent<Rope>().ropeJoints[3];

	static void LoadAt(float x) {
		Level.Load();
		hero.transform.position		= new Vector3(x, 0.0f, 0.0f);
		Level.Run(30);
	}

	static void AssertAt(float x, float y) {
		Assert.Equal(x, position.x, 2);
		Assert.Equal(y, position.y, 2);
	}

	[Fact]
	public void WalksIntoTheLadderClimbsToItsTopAndJumpsOffSideways() {
		LoadAt(37.0f);
		// Walking right from x 37 reaches the ladder, which turns gravity off; climbing tops out
		// between y 4 and 4.3 with no vertical speed.
		Level.Run(30, "Horizontal=1");
		Assert.True(hero.climbLadder);
		Assert.Equal(0.0f, hero.thisRigidBody.gravityScale);
		Level.Run(20, "Vertical=1");
		Assert.Equal(hero.climbingSpeed, velocity.y, 2);
		Level.Run(90, "Vertical=1");
		Assert.Equal(0.0f, velocity.y, 2);
		Assert.InRange(position.y, 4.0f, 4.3f);
		// Jumping off with right input leaves at runningSpeed, facing right.
		Level.Run(5, "Horizontal=1", "Jump");
		Assert.Equal(hero.runningSpeed, velocity.x, 2);
		Level.Run(10);
		Assert.False(hero.climbLadder);
		Assert.True(hero.facingRight);
	}

	// the wall beside the ladder (from y 3) blocks the left exit once he climbed past 1 unit
	[Theory]
	[InlineData(10, false)]
	[InlineData(60, true)]
	public void ALadderExitTowardAWallIsBlocked(int climbFrames, bool blocked) {
		// After 10 frames he is still below the wall, so the left jump takes him off the ladder
		// facing left; after 60 frames the exit is refused and he stays on it facing right.
		LoadAt(37.0f);
		Level.Run(30, "Horizontal=1");
		Level.Run(climbFrames, "Vertical=1");
		Level.Run(5, "Horizontal=-1", "Jump");
		Level.Run(15);
		Assert.Equal(blocked, hero.climbLadder);
		Assert.Equal(blocked, hero.facingRight);
	}

	// a running jump reaches the rope's end in the air
	static void GrabRope() {
		// Runs 12 frames from x 45, then holds the jump for 24.
		LoadAt(45.0f);
		Level.Run(12, "Horizontal=1");
		Level.Run(24, "Horizontal=1", "Jump");
		Assert.True(hero.ropeGrabbed);
		Level.Run(60);
	}

	[Fact]
	public void GrabsTheRopeSwingsItAndJumpsOffToTheSideOfTheSwing() {
		GrabRope();
		Assert.True(hero.thisRigidBody.isKinematic);
		AssertAt(ropeEnd.position.x, ropeEnd.position.y);
		Rigidbody2D joint			= ropeEnd.GetComponent<Rigidbody2D>();
		float reach					= 0.0f;
		// 300 frames of free swinging record the farthest reach right of x 50, the rope's top; 300
		// frames with right input must swing more than a unit further.
		for (int i = 0; i < 300; i++) {
			Level.Run(1);
			reach					= Mathf.Max(reach, position.x - 50.0f);
		}
		float pumped				= 0.0f;
		for (int i = 0; i < 300; i++) {
			Level.Run(1, "Horizontal=1");
			pumped					= Mathf.Max(pumped, position.x - 50.0f);
		}
		Assert.True(pumped > reach + 1.0f);
		// released right of the top, swinging right
		while (joint.velocity.x < 1.0f || ropeEnd.position.x < 50.0f) {
			Level.Run(1);
		}
		Level.Run(1, "Jump");
		Assert.False(hero.ropeGrabbed);
		// the joint's velocity as the hero read it, before the rope held the joint again
		Assert.InRange(velocity.x - joint.velocity.x, -0.2f, 0.2f);
		float released				= velocity.x;
		Level.Run(1);
		// One frame later the let-go push has added over 1 to the x speed, and the jump gives 9 to
		// 10 upward.
		Assert.True(velocity.x > released + 1.0f);
		Assert.InRange(velocity.y, 9.0f, 10.0f);
	}

	// MinGetOutOfRopeForce: a slow swing adds no push, a fast one adds 150 (1.25 for mass 2) its way
	[Theory]
	[InlineData(-0.5f, 0.0f)]
	[InlineData(-3.0f, -1.25f)]
	public void LettingGoOfTheRopeThrowsTowardTheSwing(float swing, float push) {
		GrabRope();
		// The end is placed straight under the top with a set swing: -3 is fast, so x ends near -3
		// + -1.25 = -4.25, while -0.5 stays near -0.5.
		ropeEnd.position			= new Vector3(50.0f, 3.0f, 0.0f);
		ropeEnd.GetComponent<Rigidbody2D>().velocity	= new Vector2(swing, 0.0f);
		Level.Run(1);
		Level.Run(1, "Jump");
		Level.Run(1);
		Assert.InRange(velocity.x - swing - push, -0.2f, 0.2f);
	}

	[Fact]
	public void TheSameRopeIsNotRegrabbedBeforeLanding() {
		GrabRope();
		// Hanging still under x 50, the jump goes straight up, and for 60 frames the rope is not
		// grabbed again until he has landed under it; only a new jump then grabs it.
		ropeEnd.position			= new Vector3(50.0f, 3.0f, 0.0f);
		ropeEnd.GetComponent<Rigidbody2D>().velocity	= Vector2.zero;
		Level.Run(1);
		Level.Run(1, "Jump");
		// up through the rope's joints and down again
		for (int i = 0; i < 60; i++) {
			Level.Run(1);
			Assert.False(hero.ropeGrabbed);
		}
		Assert.True(hero.isHeroOnGround());
		Assert.InRange(position.x, 49.6f, 50.4f);
		Level.Run(20, "Jump");
		Assert.True(hero.ropeGrabbed);
	}

	[Fact]
	public void RunsAtTheJumpOverBlockIsLiftedOnItAndWalksOn() {
		// Running from x 57 sets jumpOver with movement blocked; 30 frames later he stands on the
		// block at y 1, then walks off it to the floor past x 63.
		LoadAt(57.0f);
		Level.Run(25, "Horizontal=1");
		Assert.True(hero.jumpOver);
		Assert.True(hero.blockMovent);
		Level.Run(30);
		Assert.False(hero.jumpOver);
		Assert.InRange(position.x, 60.0f, 61.5f);
		Assert.Equal(1.0f, position.y, 2);
		Level.Run(60, "Horizontal=1");
		Assert.True(position.x > 63.0f);
		Assert.Equal(0.0f, position.y, 2);
	}

	static void JumpToTheLedge() {
		// A run-up and a held jump from x 68 end hanging at 69.55, 1.45.
		LoadAt(68.0f);
		Level.Run(20, "Horizontal=1");
		Level.Run(40, "Jump");
		Level.Run(20);
		Assert.True(hero.HeroIsCliffHanging());
		AssertAt(69.55f, 1.45f);
	}

	[Fact]
	public void HangsOnTheLedgeClimbsOverAndClimbsBackDown() {
		JumpToTheLedge();
		// Up climbs over to 70.6, 3.5 on top; down from there climbs back to the same hang.
		Level.Run(10, "Vertical=1");
		Level.Run(60);
		Assert.False(hero.HeroIsCliffHanging());
		AssertAt(70.6f, 3.5f);
		Level.Run(10, "Vertical=-1");
		Assert.True(hero.climbingDown);
		Level.Run(60);
		Assert.True(hero.HeroIsCliffHanging());
		AssertAt(69.55f, 1.45f);
	}

	// from the hang: Down lets go, Jump with back input jumps away
	[Theory]
	[InlineData("Vertical=-1")]
	[InlineData("Horizontal=-1", "Jump")]
	public void LeavesTheLedgeByDownOrABackJump(params string[] inputs) {
		// With one input (Down) he drops straight with no x speed, still facing right; with two
		// (the back jump) he moves and faces left.
		JumpToTheLedge();
		Level.Run(5, inputs);
		Level.Run(1);
		Assert.False(hero.HeroIsCliffHanging());
		Assert.False(hero.thisRigidBody.isKinematic);
		Assert.Equal(inputs.Length == 1, velocity.x == 0.0f);
		Assert.Equal(inputs.Length == 1, hero.facingRight);
	}

	[Fact]
	public void ALedgeIsNotGrabbedWhileRisingFasterThan1() {
		// Each frame while rising faster than 1 must not hang; the ledge is grabbed within 30
		// frames once he slows.
		LoadAt(68.0f);
		Level.Run(20, "Horizontal=1");
		Level.Run(1, "Jump");
		Level.Run(2);
		while (velocity.y > 1.0f) {
			Assert.False(hero.HeroIsCliffHanging());
			Level.Run(1);
		}
		Level.Run(30);
		Assert.True(hero.HeroIsCliffHanging());
	}
}
