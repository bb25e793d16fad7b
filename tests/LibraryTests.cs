/*
 * Covers scene scripts (the background scroll, the moving light, the tip, the warning position and
 * the touch readouts) and library pieces: delivery of joystick input and its dead zone,
 * MoveObject, and the purchase handler.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class ScreenTests {
	[Fact]
	public void TheBackgroundScrollsTheLightMovesATipIsChosenAndTheWarningSitsAtTheBottomMiddle () {
		Launch.Game ();
		Material space = GameObject.Find ("SpacePlane").GetComponent<Renderer> ().material;
		Transform light = GameObject.Find ("Light").transform;
		float x = light.position.x, offset = space.mainTextureOffset.x;

		Launch.Type ("frames 50");

		// After 50 frames the texture offset must have grown by 10 × 0.0005 = 0.005, and the
		// light's x by 50 × 0.05 = 2.5.
		Assert.Equal (offset + 10 * 0.0005f, space.mainTextureOffset.x, 5);
		Assert.Equal (x + 50 * 0.05f, light.position.x, 3);
		Assert.StartsWith ("Tip", GameObject.Find ("TipBox").GetComponent<Renderer> ().material.name);
		// That is (0, -3.75, 5).
		Assert.Equal (new Vector3 (0, -5 + 1.25f, 5), GameObject.Find ("WarningImage").transform.position);
	}

	[Fact]
	public void TheTouchReadoutsGiveTheOffsetFromThePlayButtonAndWhetherItIsHit () {
		Launch.Open ("ReleaseSceneNew");
		Assert.DoesNotContain ("(in TestText.Update)", Launch.Type ("frames 2"));
		// A touch at 480, 270 lands on the Play button exactly. 27 pixels higher reads 0.5 units,
		// so 54 pixels make one unit. That puts the corner at 0, 0 at about -480 / 54 = -8.9 and
		// -270 / 54 = -5.
		foreach ((string touch, string offset, string hit) in new[] {
			("touch 480 270", "TestText: (0.0, 0.0, 0.0)", "TestText2: HIT!: 0"),
			("touch 480 297", "TestText: (0.0, 0.5, 0.0)", "TestText2: no hit: 0.5"),
			("touch 0 0", "TestText: (-8.9, -5.0, 0.0)", "TestText2: no hit: -5") }) {
			string seen = Launch.Type (touch, "frames 1", "show");
			Assert.Contains (offset, seen);
			Assert.Contains (hit, seen);
		}
		// Lifting the touch leaves the last readout in place.
		Assert.Contains ("TestText2: no hit: -5", Launch.Type ("untouch", "frames 1", "show"));
	}
}

public class LibraryTests {
	[Fact]
	public void TheJoystickReachesItsReceiverOnlyWhileShownAndEnabled () {
		GameLogicScript game = Launch.Game ();
		ButtonScript buttons = game.GetComponent<ButtonScript> ();
		Launch.Type ("joystick 0.5 0.5", "frames 2");
		Assert.Equal (Vector2.zero, buttons.ReceivedPos);

		Launch.Type ("click PlayButton", "frames 3");
		Assert.Equal (new Vector2 (0.5f, 0.5f), buttons.ReceivedPos);

		GameObject.FindGameObjectWithTag ("JoystickObject").GetComponent<Joystick> ().target.enabled = false;
		Launch.Type ("joystick -1 0", "frames 2");
		Assert.Equal (new Vector2 (0.5f, 0.5f), buttons.ReceivedPos);
	}

	[Fact]
	public void TheJoysticksDeadZonePassesTheWholeInputOnceEitherAxisIsPastATenth () {
		GameLogicScript game = Launch.Game (play: true);
		ButtonScript buttons = game.GetComponent<ButtonScript> ();
		// Readings within a tenth on both axes give zero, and exactly 0.1 still counts as dead.
		// Once either axis is past a tenth, both axes pass unchanged: (0.05, 0.2) reads as is.
		foreach ((string stick, Vector2 read) in new[] {
			("joystick 0.05 0.1", Vector2.zero), ("joystick -0.1 -0.05", Vector2.zero),
			("joystick 0.05 0.2", new Vector2 (0.05f, 0.2f)), ("joystick -0.11 0", new Vector2 (-0.11f, 0)) }) {
			Launch.Type (stick, "frames 2");
			Assert.Equal (read, buttons.JoystickPos);
		}
	}

	[Fact]
	public void MoveObjectPushesItsBodyInTheXZPlane () {
		// Fresh gives a launch with no scene. The test builds its own object and runs one frame
		// before calling Move.
		Launch.Fresh ();
		GameObject ball = new GameObject ("Ball");
		Rigidbody body = ball.AddComponent<Rigidbody> ();
		ball.AddComponent<MoveObject> ();
		Launch.Type ("frames 1");

		ball.GetComponent<MoveObject> ().Move (new Vector2 (1, 2));

		Assert.True (body.velocity.x > 0);
		Assert.Equal (0, body.velocity.y);
		// A move of (1, 2) lands in x and z: z is twice x, and y stays zero.
		Assert.Equal (2 * body.velocity.x, body.velocity.z, 4);
	}

	/// <summary>
	/// Records whether the handler finished the purchase it was given.
	/// </summary>
	class Purchase : IInAppPurchaseResult {
		public bool finished;

		public void FinishPurchase () {
			finished = true;
		}
	}

	[Fact]
	public void ThePurchaseHandlerAcceptsOnlyItsTestSkuAndFinishesACompletedPurchase () {
		GoogleMobileAdsDemoHandler handler = new GoogleMobileAdsDemoHandler ();
		Assert.True (handler.IsValidPurchase ("android.test.purchased"));
		Assert.False (handler.IsValidPurchase ("android.test.canceled"));
		Assert.Null (handler.AndroidPublicKey);

		Purchase paid = new Purchase ();
		handler.ProcessCompletedInAppPurchase (paid);

		Assert.True (paid.finished);
	}
}
