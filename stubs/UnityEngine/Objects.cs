// A stand-in for the Unity engine, not Unity's code: objects, components and what the scripts load,
// steer and cast against.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public class Object {
		public string name;

		public static Object Instantiate (Object original) {
			GameObject template = (GameObject)original;
			GameObject copy = new GameObject (template.name + "(Clone)");
			copy.transform.position = template.transform.position;
			copy.transform.rotation = template.transform.rotation;
			return copy;
		}

		// The object goes at the end of the frame.
		public static void Destroy (Object obj) { Player.destroyed_.Add ((GameObject)obj); }
	}

	public class GameObject : Object {
		public Transform transform;
		public int layer;
		internal List<Component> components_ = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			Player.objects.Add (this);
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components_) if (c is T) return (T)c;
			return null;
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components_.Add (c);
			Player.Send (c, "Awake");
			return c;
		}

		public Renderer renderer { get { return GetComponent<Renderer> (); } }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		// Engine components' own work, once a frame after Update.
		internal virtual void Step () { }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = new Quaternion (0, 0, 0, 1);
		public Vector3 forward { get { return rotation * new Vector3 (0, 0, 1); } }
		public Vector3 up { get { return rotation * new Vector3 (0, 1, 0); } }
	}

	public class MonoBehaviour : Component {
		internal bool started_;
		internal List<IEnumerator> routines_ = new List<IEnumerator> ();
		internal IEnumerator[] due_;

		// Runs up to the first yield at once; the rest goes on a frame at a time.
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ()) routines_.Add (routine);
		}

		public void StopAllCoroutines () { routines_.Clear (); }
	}

	public class Material {
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material ();
	}

	public class MeshRenderer : Renderer { }

	public class Rigidbody : Component {
		public void MovePosition (Vector3 position) { transform.position = position; }
	}

	// Heads straight for its destination in x/z at 3.5 units a second and stops on it; y stays.
	public class NavMeshAgent : Component {
		Vector3 destination_;
		bool going_;
		public Vector3 destination { get { return destination_; } set { destination_ = value; going_ = true; } }

		internal override void Step () {
			if (!going_) return;
			Vector3 p = transform.position;
			Vector3 way = new Vector3 (destination_.x - p.x, 0, destination_.z - p.z);
			float step = 3.5f * Time.deltaTime;
			if (way.magnitude <= step) {
				transform.position = new Vector3 (destination_.x, p.y, destination_.z);
				going_ = false;
			} else transform.position = p + way * (step / way.magnitude);
		}
	}

	// Looks straight down at 40 pixels a world unit, centred on its own x/z.
	public class Camera : Component {
		public static Camera main {
			get {
				foreach (GameObject obj in Player.objects) if (obj.GetComponent<Camera> () != null) return obj.GetComponent<Camera> ();
				return null;
			}
		}

		public Ray ScreenPointToRay (Vector3 pos) {
			Vector3 p = transform.position;
			return new Ray { origin = new Vector3 (p.x + (pos.x - Screen.width / 2) / 40f, p.y, p.z + (pos.y - Screen.height / 2) / 40f), direction = new Vector3 (0, -1, 0) };
		}

		public Vector3 WorldToScreenPoint (Vector3 pos) {
			Vector3 p = transform.position;
			return new Vector3 (Screen.width / 2 + (pos.x - p.x) * 40, Screen.height / 2 + (pos.z - p.z) * 40, p.y - pos.y);
		}
	}

	public class Texture2D : Object { }

	public static class Resources {
		// Reads Resources/ beside the program: a .png gives a Texture2D, a .prefab a template
		// GameObject outside the scene; a missing file gives null.
		public static Object Load (string path) {
			string file = Path.Combine (System.AppContext.BaseDirectory, "Resources", path);
			if (File.Exists (file + ".png")) return new Texture2D { name = Path.GetFileName (path) };
			if (!File.Exists (file + ".prefab")) return null;
			GameObject template = new GameObject (Path.GetFileName (path));
			Player.objects.Remove (template);
			return template;
		}
	}

	public static class Physics {
		// Hits the ground plane y = 0.
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			hit = new RaycastHit ();
			if (ray.direction.y >= 0) return false;
			hit.point = ray.origin + ray.direction * (ray.origin.y / -ray.direction.y);
			return true;
		}

		// An object whose layer's bit is in mask is a unit cube.
		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hit, int layerMask) {
			hit = new RaycastHit ();
			Vector3 d = end - start;
			foreach (GameObject obj in Player.objects) {
				if ((layerMask & (1 << obj.layer)) == 0) continue;
				Vector3 c = obj.transform.position;
				float near = 0, far = 1;
				float[] s = { start.x - c.x, start.y - c.y, start.z - c.z }, v = { d.x, d.y, d.z };
				for (int i = 0; i < 3 && near <= far; i++) {
					if (v[i] == 0) { if (System.Math.Abs (s[i]) > 0.5f) far = -1; continue; }
					float t1 = (-0.5f - s[i]) / v[i], t2 = (0.5f - s[i]) / v[i];
					near = System.Math.Max (near, System.Math.Min (t1, t2));
					far = System.Math.Min (far, System.Math.Max (t1, t2));
				}
				if (near <= far) {
					hit.point = start + d * near;
					return true;
				}
			}
			return false;
		}
	}
}
