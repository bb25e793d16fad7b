/*
 * Holds a public GUIText reference; its Start and Update methods do nothing.
 */
using UnityEngine;

public class HelpTextGUIScript : MonoBehaviour {

	public GUIText gt;

	void Start () {
	}

	void Update () {
	}
}
