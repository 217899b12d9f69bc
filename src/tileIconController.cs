using UnityEngine;

public class tileIconController : MonoBehaviour {
	public float timer_=50;
	float timerBase_;

	// Use this for initialization
	void Start () {
		// Keeps the starting time so alpha fades from 1 to 0.
		timerBase_ = timer_;
	}
	
	// Update is called once per frame
	void Update () {
		if (timer_>0)
		{
			timer_-=Time.deltaTime;
			Color color_ = gameObject.renderer.material.color;
			// With 50 seconds, after 25 the alpha is 0.5.
			color_.a = timer_/timerBase_;
			gameObject.renderer.material.color = color_;

		} else {
			Destroy(gameObject);
		}
	}
}
