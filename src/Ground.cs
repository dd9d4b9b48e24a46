/*
 * Scrolls a background tile left at a fixed speed plus the game's current speed and destroys it
 * past killX; when the tile passes x = 10 it clones itself once, 102.401 units further right, so
 * tiles chain one after another.
 */
using UnityEngine;

public class Ground : MonoBehaviour {
	
	public master masterObject;
	
	public float killX;
	float thisSpeed = 29f;
	public bool preg = true;
	
	public Texture2D[] bgList;
	
	public bool correction = false;
	public int texNum = 0;

	void Start() {
		masterObject = GameObject.Find ("master").GetComponent ("master") as master;
		
		Transform ground = transform.FindChild("ground");
		
		ground.renderer.material.mainTexture = bgList[texNum];
		
		//use correction for row pos changes
		
		if(correction){
			transform.Translate(new Vector3(0, 0.01f, 0));
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.position += new Vector3(-(thisSpeed + masterObject.speed) * Time.deltaTime, 0, 0);
		if(transform.position.x < killX){
			Destroy(gameObject);
		}
		
		if(preg){
			if(transform.position.x < 10){
				texNum++;
				// The clone copies texNum and correction as changed here, so successive tiles
				// cycle textures (0,1,2,0 with three) and alternate the small shift from Start;
				// preg is cleared only after cloning, so the copy can still spawn the next tile.
				texNum = texNum%bgList.Length;
				if(correction){ 
					correction = false;
				}else{
					correction = true;
				}
				GameObject newBG = Instantiate(gameObject, transform.position + new Vector3(102.401f, 0, 0), transform.rotation) as GameObject;
				newBG.transform.parent  = transform.parent;
				preg = false;
			}
		}
	}
}
