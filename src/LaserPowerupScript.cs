/*
 * Times out a pickup. It spins one degree about its z axis every frame, starts blinking
 * flickerAtSeconds (7.5 by default) after Awake, and destroys itself after countDownSeconds (10 by
 * default).
 */
using UnityEngine;

public class LaserPowerupScript : MonoBehaviour {

	private float startTime;
	private float restSeconds;
	private float restSecondsFlicker;
	private int roundedRestSeconds;
	
	public float countDownSeconds = 10;
	public float flickerAtSeconds = 7.5f;
	
	void Awake () {
		startTime = Time.time;
	}

	void OnGUI () {
		float t = Time.time - startTime;
		restSeconds = countDownSeconds - t;
		restSecondsFlicker = flickerAtSeconds - t;
		if(restSeconds < 0){
			Die();
		}
		if(restSecondsFlicker < 0){
			// The rounded and floored values differ only in the upper half of each tenth of a
			// second. For example, at 3.02 s both give 30, so the model hides; at 3.07 s they give
			// 31 and 30, so it shows.
			if((Mathf.RoundToInt(Time.time * 10) - Mathf.FloorToInt(Time.time * 10)) == 0){
				HideModel(true);
			}else {
				HideModel(false);
			}
		}
	}
	
	void Update(){
		transform.Rotate(0, 0, 1);
	}

	void HideModel(bool bHidden){
		Renderer[] rends = GetComponentsInChildren<Renderer> ();
		foreach(Renderer r in rends){
			r.enabled = !bHidden;
		}
	}

	void Die(){
		Destroy(gameObject);
	}
	
}
