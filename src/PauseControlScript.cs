/*
 * Freezes and restores the scene's physics. Pause records the player's velocity and each
 * asteroid's velocity and spin, puts their rigidbodies to sleep, disables the ship script and
 * destroys projectiles and explosions. Resume wakes those bodies and writes the saved values back.
 * Static flags make repeated Pause or Resume calls do nothing extra, and ResetBools returns the
 * flags to their starting values. Start must run first, because it finds the logic script and the
 * player.
 */
using UnityEngine;
using UnityEngine.UI;


public class PauseControlScript : MonoBehaviour {
  public static PauseControlScript Instance;

  GameObject player;

  Vector3[] savedAsteroidVelocity;
  Vector3[] savedAsteroidRotationalVelocity;
  public static int NumberOfAsteroids;

  GameObject[] projectiles;
  GameObject[] explosions;
  GameObject[] asteroids;
  Vector3 savedPlayerVelocity;

  public GameObject mainCam;
  public GameObject setupCam;

  public static bool foundStuff = false;
  public static bool loaded = false;
  public static bool saved = false;
  /// <summary>
  /// Starts true so that Resume skips the asteroid restore until a Pause has saved asteroid
  /// velocities.
  /// </summary>
  public static bool asteroidLoaded = true;
  public static bool asteroidSaved = false;
  GameLogicScript gLS;

  void Start() {
    gLS = GameObject.Find("WorldLogic").GetComponent<GameLogicScript>();
    player = GameObject.FindGameObjectWithTag("Player");
  }

  public static void ResetBools() {
    foundStuff = false;
    loaded = false;
    saved = false;
    asteroidLoaded = true;
    asteroidSaved = false;
  }

  void DestoryExtraStuff() {
    projectiles = GameObject.FindGameObjectsWithTag("Projectile");
    explosions = GameObject.FindGameObjectsWithTag("Explosions");

    for (int i = 0; i < projectiles.Length; i++) {
      Destroy(projectiles[i]);
    }

    for (int i = 0; i < explosions.Length; i++) {
      Destroy(explosions[i]);
    }
  }

  public void Pause() {
    if (!foundStuff) {
      // Asteroids are gathered once per pause cycle, and both arrays share their indices, so
      // Resume restores each body from its own slot.
      asteroids = GameObject.FindGameObjectsWithTag("Asteroid");
      savedAsteroidVelocity = new Vector3[asteroids.Length];
      savedAsteroidRotationalVelocity = new Vector3[asteroids.Length];
      foundStuff = true;
    }

    if (player != null) {

      if (!saved) {
        savedPlayerVelocity = player.GetComponent<Rigidbody>().velocity;
        saved = true;
        loaded = false;
        gLS.GetShipScript().enabled = false;
        player.GetComponent<Rigidbody>().Sleep();
      }


      if (!asteroidSaved) {
        for (int i = 0; i < asteroids.Length; i++) {
          // Asteroids destroyed since the scan leave null slots, and skipping them keeps the
          // indices aligned.
          if (asteroids[i] != null) {
            savedAsteroidVelocity[i] = asteroids[i].GetComponent<Rigidbody>().velocity;
            savedAsteroidRotationalVelocity[i] = asteroids[i].GetComponent<Rigidbody>().angularVelocity;
            asteroidLoaded = false;
            asteroids[i].GetComponent<Rigidbody>().Sleep();
          }
        }
        // Projectiles and explosions are removed rather than frozen, so no state is kept for them.
        DestoryExtraStuff();
        asteroidLoaded = false;
        asteroidSaved = true;
      }
    }
  }

  public void Resume() 
  {
    // Only Pause sets loaded back to false, so a second Resume in a row leaves the player alone.
    if (!loaded && player != null) 
    {
      player.GetComponent<Rigidbody>().WakeUp();
      player.GetComponent<Rigidbody>().velocity = savedPlayerVelocity;
      gLS.GetShipScript().enabled = true;
      saved = false;
      loaded = true;
    }

    if (!asteroidLoaded) 
    {

      for (int i = 0; i < asteroids.Length; i++) 
      {
        if (asteroids[i] != null) 
        {
          asteroids[i].GetComponent<Rigidbody>().WakeUp();
          asteroids[i].GetComponent<Rigidbody>().velocity = savedAsteroidVelocity[i];
          asteroids[i].GetComponent<Rigidbody>().angularVelocity = savedAsteroidRotationalVelocity[i];
        }
      }

      // Clearing foundStuff makes the next Pause rescan, picking up asteroids spawned or destroyed
      // in the meantime.
      foundStuff = false;
      asteroidSaved = false;
      asteroidLoaded = true;

    }
  }
}
