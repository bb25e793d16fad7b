using UnityEngine;
using TouchControlsKit;

/// <summary>
/// Plays the TouchControlsKit joystick: while its object is active and its Receiver enabled, it
/// sends the axes the player holds to the receiver's object (ButtonScript.JoystickInput).
/// </summary>
public class Joystick : MonoBehaviour {

	public Receiver target = new Receiver ();
	public Vector2 axes;

	void Update () {
		if (target.enabled && target.receiver != null) {
			Engine.Send (target.receiver, "JoystickInput", axes);
		}
	}
}

/// <summary>
/// What a touch on this object calls, as the scene's event bindings would: a click, or the
/// pointer going down and up.
/// </summary>
public class Bound : MonoBehaviour {

	public System.Action click, down, up;
}
