using UnityEngine;
using TouchControlsKit;

public class WrappingObjectScript : MonoBehaviour {


	public static bool WrappingEnabled = true;

	Vector3 bottomLeft;
	Vector3 topRight;

	/// <summary>
	/// Recomputes screen corners on every call and moves the object; WrappingEnabled is not checked
	/// here.
	/// </summary>
	public void UpdateBounds() {
		
		//get screen / world boundaries for wrapping
		Vector3 z = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0));


		// Working out the corners of the screen
		bottomLeft = Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, (0 - z.z)));
		// Depth -z.z reaches world z = 0 when the camera sits at negative z.
		topRight = Camera.main.ScreenToWorldPoint (new Vector3 (Camera.main.pixelWidth, Camera.main.pixelHeight, (0 - z.z)));

		//get postion of the object this script is attached to
		float objectX = transform.position.x;
		float objectY = transform.position.y;
		float objectZ = transform.position.z;

		//get heigh and width of object
		float objectXextent = GetComponent<Collider>().bounds.extents.x;
		float objectYextent = GetComponent<Collider>().bounds.extents.y;


		//for when checking in the left/bottom
		if (objectX + objectXextent < bottomLeft.x) {
			// 0.9 keeps a sliver past the far edge so the opposite check doesn't fire next call:
			// extent 1, right edge 5 gives x = 5.9, left side 4.9.
			objectX = topRight.x + (objectXextent * 0.9f);
		}
		
		//for when checking in the right/top
		if (objectX - objectXextent > topRight.x) {
			objectX = bottomLeft.x - (objectXextent * 0.9f);
		}



		if (objectY + objectYextent < bottomLeft.y) {
			objectY = topRight.y + (objectYextent * 0.9f);
		}
		
		if (objectY - objectYextent > topRight.y) {
			objectY = bottomLeft.y - (objectYextent * 0.9f);
		}




		Vector3 newPos = new Vector3 (objectX, objectY, objectZ);
		transform.position = newPos;

	}
}
