/*
 * Checks hero deaths: a hazard trigger, a direct kill call or an input sets the death's animator
 * bool, blocks movement, plays the death sounds and, after a reset delay, reloads the level with a
 * new hero. Hero loads a fresh level and places the hero, Hazard spawns a 2×2 trigger of a given
 * tag, and RunUntilReload counts frames until Level.hero is a different object. Other tests cover
 * hazards ignored in a white bubble, a second death during the first, what a trap or stone parents
 * the hero to, ending a death early with a key, and the gas overlay tint.
 */
using UnityEngine;
using Xunit;

public class DeathTests {

	static HeroController Hero(float x, float y) {
		Level.Load();
		Level.Run(20);
		Level.hero.transform.position	= new Vector3(x, y, 0.0f);
		return Level.hero;
	}

	// a trigger of that tag around the hero's body
	static GameObject Hazard(string tag) {
		GameObject hazard				= new GameObject(tag);
		hazard.tag						= tag;
		hazard.transform.position		= Level.hero.transform.position + Vector3.up;
		BoxCollider2D collider			= hazard.AddComponent<BoxCollider2D>();
		collider.size					= new Vector2(2.0f, 2.0f);
		collider.isTrigger				= true;
		return hazard;
	}

	static AudioSource DeathAudio(HeroController hero) {
		// The hero's second AudioSource, which these tests read as the death sound.
		return hero.GetComponents<AudioSource>()[1];
	}

	// frames until HeroDied has reloaded the level
	static int RunUntilReload(HeroController dead) {
		int frames						= 0;
		// The cap of 600 frames (10 s) ends the loop when no reload comes; the caller's range
		// check then sees 600.
		while (Level.hero == dead && frames < 600) {
			Level.Run(1);
			frames++;
		}
		return frames;
	}

	static float Tint() {
		// The overlay's alpha serves as the gas tint level.
		return GameObject.Find("paper_overlay").GetComponent<SpriteRenderer>().color.a;
	}

	[Fact]
	public void WalkingIntoTheSpikesKillsThenTheReloadedHeroRespawnsAndMoves() {
		// From x 90, 25 frames of walking right reach the spikes.
		HeroController hero				= Hero(90.0f, 0.0f);
		Level.Run(25, "Horizontal=1");
		Assert.True(HeroController.heroDied && hero.blockMovent && hero.thisRigidBody.isKinematic);
		Assert.True(hero.animator.GetBool("spikes_death"));
		Assert.True(DeathAudio(hero).isPlaying && World.audioSources[0].isPlaying);
		// The reload comes 225 to 240 frames in; respawn is set on the new hero's first frame and
		// cleared within 7 more, after which input moves him past x 2.
		Assert.InRange(RunUntilReload(hero), 225, 240);
		Level.Run(1);
		Assert.True(HeroController.respawn);
		Level.Run(7);
		Assert.False(HeroController.respawn);
		Level.Run(40, "Horizontal=1");
		Assert.True(Level.hero.transform.position.x > 2.0f);
	}

