/*
 * A projectile that moves along its local up each frame and destroys itself after lifeTime seconds
 * or on hitting anything not tagged Projectile; it stops its audio when sound effects are off.
 */
using UnityEngine;

public class ShotScript : WrappingObjectScript {

	public float lifeTime = 0.8f;
	public float ShotSpeed = 0.1f;

	private float endOfLife;
	private GameLogicScript gLS;

	void Awake () {
		gLS = GameObject.Find("WorldLogic").GetComponent<GameLogicScript>();
		if (!gLS.SFXEnabled) {
			GetComponent<AudioSource> ().Stop ();
		}
	}
	void Start () {		
		endOfLife = Time.time + lifeTime;
	}

	void Update () {
		transform.Translate(0f, ShotSpeed * Time.deltaTime, 0f);

		if (Time.time > endOfLife) {
			Destroy(gameObject);
		}

		UpdateBounds ();
	}

	void OnCollisionEnter (Collision other)
	{
		if (other.gameObject.tag != "Projectile") {
			Destroy (gameObject);
		}
	}
}
