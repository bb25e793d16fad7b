using UnityEngine;
using Xunit;

public class PauseTests {
	[Fact]
	public void PausingStartsTheBlackWallsFade () {
		Launch.Game (play: true);
		Material wall = GameObject.FindGameObjectWithTag ("Black Wall").GetComponent<Renderer> ().material;
		Launch.Type ("frames 30");
		Assert.Equal (1, wall.color.a);

		Launch.Type ("click PauseButton", "frames 180");

		Assert.InRange (wall.color.a, 0.4f, 0.6f);
		Launch.Type ("frames 200");
		Assert.True (wall.color.a < 0.01f);
	}
}
