using UnityEngine;
using Xunit;

/// <summary>
/// One short test a job, played on Scene2 as the example builds it, through the stand-in's input.
/// </summary>
public class SceneTests {

	public SceneTests () {
		Player.Register ("Scene2", Scene2.Build);
		Player.Load ("Scene2");
	}

	static Transform Camera_ { get { return Player.Find ("Main Camera").transform; } }

	static bool Drew (string text) { return Player.drawn.Exists (d => d.text == text); }

	[Fact]
	public void Scene2Starts () {
		Player.Frame ();
		var sources = Player.Find ("Main Camera").GetComponent<resourceController> ().mHydrogenSources;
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
		Assert.Equal (6, Camera_.position.x, 3);
		Player.Point (0, 1080);
		Assert.Equal (5.8f, Camera_.position.x, 3);
		Assert.Equal (0.2f, Camera_.position.z, 3);
		Player.Wait (5);
		Assert.Equal (-4.4f, Camera_.position.x, 3);
		Assert.Equal (4, Camera_.position.z, 3);
		Player.Point (1920, 0);
		Player.Wait (5);
		Assert.Equal (8, Camera_.position.x, 3);
		Assert.Equal (-11, Camera_.position.z, 3);
		Player.Key (KeyCode.Escape, 0);
		Player.Key (KeyCode.LeftArrow, 1);
		Assert.Equal (8, Camera_.position.x, 3);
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
		GameObject before = Player.Find ("Main Camera");
		Player.Key (KeyCode.F12, 0);
		Player.Frame ();
		Assert.NotSame (before, Player.Find ("Main Camera"));
		Assert.Equal (0, Camera_.position.x, 3);
		Assert.Equal (1, Time.timeScale);
	}
}
