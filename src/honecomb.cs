/*
 * Coin variant that also raises game speed and shows a multiplier text, and is destroyed on
 * collision instead of going back to a pool.
 */
using UnityEngine;

public class honecomb : coin {

	public AudioClip onHitAudio;
	
	void OnCollisionEnter(Collision collision) {
		GameObject pelaaja = collision.gameObject;
		if(pelaaja.tag == "pelaaja"){
			Effect();
			Remove();
		}else{
			Remove();
		}
	}
	
	override public void Remove(){
		transform.parent = null;
		Destroy(gameObject);
	}
	
	
	public void Effect(){
		if(masterObject.gameManager.notMute){
			AudioSource.PlayClipAtPoint(onHitAudio, transform.position);
		}
		masterObject.addScore(value);
		masterObject.SpeedUp(2);
		
		masterObject.multiplierText(transform.position);
	}
}
