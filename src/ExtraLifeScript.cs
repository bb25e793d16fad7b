/*
 * Spins the object each frame, starts blinking its renderers once flickerAtSeconds have passed
 * since Awake, and destroys it after countDownSeconds; OnGUI does the timing checks.
 */
using UnityEngine;

public class ExtraLifeScript : MonoBehaviour
{
	private float startTime;
	private float restSeconds;
	private float restSecondsFlicker;
	private int roundedRestSeconds;
	
	public float countDownSeconds = 10.0f;
	public float flickerAtSeconds = 7.5f;
	
	void Awake()
	{
		startTime = Time.time;
	}

	void OnGUI()
	{
		float pastTime = Time.time - startTime;
		restSeconds = countDownSeconds - pastTime;
		restSecondsFlicker = flickerAtSeconds - pastTime;
		
		if(restSeconds<0.0f){
			Die ();
		}
		if(restSecondsFlicker<0.0f){
			// Hides while the fractional part of Time.time*10 is under one half, so visibility
			// toggles every 0.05 s: at 8.02 s (80.2) it is hidden, at 8.07 s (80.7) it is shown.
			if(Mathf.RoundToInt(Time.time*10.0f) - Mathf.FloorToInt(Time.time*10.0f) == 0)
			{
				HideModel(true);
			}else{
				HideModel(false);
			}
		}
	}
	
	void Update()
	{
		transform.Rotate(0f, 0f, 1f);	
	}
	
	void HideModel(bool bHidden)
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach(Renderer rendererr in renderers)
		{
	        rendererr.enabled = !bHidden;
	    }

	}
	
	void Die()
	{
		Destroy(gameObject);
	}
	
	
}
