using UnityEngine;
using Xunit;

public class JobTests {
	[Fact]
	public void WalkingMovesTheHeroRight() {
		Play.Start("Street");
		Play.Run(1);
		float x = Play.Hero.x;
		Play.Run(30, KeyCode.RightArrow);
		Assert.True(Play.Hero.x > x + 1f);
	}
}
