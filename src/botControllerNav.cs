/*
 * Interprets a typed program for a navmesh-driven drone that moves, turns, and examines, harvests
 * or deposits hydrogen. OnGUI edits the code and sets needsReboot_, loop_ and stop_; Update
 * reparses via rebootBot, waits out commandTimer_, detects arrival of NavMeshAgent moves and
 * starts the command at currentCommand_. A command ends by clearing performingCommand_, usually
 * advancing the index and setting a pause; harvest and deposit leave the index in place so they
 * repeat each pause until done. Hydrogen tiles come from the camera's resourceController and
 * deposits go to its shipController.
 */
using UnityEngine;
using System.Collections.Generic;

public class botControllerNav : MonoBehaviour {
	public struct BotCommand{
		public string command;
		public string value;
	}

	public bool selected_;
	
	public GameObject mSelectionCircle;
	public string mName;
	public string botCode_= string.Empty;
	string verifyCommands = "move\nrotate";


	/// <summary>
	/// Inspector flags checked by performCommand; a drone without them reports an error and skips
	/// the command after a 5 second pause.
	/// </summary>
	public bool mCanHarvest;
	public bool mCanExamine;

	List<BotCommand> botCommands_= new List<BotCommand>();
	List<BotCommand> botCommandsCompleted_= new List<BotCommand>();
	int currentCommand_ = 0;
	bool performingCommand_;
	bool needsReboot_;
	Vector2 coords_;
	int wallsLayer_=256;
	int resourcesLayer_ = 512;
	float facingAngle_ = -90;
	bool diagonal;
	bool moving_;
	bool loop_;
	Vector3 moveDestination_;
	bool stop_;
	float fuel_ = 100;
	float commandTimer_ = 0;
	resourceController resources_ ;
	string errorMsg_;
	float errorTimer_;
	bool examineComplete_;
	int hydrogenContent_ = 100;
	int hydrogenCapacity_ = 400;
	Rect terminal_;
	Texture2D terminalTex_;

	// Use this for initialization
	void Start () {
		mSelectionCircle.GetComponent<MeshRenderer>().enabled = false;

		resources_ = Camera.main.GetComponent<resourceController>();
		coords_ = new Vector2(transform.position.x,transform.position.z);
		rebootBot();
		terminalTex_ =  (Texture2D)Resources.Load("GUI/terminal_back");
	}
	
	// Update is called once per frame
	void Update () {
	 
		// While the pause runs, arrival checks and new commands wait; reboot and selection below
		// still run each frame.
		if (commandTimer_>0)
		{
			commandTimer_-=Time.deltaTime;
		} else {
			if (moving_)
			{
				// Fuel falls by a fixed amount each frame spent moving, plus a smaller amount each
				// frame a command runs.
				fuel_-=0.01f;
				//stop at the next square
				Vector3 current = transform.position;
				current.y = 0; //correct for offset. Don't want to check the height Y (I don't think)
				Vector3 distance = current-moveDestination_;
				Debug.Log (distance.magnitude +" "+ current + " "+moveDestination_);
				// Arrival counts within 0.3 units on the ground plane; the next command then waits
				// 10 seconds.
				if (distance.magnitude<=0.3f)
				{
					performingCommand_ = false;
					moving_ = false;
					currentCommand_++;
					commandTimer_=10;
				}
			}
			if (performingCommand_)
			{
				fuel_-=0.001f;
			}


			if (performingCommand_==false && stop_==false)
			{
				
				if (botCommands_.Count>0)
				{
					if (currentCommand_>=botCommands_.Count && loop_)
					{
						currentCommand_ = 0;
					}
					else if (currentCommand_>=botCommands_.Count &&!loop_){
						// Execute Once ends here: stop_ halts further commands and the index
						// rewinds for the next run.
						stop_ =true;
						currentCommand_ = 0;
					}
					if (!stop_)
					{
						performingCommand_ = true;
						Debug.Log ("Performing " + botCommands_[currentCommand_].command);
						performCommand(botCommands_[currentCommand_]);
					}
				} 
			}
		}
		// Unlike the command block, this runs even mid-command, since rebootBot cancels whatever
		// is in progress.
		if (needsReboot_==true)
		{
			Debug.Log ("rebooting");
			rebootBot();
			needsReboot_ = false;
		}
		if (selected_)
		{
			mSelectionCircle.GetComponent<MeshRenderer>().enabled = true;
		} else {
			mSelectionCircle.GetComponent<MeshRenderer>().enabled = false;
		}
		//round the bot's x y to tile grid
		coords_ = new Vector2 (Mathf.Round(transform.position.x), Mathf.Round(transform.position.z));
	}

