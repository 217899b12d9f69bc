using UnityEngine;
using System.Collections.Generic;

public class resourceController : MonoBehaviour {
	public Dictionary<Vector2,int> mHydrogenSources = new Dictionary<Vector2,int>();

	// Use this for initialization
	void Start () {
	//Populate resources randomly in the map
		int randomSources = Random.Range(1000,2000);
		mHydrogenSources.Add(new Vector2(1,1),100);
		mHydrogenSources.Add(new Vector2(-3,0),100);
		for (int i=0;i<randomSources;i++){
			int randomX = Random.Range(-40,40);
			int randomY = Random.Range(-40,40);
			// Tiles picked twice are skipped, so there are fewer sources than tries; the two fixed
			// tiles are never overwritten.
			if (!mHydrogenSources.ContainsKey( new Vector2(randomX,randomY))){
				mHydrogenSources.Add(new Vector2(randomX,randomY),100);
		}
			Debug.Log (new Vector2(randomX,randomY));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
