/*
 * Loads the level, waits 30 frames, then checks that the complete hero has assembled, stands
 * grounded at y 0 and faces right.
 */
using UnityEngine;
using Xunit;

public class StartTests {

	[Fact]
	public void TheCompleteHeroStartsGroundedOnTheFloorFacingRight() {
		Level.Load();
		Level.Run(30);
		Assert.True(Level.hero.isHeroOnGround());
		Assert.True(Level.hero.facingRight);
		Assert.True(Level.hero.heroComplete);
		Assert.False(Level.hero.heroAssembling);
		Assert.Equal(0.0f, Level.hero.transform.position.y, 2);
	}
}
