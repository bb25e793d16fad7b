/*
 * Controls the player ship. Update turns the joystick position read from WorldLogic's ButtonScript
 * into a target angle and a thrust flag, runs the powerup timers, and spawns shots or lasers while
 * fire is held. FixedUpdate caps the speed, turns the ship toward the angle and thrusts, flickers
 * the model while the ship is invulnerable, then makes its collider solid, and keeps the Shield
 * object in step with the shield flag. OnTriggerEnter collects pickups and OnCollisionEnter spends
 * the shield or kills the ship through GameLogicScript. The static Enabled flag gates all of it,
 * and Awake needs WorldLogic and PlayServicesHandlerPrefab to exist already.
 */
using UnityEngine;
public class ShipScript : WrappingObjectScript {
    /// <summary>
    /// This is the gap in seconds between single shots or single lasers; three-way shots use 0.36
    /// and three-way lasers use 0.6.
    /// </summary>
    private const float fireInterval = 0.3f;
    private GameObject joystickGO;
    private Component joystick;
    private Rigidbody rigidBody;
    private float nextShotTime;
    private float invulnerableUntil;
    public Object Shot, Laser, Shield;
    public GameObject Explosion;
    public float invulnerableTime;
    public ParticleSystem Thruster;
    private float differenceInTime;
    /// <summary>
    /// Each Enabled flag is true while a powerup lasts, and each TimerStarted flag marks that its
    /// start time is recorded. Clearing TimerStarted while the powerup is on restarts its countdown
    /// from the next Update.
    /// </summary>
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
    /// <summary>
    /// Kept equal to MaxVelocity squared by SetMaxVelocity, so FixedUpdate can compare without a
    /// square root.
    /// </summary>
    private float sqrMaxVelocity;
    private Vector3 dir = Vector3.zero;
    private float desiredAngle;
    private float startTime, multiShotStartTime, shieldStartTime, restSeconds, restSecondsFlicker, endOfLife;
    private int roundedRestSeconds;
    /// <summary>
    /// This scales every powerup: lasers and three-way shots last lifeTime * 10 seconds and the
    /// shield lasts lifeTime * 30, so 10 s and 30 s at the default of 1.
    /// </summary>
    public float lifeTime = 1f;
    public bool ThrustHit = false;

    private GameObject go;
    private bool regularShots = true;
    public bool Alive = false;
    private PlayServicesHandler ourPlayHandler;
    private float lastShotFiredTime;

    /// <summary>
    /// Because it is static, one switch stops every ship; while it is false, Update, FixedUpdate
    /// and both collision handlers do nothing.
    /// </summary>
    public static bool Enabled = true;

    private void Awake() {
        rigidBody = GetComponent<Rigidbody>();
        SetMaxVelocity(MaxVelocity);
        ourPlayHandler = GameObject.Find("PlayServicesHandlerPrefab").GetComponent<PlayServicesHandler>();
        gLS = GameObject.Find("WorldLogic").GetComponent<GameLogicScript>();
        buttonScript = gLS.gameObject.GetComponent<ButtonScript>();
    }

    // Use this for initialization
    public void Start() {

        nextShotTime = Time.time;
        // The invulnerable window starts here, at Start, and lasts invulnerableTime seconds.
        invulnerableUntil = invulnerableTime + Time.time;
        // Shots and the shield are placed from the first object tagged Player.
        go = GameObject.FindGameObjectWithTag("Player");

        // As a trigger the ship does not collide while it is invulnerable; FixedUpdate makes it
        // solid again when the window ends.
        GetComponent<Collider>().isTrigger = true;

    }

    /// <summary>
    /// This holds the fire state, set on press and cleared on release, and Update fires on each
    /// frame it is true.
    /// </summary>
    private bool fireDown = false;

    public void FireButtonHit() {
        fireDown = true;
    }

    public void FireButtonReleased() {
        fireDown = false;
    }