	// each death: the animator trigger, the death sound (null: a random pick that may be none),
	// the reset delay, and whether the new hero respawns
	[Theory]
	[InlineData("spikes_death", "spikes_death", true, 4, true)]
	[InlineData("firerun", "spikes_death", true, 4, true)]
	[InlineData("fire_death", "spikes_death", true, 4, true)]
	[InlineData("just_hero_press", "spikes_death", true, 4, true)]
	[InlineData("lightning_death", "spikes_death", true, 4, true)]
	[InlineData("glas_trap_death", "", true, 4, true)]
	[InlineData("trap_death", "trap_death", null, 4, true)]
	[InlineData("stone_death", "crush_death", false, 4, true)]
	[InlineData("gillotine_death", "gillotine_death", true, 4, true)]
	[InlineData("monster", "trap_death", false, 4, true)]
	[InlineData("doom_death_trigger", "trap_death", false, 4, true)]
	[InlineData("DoomFallingCollider", "trap_death", false, 4, true)]
	[InlineData("water", "water", true, 4, true)]
	[InlineData("bounds", "spikes_death", true, 4, true)]
	[InlineData("P", "spikes_death", false, 0, false)]
	[InlineData("BulletKill", "gillotine_death", false, 4, true)]
	[InlineData("SwallowDeath", "water", true, 4, true)]
	public void EachDeathSetsItsTriggerBlocksMovementAndReloads(string cause, string trigger, bool? sound, int resetSeconds, bool respawns) {
		HeroController hero				= Hero(0.0f, 0.0f);
		// bounds drops the hero to y -11, the two kill methods are called directly, and P places
		// no hazard; its row expects no block, no delay and no respawn.
		if (cause == "bounds") {
			hero.transform.position		= new Vector3(0.0f, -11.0f, 0.0f);
		} else if (cause == "BulletKill") {
			hero.BulletKill();
		} else if (cause == "SwallowDeath") {
			hero.SwallowDeath();
		} else if (cause == "trap_death") {
			// the trap script sits two levels above its trigger
			Transform trap				= new GameObject("trap").AddComponent<Strap>().transform;
			Transform arm				= new GameObject("arm").transform;
			arm.parent					= trap;
			Hazard(cause).transform.parent	= arm;
		} else if (cause == "monster") {
			Hazard(cause).AddComponent<DoomMonster>().doomIsFalling	= true;
		} else if (cause != "P") {
			Hazard(cause);
		}
		// Two frames let the trigger contact register; only the P row sends input.
		Level.Run(2, cause == "P" ? new string[] { "P" } : new string[0]);
		Assert.True(trigger == "" || hero.animator.GetBool(trigger));
		Assert.True(hero.blockMovent || resetSeconds == 0);
		if (sound != null) {
			Assert.Equal(sound, DeathAudio(hero).isPlaying);
			Assert.Equal(sound, World.audioSources[0].isPlaying);
		}
		// For example, 4 s allows 238 to 240 frames, while 0 allows at most 0, a reload already
		// done within the two frames.
		Assert.InRange(RunUntilReload(hero), resetSeconds * 60 - 2, resetSeconds * 60);
		Level.Run(1);
		Assert.Equal(respawns, HeroController.respawn);
	}

	[Fact]
	public void TheSpikesGroupIsIgnoredInsideAWhiteBubbleOtherHazardsAreNot() {
		Hero(0.0f, 0.0f);
		// A 10×10 bubble around the spawn at the origin; the list is static, so it is cleared even
		// when an assert throws.
		WordCraft.whiteBubbles.Add(new Bounds(Vector3.zero, new Vector3(10.0f, 10.0f, 1.0f)));
		try {
			Level.Run(1);
			Hazard("spikes_death");
			Level.Run(5);
			Assert.False(HeroController.heroDied);
			Hazard("lightning_death");
			Level.Run(2);
			Assert.True(HeroController.heroDied);
		} finally {
			WordCraft.whiteBubbles.Clear();
		}
	}

	[Fact]
	public void ASecondDeathWhileTheFirstRunsDoesNothingUnlessForced() {
		HeroController hero				= Hero(0.0f, 0.0f);
		Hazard("spikes_death");
		Level.Run(2);
		// With false the second KillHero leaves the running death alone; with true it sets water
		// at once, without a frame, and reloads after one frame.
		hero.StartCoroutine(hero.KillHero("water", 0.0f, 1.0f, 0, 0, 0.0f, false));
		Level.Run(2);
		Assert.False(hero.animator.GetBool("water"));
		Assert.Equal(hero, Level.hero);
		hero.StartCoroutine(hero.KillHero("water", 0.0f, 1.0f, 0, 0, 0.0f, true));
		Assert.True(hero.animator.GetBool("water"));
		Assert.Equal(1, RunUntilReload(hero));
	}

