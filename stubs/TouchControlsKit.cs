// Stand-in for the TouchControlsKit asset's debug class, which Receiver.cs aliases as Debug.
// The joystick itself is played by the host (host/Joystick.cs).
namespace TouchControlsKit {

	public static class TCKDebug {
	}
}
