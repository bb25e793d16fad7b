/*
 * Breaks a large asteroid when it hits anything not tagged "Asteroid". On such a hit it adds its
 * points through the GameLogicScript on WorldLogic, spawns two or three small asteroids nearby,
 * leaves an explosion and destroys itself. Otherwise it drifts at a random start speed, wraps each
 * frame and is capped at speed 15 each physics step.
 */
using UnityEngine;

public class AsteroidLargeScript : WrappingObjectScript {

	public GameObject SmallAsteroid;
	public GameObject Explosion;

	public int points;

	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Rigidbody>().velocity = new Vector3 ( Random.Range (-1f, 1f), Random.Range (-1f, 1f), 0f);
	}
	
	// Update is called once per frame
	void Update () {
		UpdateBounds ();
	}

	void OnCollisionEnter (Collision other){
		
		bool _prevented = false;
		
		// Contact with another asteroid leaves _prevented true, so asteroid-on-asteroid hits
		// neither score nor break anything.
		if (other.gameObject.tag == "Asteroid")
			_prevented = true;
		
		if(other.gameObject.tag != "Asteroid")
			_prevented = false;
		
		if(_prevented == false){
			GameObject _gameLogicGO = GameObject.Find ("WorldLogic");
			GameLogicScript _gameLogicScript = _gameLogicGO.GetComponent<GameLogicScript>();
			_gameLogicScript.AddPoints(points);

			// Two plus a value in [0, 1] rounds to 2 or 3; a value of 0.3 gives 2.3, which is 2
			// pieces, and 0.7 gives 2.7, which is 3.
			int count = Mathf.RoundToInt (2 + Random.value);

			int c = 0;
			
			while (count-- > 0) {
				c++;
				
				float x = transform.position.x + Random.value - 0.5f;
				float y = transform.position.y + Random.value - 0.5f;
				
				GameObject asteroid = Instantiate (SmallAsteroid, new Vector3(x, y, 0), Quaternion.identity) as GameObject;

				// Every piece gets its own random direction with speed at most about 1.4, and z is
				// 0.
				asteroid.GetComponent<Rigidbody>().velocity = new Vector3 ( Random.Range (-1f, 1f), Random.Range (-1f, 1f), 0f);
				
			}

			Instantiate(Explosion, transform.position, transform.rotation);
			Destroy (gameObject);
		}
	}

	void FixedUpdate () { 
		
		//Limit the maximum velocity of this Asteroid, fail-safe.
		GetComponent<Rigidbody>().velocity = Vector3.ClampMagnitude(GetComponent<Rigidbody>().velocity, 15);
		
	}
}
