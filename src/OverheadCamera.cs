/*
 * Drives an overhead camera and a custom on-screen cursor. Each frame it scrolls Camera.main along
 * x and z when the cursor touches a screen edge or an arrow key is held, then clamps the camera to
 * a fixed box. Escape toggles a pause menu by setting Time.timeScale to 0 or 1. OnGUI draws either
 * the cursor with the ground coordinate under it, or the pause panel with instructions.
 */
using UnityEngine;
using System.Collections.Generic;

public class OverheadCamera : MonoBehaviour
{

	Rect cursor_ = new Rect (Screen.width / 2, Screen.height / 2, 30, 30);
	Rect fullScreen_ = new Rect (0, 0, Screen.width, Screen.height);
	float mouseSensitivity_ = 20.0f;
	float scrollSpeed_ = 0.2f;
	float scrollBoundary_ = 0.05f;
	Texture2D cursorTex_;
	Texture2D cursorTexSelect_;	
	Rect terminal_;
	Texture2D terminalTex_;
	Rect paused_;
	Texture2D pausedTex_;
	Texture2D intro_;
	Texture2D instructions;
	bool menu_;
	List<GameObject> markers_ = new List<GameObject>();
	GameObject selectedBot_;
	/// <summary>
	/// Public and only read here: true selects the open-circle cursor and stops right-click or
	/// Space from clearing the selection.
	/// </summary>
	public bool mMouseOver;

	void Awake()
	{
		Screen.showCursor = false;
		cursorTex_ = (Texture2D)Resources.Load ("GUI/closedCircle");
		cursorTexSelect_ = (Texture2D)Resources.Load ("GUI/openCircle"); 
		terminalTex_ = (Texture2D)Resources.Load ("GUI/terminal_back");
		pausedTex_ = (Texture2D)Resources.Load ("GUI/pasued");
		selectedBot_ = null;
	}

	void Start()
	{
		// Time.timeScale is global, so without this a restart with F12 from the pause menu would
		// begin frozen.
		Time.timeScale = 1f;
	}

	void Update()
	{
		// Input.mousePosition has its origin at bottom-left and GUI rects at top-left, so y is
		// flipped. Subtracting 12.5 centres the 25-pixel cursor, e.g. a mouse at (100,50) on a
		// 600-high screen gives a rect at (87.5,537.5).
		cursor_ = new Rect (Input.mousePosition.x - 12.5f, Screen.height - Input.mousePosition.y - 12.5f, 25, 25);

		// The exact comparison holds because this class only ever sets timeScale to 0 or 1.
		if (Time.timeScale == 1) 
		{
		// Movement is 0.2 per frame with no deltaTime, so scroll speed follows the frame rate.
		// Within each axis the else-if means left or up wins over right or down.
		if (cursor_.x <= 1 || Input.GetKey(KeyCode.LeftArrow)) 
		{
			Camera.main.transform.position = new Vector3 (Camera.main.transform.position.x - scrollSpeed_, Camera.main.transform.position.y, Camera.main.transform.position.z);			
		} 
		else if (cursor_.x >= Screen.width - 20 || Input.GetKey(KeyCode.RightArrow)) 
		{
			Camera.main.transform.position = new Vector3 (Camera.main.transform.position.x + scrollSpeed_, Camera.main.transform.position.y, Camera.main.transform.position.z);
		}

		if (cursor_.y <= 1 || Input.GetKey(KeyCode.UpArrow)) 
		{
			Camera.main.transform.position = new Vector3 (Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + scrollSpeed_);
		} 
		else if (cursor_.y >= Screen.height - 20 || Input.GetKey(KeyCode.DownArrow)) 
		{
			Camera.main.transform.position = new Vector3 (Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z - scrollSpeed_);
		}
		}
		// Clamping runs even while paused, keeping x within -4.4 to 8 and z within -11 to 4.
		if(Camera.main.transform.position.x > 8)
		{
			Camera.main.transform.position = new Vector3(8, Camera.main.transform.position.y, Camera.main.transform.position.z);
		}
		if(Camera.main.transform.position.x < -4.4f)
		{
			Camera.main.transform.position = new Vector3(-4.4f, Camera.main.transform.position.y, Camera.main.transform.position.z);
		}
		if(Camera.main.transform.position.z > 4)
		{
			Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 4);
		}
		if(Camera.main.transform.position.z < -11)
		{
			Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -11f);
		}

		if (Input.GetMouseButtonDown (1) || Input.GetKeyDown(KeyCode.Space)) 
		{
			if(!mMouseOver) setSelectedBot(null);
		} 
		
		if (Input.GetKeyDown (KeyCode.F12)) 
		{
			Application.LoadLevel("Scene2");
		} 
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(menu_)
			{
				Time.timeScale = 1;
				menu_ = false;
			}
			else{Time.timeScale = 0; menu_ = true;}
		}
	}

	/// <summary>
	/// Clears selected_ on the previous bot, checking botControllerNav first and falling back to
	/// botController. It does not set the new bot's flag.
	/// </summary>
	public void setSelectedBot(GameObject bot)
	{
		if (selectedBot_ != null && selectedBot_.GetComponent<botControllerNav> () != null) 
		{selectedBot_.GetComponent<botControllerNav> ().selected_ = false;}
		else if (selectedBot_ != null) 
		{selectedBot_.GetComponent<botController> ().selected_ = false;}
		selectedBot_ = bot;

	}

	void OnGUI()
	{
		if (!menu_) 
		{
			// Negative depth draws this GUI above GUI with higher depth.
			GUI.depth = -10;
			if (mMouseOver == true) GUI.DrawTexture (cursor_, cursorTexSelect_, ScaleMode.StretchToFill, true, 10.0f);
			else GUI.DrawTexture (cursor_, cursorTex_, ScaleMode.StretchToFill, true, 10.0f);

			RaycastHit hit = new RaycastHit ();
			// Rays from the pointer into the scene and labels the hit's rounded x and z, 10 pixels
			// right of the pointer.
			if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit)) 
			{
				GUI.Label (new Rect (Input.mousePosition.x + 10, Screen.height - Input.mousePosition.y, 100, 50), "(" + Mathf.Round (hit.point.x) + "," + Mathf.Round (hit.point.z) + ")");
			}
		} 
		else 
		{
			// Centres a 500 by 200 panel; the terminal strip is fixed at 240 by 1080.
			paused_ = new Rect (Screen.width / 2 - 250, Screen.height / 2 - 100, 500, 200);
			GUI.DrawTexture(paused_, pausedTex_, ScaleMode.StretchToFill, true, 10.0f);
			terminal_ = new Rect (0, 0, 240, 1080);
			GUI.DrawTexture (terminal_, terminalTex_, ScaleMode.StretchToFill, true, 10.0f);
			GUI.Label (new Rect (10, 10, 200, 350), "Hey! \n\nWe landed in this crater. Sensors show it is high in hydrogen. We're not going to risk stepping out.. use the drones to survey the area. If you find hydrogen get the harvestor to collect it then bring it back to the ship.\n\nHow to play:\nClick a robot and program it with the simple commands. One command per line.\n\nPress ESCape to resume or F12 to restart the game. There is no syntax checking so be mindful of extra spaces especially around commas!");
		}
	}
}
