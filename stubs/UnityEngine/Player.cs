// A stand-in for the Unity engine, not Unity's code, and no Unity API: the driver that loads a level
// from the builders registered with it, runs frames in Unity's order and takes input.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Player {
		public static List<GameObject> objects = new List<GameObject> ();
		// What the last frame's GUI drew.
		public static List<Drawn> drawn = new List<Drawn> ();
		internal static List<GameObject> destroyed_ = new List<GameObject> ();
		internal static string level_;
		static Dictionary<string, System.Action> levels_ = new Dictionary<string, System.Action> ();
		static GameObject over_;

		public static void Register (string name, System.Action build) { levels_[name] = build; }

		// Starts afresh: the level's objects, the pointer at the centre.
		public static void Load (string name) {
			Input.mousePosition = new Vector3 (Screen.width / 2, Screen.height / 2, 0);
			Build (name);
		}

		static void Build (string name) {
			objects.Clear ();
			over_ = null;
			levels_[name] ();
		}

		// Frames for that long at 30 a second, one at least.
		public static void Wait (float seconds) {
			for (int i = 0; i < System.Math.Max (1, (int)System.Math.Round (seconds * 30)); i++) Frame ();
		}

		public static void Point (float x, float y) {
			Input.mousePosition = new Vector3 (x, y, 0);
			Frame ();
		}

		public static void Click (int button, float x, float y) {
			Input.button_ = button;
			Point (x, y);
		}

		// Down on the first frame, held for the rest.
		public static void Key (KeyCode key, float seconds) {
			Input.down_ = key;
			Input.held_.Add (key);
			Wait (seconds);
			Input.held_.Remove (key);
		}

		public static void Type (string text) {
			Input.typed_ = text;
			Frame ();
		}

		// Mouse messages, Start, Update, engine components, coroutines, OnGUI, then Destroy and LoadLevel.
		public static void Frame () {
			List<MonoBehaviour> all = new List<MonoBehaviour> ();
			foreach (GameObject obj in objects) foreach (Component c in obj.components_) if (c is MonoBehaviour) all.Add ((MonoBehaviour)c);
			foreach (MonoBehaviour b in all) b.due_ = b.routines_.ToArray ();
			MouseMessages ();
			foreach (MonoBehaviour b in all) if (!b.started_) { b.started_ = true; Send (b, "Start"); }
			foreach (MonoBehaviour b in all) Send (b, "Update");
			foreach (GameObject obj in objects.ToArray ()) foreach (Component c in obj.components_) c.Step ();
			foreach (MonoBehaviour b in all) foreach (IEnumerator r in b.due_) Resume (b, r);
			drawn.Clear ();
			foreach (MonoBehaviour b in all) Send (b, "OnGUI");
			Input.down_ = KeyCode.None;
			Input.button_ = -1;
			Input.typed_ = "";
			foreach (GameObject obj in destroyed_) objects.Remove (obj);
			destroyed_.Clear ();
			if (level_ != null) {
				Build (level_);
				level_ = null;
			}
		}

		// To the nearest object within half a unit of the pointer's ground point that has an OnMouse method.
		static void MouseMessages () {
			GameObject over = null;
			float nearest = 0.5f;
			RaycastHit hit;
			if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit)) {
				foreach (GameObject obj in objects) {
					Vector3 way = obj.transform.position - hit.point;
					float d = (float)System.Math.Sqrt (way.x * way.x + way.z * way.z);
					if (d <= nearest && obj.components_.Exists (c => System.Array.Exists (c.GetType ().GetMethods (Flags), m => m.Name.StartsWith ("OnMouse")))) {
						over = obj;
						nearest = d;
					}
				}
			}
			if (over != over_) {
				if (over_ != null) SendAll (over_, "OnMouseExit");
				if (over != null) SendAll (over, "OnMouseEnter");
				over_ = over;
			}
			if (over_ != null) SendAll (over_, "OnMouseOver");
		}

		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static void SendAll (GameObject obj, string message) {
			foreach (Component c in obj.components_.ToArray ()) Send (c, message);
		}

		// An exception is written to the log and the frame goes on.
		internal static void Send (Component c, string message) {
			MethodInfo m = c.GetType ().GetMethod (message, Flags);
			if (m == null) return;
			try {
				m.Invoke (c, null);
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
		}

		static void Resume (MonoBehaviour b, IEnumerator routine) {
			if (!b.routines_.Contains (routine)) return;
			try {
				if (!routine.MoveNext ()) b.routines_.Remove (routine);
			} catch (System.Exception e) {
				b.routines_.Remove (routine);
				Debug.Log (e);
			}
		}
	}
}
