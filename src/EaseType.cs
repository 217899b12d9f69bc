/*
 * Declares an enum of easing kinds and two delegates: one mapping a float to a float, one taking
 * nothing and returning bool.
 */
using UnityEngine;

public enum EaseType {
	Linear,
	QuadIn,
	QuadOut,
	QuadInOut,
	CubeIn,
	CubeOut,
	CubeInOut,
	BackIn,
	BackOut,
	BackInOut,
	ExpoIn,
	ExpoOut,
	ExpoInOut,
	SineIn,
	SineOut,
	SineInOut,
	ElasticIn,
	ElasticOut,
	ElasticInOut
}

public delegate float Easer(float t);

public delegate bool Predicate();
