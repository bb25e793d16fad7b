/*
 * Drives the player ship from an on-screen joystick and a fire button. Update reads the stick
 * position from ButtonScript, works out a heading and a thrust flag, runs the power-up countdowns
 * and spawns shots while the button is held. FixedUpdate turns that state into rotation, force, a
 * speed clamp, the thruster effect, the spawn-invulnerability flicker and the shield object.
 * OnTriggerEnter only sets power-up flags, and the countdown methods start their timers on the
 * next Update and clear the flags when time runs out. A collision either uses up the shield or
 * spawns an explosion and passes the death to GameLogicScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipScriptJoystick : WrappingObjectScript {

	/// <summary>
	/// Prefabs instantiated for normal shots, laser shots and the shield; the spawning code reads a
	/// Collider from each clone.
	/// </summary>
	public Object Shot;
	public Object Laser;
	public Object Shield;
	public GameObject Explosion;
	/// <summary>
	/// Seconds after Start during which the ship's collider stays a trigger and the model flickers.
	/// </summary>
	public float invulnerableTime;
	public ParticleSystem Thruster;

	private GameObject joystickGO;
	private Component joystick;
	/// <summary>
	/// Minimum gap in seconds between single shots; the multi-shot spread adds 0.06 s and the
	/// multi-laser spread adds 0.3 s.
	/// </summary>
	private const float fireInterval = 0.3f;

	/// <summary>
	/// Speed cap, set through SetMaxVelocity so that sqrMaxVelocity stays its square.
	/// </summary>
	private float MaxVelocity = 50.0f;

	public float ThrustPower = 8;
	public float Force = 15;
	public float TurnSpeed = 2;
	private Vector3 dir = Vector3.zero;
	/// <summary>
	/// Update clears this on every frame that lasersEnabled is set, and LaserCountdown sets it
	/// again when lasers expire, so inside the firing block only one of the two weapon branches
	/// runs.
	/// </summary>
	private bool regularShots = true;

	private Rigidbody rigidBody;

	/// <summary>
	/// Earliest Time.time for the next shot; all four firing branches share it, so switching weapon
	/// keeps any pending cooldown.
	/// </summary>
	private float nextShotTime;
	private GameObject go;
	private float invulnerableUntil;
	public float lifeTime = 1.0f;
	private float differenceInTime;
	/// <summary>
	/// Each power-up has an enabled flag, set on pickup, and a timerStarted flag, set by its
	/// countdown on first run; clearing timerStarted makes the countdown restart its clock.
	/// </summary>
	private bool lasersEnabled = false;
	private bool multiShotEnabled = false;
	private bool laserTimerStarted = false;
	private bool multiShotTimerStarted = false;
	private bool shieldEnabled = false;
	private bool shieldTimerStarted = false;
	private float sqrMaxVelocity;
	/// <summary>
	/// Stick heading in degrees, 0 to 360 measured from +x; Update writes it and FixedUpdate reads
	/// it.
	/// </summary>
	private float desiredAngle;
	private float startTime;
	private float multiShotStartTime;
	private float shieldStartTime;
	private float restSeconds;
	private float restSecondsFlicker;
	private int roundedRestSeconds;
	private float endOfLife;

	/// <summary>
	/// Static, so it gates every instance at once; while it is false, input, physics, collisions
	/// and pickups are all ignored.
	/// </summary>
	public static bool Enabled = true;

	/// <summary>
	/// True while the stick is pushed past the thrust threshold; FixedUpdate reads it to apply
	/// force and run the thruster effect.
	/// </summary>
	public bool ThrustHit = false;

	/// <summary>
	/// Held state of the fire button, set by FireButtonHit and FireButtonReleased; Update keeps
	/// firing while it is true, paced by nextShotTime.
	/// </summary>
	private bool fireDown = false;

	private GameLogicScript gLS;
	private ButtonScript buttonScript;
	/// <summary>
	/// Time of the previous shot in the current press, used only for the interval log; 0 means no
	/// shot has been fired yet in this press.
	/// </summary>
	private float lastShotFiredTime = 0f;

	/// <summary>
	/// Caches the Rigidbody, squares the speed cap, and finds GameLogicScript and ButtonScript on
	/// the object named WorldLogic, which must exist when this runs.
	/// </summary>
	void Awake()
	{
		rigidBody = GetComponent<Rigidbody>();
		SetMaxVelocity(MaxVelocity);
		gLS = GameObject.Find("WorldLogic").GetComponent<GameLogicScript>();
		buttonScript = gLS.gameObject.GetComponent<ButtonScript>();
	}

	/// <summary>
	/// Starts the invulnerable window and makes this ship's collider a trigger, so OnCollisionEnter
	/// gets nothing until FixedUpdate turns the trigger off. All shots and the shield spawn from
	/// the Player-tagged object found here.
	/// </summary>
	public void Start () {
		nextShotTime = Time.time;
		invulnerableUntil = invulnerableTime + Time.time;
		go = GameObject.FindGameObjectWithTag ("Player");
		gameObject.GetComponent<Collider>().isTrigger = true;
	}

	public void FireButtonHit()
	{
		fireDown = true;
	}

	public void FireButtonReleased()
	{
		fireDown = false;
	}

	void Update()
	{
		if (Enabled) {
			UpdateBounds ();
			dir = buttonScript.JoystickPos;
			// Compares squared length to avoid a square root; 0.55 is a length of about 0.74. A
			// stick at (0.5, 0.5), squared 0.5, only steers, while (0.6, 0.6), squared 0.72, also
			// thrusts.
			if (dir.sqrMagnitude > 0.55f) {
				ThrustHit = true;
			} else {
				ThrustHit = false;
			}
			// Atan2 returns radians in (-π, π]; converting to degrees and adding 360 to negative
			// values maps the result to 0 to 360, so (0, -1) gives -90, stored as 270.
			var angle = Mathf.Atan2 (dir.y, dir.x);
			var degree = angle * 180 / Mathf.PI;
			if (degree < 0) {
				degree += 360;
			}
			desiredAngle = degree;

			// The countdowns run before firing so that an expired power-up is already cleared when
			// this frame chooses what to shoot.
			if (lasersEnabled) {
				regularShots = false;
				LaserCountdown ();
			}
			if (multiShotEnabled) {
				MultiShotCountdown ();
			}
			if (shieldEnabled) {
				ShieldCountdown ();
			}
			// Firing manually
				if (fireDown)
			{
				if (regularShots) {
					// Single shot: the spawn point is 0.05 units along the Player object's local
					// -x, turned into world space, and the shot ignores the ship's collider so it
					// cannot hit its own ship.
					if (!multiShotEnabled && Time.time > nextShotTime) {
						nextShotTime = Time.time + fireInterval;
						if (go) {
							Vector3 gunOffset = new Vector3 (-0.05f, 0, 0);
							gunOffset = go.transform.TransformPoint (gunOffset);
							GameObject s = Instantiate (Shot, gunOffset, go.transform.rotation) as GameObject;
							Physics.IgnoreCollision (s.GetComponent<Collider> (), go.GetComponent<Collider> ());
							if (lastShotFiredTime == 0f) {
								lastShotFiredTime = Time.time;
							} else {
								Debug.Log ("shot fired after" + (Time.time - lastShotFiredTime) + " seconds!");
								lastShotFiredTime = Time.time;
							}
						}
					}
					// Three-shot volley: a centre shot plus two at 0.3 units to either side in
					// local x. Each shot ignores the ship and the other two, the side shots are
					// turned 10 degrees each way about z, and volleys come 0.36 s apart.
					if (multiShotEnabled && Time.time > nextShotTime) {
						nextShotTime = Time.time + fireInterval+0.06f;
						if (go) {
							Vector3 gunOffset = new Vector3 (-0.05f, 0, 0);
							Vector3 gunOffset2 = new Vector3 (-0.3f, 0, 0);
							Vector3 gunOffset3 = new Vector3 (0.3f, 0, 0);
							gunOffset = go.transform.TransformPoint (gunOffset);
							gunOffset2 = go.transform.TransformPoint (gunOffset2);
							gunOffset3 = go.transform.TransformPoint (gunOffset3);
							GameObject s = Instantiate (Shot, gunOffset, go.transform.rotation) as GameObject;
							GameObject s2 = Instantiate (Shot, gunOffset2, go.transform.rotation) as GameObject;
							GameObject s3 = Instantiate (Shot, gunOffset3, go.transform.rotation) as GameObject;

							Physics.IgnoreCollision (s.GetComponent<Collider> (), go.GetComponent<Collider> ());
							Physics.IgnoreCollision (s2.GetComponent<Collider> (), go.GetComponent<Collider> ());
							Physics.IgnoreCollision (s3.GetComponent<Collider> (), go.GetComponent<Collider> ());
							Physics.IgnoreCollision (s.GetComponent<Collider> (), s2.GetComponent<Collider> ());
							Physics.IgnoreCollision (s.GetComponent<Collider> (), s3.GetComponent<Collider> ());
							Physics.IgnoreCollision (s2.GetComponent<Collider> (), s3.GetComponent<Collider> ());
							s2.transform.Rotate (0, 0, -10);
							s3.transform.Rotate (0, 0, 10);
						}
					}
				}
				if (lasersEnabled) {
					if (!multiShotEnabled && Time.time > nextShotTime) {
						nextShotTime = Time.time + fireInterval;
						if (go) {
							Vector3 gunOffset = new Vector3 (-0.05f, 0, 0);
							gunOffset = go.transform.TransformPoint (gunOffset);
							GameObject s = Instantiate (Laser, gunOffset, go.transform.rotation) as GameObject;
							Physics.IgnoreCollision (s.GetComponent<Collider> (), go.GetComponent<Collider> ());
						}
					}
					if (multiShotEnabled && Time.time > nextShotTime) {
						// Records once in PlayerPrefs that the multi-laser has been fired; reading
						// the key first avoids writing it again on every volley.
						if (PlayerPrefs.GetInt ("GotMultiLaser") != 1) {
							PlayerPrefs.SetInt ("GotMultiLaser", 1);
						}
						// Multi-laser volleys come 0.6 s apart, twice the single-shot interval.
						nextShotTime = Time.time + fireInterval + 0.3f;
						if (go) {
							Vector3 gunOffset = new Vector3 (-0.05f, 0, 0);
							Vector3 gunOffset2 = new Vector3 (-0.3f, 0, 0);
							Vector3 gunOffset3 = new Vector3 (0.3f, 0, 0);
							gunOffset = go.transform.TransformPoint (gunOffset);
							gunOffset2 = go.transform.TransformPoint (gunOffset2);
							gunOffset3 = go.transform.TransformPoint (gunOffset3);
							GameObject s = Instantiate (Laser, gunOffset, go.transform.rotation) as GameObject;
							GameObject s2 = Instantiate (Laser, gunOffset2, go.transform.rotation) as GameObject;
							GameObject s3 = Instantiate (Laser, gunOffset3, go.transform.rotation) as GameObject;

							Physics.IgnoreCollision (s.GetComponent<Collider> (), go.GetComponent<Collider> ());
							Physics.IgnoreCollision (s2.GetComponent<Collider> (), go.GetComponent<Collider> ());
							Physics.IgnoreCollision (s3.GetComponent<Collider> (), go.GetComponent<Collider> ());
							Physics.IgnoreCollision (s.GetComponent<Collider> (), s2.GetComponent<Collider> ());
							Physics.IgnoreCollision (s.GetComponent<Collider> (), s3.GetComponent<Collider> ());
							Physics.IgnoreCollision (s2.GetComponent<Collider> (), s3.GetComponent<Collider> ());
							s2.transform.Rotate (0, 0, -10);
							s3.transform.Rotate (0, 0, 10);
						}
					}
				}
			}
			else
			{
				// Releasing the button resets the log timer, so the first shot of the next press
				// is not timed against the previous press.
				lastShotFiredTime = 0f;
			}
		}
	}

	/// <summary>
	/// Turns every Renderer on this object and its children on or off; only visibility changes, and
	/// colliders stay active.
	/// </summary>
	void HideModel (bool bHidden)
	{
		// Hide renderers so we don't show the model
		Renderer[] rendererHandles = GetComponentsInChildren<Renderer>();
		foreach (Renderer rendererHandle in rendererHandles)
		{
			rendererHandle.enabled = !bHidden;
		}
	}

	// All the physics stuff goes here.
	void FixedUpdate()
	{
		if (Enabled) {
			// Add a clamp to the velocity
			// (nice to make sure the game doesn't accelerate too much)
			var velocity = rigidBody.velocity;
			// Any velocity above the cap is scaled back to MaxVelocity, keeping its direction,
			// except while GameState is ShowingPause. With a cap of 50 (square 2500), (40, 40) has
			// a square of 3200 and becomes about (35.4, 35.4).
			if (gLS.GameState!="ShowingPause" && velocity.sqrMagnitude > sqrMaxVelocity) {
				rigidBody.velocity = velocity.normalized * MaxVelocity;

			}
			if (ThrustHit) {
				if (!Thruster.isPlaying) {
					Thruster.Play (true);
				}
			} else {
				if (Thruster.isPlaying) {
					Thruster.Stop (true);
				}
			}
			if (dir != Vector3.zero) {
				// The -90 offset points the ship's local up along the stick, so a stick pushed
				// straight up (90 degrees) gives rotation 0. Slerp covers a fraction of
				// Time.deltaTime × 2 of the remaining angle each step, so the turn eases in
				// instead of snapping.
				Quaternion target = Quaternion.Euler (0, 0, desiredAngle - 90);
				transform.rotation = Quaternion.Slerp (transform.rotation, target, Time.deltaTime * 2);

				if (ThrustHit) {
					// Force acts along local up, the axis being turned toward the stick, so thrust
					// follows the current facing and can lag behind the stick while the ship
					// turns.
					GetComponent<Rigidbody> ().AddRelativeForce (0, ThrustPower, 0);
				}
			} else {
				ThrustHit = false;
			}
			// Once the window ends, the collider stops being a trigger, which lets
			// OnCollisionEnter fire. Before that, RoundToInt minus FloorToInt of Time.time × 10 is
			// 0 when the tenths fraction is below one half: 1.23 s (12.3) hides the model and 1.27
			// s (12.7) shows it, a blink every 0.1 s.
			if (Time.time > invulnerableUntil) {
				GetComponent<Collider> ().isTrigger = false;
				HideModel (false);
			} else if ((Mathf.RoundToInt ((Time.time) * 10) - Mathf.FloorToInt ((Time.time) * 10)) == 0) {
				HideModel (true);
			} else {
				HideModel (false);
			}
			// While the shield flag is on, a shield is spawned on the Player object and parented
			// to it so it follows the ship; the early return skips spawning if a Shield-tagged
			// object already exists. While the flag is off, any tagged shield is destroyed, which
			// is how an expired shield disappears.
			if (shieldEnabled) {
				Vector3 gunOffset = new Vector3 (-0.05f, -0.06f, 0);
				gunOffset = go.transform.TransformPoint (gunOffset);
				if (GameObject.FindGameObjectWithTag ("Shield") != null) {
					return;
				}
				GameObject s = Instantiate (Shield, gunOffset, go.transform.rotation) as GameObject;
				Physics.IgnoreCollision (s.GetComponent<Collider> (), go.GetComponent<Collider> ());
				// Turns off collisions between layers 9 and 10 across the whole physics scene, not
				// just for this shield.
				Physics.IgnoreLayerCollision (9, 10);
				s.transform.parent = go.transform;
			} else {
				if (GameObject.FindGameObjectWithTag ("Shield") != null) {
					GameObject shieldGO = GameObject.FindGameObjectWithTag ("Shield");
					Destroy (shieldGO);
				}
			}
		}
	}

	/// <summary>
	/// Runs only once the collider is no longer a trigger. A hit vibrates the device, then either
	/// uses up the shield (destroying it and clearing its flags, and the ship survives) or spawns
	/// the explosion and reports the death to GameLogicScript.
	/// </summary>
	void OnCollisionEnter ()
	{
		if (Enabled) {
			Handheld.Vibrate ();
			if (shieldEnabled) {
				GameObject shieldGO = GameObject.FindGameObjectWithTag ("Shield");
				Destroy (shieldGO);
				shieldEnabled = false;
				shieldTimerStarted = false;
			} else {
				Instantiate (Explosion, transform.position, transform.rotation);
				KillPlayer ();
			}
		}
	}

	void KillPlayer() {
		gLS.KillPlayer ();
	}

	void SetMaxVelocity(float maxVelocity) {
		MaxVelocity = maxVelocity;
		sqrMaxVelocity = maxVelocity * maxVelocity;
	}

	/// <summary>
	/// Each tag is checked separately. Picking up a power-up that is already active clears and sets
	/// its flags again, so its countdown restarts its clock on the next Update and the full
	/// duration begins again.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		if (Enabled) {
			if (other.gameObject.tag == "ExtraLife") {
				GameObject worldLogic = GameObject.Find ("WorldLogic");
				GameLogicScript gLS = worldLogic.GetComponent<GameLogicScript> ();
				gLS.AddExtraLife ();
				Destroy (other.gameObject);
			}
			if (other.gameObject.tag == "LaserPowerup") {
				if (lasersEnabled == true) {
					laserTimerStarted = false;
					lasersEnabled = false;
				}
				lasersEnabled = true;
				Destroy (other.gameObject);
			}
			if (other.gameObject.tag == "MultiShotPowerup") {
				if (multiShotEnabled == true) {
					multiShotTimerStarted = false;
					multiShotEnabled = false;
				}
				multiShotEnabled = true;
				Destroy (other.gameObject);
			}
			if (other.gameObject.tag == "ShieldPowerup") {
				if (shieldEnabled == true) {
					shieldTimerStarted = false;
					shieldEnabled = false;
				}
				shieldEnabled = true;
				Destroy (other.gameObject);
			}
		}
	}

	/// <summary>
	/// The timer starts on the first Update after pickup; once more than lifeTime × 10 seconds have
	/// passed (10 s at the default 1.0), the flag and the timer are cleared.
	/// </summary>
	void MultiShotCountdown() {
		if (multiShotTimerStarted == false) {
			multiShotStartTime = 0;
			multiShotTimerStarted = true;
			multiShotStartTime = Time.time;
		}

		differenceInTime = Time.time - multiShotStartTime;
		if (differenceInTime > lifeTime * 10) {
			multiShotEnabled = false;
			multiShotTimerStarted = false;
		}
	}

	/// <summary>
	/// Same pattern and the same 10 s default as the multi-shot countdown; on expiry it also sets
	/// regularShots again so normal shots resume.
	/// </summary>
	void LaserCountdown() {
		if (laserTimerStarted == false) {
			startTime = 0;
			laserTimerStarted = true;
			startTime = Time.time;
		}

		differenceInTime = Time.time - startTime;
		if (differenceInTime > lifeTime * 10) {
			lasersEnabled = false;
			regularShots = true;
			laserTimerStarted = false;
		}
	}

	/// <summary>
	/// The shield lasts lifeTime × 30 seconds (30 s by default) unless a collision uses it up
	/// first.
	/// </summary>
	void ShieldCountdown() {
		if (shieldTimerStarted == false) {
			shieldStartTime = 0;
			shieldTimerStarted = true;
			shieldStartTime = Time.time;
		}

		differenceInTime = Time.time - shieldStartTime;
		if (differenceInTime > lifeTime * 30) {
			shieldEnabled = false;
			shieldTimerStarted = false;
		}
	}

	/// <summary>
	/// Forward to GameLogicScript to enable or disable the fire button.
	/// </summary>
	public void EnableButton()
	{
		gLS.EnableFireButton ();
	}

	public void DisableButton()
	{
		gLS.DisableFireButton ();
	}
}
