using UnityEngine;
using Xunit;

public class BoxTests : Game
{
	[Fact]
	public void Roll_moves_one_tile_and_counts_the_move()
	{
		Level("...\nB..\n...");
		Do("key d");
		Near(new Vector3(1, 1, 1), At("Box"));
		Assert.True(Drew("moves: 1"));
		Do("key w");
		Near(new Vector3(1, 1, 2), At("Box"));
		Do("swipe -0.05 -0.05");
		Near(new Vector3(0, 1, 2), At("Box"));
		Assert.True(Drew("moves: 3"));
	}
}
