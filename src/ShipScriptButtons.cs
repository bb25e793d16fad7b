/*
 * Flies the player's ship from device tilt and on-screen thrust and fire buttons. FixedUpdate
 * turns accelerometer readings into `dir`, caps speed and eases the ship's rotation toward the
 * angle that Update derives from `dir`. FireButtonHit spawns one or three Shot or Laser objects,
 * and every fire path shares the `nextShotTime` cooldown. Trigger contacts with powerup tags set
 * flags, and Update runs countdowns that clear those flags after `lifeTime` times 10 or 30
 * seconds. A collision uses up an active shield, or else spawns Explosion and reports the death to
 * the GameLogicScript on "WorldLogic", and static `Enabled` gates all of this.
 */
using UnityEngine;
public class ShipScriptButtons : WrappingObjectScript
{
	/// <summary>
	/// Cooldown in seconds between single shots; the multishot paths use 0.36 for bullets and 0.6
	/// for lasers instead.
	/// </summary>
	private const float fireInterval = 0.3f;
	private Rigidbody rigidBody;
	private float nextShotTime;
	/// <summary>
	/// Time until which the Player collider stays a trigger and the model blinks; FixedUpdate
	/// compares Time.time against it.
	/// </summary>
	private float invulnerableUntil;
	public Object Shot, Laser, Shield;
	public GameObject Explosion;
	public float invulnerableTime;
	public ParticleSystem Thruster;
	/// <summary>
	/// Shared scratch value that each of the three countdowns overwrites on every call.
	/// </summary>
	private float differenceInTime;
	private bool lasersEnabled,
	             multiShotEnabled,
	             laserTimerStarted,
	             multiShotTimerStarted,
	             shieldEnabled,
	             shieldTimerStarted;
	private float MaxVelocity = 50f;
	public float ThrustPower = 8f;
	public float Force = 15f;
	public float TurnSpeed = 2f;
	private float moveX;
	private float moveY;
	/// <summary>
	/// Squared speed cap, so FixedUpdate can compare against sqrMagnitude without a square root;
	/// SetMaxVelocity keeps it in step with MaxVelocity.
	/// </summary>
	private float sqrMaxVelocity;
	private Vector3 dir = Vector3.zero;
	private float desiredAngle;
	private float startTime, multiShotStartTime, shieldStartTime, restSeconds, restSecondsFlicker,endOfLife;
	private int roundedRestSeconds;
	public float lifeTime = 1f;
	public bool ThrustHit = false;
	
	private GameObject go;
	private GameLogicScript gLS;
	private bool regularShots = true;
	private Vector2 lookAngle = Vector2.zero;
	public static bool Enabled = true;
	
	private void Awake()
	{
		gLS = GameObject.Find("WorldLogic").GetComponent<GameLogicScript>();
		rigidBody = GetComponent<Rigidbody>();
		// Fills sqrMaxVelocity from the inspector-independent default of 50 before any physics
		// step reads it.
		SetMaxVelocity(MaxVelocity);
	}
	
	// Use this for initialization
	public void Start () 
	{
		
		nextShotTime = Time.time;
		// For example, invulnerableTime 3 with Time.time 10 gives invulnerability until 13.
		invulnerableUntil = invulnerableTime + Time.time;
		go = GameObject.FindGameObjectWithTag("Player");

		// Starts as a trigger so the ship passes through things while invulnerable; FixedUpdate
		// turns it back into a solid collider once invulnerableUntil passes.
		go.GetComponent<Collider>().isTrigger = true;
		
	}

