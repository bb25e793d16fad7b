using UnityEngine;
using Xunit;

public class WrappingTests {
	[Fact]
	public void AnObjectPastTheRightEdgeComesBackAtTheLeft () {
		Launch.Fresh ();
		GameObject cam = new GameObject ("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		cam.transform.position = new Vector3 (0, 0, -10);
		GameObject rock = new GameObject ("Rock");
		rock.AddComponent<Collider> ();
		WrappingObjectScript wrap = rock.AddComponent<WrappingObjectScript> ();
		float left = Camera.main.ViewportToWorldPoint (Vector3.zero).x;

		rock.transform.position = new Vector3 (-left + 1, 2, 0);
		wrap.UpdateBounds ();

		Assert.InRange (rock.transform.position.x, left - 0.5f, left);
		Assert.Equal (2, rock.transform.position.y);
	}
}
