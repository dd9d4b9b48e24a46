/*
 * Gives a menu quad mouse feedback and forwards its events to the parent's mainMenu. Its type
 * serves as a cursor selection on hover and as an action id on release.
 */
using UnityEngine;

public class menubutton : MonoBehaviour {
	
	private mainMenu menuMaster;
	
	public Texture2D[] states;
	public int type;
	
	// Use this for initialization
	void Start () {
		menuMaster = transform.parent.gameObject.GetComponent("mainMenu") as mainMenu;
		if (states.Length > 0) renderer.material.mainTexture = states[0];
	}
	
	/// <summary>
	/// Textures are normal at index 0, hover at Length/2 and pressed at Length-1. With three
	/// textures that is 0, 1 and 2; with two, hover and pressed share index 1.
	/// </summary>
	void hover(){
		if (states.Length > 0){
			int hoverFrame = states.Length / 2;
			renderer.material.mainTexture = states[hoverFrame];
		}
		menuMaster.MoveCursor(type);
	}
	
	void OnMouseEnter(){
		hover();
	}

	void OnMouseExit(){
		if (states.Length > 0) renderer.material.mainTexture = states[0];
	}

	void OnMouseDown(){
		if (states.Length > 0) renderer.material.mainTexture = states[states.Length - 1];
	}
	
	void OnMouseUp(){
		// Back to the hover frame; the cursor stays where the action put it.
		menuMaster.Action(type);
		if (states.Length > 0) renderer.material.mainTexture = states[states.Length / 2];
	}
}