	void rebootBot(){
		//reset runtime variables
		StopAllCoroutines();
		botCommands_.Clear();
		performingCommand_ = false;
		moving_ = false;
		// Sending the agent to where it stands halts a move in progress.
		GetComponent<NavMeshAgent>().destination = transform.position;

		//Process the text into commands
		string[] lines = botCode_.Split('\n');
		foreach (string command in lines)
		{
			string[] args = command.Split(' ');
			if (args.Length > 1){


				BotCommand cmd = new BotCommand();
				cmd.command = args[0];
				cmd.value = args[1];
				botCommands_.Add(cmd);
			} else {
				//fill empty values with a default value to prevent errors
				BotCommand cmd = new BotCommand();
				cmd.command = args[0];
				cmd.value = "0";
				botCommands_.Add(cmd);
			}
		}
		currentCommand_ = 0;
	}

	void performCommand(BotCommand command)
	{
		switch (command.command)
		{
		case "move":
			moveBot(command.value);
			break;
		// moveto and move share moveBot, which picks the mode from whether the value has a comma.
		case "moveto":
			moveBot(command.value);
			break;
		case "rotate":
			rotateBot(command.value);
			break;
		case "find":
			findBot(command.value);
			break;
		// stop sets stop_ but leaves performingCommand_ set; the Resume button in OnGUI completes
		// it.
		case "stop":
			stop_ = true;
			break;
		case "deposit":
			if (mCanHarvest)
			{
				botDeposit(command.value);
			} else {
				botError("This drone can't deposit");
				currentCommand_++;
				commandTimer_ =5;
				performingCommand_ = false;
			}
			break;
		case "examine":
			if (mCanExamine)
			{
				botExamine(command.value);
			} else {
				botError("This drone can't examine");
				currentCommand_++;
				commandTimer_ =5;
				performingCommand_ = false;
			}
			break;
		case "harvest":
			if (mCanHarvest)
			{
				botHarvest(command.value);
			} else {
				botError("This drone can't harvest");
				currentCommand_++;
				commandTimer_ =5;
				performingCommand_ = false;
			}
			break;
		default:
			botError("Unknown command "+command.command);
			break;
		}
	}

	/// <summary>
	/// The message is drawn above the drone by OnGUI until errorTimer_ runs out, 5 seconds.
	/// </summary>
	void botError(string message){
		errorMsg_ = message;
		errorTimer_ = 5;
	}

	/// <summary>
	/// Moves 10 units per call from the current tile's source into the tank without advancing, so
	/// with the 2 second pause the same harvest repeats; the call that finds the source at 0 or the
	/// tank full advances. E.g. a source of 100 into a tank of 100 takes 10 calls, and the eleventh
	/// advances.
	/// </summary>
	void botHarvest(string query){
		Vector2 currentTile = new Vector2 (coords_.x,coords_.y);
		//is there hydrogen here?
		if (resources_.mHydrogenSources.ContainsKey(currentTile))
		{
			//try to harvest
			if (resources_.mHydrogenSources[currentTile]>0 && hydrogenContent_<hydrogenCapacity_ )
			{
				resources_.mHydrogenSources[currentTile] -=10;
				hydrogenContent_+=10;
			}
			else {
				currentCommand_++;
			}
		}
		// Checked after adding, so the call that fills the tank already shows this.
		if (hydrogenContent_>=hydrogenCapacity_)
		{
			botError ("Tanks are full. I need to deposit at the shuttle");
		}
		if (resources_.mHydrogenSources.ContainsKey(currentTile) && resources_.mHydrogenSources[currentTile]<=0)
		{
			botError ("Can't harvest. This source is depleted.");
		}
		performingCommand_= false;
		commandTimer_ =2;

	}

