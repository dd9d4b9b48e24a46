/*
 * Plays a texture sequence once Animate is called: texture 1 for 0.15 s, then texture 2 for 4 s.
 * After that it loops between texture 1 for 0.15 s and texture 0 for a random 1 to 10 s.
 */
using UnityEngine;

public class menu_bear : MonoBehaviour {
	public Texture2D[] bearTextures;
	float nextFrame = 0;
	
	int frame = 0;
	
	// Update is called once per frame
	void Update () {
		// Frame 0 matches no branch, so the bear keeps its texture until Animate is called.
		if(Time.time > nextFrame){
			if(frame == 1){
				renderer.material.mainTexture = bearTextures[1];
				
				nextFrame = Time.time + 0.15f;
				frame = 2;
			}
			else if(frame == 2){
				renderer.material.mainTexture = bearTextures[2];

				nextFrame = Time.time + 4;
				frame = 3;
			}
			else if(frame == 3){
				renderer.material.mainTexture = bearTextures[1];
				
				nextFrame = Time.time + 0.15f;
				frame = 4;
			}
			else if (frame == 4){
				renderer.material.mainTexture = bearTextures[0];
				
				nextFrame = Time.time + Random.Range(1f, 10f);
				frame = 3;
			}
		}
	}
	
	public void Animate(){
		frame = 1;
	}
}
