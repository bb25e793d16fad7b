using UnityEngine;

public class LanguageHandler : MonoBehaviour {

	/// <summary>
	/// The saved language as "1" (English) or "2" (Spanish), so it holds in later launches too.
	/// </summary>
	public static string LanguageSelected {
		get { return PlayerPrefs.GetInt ("Language").ToString (); }
	}

	public void EnglishSelected () {
		PlayerPrefs.SetInt ("Language", 1);
		Application.LoadLevel ("GooglePlayLoginScene");
	}

	public void SpanishSelected () {
		PlayerPrefs.SetInt ("Language", 2);
		Application.LoadLevel ("GooglePlayLoginSceneSpanish");
	}
}