	/// <summary>
	/// coords_ is rounded, so the drone must stand exactly on the ship's fuelPoint; each call moves
	/// 10 units and repeats like harvest until the tank is empty.
	/// </summary>
	void botDeposit(string query){
		shipController ship = Camera.main.GetComponent<shipController>();
		if (coords_==ship.fuelPoint)
		{
			if (hydrogenContent_>0)
			{
				ship.hydrogen +=10;
				hydrogenContent_-=10;
			} else {
				currentCommand_++;
			}
		} else {
			botError("I need to be in the shuttle at (3,-3) to deposit hydrogen");
			currentCommand_++;
		}
		performingCommand_ = false;
		commandTimer_ =2;
	}

	/// <summary>
	/// Takes two calls: the first only waits 5 seconds, leaving the index in place so Update calls
	/// again; the second drops a marker prefab on the tile and advances.
	/// </summary>
	void botExamine(string query){
		if (examineComplete_)
		{
			Vector2 currentTile = new Vector2 (coords_.x,coords_.y);
			//is there hydrogen here?
			if (resources_.mHydrogenSources.ContainsKey(currentTile) && resources_.mHydrogenSources[currentTile]>0  )
			{
				GameObject obj = Instantiate(Resources.Load("grabberbot/hydrogenCircle"))as GameObject;
				obj.transform.position = new Vector3(coords_.x,0.6f,coords_.y);
				}
				else {
				GameObject obj = Instantiate(Resources.Load("grabberbot/nothingCircle"))as GameObject;
				obj.transform.position = new Vector3(coords_.x,0.6f,coords_.y);
			}
			performingCommand_= false;
			currentCommand_++;
			commandTimer_ =1;
			examineComplete_ = false;
		} else {
			examineComplete_ = true;
			commandTimer_ = 5;
			performingCommand_= false;
		}
	}

	void findBot(string query){
	}

	void moveBot(string distance)
	{
		moving_ = true;

		string[] coordinates = distance.Split(',');
		if (coordinates.Length > 1)
		{
			// E.g. "moveto 10,10" targets (10, 0, 10); unlike the single-number branch,
			// float.Parse throws on text that is not a number.
			moveDestination_ = new Vector3(Mathf.Round(float.Parse(coordinates[0])),0,Mathf.Round(float.Parse(coordinates[1])));
			GetComponent<NavMeshAgent>().destination = moveDestination_;
		} else {
			// Text that is not a number moves 0 tiles, like a move with no value.
			float dists;
			float.TryParse(distance, out dists);
			if (diagonal)
			{
				//let's just use the pythagorean theorum
				//a diagonal movement is just 1.41 the distance
				dists*=1.41f;
			}
			// Start and offset are rounded separately onto the grid with y 0, matching the arrival
			// check. E.g. at (2.2, 0.5, 3.7) facing +z, "move 3" targets (2, 0, 7); facing 45
			// degrees, "move 2" scales to 2.82, offset about (1.99, 0, 1.99), rounded to (2, 0,
			// 2).
			moveDestination_ = transform.forward * dists;
			moveDestination_ = new Vector3(Mathf.Round(transform.position.x), 0, Mathf.Round(transform.position.z))  + new Vector3(Mathf.Round(moveDestination_.x), 0, Mathf.Round(moveDestination_.z));

			GetComponent<NavMeshAgent>().destination = moveDestination_;
		}
	}

	/// <summary>
	/// Compass letters set absolute angles with n at 0 and e at 90, turning about the y axis; l and
	/// r turn 90 from the current angle; other text keeps it. A turn ends with a 2 second pause.
	/// </summary>
	void rotateBot(string direction){
		switch (direction)
		{
		case "w":
			facingAngle_ = -90;
			break;
		case "n":
			facingAngle_ = 0;
			break;
		case "e":
			facingAngle_ = 90;
			break;
		case "s":
			facingAngle_ = 180;
			break;
		case "ne":
			facingAngle_ = 45;
			break;
		case "nw":
			facingAngle_ = -45;
			break;
		case "se":
			facingAngle_ = 135;
			break;
		case "sw":
			facingAngle_ = -135;
			break;
		case "l":
			facingAngle_-=90;
			break;
		case "r":
			facingAngle_+=90;
			break;
		}
		//need to know when the bot is rotating diagonally, will affect the move distance
		diagonal = Mathf.Abs(facingAngle_%90) == 45;

		StartCoroutine(Auto.RotateTo (transform,Quaternion.Euler(0,facingAngle_,0),2,Ease.SineInOut, new System.Action(() => 
		{
			performingCommand_ = false;
			currentCommand_++;
			commandTimer_ = 2;
		})));
	}


