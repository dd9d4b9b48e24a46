using UnityEngine;

public class shadow : MonoBehaviour {
	public GameObject following;
	// Use this for initialization
	void Start () {
		following = GameObject.Find("character");
	}
	
	// Update is called once per frame
	void Update () {
		// Kept just above the ground at the character's x and z.
		transform.position = new Vector3(following.transform.position.x, 0.01f, following.transform.position.z);
		// Shrinks exponentially with height: at 20 units up the scale is e^-1, about 0.37 of full.
		float heightScale = Mathf.Exp( -.05f * Vector3.Distance(transform.position, following.transform.position));
		// Zero y scale flattens the shadow onto the ground.
		transform.localScale = new Vector3(heightScale*4, 0f, heightScale*4);
	}
}
