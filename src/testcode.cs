using UnityEngine;

public class testcode : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Runs once when the object starts and only writes a log line.
		test();
	}
	
	public virtual void test () {
		Debug.Log("ITS WORKING, ITS WORKING!");
	}
}
