/*
 * Creates every object of Scene2 directly with GameObject constructors and AddComponent, so each
 * component's Awake runs as it is added, while Start waits for the first Player frame. Build is
 * the level builder that Program and the tests register. Drone makes a bare named object at a
 * position. Nav adds a NavMeshAgent and a botControllerNav to a drone and returns the bot, so the
 * caller can set its one capability flag. Circle gives each drone its own selection circle on the
 * same spot.
 */
using UnityEngine;

/// <summary>
/// Builds Scene2 as Unity's scene would: the camera with the game's controllers, two Nav drones, the
/// classic drone and a rock.
/// </summary>
public static class Scene2 {

	public static void Build () {
		GameObject congrats = new GameObject ("Congratulations");
		congrats.AddComponent<MeshRenderer> ().enabled = false;

		GameObject camera = new GameObject ("Main Camera");
		camera.transform.position = new Vector3 (0, 10, 0);
		camera.AddComponent<Camera> ();
		camera.AddComponent<OverheadCamera> ();
		camera.AddComponent<resourceController> ();
		// The hidden Congratulations object goes to the shipController before any frame runs, so
		// it exists when Start is called.
		camera.AddComponent<shipController> ().congrats = congrats;

		Nav ("Surveyor", new Vector3 (0, 0, 0)).mCanExamine = true;
		Nav ("Harvester", new Vector3 (2, 0, 0)).mCanHarvest = true;

		GameObject rover = Drone ("Rover", new Vector3 (-2, 0, -2));
		rover.AddComponent<Rigidbody> ();
		rover.AddComponent<botController> ().mSelectionCircle = Circle ("Rover", rover);

		GameObject rock = new GameObject ("Rock");
		rock.transform.position = new Vector3 (-2, 0, 1);
		// Layer 8 matters only to Physics.Linecast, which treats the rock as a unit cube when bit
		// 8 of the mask is set.
		rock.layer = 8;
	}

	static botControllerNav Nav (string name, Vector3 position) {
		GameObject drone = Drone (name, position);
		// Facing west, as the starting facingAngle_ of -90 means.
		drone.transform.rotation = Quaternion.Euler (0, -90, 0);
		drone.AddComponent<NavMeshAgent> ();
		botControllerNav bot = drone.AddComponent<botControllerNav> ();
		bot.mName = name;
		bot.mSelectionCircle = Circle (name, drone);
		return bot;
	}

	static GameObject Drone (string name, Vector3 position) {
		GameObject drone = new GameObject (name);
		drone.transform.position = position;
		return drone;
	}

	static GameObject Circle (string name, GameObject drone) {
		GameObject circle = new GameObject (name + " circle");
		circle.transform.position = drone.transform.position;
		circle.AddComponent<MeshRenderer> ();
		return circle;
	}
}