    // Update is called once per frame
    void Update() {
        if (Enabled == true) {
            UpdateBounds();
            dir = buttonScript.JoystickPos;
            // The threshold is on the squared length, about 0.74 in length: joystick (0, 1) gives
            // 1 and thrusts, while (0.5, 0.5) gives 0.5 and only turns.
            if (dir.sqrMagnitude > 0.55f)
            {
                ThrustHit = true;
            } else {
                ThrustHit = false;
            }
            float rad = Mathf.Atan2(dir.y, dir.x); // In radians
            float deg = rad * 180 / Mathf.PI;
            // Atan2 yields -180..180 degrees, folded into 0..360, so (0, 1) gives 90 and (0, -1)
            // gives -90, which becomes 270.
            if (deg < 0) deg = 360f + deg;
            desiredAngle = deg;

            // Lasers replace normal shots in this same frame, and LaserCountdown turns
            // regularShots back on when they expire.
            if (lasersEnabled) {
                regularShots = false;
                LaserCountdown();
            }
            if (multiShotEnabled) {
                MultiShotCountdown();
            }
            if (shieldEnabled) {
                ShieldCountdown();
            }
            if (fireDown) {
                if (regularShots) {

                    if (!multiShotEnabled && Time.time > nextShotTime) {
                        nextShotTime = Time.time + fireInterval;
                        if (go) {
                            // The spawn point is a local offset just off centre and ahead, moved
                            // into world space from go's transform.
                            Vector3 vgo = new Vector3(-0.05f, 0, 0.1f);
                            vgo = go.transform.TransformPoint(vgo);
                            GameObject newBullet = Instantiate(Shot, vgo, go.transform.rotation) as GameObject;
                            // Without this the new bullet would hit the ship it came from.
                            Physics.IgnoreCollision(newBullet.GetComponent<Collider>(), go.GetComponent<Collider>());
                            lastShotFiredTime = Time.time;
                        }
                    }
                    if (multiShotEnabled && Time.time > nextShotTime) {
                        nextShotTime = Time.time + 0.36f;
                        if (go) {
                            Vector3 vgo = new Vector3(-0.05f, 0, 0.1f);
                            Vector3 vgo2 = new Vector3(-0.3f, 0, 0.1f);
                            Vector3 vgo3 = new Vector3(0.3f, 0, 0.1f);

                            vgo = go.transform.TransformPoint(vgo);
                            vgo2 = go.transform.TransformPoint(vgo2);
                            vgo3 = go.transform.TransformPoint(vgo3);

                            GameObject newBullet = Instantiate(Shot, vgo, go.transform.rotation) as GameObject;
                            GameObject newBulletTwo = Instantiate(Shot, vgo2, go.transform.rotation) as GameObject;
                            GameObject newBulletThree = Instantiate(Shot, vgo3, go.transform.rotation) as GameObject;

                            Physics.IgnoreCollision(newBullet.GetComponent<Collider>(), go.GetComponent<Collider>());
                            Physics.IgnoreCollision(newBulletTwo.GetComponent<Collider>(), go.GetComponent<Collider>());
                            Physics.IgnoreCollision(newBulletThree.GetComponent<Collider>(), go.GetComponent<Collider>());
                            // The three bullets also ignore each other, so they do not collide as
                            // they leave side by side.
                            Physics.IgnoreCollision(newBullet.GetComponent<Collider>(),
                                newBulletTwo.GetComponent<Collider>());
                            Physics.IgnoreCollision(newBullet.GetComponent<Collider>(),
                                newBulletThree.GetComponent<Collider>());
                            Physics.IgnoreCollision(newBulletTwo.GetComponent<Collider>(),
                                newBulletThree.GetComponent<Collider>());
                            // The side bullets are turned 10 degrees each way about z, which fans
                            // the shots.
                            newBulletTwo.transform.Rotate(0, 0, -10);
                            newBulletThree.transform.Rotate(0, 0, 10);
                        }
                    }
                }
                if (lasersEnabled) {
                    if (!multiShotEnabled && Time.time > nextShotTime) {

                        nextShotTime = Time.time + fireInterval;
                        if (go) {
                            Vector3 vgo = new Vector3(-0.05f, 0, 0.1f);
                            vgo = go.transform.TransformPoint(vgo);
                            GameObject newLaserBullet = Instantiate(Laser, vgo, go.transform.rotation) as GameObject;
                            Physics.IgnoreCollision(newLaserBullet.GetComponent<Collider>(), go.GetComponent<Collider>());
                        }
                    }
                    if (multiShotEnabled && Time.time > nextShotTime) {

                        // The PlayerPrefs flag makes the achievement unlock on the first three-way
                        // laser only, across launches too.
                        if (PlayerPrefs.GetInt("GotMultiLaser") != 1) {
                            ourPlayHandler.AchievementUnlock("ACHIEVEMENT_ID_MULTI_LASER"); //Got Multi Laser
                            PlayerPrefs.SetInt("GotMultiLaser", 1);
                        }
                        nextShotTime = Time.time + 0.6f;
                        if (go) {
                            Vector3 vgo = new Vector3(-0.05f, 0, 0.1f);
                            Vector3 vgo2 = new Vector3(-0.3f, 0, 0.1f);
                            Vector3 vgo3 = new Vector3(0.3f, 0, 0.1f);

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
            } else {
                lastShotFiredTime = 0f;
            }
        }
    }//End of Update


    void HideModel(bool bHidden) {
        // This includes child renderers, so the shield flickers with the ship.
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers) {
            r.enabled = !bHidden;
        }
    }

    void FixedUpdate() {
        if (Enabled == true) {
            Vector3 velocity = rigidBody.velocity;
            // The speed cap is skipped while the game state is "ShowingPause".
            if (gLS.GameState != "ShowingPause") {
                if (velocity.sqrMagnitude > sqrMaxVelocity) {
                    // Only the direction is kept: a speed of 60 becomes 50 with the default
                    // MaxVelocity.
                    rigidBody.velocity = velocity.normalized * MaxVelocity;
                }
            }

            if (dir != Vector3.zero) {
                // The 90 degrees are subtracted because thrust pushes along local +y, so a
                // joystick angle of 90 (up) means rotation 0.
                Quaternion desiredDir = Quaternion.Euler(0, 0, desiredAngle - 90f);
                // Each step covers a fraction of the remaining turn, so turning slows as the ship
                // nears the angle.
                transform.rotation = Quaternion.Slerp(transform.rotation, desiredDir, Time.deltaTime * 2f);
                if (ThrustHit)
                {
                    if (!Thruster.isPlaying) {
                        Thruster.Play(true);
                    }
                    GetComponent<Rigidbody>().AddRelativeForce(0, ThrustPower, 0);
                } else {
                    if (Thruster.isPlaying) {
                        Thruster.Stop(true);
                    }
                }
            } else {
                if (Thruster.isPlaying) {
                    Thruster.Stop(true);
                }
            }

            if (Time.time > invulnerableUntil) {
                gameObject.GetComponent<Collider>().isTrigger = false;
                HideModel(false);
            } else {
                // The difference is 0 when the fraction of time * 10 is below one half, so the
                // model hides for 0.05 s and shows for 0.05 s in turn; at t = 1.23, 12 - 12 = 0
                // hides it, and at t = 1.27, 13 - 12 = 1 shows it.
                if (Mathf.RoundToInt(Time.time * 10f) - Mathf.FloorToInt(Time.time * 10f) == 0) {
                    HideModel(true);
                } else {
                    HideModel(false);
                }
            }

            // The method ends at the return once the Shield exists. When a shield object is
            // missing, it is spawned and parented to go, and its timer is cleared so the countdown
            // restarts from that moment.
            if (shieldEnabled) {
                if (GameObject.FindGameObjectWithTag("Shield") != null) {
                    return;
                } else {
                    shieldTimerStarted = false;
                    Vector3 vgo = new Vector3(-0.05f, -0.06f, 0f);
                    vgo = go.transform.TransformPoint(vgo);
                    GameObject shieldObj = Instantiate(Shield, vgo, go.transform.rotation) as GameObject;
                    shieldObj.transform.parent = go.transform;
                }
            } else {
                // When the shield is off, any leftover Shield object is removed.
                if (GameObject.FindGameObjectWithTag("Shield") != null) {
                    GameObject tempShield = GameObject.FindGameObjectWithTag("Shield");
                    Destroy(tempShield);
                }
            }

        }
    }//End of FixedUpdate

    void OnCollisionEnter() {
        if (Enabled == true) {
            Handheld.Vibrate();
            // The shield absorbs one hit: it is removed and the ship survives.
            if (shieldEnabled) {
                GameObject tempShield = GameObject.FindGameObjectWithTag("Shield");
                Destroy(tempShield);
                shieldEnabled = false;
                shieldTimerStarted = false;
            } else {
                // The explosion copy is made at the ship's pose before GameLogicScript handles the
                // death.
                Instantiate(Explosion, transform.position, transform.rotation);
                KillPlayer();
            }
        }
    }

    private GameLogicScript gLS;
    private ButtonScript buttonScript;

    void OnTriggerEnter(Collider other) {
        if (Enabled == true) {

            if (other.gameObject.tag == "ExtraLife") {
                GameObject theGameLogic = GameObject.Find("WorldLogic");
                GameLogicScript gScript = theGameLogic.GetComponent<GameLogicScript>();
                gScript.AddExtraLife();
                Destroy(other.gameObject);
            } else if (other.gameObject.tag == "LaserPowerup") {
                // Picking up a powerup that is already on restarts its timer rather than stacking
                // time.
                if (lasersEnabled) {
                    laserTimerStarted = false;
                }
                lasersEnabled = true;
                Destroy(other.gameObject);
            } else if (other.gameObject.tag == "MultiShotPowerup") {
                if (multiShotEnabled) {
                    multiShotTimerStarted = false;
                }
                multiShotEnabled = true;
                Destroy(other.gameObject);
            } else if (other.gameObject.tag == "ShieldPowerup") {
                if (shieldEnabled) {
                    shieldTimerStarted = false;
                }
                shieldEnabled = true;
                Destroy(other.gameObject);
            }

        }
    }



    void KillPlayer() {
        gLS.KillPlayer();
    }

    void SetMaxVelocity(float maxVelocity) {
        this.MaxVelocity = maxVelocity;
        this.sqrMaxVelocity = maxVelocity * maxVelocity;
    }

    void MultiShotCountdown() {
        if (!multiShotTimerStarted) {
            multiShotStartTime = 0;
            multiShotTimerStarted = true;
            multiShotStartTime = Time.time;
        }
        // The first call records the start, and the powerup ends on the first Update past lifeTime
        // * 10; picked up at t = 5 with lifeTime 1, it ends just after t = 15.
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
            // Normal shots come back together with the end of lasers.
            regularShots = true;
            laserTimerStarted = false;
        }
    }

    void ShieldCountdown() {
        if (!shieldTimerStarted) {
            shieldStartTime = 0;
            shieldTimerStarted = true;
            shieldStartTime = Time.time;
        }
        differenceInTime = Time.time - shieldStartTime;
        // The shield lasts three times as long as the other powerups.
        if (differenceInTime > (lifeTime * 30f)) {
            shieldEnabled = false;
            shieldTimerStarted = false;
        }
    }

    /// <summary>
    /// Both methods forward to GameLogicScript, which owns the fire button.
    /// </summary>
    public void EnableButton() {
        gLS.EnableFireButton();
    }

    public void DisableButton() {
        gLS.DisableFireButton();
    }
}
