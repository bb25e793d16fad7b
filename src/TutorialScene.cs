/*
 * Leaves the tutorial: Language 1 loads the English game scene, and any other value loads the
 * Spanish one.
 */
using UnityEngine;

public class TutorialScene : MonoBehaviour {
	
	public void StartGame () {

		if (PlayerPrefs.GetInt ("Language") == 1) {
			Application.LoadLevel ("ReleaseSceneNew");
		}
		else{
			Application.LoadLevel ("ReleaseSceneSpanish");
		}
	}
}
