/*
 * Converts viewport positions of the main camera into world positions, then places the Warning
 * object just above the bottom centre of the screen.
 */
using UnityEngine;

public class ButtonAdjustScript : MonoBehaviour {

	Vector2 bottomLeft;
	Vector2 bottomRight;
	Vector2 topRight;
	Vector2 bottomMiddle;
	
	static Vector2 topR;
	
	public GameObject FireButton;
	public GameObject ThrustButton;
	public GameObject PauseButton;
	
	static float buttonScale = 0.03f;
	
	public GameObject Warning;
	

	// Use this for initialization
	void Start () {
		
		// Viewport (0,0) is the bottom-left of the screen and (1,1) is the top-right; the cast to
		// Vector2 drops z.
		bottomLeft = (Vector2)Camera.main.ViewportToWorldPoint(new Vector2(0, 0));
		
		bottomRight = (Vector2)Camera.main.ViewportToWorldPoint(new Vector3(1, 0));
		
		topRight = (Vector2)Camera.main.ViewportToWorldPoint(new Vector3(1, 1));
		
		bottomMiddle = (Vector2)Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0));
		
		// This puts the object 1.25 world units above the bottom edge, at z 5.
		Warning.transform.position = new Vector3(bottomMiddle.x, bottomMiddle.y + 1.25f, 5);
	}
}
