/*
 * Drives Scene2 through Player's input calls, then checks positions, renderer flags and the text
 * that the last frame's GUI drew. Camera.main maps 40 pixels to a world unit around pixel
 * (960,540), counting from the bottom-left, so pixel (960+40x, 540+40z) lies over ground tile
 * (x,z). Time moves only in frames of timeScale/30 seconds, so Wait(5) is 150 frames.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Plays Scene2 as the example builds it, through the stand-in's input.
/// </summary>
public class SceneTests {

	/// <summary>
	/// xUnit builds a new instance for each test, so each test starts from a fresh Load. Load
	/// resets the objects and the pointer but leaves static values such as Time.timeScale as the
	/// previous test left them.
	/// </summary>
	public SceneTests () {
		Player.Register ("Scene2", Scene2.Build);
		Player.Load ("Scene2");
	}

	static GameObject Find (string name) { return Player.objects.Find (o => o.name == name); }

	static bool Drew (string text) { return Player.drawn.Exists (d => d.text == text); }

	static Vector3 At (string name) { return Find (name).transform.position; }

	static bool Shown (string name) { return Find (name).renderer.enabled; }

	// A tile's pixels while the camera stays at (0,10,0).
	static void ClickTile (int button, float x, float z) { Player.Click (button, 960 + 40 * x, 540 + 40 * z); }

	/// <summary>
	/// Each '\b' deletes one character while any are left, so 200 of them clear up to 200
	/// characters before the program is appended in the same frame. Key with 0 seconds then runs
	/// one frame, and Wait(0.1f) runs three more.
	/// </summary>
	static void Execute (string program, KeyCode key) {
		Player.Type (new string ('\b', 200) + program);
		Player.Key (key, 0);
		Player.Wait (0.1f);
	}

	[Fact]
	public void Scene2Starts () {
		Player.Frame ();
		var sources = Find ("Main Camera").GetComponent<resourceController> ().mHydrogenSources;
		Assert.Equal (100, sources[new Vector2 (1, 1)]);
		Assert.Equal (100, sources[new Vector2 (-3, 0)]);
		Assert.True (sources.Count > 2);
		Assert.True (Drew ("Hydrogen deposited: 0/1000"));
		Assert.True (Drew ("(0,0)"));
		Assert.True (Drew ("openCircle"), "the pointer starts over the Surveyor");
		Assert.False (Screen.showCursor);
	}

	[Fact]
	public void PanningIsClampedAndStopsWhilePaused () {
		Player.Key (KeyCode.RightArrow, 1);
		Assert.Equal (6, Camera.main.transform.position.x, 3);
		// Pixel (0,1080) is the top-left corner, because mousePosition counts from the
		// bottom-left.
		Player.Point (0, 1080);
		Assert.Equal (5.8f, Camera.main.transform.position.x, 3);
		Assert.Equal (0.2f, Camera.main.transform.position.z, 3);
		Player.Wait (5);
		Assert.Equal (-4.4f, Camera.main.transform.position.x, 3);
		Assert.Equal (4, Camera.main.transform.position.z, 3);
		Player.Point (1920, 0);
		Player.Wait (5);
		Assert.Equal (8, Camera.main.transform.position.x, 3);
		Assert.Equal (-11, Camera.main.transform.position.z, 3);
		Player.Key (KeyCode.Escape, 0);
		// With Time.timeScale at 0, deltaTime is 0, so a second of holding the arrow leaves x at
		// 8.
		Player.Key (KeyCode.LeftArrow, 1);
		Assert.Equal (8, Camera.main.transform.position.x, 3);
	}

	[Fact]
	public void EscapePausesAndResumes () {
		Player.Key (KeyCode.Escape, 0);
		Assert.Equal (0, Time.timeScale);
		Assert.True (Drew ("pasued"));
		Assert.Contains (Player.drawn, d => d.text.Contains ("How to play"));
		Player.Key (KeyCode.Escape, 0);
		Assert.Equal (1, Time.timeScale);
		Assert.False (Drew ("pasued"));
	}

	[Fact]
	public void F12RestartsWithTimeRunning () {
		Player.Key (KeyCode.RightArrow, 1);
		Player.Key (KeyCode.Escape, 0);
		GameObject before = Find ("Main Camera");
		Player.Key (KeyCode.F12, 0);
		// A load requested during a frame replaces the objects only at the end of that frame, so
		// this frame is the rebuilt scene's first, and its Start methods run in it.
		Player.Frame ();
		Assert.NotSame (before, Find ("Main Camera"));
		Assert.Equal (0, Camera.main.transform.position.x, 3);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void SelectingOpensTheTerminalAndFollowsAnyDrone () {
		ClickTile (0, 0, 0);
		Assert.True (Shown ("Surveyor circle"));
		Assert.True (Drew ("Enter Code Here. One per line."));
		Assert.True (Drew ("openCircle"));
		ClickTile (1, 5, 5);
		Assert.False (Shown ("Surveyor circle"));
		Assert.False (Drew ("Enter Code Here. One per line."));
		Assert.True (Drew ("closedCircle"));
		ClickTile (0, 0, 0);
		ClickTile (0, -2, -2);
		Assert.True (Shown ("Rover circle"));
		Assert.False (Shown ("Surveyor circle"));
		ClickTile (0, 0, 0);
		Assert.True (Shown ("Surveyor circle"));
		Assert.False (Shown ("Rover circle"));
		// Pixel (1040,540) is ground (2,0), where the Harvester stands; (1160,740) below is (5,5),
		// where no drone stands.
		Player.Point (1040, 540);
		Player.Key (KeyCode.Space, 0);
		Assert.True (Shown ("Harvester circle"));
		Assert.False (Shown ("Surveyor circle"));
		Player.Point (1160, 740);
		Player.Key (KeyCode.Space, 0);
		Assert.False (Shown ("Harvester circle"));
	}

	[Theory]
	[InlineData ("rotate n\nmove 2", 0, 2)]
	[InlineData ("rotate ne\nmove 2", 2, 2)]
	public void ANavDroneRunsItsProgramOnce (string program, float x, float z) {
		ClickTile (0, 0, 0);
		Execute (program, KeyCode.F5);
		Player.Wait (6);
		Assert.Equal (new Vector3 (x, 0, z), At ("Surveyor"));
		Assert.Contains (Player.drawn, d => d.text.StartsWith ("Surveyor\nUnit location: X:" + x + " Y:" + z + "\nFuel: "));
		// Fifteen more seconds (450 frames) with the Surveyor unmoved show that the F5 run did not
		// repeat.
		Player.Wait (15);
		Assert.Equal (new Vector3 (x, 0, z), At ("Surveyor"));
	}

	[Fact]
	public void ANavDroneLoopsItsProgramAndShowsErrors () {
		ClickTile (0, 0, 0);
		Execute ("rotate n\nmove 1", KeyCode.F6);
		Player.Wait (5);
		Assert.Equal (new Vector3 (0, 0, 1), At ("Surveyor"));
		// Four more seconds carry it one tile further north, so the F6 program ran again.
		Player.Wait (4);
		Assert.Equal (new Vector3 (0, 0, 2), At ("Surveyor"));
		Execute ("jump 1", KeyCode.F5);
		Assert.True (Drew ("Unknown command jump"));
	}

	[Fact]
	public void TheSurveyorMarksTilesAndACommandItCantDoIsSkipped () {
		ClickTile (0, 0, 0);
		// With no source left at (0,0), the first examine marks that tile with nothingCircle.
		// Clones take their prefab's name with "(Clone)" appended.
		Find ("Main Camera").GetComponent<resourceController> ().mHydrogenSources.Remove (new Vector2 (0, 0));
		Execute ("harvest\nexamine\nmoveto 1,1\nexamine", KeyCode.F5);
		Assert.True (Drew ("This drone can't harvest"));
		Player.Wait (12);
		Assert.Equal (new Vector3 (0, 0.6f, 0), At ("nothingCircle(Clone)"));
		Player.Wait (5);
		Assert.Equal (new Vector3 (1, 0.6f, 1), At ("hydrogenCircle(Clone)"));
	}

	[Fact]
	public void TheHarvesterHarvestsAndDepositsOnlyAtTheShuttle () {
		ClickTile (0, 2, 0);
		Execute ("deposit\nmoveto 1,1\nharvest\nmoveto 3,-3\ndeposit", KeyCode.F5);
		Assert.True (Drew ("I need to be in the shuttle at (3,-3) to deposit hydrogen"));
		Player.Wait (23);
		Assert.True (Drew ("Can't harvest. This source is depleted."));
		Assert.Equal (0, Find ("Main Camera").GetComponent<resourceController> ().mHydrogenSources[new Vector2 (1, 1)]);
		Player.Wait (5);
		float hydrogen = Find ("Main Camera").GetComponent<shipController> ().hydrogen;
		Assert.True (hydrogen > 0);
		Assert.True (Drew ("Hydrogen deposited: " + hydrogen + "/1000"));
		Assert.Contains (Player.drawn, d => d.text.EndsWith ("Hydrogen: " + (200 - hydrogen)));
	}

	[Fact]
	public void MoreThan999WinsAndTheCongratulationsFadeAway () {
		Player.Frame ();
		shipController ship = Find ("Main Camera").GetComponent<shipController> ();
		ship.hydrogen = 999;
		Player.Frame ();
		Assert.False (Shown ("Congratulations"));
		ship.hydrogen = 1000;
		Player.Frame ();
		Assert.True (Shown ("Congratulations"));
		Player.Wait (25);
		// Precision 1 rounds both values to one decimal place, so an alpha of roughly 0.45 to 0.55
		// passes.
		Assert.Equal (0.5f, Find ("Congratulations").renderer.material.color.a, 1);
		Player.Wait (26);
		// Find gives null once Destroy has removed the object from Player.objects at the end of a
		// frame.
		Assert.Null (Find ("Congratulations"));
	}

	[Fact]
	public void TheRoverRepeatsItsProgramAndStopsShortOfTheRock () {
		ClickTile (0, -2, -2);
		Player.Wait (4);
		Player.Type ("move 5");
		// GUI.Button measures y from the top, so this click is at (110,150) in button rect terms.
		Player.Click (0, 110, 930);
		Player.Wait (5);
		// The Rover stops at z 0, short of the rock's unit cube, which spans z 0.5 to 1.5 at x -2.
		Assert.Equal (-2, At ("Rover").x, 3);
		Assert.Equal (0, At ("Rover").y, 3);
		Assert.Equal (0, At ("Rover").z, 3);
		// Six backspaces delete the six characters of "move 5" before the new program is typed.
		Player.Type ("\b\b\b\b\b\brotate e\nmove 1");
		Player.Click (0, 110, 930);
		Player.Wait (6.5f);
		Assert.Equal (-1, At ("Rover").x, 3);
		Assert.Equal (0, At ("Rover").z, 3);
	}
}
