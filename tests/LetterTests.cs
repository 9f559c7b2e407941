/*
 * Checks handling of the letter a: gripping, pushing and pulling, lifting, carrying, throwing or
 * laying it down, and which letters cannot be lifted. Every test loads the level and grips the
 * letter with GripTheLetter. Lifting removes the letter's Rigidbody2D and release adds one back,
 * so the lift tests look it up again after the lift instead of keeping a reference.
 */
using UnityEngine;
using Xunit;

public class LetterTests {

	// walks to the letter "a" and grips it (pushBegin, then Action held)
	static void GripTheLetter() {
		Level.Run(30);
		Level.Run(60, "Horizontal=1");
		Level.Run(30, "Horizontal=1", "Action");
	}

	[Fact]
	public void PushPullAndReleaseTheLetter() {
		Level.Load();
		GripTheLetter();
		Assert.True(Level.hero.pushBegin);
		Rigidbody2D letterBody					= Level.letter.GetComponent<Rigidbody2D>();

		Level.Run(60, "Horizontal=1", "Action");
		Assert.True(Level.hero.pushLetter);
		// Pushing moves hero and letter together at 6.5.
		Assert.Equal(6.5f, Level.hero.thisRigidBody.velocity.x, 2);
		Assert.Equal(Level.hero.thisRigidBody.velocity.x, letterBody.velocity.x, 2);
		Assert.True(Level.letter.position.x > 15.0f);

		// pulling: pullingSpeed, the letter at pullDistance 0.65 beyond its near face, pull physics
		Level.Run(60, "Horizontal=-1", "Action");
		Assert.True(Level.hero.pullingLetter);
		Assert.Equal(-2.5f, Level.hero.thisRigidBody.velocity.x, 2);
		// 1.15 is 0.5 from the letter's centre to its near face plus 0.65.
		Assert.Equal(1.15f, Level.letter.position.x - Level.hero.transform.position.x, 2);
		Assert.Equal(0.0f, letterBody.drag);
		Assert.Equal(50.0f, letterBody.angularDrag);

		// releasing Action: the push ends and the letter gets its OriginalValues back
		Level.Run(10);
		OriginalValues original					= Level.letter.GetComponent<OriginalValues>();
		Assert.False(Level.hero.pushLetter);
		Assert.False(Level.hero.pullingLetter);
		Assert.Null(Level.hero.pullLetter);
		Assert.False(Level.letter.GetComponent<LetterBehaviour>().letterGripped);
		Assert.Equal(original.letterLinearDrag, letterBody.drag);
		// The stored linear drag is 2; it is also checked directly.
		Assert.Equal(2.0f, letterBody.drag);
		Assert.Equal(original.letterAngularDrag, letterBody.angularDrag);
		Assert.Equal(original.letterMass, letterBody.mass);
		Assert.Equal(original.letterGravityScale, letterBody.gravityScale);
	}

	[Theory]
	[InlineData("Throw", 1.0f, 10.0f, 16.0f)]
	[InlineData("Throw", -1.0f, -10.0f, 16.0f)]
	[InlineData("LayDown", 1.0f, 1.0f, 1.0f)]
	public void LiftCarryThenThrowOrLayDownTheLetter(string button, float walk, float forceX, float forceY) {
		Level.Load();
		GripTheLetter();
		Collider2D letterCollider				= Level.letter.GetComponent<Collider2D>();
		Transform wrapper						= Level.letter.parent;

		// lifted onto the arm: no rigidbody, colliders off, at the lift point after 0.2 s
		Level.Run(5, "Action", "Lift");
		Assert.Equal(wrapper, Level.hero.liftedLetter);
		Assert.Equal(Level.hero.heroArm, wrapper.parent);
		Level.Run(30);
		Assert.Null(Level.letter.GetComponent<Rigidbody2D>());
		Assert.False(letterCollider.enabled);
		// The lift point is y 2.6 above the hero's x.
		Assert.Equal(2.6f, Level.letter.position.y, 2);
		Assert.Equal(Level.hero.transform.position.x, Level.letter.position.x, 2);

		// carrying caps the speed at walkingSpeed
		Level.Run(30, "Horizontal=" + walk);
		// walk -1 or 1 gives a speed of ±6.5.
		Assert.Equal(6.5f * walk, Level.hero.thisRigidBody.velocity.x, 2);
		Assert.False(letterCollider.enabled);
		Level.Run(10);

		// released by the throw clip with the force mirrored to the facing
		Level.Run(1, button);
		// Waits up to 30 frames for the throw clip to add the body back.
		for (int i = 0; i < 30 && Level.letter.GetComponent<Rigidbody2D>() == null; i++) {
			Level.Run(1);
		}
		Assert.Null(wrapper.parent);
		// Facing left mirrors the throw's (10, 16) to (-10, 16); LayDown gives (1, 1).
		Assert.Equal(new Vector2(forceX, forceY), Level.letter.GetComponent<Rigidbody2D>().velocity);

		// colliders back only after 0.1 s, then it lands on the floor
		Level.Run(4);
		Assert.False(letterCollider.enabled);
		Level.Run(4);
		Assert.True(letterCollider.enabled);
		// Up to 300 frames for the letter to settle on the floor, where its centre is at 0.5.
		for (int i = 0; i < 300 && Level.letter.position.y > 0.51f; i++) {
			Level.Run(1);
		}
		Level.Run(1);
		Assert.Equal(0.5f, Level.letter.position.y, 2);
		Assert.Null(Level.hero.liftedLetter);
		Assert.False(Level.hero.letterLifted);
	}

	[Theory]
	[InlineData("i", 2.9f)]
	[InlineData("no_lift", -1.0f)]
	[InlineData("absoluteFixed", -1.0f)]
	[InlineData("lever", -1.0f)]
	public void WhatCanBeLiftedAndWhere(string kind, float liftY) {
		Level.Load();
		LetterBehaviour behaviour				= Level.letter.GetComponent<LetterBehaviour>();
		// The i lifts to 2.9 rather than 2.6; the other kinds stay on the floor with their
		// rigidbody.
		if (kind == "i") {
			behaviour.letterScript.thisLetter	= "i";
		} else if (kind == "no_lift") {
			behaviour.letterScript.specialDescription	= "no_lift";
		} else if (kind == "absoluteFixed") {
			behaviour.absoluteFixed				= true;
		} else {
			Level.letter.gameObject.AddComponent<Lever>();
		}
		GripTheLetter();
		Level.Run(5, "Action", "Lift");
		Level.Run(30);
		if (liftY < 0.0f) {
			Assert.Null(Level.hero.liftedLetter);
			Assert.False(Level.hero.letterLifted);
			Assert.NotNull(Level.letter.GetComponent<Rigidbody2D>());
			Assert.Equal(0.5f, Level.letter.position.y, 2);
		} else {
			Assert.Equal(liftY, Level.letter.position.y, 2);
		}
	}
}
