/*
 * Silences its audio when SFX is off and removes the object after timeOut seconds.
 */
using UnityEngine;

public class DestroyExplosionScript : MonoBehaviour {
	
	
	public float timeOut = 5.0f;
	public bool detachChildren = false;
	
	GameLogicScript gLS;
	
	void Awake ()
	{
		gLS = GameObject.Find("WorldLogic").GetComponent<GameLogicScript>();
		
		if(gLS.SFXEnabled == false){
			GetComponent<AudioSource>().Stop();
		}
		// timeOut is read here, so a change made after Awake has no effect.
		Invoke("DestroyNow", timeOut);
		
	}
	
	void DestroyNow ()
	{
		if (detachChildren) {
			// This lets children outlive this object.
			transform.DetachChildren();
		}
		DestroyObject(gameObject);
	}
}
