/*
 * Runs a small text program typed into the selected bot's GUI panel, turning and moving the bot
 * one command at a time. OnGUI stores the text and raises needsReboot_, which Update applies only
 * while no command is running. Update then starts the command at currentCommand_, and each
 * command's coroutine action clears performingCommand_ and advances the index, wrapping to the
 * start so the program repeats.
 */
using UnityEngine;
using System.Collections.Generic;

public class botController : MonoBehaviour {
	public struct BotCommand{
		public string command;
		public string value;
	}

	
	public GameObject mSelectionCircle;
	string botCode_= string.Empty;
	string verifyCommands = "move\nrotate";
	public bool selected_;

	List<BotCommand> botCommands_= new List<BotCommand>();
	List<BotCommand> botCommandsCompleted_= new List<BotCommand>();
	int currentCommand_ = 0;
	bool performingCommand_;
	bool needsReboot_;
	Vector2 coords_;
	/// <summary>
	/// Passed to Physics.Linecast as its layer mask when checking the path of a move.
	/// </summary>
	int wallsLayer_=768;
	float facingAngle_ = -90;
	bool diagonal;

	// Use this for initialization
	void Start () {
		mSelectionCircle.GetComponent<MeshRenderer>().enabled = false;
		// The action passed here is empty, so this first turn to the facing angle leaves the
		// command state alone.
		StartCoroutine(Auto.RotateTo (transform,Quaternion.Euler(-90,facingAngle_,90),4,Ease.CubeInOut,new System.Action(() => 
		{

		})));
		coords_ = new Vector2(transform.position.x,transform.position.z);
		rebootBot();
	}

	// Update is called once per frame
	void Update () {
		if (performingCommand_==false)
		{
			if (needsReboot_==true)
			{
				Debug.Log ("rebooting");
				rebootBot();
				needsReboot_ = false;
			}
			if (botCommands_.Count>0)
			{
				// Wrapping here makes the program run again from its first line after the last one
				// completes.
				if (currentCommand_>=botCommands_.Count){
					currentCommand_ = 0;
				}
				performingCommand_ = true;
				Debug.Log ("Performing " + botCommands_[currentCommand_].command);
				performCommand(botCommands_[currentCommand_]);
			} 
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
		botCommands_.Clear();
		// Each line needs a word and a value separated by a space, e.g. "move 3" gives command
		// move, value 3; one-word lines are dropped and any third word is ignored.
		string[] lines = botCode_.Split('\n');
		foreach (string command in lines)
		{
			string[] args = command.Split(' ');
			if (args.Length > 1){


				BotCommand cmd = new BotCommand();
				cmd.command = args[0];
				cmd.value = args[1];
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
		case "rotate":
			rotateBot(command.value);
			break;
		// Other command words are skipped.
		default:
			performingCommand_ = false;
			currentCommand_++;
			break;
		}
	}

	void moveBot(string distance)
	{
		string[] coordinates = distance.Split(',');
		if (coordinates.Length > 1)
		{

		} else {
			// Text that is not a number moves 0 tiles.
			float dists;
			float.TryParse(distance, out dists);
			if (diagonal)
			{
				//let's just use the pythagorean theorum
				//a diagonal movement is just 1.41 the distance
				dists*=1.41f;
			}
			//cast a ray to see if there's something in the way
			RaycastHit hit = new RaycastHit();

			// Travel runs along the negative of transform.up, scaled by the distance in units.
			Vector3 destination = transform.position + transform.up * -dists;

			// Shortens the move one unit at a time until the straight path is clear; e.g. a move
			// of 3 with a wall 2.5 away tests 3 (blocked), then 2 (clear) and stops at 2.
			while (Physics.Linecast (transform.position,destination,out hit,wallsLayer_ ))
			{
				dists-=1;
				destination = transform.position + transform.up * -dists;
				if (dists <=0)
				{
					break;
				}
			}
			// After the move the bot turns back to facingAngle_, and only that second action ends
			// the command.
			StartCoroutine (Auto.MoveToRigid (transform,destination,dists,Ease.SineInOut,new System.Action (()=>{
				//set the bot's angle back to its facing angle
				StartCoroutine(Auto.RotateTo (transform,Quaternion.Euler(-90,facingAngle_,90),2,Ease.SineInOut, new System.Action(() => 
				{
					performingCommand_ = false;
					currentCommand_++;
				})));
			})));
		}
	}

	/// <summary>
	/// Compass letters set an absolute angle, l and r turn 90 degrees from the current one, and any
	/// other text keeps the angle but still runs the turn and ends the command.
	/// </summary>
	void rotateBot(string direction){
		switch (direction)
		{
		case "w":
			facingAngle_ = 180;
			break;
		case "n":
			facingAngle_ = -90;
			break;
		case "e":
			facingAngle_ = 0;
			break;
		case "s":
			facingAngle_ = 90;
			break;
		case "ne":
			facingAngle_ = -45;
			break;
		case "nw":
			facingAngle_ = -135;
			break;
		case "se":
			facingAngle_ = 45;
			break;
		case "sw":
			facingAngle_ = 135;
			break;
		case "l":
			facingAngle_-=90;
			break;
		case "r":
			facingAngle_+=90;
			break;
		}

		// C# % keeps the dividend's sign, hence Abs: -135 % 90 is -45 and 405 % 90 is 45, both
		// diagonal.
		if (Mathf.Abs(facingAngle_%90) == 45)
		{
			//need to know when the bot is rotating diagonally, will affect the move distance
			diagonal = true;
		} else {
			diagonal = false;
		}
		StartCoroutine(Auto.RotateTo (transform,Quaternion.Euler(-90,facingAngle_,90),2,Ease.SineInOut, new System.Action(() => 
		{
			performingCommand_ = false;
			currentCommand_++;
		})));
	}

	void OnMouseEnter(){
		Camera.main.GetComponent<OverheadCamera>().mMouseOver = true;
	}
	
	void OnMouseExit(){
		Camera.main.GetComponent<OverheadCamera>().mMouseOver = false;
	}
	
	void OnMouseOver(){
		if (Input.GetMouseButtonDown(0)){
			Camera.main.GetComponent<OverheadCamera>().setSelectedBot(gameObject);
			selected_ = true;
		}
	}

	void OnGUI(){
		if (selected_)
		{
			botCode_ = GUI.TextArea (new Rect(10,10,200,100),botCode_,200);
			if (GUI.Button (new Rect(10,140,200,20),"Execute"))
			{
				// Only a flag: Update reparses the code once the running command has finished.
				needsReboot_ = true;
			}
			GUI.Label (new Rect(10,180,200,50),"I am currently at\nX:"+coords_.x+" Y:"+coords_.y);
		}
	}

}
