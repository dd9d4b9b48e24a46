/*
 * Shows a name prompt and a text field limited to 10 characters, with an OK button. The button
 * hands the name to GameManager and destroys this object, which removes the prompt.
 */
using UnityEngine;

public class nameInput : MonoBehaviour {
	public string playerName = "anon";
	Rect nameInputPos, labelPos, buttonPos;
	
	public GUISkin nameInputStyle;
	public GameManager gameManager;
	
	void Start () {
		// Positions come from the screen size at Start. The label sits 50 px above the field and
		// the button 50 px below it.
		nameInputPos = new Rect(Screen.width * 0.3f, Screen.height * 0.45f, 500f, 50f);
		labelPos = nameInputPos;
		labelPos.y -= 50f;
		buttonPos = nameInputPos;
		buttonPos.y += 50f;
	}
	
	void OnGUI () {
		GUI.skin = nameInputStyle;
		GUI.Label(labelPos, "Input name:");
		playerName = GUI.TextField(nameInputPos, playerName, 10);
		if (GUI.Button(buttonPos, "OK")){
			submitName();
		}
	}
	
	void submitName(){
		gameManager.SetName(playerName);
		Destroy(this.gameObject);
	}
}
