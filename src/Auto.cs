using UnityEngine;
using System.Collections;

/// <summary>
/// Tweens run as coroutines: each eases from where the transform is to the target over that many
/// seconds of game time, lands exactly on the target, then calls onDone.
/// </summary>
public static class Auto {

	public static IEnumerator RotateTo (Transform transform, Quaternion rotation, float seconds, Easer ease, System.Action onDone) {
		Quaternion start = transform.rotation;
		for (float t = 0; t < seconds; t += Time.deltaTime)
		{
			transform.rotation = Quaternion.Lerp (start, rotation, ease (t / seconds));
			yield return null;
		}
		transform.rotation = rotation;
		onDone ();
	}

	// Moves through the object's Rigidbody.
	public static IEnumerator MoveToRigid (Transform transform, Vector3 position, float seconds, Easer ease, System.Action onDone) {
		Rigidbody body = transform.GetComponent<Rigidbody> ();
		Vector3 start = transform.position;
		for (float t = 0; t < seconds; t += Time.deltaTime)
		{
			body.MovePosition (Vector3.Lerp (start, position, ease (t / seconds)));
			yield return null;
		}
		body.MovePosition (position);
		onDone ();
	}
}
