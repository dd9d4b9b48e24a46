/*
 * Toggles game audio on each click and swaps its texture: states[1] while muted, states[0]
 * otherwise.
 */
using UnityEngine;

public class muteButton : MonoBehaviour {
	
	GameManager gameManager;
	bool muted = false;
	public Texture2D[] states;
	
	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}
	
	void OnMouseDown () {
		// The new state is sent to GameManager before the local flag flips.
		gameManager.MuteAudio( ! muted);
		muted = ! muted;
		
		if(muted){
			renderer.material.mainTexture = states[1];
		}
		else{
			renderer.material.mainTexture = states[0];
		}
	}
}
