/*
 * Breaks the largest asteroid when it hits anything not tagged "Asteroid". On such a hit it adds
 * its points through the GameLogicScript on the WorldLogic object, scatters small and large
 * asteroids around itself, leaves an explosion and removes itself. Until then it drifts with a
 * random start velocity and wraps through UpdateBounds each frame.
 */
using UnityEngine;

public class AsteroidHugeScript : WrappingObjectScript {

	public GameObject Explosion;
	public GameObject SmallAsteroid;
	public GameObject LargeAsteroid;

	public int points;

	// Use this for initialization
	void Start () {
		// Each axis gets a speed in [-1, 1] and z stays 0, so the asteroid moves only in the play
		// plane.
		gameObject.GetComponent<Rigidbody>().velocity = new Vector3 ( Random.Range (-1f, 1f), Random.Range (-1f, 1f), 0f);
	}
	
	// Update is called once per frame
	void Update () {
		UpdateBounds ();
	}

	void OnCollisionEnter (Collision other){
		
		bool _prevented = false;
		
		if (other.gameObject.tag == "Asteroid")
			_prevented = true;
		
		if(other.gameObject.tag != "Asteroid")
			_prevented = false;
		
		if(_prevented == false){
			GameObject _gameLogicGO = GameObject.Find ("WorldLogic");
			GameLogicScript _gameLogicScript = _gameLogicGO.GetComponent<GameLogicScript>();
			_gameLogicScript.AddPoints(points);

			// Random.value lies in [0, 1], so zero to three small asteroids appear; a value of 0.4
			// gives 1.2, which rounds to 1.
			int count = Mathf.RoundToInt (3 * Random.value);
			int c = 0;

			while (count-- > 0) {
				c++;

				// Each spawn lands within half a unit of the centre on both axes.
				float x = transform.position.x + Random.value - 0.5f;
				float y = transform.position.y + Random.value - 0.5f;

				GameObject asteroid = Instantiate (SmallAsteroid, new Vector3(x, y, 0), Quaternion.identity) as GameObject;

				asteroid.GetComponent<Rigidbody>().velocity = new Vector3 ( Random.Range (-1f, 1f), Random.Range (-1f, 1f), 0f);
				
			}

			// The +1 shift means one to three large asteroids; a value of 0.8 gives 2.6, which
			// rounds to 3.
			int count2 = Mathf.RoundToInt (2 * Random.value + 1);
			int c2 = 0;

			while (count2-- > 0) {
				c2++;
				
				float x = transform.position.x + Random.value - 0.5f;
				float y = transform.position.y + Random.value - 0.5f;
				
				GameObject asteroid2 = Instantiate (LargeAsteroid, new Vector3(x, y, 0), Quaternion.identity) as GameObject;
				
				asteroid2.GetComponent<Rigidbody>().velocity = new Vector3 ( Random.Range (-1f, 1f), Random.Range (-1f, 1f), 0f);
				
			}
			Instantiate(Explosion, transform.position, transform.rotation);
			Destroy (gameObject);
		}
	}


	/// <summary>
	/// ClampMagnitude keeps the direction and only shortens a velocity longer than 15, so (12, 12,
	/// 0), about 17 long, becomes about (10.6, 10.6, 0).
	/// </summary>
	void FixedUpdate () { 
		
		//Limit the maximum velocity of this Asteroid, fail-safe.
		GetComponent<Rigidbody>().velocity = Vector3.ClampMagnitude(GetComponent<Rigidbody>().velocity, 15);
		
	}
}
