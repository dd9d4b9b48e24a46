/*
 * Background Shape with its own type, bounds and pool; unlike the base Start, it does not call
 * AddObject.
 */
using UnityEngine;

public class bgShape : Shape {

	void Start () {
		masterObject = GameObject.Find ("master").GetComponent ("master") as master;
		
		type = 1;
		
		
		newLoc = 70;
		killX = -70f;
		
		myPool = GameObject.Find("BGPool");
	}
	
	override public void nextNow(){
		masterObject.bgTime = Time.time;
		Debug.Log("Bg nexnow()");
	}
}
