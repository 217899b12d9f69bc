/*
 * Holds the hydrogen total that drones deposit at fuelPoint, set to (3,-3) in Start, shows it
 * against 1000 on a top bar, and reveals the congrats object once the total passes 999.
 */
using UnityEngine;

public class shipController : MonoBehaviour {
	public float hydrogen;
	public Vector2 fuelPoint;
	bool won;
	public GameObject congrats;
	Rect terminal_;
	Texture2D terminalTex_;

	// Use this for initialization
	void Start () {
		terminalTex_ = (Texture2D)Resources.Load("GUI/terminal_back");
		fuelPoint = new Vector2(3,-3);
	}
	
	// Update is called once per frame
	void Update () {
		// The won flag keeps the reveal to a single frame, so one tileIconController is added.
		if (hydrogen>999 && !won )
		{
			congrats.GetComponent<MeshRenderer>().enabled = true;
			congrats.AddComponent<tileIconController>();
			won = true;
		}
	}

	void OnGUI(){
		terminal_ = new Rect (Screen.width/2-125,0,250,20);
		GUI.DrawTexture (terminal_,terminalTex_ ,ScaleMode.StretchToFill,true,10.0F);
		GUI.Button (new Rect (Screen.width/2-125,0,250,20),"Hydrogen deposited: "+hydrogen+"/1000");
	}
}
