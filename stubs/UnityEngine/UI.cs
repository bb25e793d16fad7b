// Stand-in for the Unity engine's UI (UnityEngine.UI): Text, Image and Button hold their state;
// nothing is drawn. The host turns a player's touch on a button into the call it is bound to.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour {
		public Color color = Color.white;
	}

	public class Button : Behaviour {
	}
}
