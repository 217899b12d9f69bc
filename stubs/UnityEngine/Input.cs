// A stand-in for the Unity engine, not Unity's code: screen, time, input and the immediate-mode GUI,
// fed by Player.
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { None, Space, Escape, F5, F6, F12, UpArrow, DownArrow, LeftArrow, RightArrow }

	public enum ScaleMode { StretchToFill }

	public static class Screen {
		public const int width = 1920, height = 1080;
		public static bool showCursor = true;
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get { return timeScale / 30f; } }
	}

	public static class Application {
		// The level replaces every object at the end of the frame.
		public static void LoadLevel (string name) { Player.level_ = name; }
	}

	public static class Debug {
		public static void Log (object message) { System.Console.Error.WriteLine (message); }
	}

	public static class Input {
		// Pixels from the bottom-left.
		public static Vector3 mousePosition { get; internal set; }
		internal static string typed_ = "";
		internal static HashSet<KeyCode> held_ = new HashSet<KeyCode> ();
		internal static KeyCode down_;
		internal static int button_ = -1;

		public static bool GetKey (KeyCode key) { return held_.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return down_ == key; }
		public static bool GetMouseButtonDown (int button) { return button_ == button; }
	}

	public enum EventType { Repaint }

	// OnGUI runs once a frame here, as the Repaint event.
	public class Event {
		public KeyCode keyCode;
		public EventType type;
		public static Event current { get { return new Event { keyCode = Input.down_, type = EventType.Repaint }; } }
	}

	// What a GUI call drew this frame: its kind, rect, and text or texture name.
	public struct Drawn {
		public string kind, text;
		public Rect rect;
		public override string ToString () { return kind + " " + rect + " " + text.Replace ("\n", "\\n"); }
	}

	public static class GUI {
		public static int depth;
		public static Color backgroundColor;

		static void Draw (string kind, Rect rect, string text) { Player.drawn.Add (new Drawn { kind = kind, rect = rect, text = text }); }

		public static void Label (Rect position, string text) { Draw ("Label", position, text); }

		public static void DrawTexture (Rect position, Texture2D image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) {
			Draw ("DrawTexture", position, image.name);
		}

		// True on the frame the left button goes down inside it.
		public static bool Button (Rect position, string text) {
			Draw ("Button", position, text);
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			return Input.GetMouseButtonDown (0) && x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
		}

		// Takes this frame's typed characters: '\b' deletes one.
		public static string TextArea (Rect position, string text, int maxLength) {
			foreach (char c in Input.typed_) {
				if (c == '\b') { if (text.Length > 0) text = text.Substring (0, text.Length - 1); }
				else if (text.Length < maxLength) text += c;
			}
			Draw ("TextArea", position, text);
			return text;
		}
	}
}
