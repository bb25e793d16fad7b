/*
 * Checks WrappingObjectScript using only a camera and a collider. An object one unit past any edge
 * of the view must move to 0.45 units beyond the opposite edge, while one exactly on a corner must
 * stay put.
 */
using UnityEngine;
using Xunit;

public class WrappingTests {
	[Fact]
	public void AnObjectPastAnEdgeComesBackInAtTheOppositeOne () {
		Launch.Fresh ();
		GameObject cam = new GameObject ("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		cam.transform.position = new Vector3 (0, 0, -10);
		GameObject rock = new GameObject ("Rock");
		rock.AddComponent<Collider> ();
		WrappingObjectScript wrap = rock.AddComponent<WrappingObjectScript> ();
		Vector3 corner = Camera.main.ViewportToWorldPoint (new Vector3 (1, 1));

		// From x = corner + 1 the object must land at -corner - 0.45, so it carries no overshoot
		// and reappears just outside the far edge.
		foreach ((Vector3 from, Vector3 to) in new[] {
			(new Vector3 (corner.x + 1, 2), new Vector3 (-corner.x - 0.45f, 2)),
			(new Vector3 (-corner.x - 1, 2), new Vector3 (corner.x + 0.45f, 2)),
			(new Vector3 (3, corner.y + 1), new Vector3 (3, -corner.y - 0.45f)),
			(new Vector3 (3, -corner.y - 1), new Vector3 (3, corner.y + 0.45f)),
			(new Vector3 (corner.x, -corner.y), new Vector3 (corner.x, -corner.y)) }) {
			rock.transform.position = from;
			wrap.UpdateBounds ();
			Assert.True ((rock.transform.position - to).sqrMagnitude < 1e-6f, from + " went to " + rock.transform.position);
		}
	}
}