	public void FireButtonHit(){
				// Update sets regularShots to false while lasers are active, so only the laser
				// block below fires until LaserCountdown sets it back.
				if (regularShots) {
			// Both weapon blocks share nextShotTime, so if both run in one call, the first shot
			// pushes the cooldown forward and the second check fails.
			if (!multiShotEnabled && Time.time > nextShotTime) {
				nextShotTime = Time.time + fireInterval;
				if (go) {
					// The local offset goes through TransformPoint, so the spawn point follows the
					// ship's position and rotation.
					Vector3 vgo = new Vector3(-0.05f, 0, 0f);
					vgo = go.transform.TransformPoint(vgo);
					GameObject newBullet = Instantiate(Shot, vgo, go.transform.rotation) as GameObject;
					// Keeps the new bullet from colliding with the ship that fired it.
					Physics.IgnoreCollision(newBullet.GetComponent<Collider>(), go.GetComponent<Collider>());
				}
			}
			if (multiShotEnabled && Time.time > nextShotTime) {
				nextShotTime = Time.time + 0.36f;
				if (go) {
					Vector3 vgo = new Vector3(-0.05f, 0, 0f);
					// The two side bullets spawn 0.3 units to either side of the centre one.
					Vector3 vgo2 = new Vector3(-0.3f, 0, 0f);
					Vector3 vgo3 = new Vector3(0.3f, 0, 0f);
					
					vgo = go.transform.TransformPoint(vgo);
					vgo2 = go.transform.TransformPoint(vgo2);
					vgo3 = go.transform.TransformPoint(vgo3);

					GameObject newBullet = Instantiate(Shot, vgo, go.transform.rotation) as GameObject;
					GameObject newBulletTwo = Instantiate(Shot, vgo2, go.transform.rotation) as GameObject;
					GameObject newBulletThree = Instantiate(Shot, vgo3, go.transform.rotation) as GameObject;

					Physics.IgnoreCollision(newBullet.GetComponent<Collider>(), go.GetComponent<Collider>());
					Physics.IgnoreCollision(newBulletTwo.GetComponent<Collider>(), go.GetComponent<Collider>());
					Physics.IgnoreCollision(newBulletThree.GetComponent<Collider>(), go.GetComponent<Collider>());
					// Each pair of the three bullets ignores the other, so their overlapping
					// colliders cannot hit each other at spawn.
					Physics.IgnoreCollision(newBullet.GetComponent<Collider>(),
					                        newBulletTwo.GetComponent<Collider>());
					Physics.IgnoreCollision(newBullet.GetComponent<Collider>(),
					                        newBulletThree.GetComponent<Collider>());
					Physics.IgnoreCollision(newBulletTwo.GetComponent<Collider>(),
					                        newBulletThree.GetComponent<Collider>());
					// Turning the side bullets by -10 and +10 degrees about Z fans the three into
					// a spread.
					newBulletTwo.transform.Rotate(0, 0, -10);
					newBulletThree.transform.Rotate(0, 0, 10);
				}
			}
		}
		if (lasersEnabled) {
			if (!multiShotEnabled && Time.time > nextShotTime) {
				
				nextShotTime = Time.time + fireInterval;
				if (go) {
					Vector3 vgo = new Vector3(-0.05f, 0, 0f);
					vgo = go.transform.TransformPoint(vgo);
					GameObject newLaserBullet = Instantiate(Laser, vgo, go.transform.rotation) as GameObject;
					Physics.IgnoreCollision(newLaserBullet.GetComponent<Collider>(), go.GetComponent<Collider>());
				}
			}
			if (multiShotEnabled && Time.time > nextShotTime) {

				nextShotTime = Time.time + 0.6f;
				if (go) {
					Vector3 vgo = new Vector3(-0.05f, 0, 0f);
					Vector3 vgo2 = new Vector3(-0.3f, 0, 0f);
					Vector3 vgo3 = new Vector3(0.3f, 0, 0f);
					
					vgo = go.transform.TransformPoint(vgo);
					vgo2 = go.transform.TransformPoint(vgo2);
					vgo3 = go.transform.TransformPoint(vgo3);

					GameObject newBullet = Instantiate(Laser, vgo, go.transform.rotation) as GameObject;
					GameObject newBulletTwo = Instantiate(Laser, vgo2, go.transform.rotation) as GameObject;
					GameObject newBulletThree = Instantiate(Laser, vgo3, go.transform.rotation) as GameObject;

					Physics.IgnoreCollision(newBullet.GetComponent<Collider>(), go.GetComponent<Collider>());
					Physics.IgnoreCollision(newBulletTwo.GetComponent<Collider>(), go.GetComponent<Collider>());
					Physics.IgnoreCollision(newBulletThree.GetComponent<Collider>(), go.GetComponent<Collider>());
					Physics.IgnoreCollision(newBullet.GetComponent<Collider>(),
					                        newBulletTwo.GetComponent<Collider>());
					Physics.IgnoreCollision(newBullet.GetComponent<Collider>(),
					                        newBulletThree.GetComponent<Collider>());
					Physics.IgnoreCollision(newBulletTwo.GetComponent<Collider>(),
					                        newBulletThree.GetComponent<Collider>());
					newBulletTwo.transform.Rotate(0, 0, -10);
					newBulletThree.transform.Rotate(0, 0, 10);
				}
			}
		}
	}
	
