/*
 * Destroys the smallest asteroid when it hits anything not tagged "Asteroid", adding its points
 * through the GameLogicScript on WorldLogic and leaving an explosion. It may also drop one
 * powerup, and only of a type that is not already present in the scene. Each frame it wraps
 * through UpdateBounds, and its speed is capped at 15 each physics step.
 */
using UnityEngine;

public class AsteroidSmallScript : WrappingObjectScript {

	public GameObject Explosion;

	public GameObject ExtraLife;
	public GameObject MultiShotPowerup;
	public GameObject LaserPowerup;
	public GameObject ShieldPowerup;

	public int points;

	// Use this for initialization
	void Start () {
		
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
			
			Instantiate(Explosion, transform.position, transform.rotation);
			// Destroy takes effect only after the current frame, so transform.position is still
			// valid for the powerup spawns below.
			Destroy (gameObject);
			
			// create a random powerup if there isn't already one defined
			if (GameObject.FindGameObjectsWithTag ("ExtraLife").Length == 0 && Random.Range (1, 25) == 1) {
				Instantiate(ExtraLife, transform.position, transform.rotation);
				
			} else if (GameObject.FindGameObjectsWithTag ("LaserPowerup").Length == 0 && Random.Range (1, 15) == 1) {
				Instantiate(LaserPowerup, transform.position, transform.rotation);
				
			} else if (GameObject.FindGameObjectsWithTag ("MultiShotPowerup").Length == 0 && Random.Range (1, 25) == 1) {
				Instantiate(MultiShotPowerup, transform.position, transform.rotation);
				
			} else if (GameObject.FindGameObjectsWithTag ("ShieldPowerup").Length == 0 && Random.Range (1, 20) == 1) {
				Instantiate(ShieldPowerup, transform.position, transform.rotation);
				
			}
			
		}
	}


	void FixedUpdate () { 
		
		//Limit the maximum velocity of this Asteroid, fail-safe.
		GetComponent<Rigidbody>().velocity = Vector3.ClampMagnitude(GetComponent<Rigidbody>().velocity, 15);
		
	}
}
