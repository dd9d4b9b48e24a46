/*
 * Floats a text object left and up while fading it, and destroys it once it is transparent or
 * above y 50.
 */
using UnityEngine;

public class multiplierText : MonoBehaviour {
	public float speed = 10f;
	public float lifeTime = 2f; //in seconds
	
	void Start () {
		
	}
	
	void Update () {
		transform.Translate(-Time.deltaTime*5f, speed * Time.deltaTime, 0f);
		// Color.black is (0,0,0,1), so only alpha drops, by deltaTime/lifeTime each frame. Full
		// opacity is gone after lifeTime, which is 2 s by default.
		Color fader = Color.black * (Time.deltaTime / lifeTime);
		renderer.material.color -= fader; 
		
		if(renderer.material.color.a <= 0f || transform.position.y > 50f){
			Destroy(gameObject);	
		}
	}
	
	public void Remove(){
		print("removing");
		transform.parent = null;
		Destroy(gameObject);
	}
}
