/*
 * Pushes the Rigidbody across the x–z plane; axis.y drives world z.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class MoveObject : MonoBehaviour {
	
	public void Move(Vector2 axis) {
		GetComponent<Rigidbody>().AddForce(new Vector3(axis.x, 0, axis.y) * Time.deltaTime * 1000);
	}
}