	[Fact]
	public void TheTrapParentsTheHeroOnEveryContactTheStoneOnlyAnAirborneOne() {
		// At y 3 he is airborne; the trap parents him to the first trigger, and a second contact
		// moves him to the second.
		Hero(0.0f, 3.0f);
		Transform trap					= new GameObject("trap").AddComponent<Strap>().transform;
		Transform arm					= new GameObject("arm").transform;
		arm.parent						= trap;
		Transform first					= Hazard("trap_death").transform;
		first.parent					= arm;
		Level.Run(1);
		Assert.True(trap.GetComponent<Strap>().heroKilled);
		Assert.Equal(first, Level.hero.transform.parent);
		Transform second				= Hazard("trap_death").transform;
		Level.Run(1);
		Assert.Equal(second, Level.hero.transform.parent);

		// A stone touching him on the ground leaves him unparented and clears CameraFollow.hero;
		// dropped from y 6, after 6 frames of falling the stone parents him.
		Hero(0.0f, 0.0f);
		CameraFollow.hero				= Level.hero.transform;
		Hazard("stone_death");
		Level.Run(1);
		Assert.Null(Level.hero.transform.parent);
		Assert.Null(CameraFollow.hero);
		Hero(0.0f, 6.0f);
		Level.Run(6);
		Transform stone					= Hazard("stone_death").transform;
		Level.Run(1);
		Assert.Equal(stone, Level.hero.transform.parent);
	}

	[Fact]
	public void AKeyAfterTheInputResetDelayEndsTheDeathEarly() {
		HeroController hero				= Hero(0.0f, 0.0f);
		hero.BulletKill();
		Level.Run(30);
		// A K press 31 frames in is ignored, while one 62 frames in reloads at once, and the new
		// hero survives 300 more frames.
		Level.Run(1, "K");
		Assert.Equal(hero, Level.hero);
		Level.Run(30);
		Level.Run(1, "K");
		HeroController next				= Level.hero;
		Assert.NotEqual(hero, next);
		Level.Run(300);
		Assert.Equal(next, Level.hero);
	}

	[Fact]
	public void StandingInTheGasTintsTheOverlayFasterBelowOneFifthBlinksAndKillsWhenFull() {
		// Walked into the gas from x 84; the tint rises five times faster while low (below one
		// fifth) than when higher.
		Hero(84.0f, 0.0f);
		Overlay overlay					= GameObject.Find("paper_overlay").GetComponent<Overlay>();
		Level.Run(10, "Horizontal=1");
		Level.Run(5);
		float low						= Tint();
		Level.Run(6);
		float lowRise					= Tint() - low;
		Level.Run(60);
		float high						= Tint();
		Level.Run(6);
		Assert.InRange(lowRise / (Tint() - high), 4.9f, 5.1f);
		// The overlay colour lerps from predefined colour 1 to colour 2 by the tint.
		Assert.Equal(Color.Lerp(overlay.predefinedColors[1], overlay.predefinedColors[2], Tint()), overlay.effectSpriteRenderer.color);
		bool blinked					= false;
		// Runs until the death or 20 s of game time, and any frame whose tint drops counts as a
		// blink.
		while (!HeroController.heroDied && Time.time < 20.0f) {
			float before				= Tint();
			Level.Run(1);
			blinked						|= Tint() < before;
		}
		Assert.True(blinked);
		Assert.True(Level.hero.animator.GetBool("doom_death"));
		Level.Run(90);
		Assert.True(DeathAudio(Level.hero).isPlaying);
	}

	[Fact]
	public void GaspingOrOutsideTheGasEnergyFallsTenTimesFasterBackToThePlainOverlay() {
		HeroController hero				= Hero(85.0f, 0.0f);
		Overlay overlay					= GameObject.Find("paper_overlay").GetComponent<Overlay>();
		// After 240 frames in the gas at x 85 the rise rate is measured; gasping, and then
		// standing at x 78 outside, each make the tint fall ten times faster.
		Level.Run(240);
		float before					= Tint();
		Level.Run(6);
		float rise						= Tint() - before;
		hero.HeroInGaspBehaviour(hero.transform.position);
		before							= Tint();
		Level.Run(6);
		Assert.InRange((before - Tint()) / rise, 9.9f, 10.1f);
		hero.gasp						= false;
		hero.transform.position			= new Vector3(78.0f, 0.0f, 0.0f);
		Level.Run(2);
		before							= Tint();
		Level.Run(6);
		Assert.InRange((before - Tint()) / rise, 9.9f, 10.1f);
		Level.Run(60);
		// After 60 frames outside the overlay is back to colour 0.
		Assert.Equal(overlay.predefinedColors[0], overlay.effectSpriteRenderer.color);
	}
}
