/*
 * Cycles a texture list at a fixed interval, and each time the sequence wraps back to frame 0 it
 * sends Remove, so the object goes back to its pool.
 */
using UnityEngine;

public class animationJ : MonoBehaviour {
	
	public Texture2D[] frames;
	public int frame;
	public float rate;
	float nextFrame;
	public int loops;
	int loop;
	
	void Start () {
		nextFrame = Time.time + rate;
		renderer.material.mainTexture = frames[0];
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time > nextFrame){
            frame = (frame + 1) % frames.Length;
            renderer.material.mainTexture = frames[frame];
            nextFrame = Time.time + rate;
			
			if(frame == 0){
				Ready();
			}
        }
	}
	
	void Ready(){
		gameObject.SendMessage("Remove");
	}
}
