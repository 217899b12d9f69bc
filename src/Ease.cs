using UnityEngine;

/// <summary>
/// Easing curves for tweens: 0 at 0 and 1 at 1, slow at both ends.
/// </summary>
public static class Ease {

	public static float CubeInOut (float t) {
		if (t < 0.5f) return 4 * t * t * t;
		t -= 1;
		return 4 * t * t * t + 1;
	}

	public static float SineInOut (float t) {
		return (1 - Mathf.Cos (Mathf.PI * t)) / 2;
	}
}
