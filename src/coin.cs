/*
 * Pooled pickup that adds its value to the score, with a sound unless muted, when it hits an
 * object tagged pelaaja; it returns to CoinPool after any collision.
 */
using UnityEngine;

public class coin : Shape {
	public AudioClip onCollectAudio;
	public int value = 1;
	
	
	void Start () {
		masterObject = GameObject.Find ("master").GetComponent ("master") as master;
		
		type = -1;
		masterObject.AddObject(this);
		
		myPool = GameObject.Find("CoinPool");
	}
	
	void OnCollisionEnter(Collision collision) {
		GameObject pelaaja = collision.gameObject;
		if(pelaaja.tag == "pelaaja"){
			Effect();
			Remove();
		}else{
			Remove();
		}
	}
	
	void Effect(){
		masterObject.addScore(value);
		if(masterObject.gameManager.notMute){
			AudioSource.PlayClipAtPoint(onCollectAudio, transform.position);
		}
	}
	
	override public void nextNow(){
		Debug.Log("coin");
	}
}
