using UnityEngine;

/// <summary>
/// Holds a marker model reference and does nothing else.
/// </summary>
public class markerController : MonoBehaviour {
	public GameObject mMarkerModel;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
