/*
 * Drives the title menu: arrow keys, Return and mouse clicks pick a selection, and each selection
 * moves the uibee cursor to an x position and may fetch scores or start the game. It also draws
 * the player-name field and writes score, best score and leaderboard text into scene TextMeshes
 * that it finds by name.
 */
using UnityEngine;

public class mainMenu : MonoBehaviour {
	
	public Texture buttonTex;
	
	public int activeSelection;
	public uibee cursor;
	
	public GameManager gameManager;
	Rect nameInputPos;
	public GUISkin nameInputStyle;
	public string playerName = "PlayerName";
	
	void Start(){
		activeSelection = 1;
		cursor = GameObject.Find("uibee").GetComponent("uibee") as uibee;
		
		UpdateLeaderBoards("Getting HighScores\nfrom internet...");
		
		// The field's position comes from the screen size at Start.
		nameInputPos = new Rect(Screen.width * 0.14f, Screen.height * 0.84f, 500f, 50f);
	}
	
	void OnGUI () {
		GUI.skin = nameInputStyle;
		// The field accepts at most 10 characters.
		playerName = GUI.TextField(nameInputPos, playerName, 10);
	}
	
	/// <summary>
	/// Action ids differ from selection ids: action 3 goes to selection 1 and action 4 goes to
	/// selection 3, while action 1 hides the whole menu before starting the game.
	/// </summary>
	public void Action(int action){
		if 		( action == 1 ){ //start game
			gameObject.SetActiveRecursively(false);
			gameManager.StartGame();
		}
		else if ( action == 2 ){ //highscores
			MoveCursor(2);
		}
		else if ( action == 3 ){ //back
			MoveCursor(1);
		}
		else if ( action == 0) {
			MoveCursor(0);
		} 
		else if ( action == 4) {
			MoveCursor(3);
		}
	}
	
	public void MoveCursor(int selection){
		// The intro is reshown only when the cursor is away from x 0, which is selection 1's
		// position.
		if(selection == 1 && cursor.targetX != 0){
			cursor.ShowIntro();
		}
		else if(selection == 2){
			StartCoroutine(gameManager.GetScores());
		}
		
		activeSelection = selection;
		// Selection maps to x = 30 - 30*selection, so 0 gives 30, 1 gives 0, 2 gives -30 and 3
		// gives -60.
		cursor.newTarget( 30 - 30 * selection );
	}
	
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.LeftArrow)){
			if(activeSelection == 0){
				MoveCursor(2);
			}
			else{
				// The arrow keys cycle through 0..2. From selection 3, right gives 1 and left
				// gives 2.
				MoveCursor((activeSelection - 1) % 3);
			}
		}
		
		else if(Input.GetKeyDown(KeyCode.RightArrow)){
			MoveCursor((activeSelection + 1) % 3);
		}
		
		if(Input.GetKeyDown(KeyCode.Return)){
			Action(activeSelection);
		}
	}
	
	public void ShowScore(int score){
		// Action(3) may call ShowIntro, so ShowDead has to follow it for the dead view to stay.
		Action(3);
		cursor.ShowDead();
		GameObject.Find("ScoreText").GetComponent<TextMesh>().text = "" + score;
	}
	
	public void UpdateHiScore(int hiScore){
		GameObject.Find("HiScoreText").GetComponent<TextMesh>().text = "" + hiScore;
	}
	
	public void UpdateLeaderBoards(string newBoards){
		GameObject.Find("LeaderBoardsText").GetComponent<TextMesh>().text = "" + newBoards;
	}

}
