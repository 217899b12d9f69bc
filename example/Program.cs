using UnityEngine;

/// <summary>
/// Unity's part: loads Scene2 (F12 reloads it by name) and plays it from the commands typed on
/// standard input, one a line, each running one frame at least.
/// </summary>
public static class Program {

	public static void Main () {
		Player.Register ("Scene2", Scene2.Build);
		Player.Load ("Scene2");
		string line;
		while ((line = System.Console.ReadLine ()) != null)
		{
			string[] args = line.Trim ().Split (' ');
			bool at = args.Length > 2 && (args[0] == "mouse" || args[0].EndsWith ("click"));
			float x = at ? float.Parse (args[1]) : Input.mousePosition.x;
			float y = at ? float.Parse (args[2]) : Input.mousePosition.y;
			switch (args[0])
			{
			case "mouse":
				Player.Point (x, y);
				break;
			case "click":
				Player.Click (0, x, y);
				break;
			case "rclick":
				Player.Click (1, x, y);
				break;
			case "key":
				Player.Key ((KeyCode)System.Enum.Parse (typeof(KeyCode), args[1]), args.Length > 2 ? float.Parse (args[2]) : 0);
				break;
			case "type":
				Player.Type (line.Trim ().Substring (4).Trim ().Replace ("\\n", "\n").Replace ("\\b", "\b"));
				break;
			case "wait":
				Player.Wait (float.Parse (args[1]));
				break;
			case "look":
				Look ();
				break;
			default:
				System.Console.WriteLine ("Unknown command: " + line);
				Player.Frame ();
				break;
			}
		}
	}

	// What the last frame's GUI drew, then each object's name and position.
	static void Look () {
		Player.Frame ();
		foreach (Drawn d in Player.drawn) System.Console.WriteLine (d);
		foreach (GameObject obj in Player.objects)
		{
			bool hidden = obj.renderer != null && !obj.renderer.enabled;
			System.Console.WriteLine (obj.name + " " + obj.transform.position + (hidden ? " hidden" : ""));
		}
	}
}
