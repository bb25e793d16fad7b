/*
 * Each frame, sets this GUIText to a hit or no-hit message, depending on whether the first touch's
 * world position falls near the object tagged "Play Button".
 */
using UnityEngine;

public class TestText2 : MonoBehaviour
{

		Vector3 touchPos;

		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{

				// touchPos keeps its last value while no finger is down, so the no-hit text then
				// shows the previous y.
				if (Input.touchCount > 0)
						touchPos = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
				GameObject playButton = GameObject.FindGameObjectWithTag ("Play Button");
				if (Input.touchCount > 0) {
						// The hit box is open: the y offset must be within 0.5 and the x offset
						// within 1.0, so an offset of (0.8, 0.3) hits and (1.0, 0) misses.
						if (touchPos.y - playButton.transform.position.y < 0.5) {
								if (touchPos.y - playButton.transform.position.y > -0.5) {
										if (touchPos.x - playButton.transform.position.x < 1.0) {
												if (touchPos.x - playButton.transform.position.x > -1.0) {
														GetComponent<GUIText> ().text = "HIT!: " + touchPos.y;
												} else {
														GetComponent<GUIText> ().text = "no hit: " + touchPos.y;
												}
										} else {
												GetComponent<GUIText> ().text = "no hit: " + touchPos.y;
										}
								} else {
										GetComponent<GUIText> ().text = "no hit: " + touchPos.y;
								}
						} else {
								GetComponent<GUIText> ().text = "no hit: " + touchPos.y;
						}	

				} else {
						GetComponent<GUIText> ().text = "no hit: " + touchPos.y;
				}




		}
}
