using UnityEngine;

public class TestText : MonoBehaviour
{

		Vector3 touchPos;

		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
				GameObject playButton = GameObject.FindGameObjectWithTag ("Play Button");

				// Read only while a finger is down; without one the last touch (or zero) is used.
				if (Input.touchCount > 0)
						touchPos = Camera.main.ScreenToWorldPoint (new Vector3 (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y, 0));



				// Touch offset from the play button in world units, z forced to 0.
				GetComponent<GUIText> ().text = new Vector3 (touchPos.x - playButton.transform.position.x, touchPos.y - playButton.transform.position.y, 0) + "";

		}
}