	public void FireButtonReleased(){
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Enabled == true) {
			UpdateBounds ();
			// `dir` is written in FixedUpdate, so this reads the tilt from the last physics step.
			lookAngle.x = dir.x;
			lookAngle.y = dir.y;
			// Atan2 returns -180 to 180 degrees after conversion; negatives are shifted into 0 to
			// 360, so dir (0,-1) gives -90 and then 270.
			float rad = Mathf.Atan2 (lookAngle.y, lookAngle.x); // In radians
			float deg = rad * 180 / Mathf.PI;
			if (deg < 0)
				deg = 360f + deg;
			desiredAngle = deg;
			if (lasersEnabled) {
				// The laser countdown starts on the first Update after pickup, not at the pickup
				// itself.
				regularShots = false;
				LaserCountdown ();
			}
			if (multiShotEnabled) {
				MultiShotCountdown ();
			}
			if (shieldEnabled) {
				ShieldCountdown ();
			}
		}
	}//End of Update
	
	
	void HideModel( bool bHidden )
	{
		// Toggles every renderer on this object and its children; the blink effect in FixedUpdate
		// is built on this.
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach( Renderer r in renderers )
			r.enabled = !bHidden;
	}
	
	
	void FixedUpdate()
	{
		if (Enabled == true) {
			Vector3 velocity = rigidBody.velocity;
			// The speed cap is skipped while GameState is "ShowingPause".
			if (gLS.GameState != "ShowingPause")
			{
				if (velocity.sqrMagnitude > sqrMaxVelocity)
				{
					// Keeps the direction and rescales the speed, so a speed of 60 becomes exactly
					// MaxVelocity, which is 50 by default.
					rigidBody.velocity = velocity.normalized * MaxVelocity;
				}
			}
			// Dead zone of 0.1: a reading inside it leaves moveX unchanged, so the last tilt
			// beyond the zone keeps steering.
			if (Input.acceleration.y > 0.1 || Input.acceleration.y < -0.1)
			{
				moveX = Input.acceleration.y;
			}
			if(Input.acceleration.x > 0.1 || Input.acceleration.x < -0.1)
			{
				moveY = Input.acceleration.x;
			}
			// The two swaps cancel, so dir.x comes from acceleration.x and dir.y from
			// acceleration.y.
			dir.x = moveY;
			dir.y = moveX;
			if (ThrustHit)
			{
				if (!Thruster.isPlaying) {
					Thruster.Play (true);
				}
			} else {
				if (Thruster.isPlaying) {
					Thruster.Stop (true);
				}
			}
			if (ThrustHit)
			{
				Debug.Log ("Thrust IS HITTTTT");
				// Pushes along the ship's local Y on every physics step while ThrustHit stays set.
				GetComponent<Rigidbody> ().AddRelativeForce (0, ThrustPower, 0);
			}
			if (dir != Vector3.zero)
			{
				// The -90 offset means a tilt straight along +Y (90 degrees) gives zero rotation.
				Quaternion desiredDir = Quaternion.Euler(0,0,desiredAngle - 90f);
				// Slerp moves only part of the way each step, so the ship turns smoothly toward
				// the target instead of snapping to it.
				transform.rotation = Quaternion.Slerp(transform.rotation, desiredDir, Time.deltaTime * 2f);
			} 
	
			if (Time.time > invulnerableUntil)
			{
				go.GetComponent<Collider>().isTrigger = false;
				HideModel( false );
			}
			else
			{
				// Round minus floor of time*10 is 0 when the tenths' fraction is below 0.5, so the
				// model toggles every 0.05 s: at 1.23 it is hidden (12-12), at 1.26 it is shown
				// (13-12).
				if (Mathf.RoundToInt(Time.time * 10f) - Mathf.FloorToInt(Time.time * 10f) == 0)
				{
					HideModel( true );
				}
				else
				{
					HideModel( false );
				}
			}
	
			if (shieldEnabled) {
				Vector3 vgo = new Vector3(-0.05f, -0.06f, 0f);
				vgo = go.transform.TransformPoint(vgo);
				// Allows only one Shield-tagged object at a time; the early return skips nothing,
				// because this is the last block.
				if (GameObject.FindGameObjectWithTag("Shield") != null) {
					return;
				} else {
					GameObject shieldObj = Instantiate(Shield, vgo, go.transform.rotation) as GameObject;
					Physics.IgnoreCollision(shieldObj.GetComponent<Collider>(), go.GetComponent<Collider>());
					Physics.IgnoreLayerCollision(9, 10);
					// Parenting makes the shield move and turn with the Player object.
					shieldObj.transform.parent = go.transform;
				}
			} else {
				// Once the flag clears, from the countdown or a hit, any remaining shield object
				// is removed.
				if (GameObject.FindGameObjectWithTag("Shield") != null) {
					GameObject tempShield = GameObject.FindGameObjectWithTag("Shield");
					Destroy(tempShield);
				}
			}
		}
		
    }//End of FixedUpdate
	void OnCollisionEnter()
	{
		if (Enabled == true) {
		// Vibrates on every collision while enabled, whether or not a shield absorbs it.
		Handheld.Vibrate ();
		if (shieldEnabled) {
			GameObject tempShield = GameObject.FindGameObjectWithTag("Shield");
			Destroy(tempShield);
			shieldEnabled = false;
			// Clearing the timer flag lets a later shield pickup start a fresh 30-second
			// countdown.
			shieldTimerStarted = false;
		} else {
			Instantiate(Explosion,transform.position,transform.rotation);
			KillPlayer();
		}
		}
	}
	void KillPlayer()
	{
		gLS.KillPlayer();
	}
	void SetMaxVelocity(float maxVelocity)
	{
		this.MaxVelocity = maxVelocity;
		this.sqrMaxVelocity = maxVelocity * maxVelocity;
	}

	void OnTriggerEnter(Collider other)
	{
		if (Enabled == true) {
		// Each tag is checked on its own, and each pickup object is destroyed once its effect is
		// applied.
		if (other.gameObject.tag == "ExtraLife") {
			GameObject theGameLogic = GameObject.Find ("WorldLogic");
			GameLogicScript gScript = theGameLogic.GetComponent<GameLogicScript> ();
			gScript.AddExtraLife ();
			Destroy (other.gameObject);
		}
		if (other.gameObject.tag == "LaserPowerup") {
			// A second pickup while lasers are active does not restart the timer, because
			// laserTimerStarted stays true.
			lasersEnabled = true;
			Destroy (other.gameObject);
		}
		if (other.gameObject.tag == "MultiShotPowerup") {
			multiShotEnabled = true;
			Destroy (other.gameObject);
		}
		if (other.gameObject.tag == "ShieldPowerup") {
			shieldEnabled = true;
			Destroy (other.gameObject);
		}
	} 
}
	/// <summary>
	/// Records its start time on the first call after enabling; with lifeTime 1, multishot ends
	/// once more than 10 s have passed.
	/// </summary>
	void MultiShotCountdown() {
		if (!multiShotTimerStarted) {
			multiShotStartTime = 0;
			multiShotTimerStarted = true;
			multiShotStartTime = Time.time;
		}
		differenceInTime = Time.time - multiShotStartTime;
		if (differenceInTime > (lifeTime * 10f)) {
			multiShotEnabled = false;
			multiShotTimerStarted = false;
		}
	}
	void LaserCountdown() {
		if (!laserTimerStarted) {
			startTime = 0;
			laserTimerStarted = true;
			startTime = Time.time;
		}
		differenceInTime = Time.time - startTime;
		if (differenceInTime > (lifeTime * 10f)) {
			lasersEnabled = false;
			regularShots = true;
			laserTimerStarted = false;
		}
	}
	/// <summary>
	/// Same pattern with a factor of 30, so with lifeTime 1 the shield lasts just over 30 s unless
	/// a collision uses it up first.
	/// </summary>
	void ShieldCountdown()
	{
		if (!shieldTimerStarted) {
			shieldStartTime = 0;
			shieldTimerStarted = true;
			shieldStartTime = Time.time;
		}
		differenceInTime = Time.time - shieldStartTime;
		if (differenceInTime > (lifeTime * 30f)) {
			shieldEnabled = false;
			shieldTimerStarted = false;
		}
	}
}
