using UnityEngine;

public class MoveLight : MonoBehaviour {
	
	public float speed = 0.5f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Moves speed/10 units every frame, so the drift depends on frame rate.
		transform.position = new Vector3(transform.position.x + speed/10, transform.position.y, transform.position.z);
	}
}
