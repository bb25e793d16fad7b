/*
 * Moves a shot along its local y axis at ShotSpeed units per second. It destroys the shot lifeTime
 * seconds after Start and wraps it each frame through the inherited UpdateBounds.
 */
using UnityEngine;

public class LaserScript : WrappingObjectScript {

	public float lifeTime = 0.8f;
	public float ShotSpeed = 0.4f;
	private float endOfLife;
	private GameLogicScript gLS;

	void Awake () {
		gLS = GameObject.Find("WorldLogic").GetComponent<GameLogicScript>();
		// With sound effects off, the shot's AudioSource is stopped as soon as the shot spawns.
		if(!gLS.SFXEnabled){
			GetComponent<AudioSource>().Stop();
		}

	}

	void Start () {
		endOfLife = Time.time + lifeTime;
	}

	void Update () {
		transform.Translate(0, ShotSpeed * Time.deltaTime, 0);
		// Destroy the laser after it's lifetime has expired
		if (Time.time > endOfLife) {
			Destroy(gameObject);
		}
		UpdateBounds();
	}
}