	void OnMouseEnter(){
		Camera.main.GetComponent<OverheadCamera>().mMouseOver = true;
	}
	
	void OnMouseExit(){
		Camera.main.GetComponent<OverheadCamera>().mMouseOver = false;
	}
	
	void OnMouseOver(){
		if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space)){
			Camera.main.GetComponent<OverheadCamera>().setSelectedBot(gameObject);
			selected_ = true;
		}
	}

	void OnGUI(){
		if (selected_)
		{
			terminal_ = new Rect (0,0,240,1080);
			GUI.DrawTexture (terminal_,terminalTex_ ,ScaleMode.StretchToFill,true,10.0F);

			GUI.Label (new Rect(10,10,200,20),"Enter Code Here. One per line.");
			botCode_ = GUI.TextArea (new Rect(10,30,200,280),botCode_,200);
			// The F5 and F6 checks look at the key code of whichever event OnGUI is handling.
			if (GUI.Button (new Rect(10,320,200,20),"Execute Once (F5)")|| Event.current.keyCode==KeyCode.F5 )
			{
				needsReboot_ = true;
				loop_ = false;
				stop_ = false;
				commandTimer_ = 0;
			}
			if (GUI.Button (new Rect(10,340,200,20),"Execute Loop (F6)")|| Event.current.keyCode==KeyCode.F6 )
			{
				stop_ = false;
				needsReboot_ = true;
				// loop_ decides in Update whether the list wraps or stops at its end.
				loop_ = true;
				commandTimer_ = 0;
			}
			if (performingCommand_ &&stop_ &&GUI.Button (new Rect(10,360,200,20),"Resume Program"))
			{
				stop_ = false;
				// The stop command itself is done once the program resumes.
				if (botCommands_[currentCommand_].command=="stop")
				{
					performingCommand_ = false;
					currentCommand_++;
				}
			}

			if (performingCommand_&&!stop_&&GUI.Button (new Rect(10,360,200,20),"Stop Program"))
			{
				// Only blocks new commands; a move or turn already under way goes on.
				stop_  = true;
			}

			string output_display = mName + "\nUnit location: X:"+coords_.x+" Y:"+coords_.y+"\nFuel: "+fuel_+"\n";
			if (mCanHarvest)
			{
				output_display += "Hydrogen: "+hydrogenContent_;
			}
			GUI.Label (new Rect(10,400,200,100),output_display);



			//Command list reference
			terminal_ = new Rect (Screen.width-240,0,240,1080);
			GUI.DrawTexture (terminal_,terminalTex_ ,ScaleMode.StretchToFill,true,10.0F);
			GUI.Label (new Rect(Screen.width-230,40,200,400),"Available commands:\n\n===move===\nmove 1 (to move 1 square)\n\n===moveto===\nmoveto 10,10 (to go to coordinate x10 y10)\n\n===rotate===\nrotate l, r, n, e, s, w (l,r left/right, n north)\n\n===examine===\nChecks for resources at current location\n\n===harvest===\nHarvests the resource at current location\n\n===deposit===\nDeposits the resource. Works only in shuttle.\n\nNot all drones can perform all actions");

			if (errorTimer_>0)
			{
				// OnGUI runs for each GUI event; the timer counts down once a frame, on Repaint.
				if (Event.current.type==EventType.Repaint)
				{
					errorTimer_ -=Time.deltaTime;
				}
				// WorldToScreenPoint counts y from the bottom and GUI from the top, hence
				// Screen.height - y; the box sits 50 pixels above the drone and is 7 pixels per
				// character plus 20 wide, e.g. 230 for a 30-character message.
				Vector2 worldpos = Camera.main.WorldToScreenPoint(transform.position);
				GUI.backgroundColor = Color.black;
				float length = errorMsg_.Length*7+20;
				GUI.Button (new Rect(worldpos.x-length/2,Screen.height - worldpos.y-50,length,50),errorMsg_);
			}

		}
	}

}
