/*
 * Player controller that builds a vertical force on each physics step from gravity, a held-button
 * glide and one-off jump impulses. Update detects presses and stores the impulse in addedForce;
 * the next FixedUpdate adds it once and clears it. Enemy hits cost health and speed and tint the
 * mesh red until it fades back, while Sparkle tints it green. Poof and Sparkle borrow effect
 * objects from pools found by name.
 */
using UnityEngine;

public class hahmo1 : MonoBehaviour {

	Transform visibleMesh;
	Animation charAnimation; 
	
	master masterObject;
	
	public AudioClip firstJumpAudio;
	public AudioClip secondJumpAudio;
	public AudioClip collisionAudio;
	
	public float currentForce;
	public float gravity = 3f;
	
	public bool onGround;
	public bool	secondJump;
	
	BGPool poofPool, sparklePool;
	GameObject activeObjects;
	
	float addedForce;
	
	float speed;
	
	Vector3 startPos;
	
	float startColor;
	Color hitColor;
	Color greenColor;
	
	bool recovery;
	bool greenLit;
	
	float RECOVERY_RATE = 0.5f;
	
	
	
	void Start () {
		sparklePool = GameObject.Find("SparklePool").GetComponent("BGPool") as BGPool;
		poofPool = GameObject.Find("PoofPool").GetComponent("BGPool") as BGPool;
		
		activeObjects = GameObject.Find("ActiveObjects");
		
		visibleMesh = transform.FindChild("visibleMesh");
		charAnimation = visibleMesh.GetComponent("Animation") as Animation;
		
		visibleMesh = visibleMesh.FindChild("bear_rig_Ass");
		
		// The green channel of the starting colour sets the hit and green tints, and every reset
		// sets all three channels to this value.
		startColor = visibleMesh.renderer.material.color.g;
		
		hitColor = new Color(startColor, 0, 0, 1);
		greenColor = new Color(0, startColor, 0, 1);

		masterObject = GameObject.Find ("master").GetComponent ("master") as master;
		
		speed = 3.9f;
		
		startPos = transform.position;
	}
	
	void FixedUpdate () {
		
		currentForce = 0;
		
		currentForce += addedForce;
		addedForce = 0f;
		
		if(!onGround){	
			// With gravity 3 and speed 3.9, the airborne force is -11.7 before the scaling by 30;
			// holding jump adds back 8.19 while falling or 2.34 while rising, which slows the
			// fall.
			currentForce += (-1 * gravity) * speed;
		}
		
		if(Input.GetButton("Jump") && !onGround){
			if(rigidbody.velocity.y < 0){
				currentForce += (0.7f * gravity) * speed;
			}else{
				currentForce += (0.2f * gravity) * speed;
			}
		}

		
		rigidbody.AddForce(Vector3.up * currentForce * 30);
	}
	
	void Update () {
		
		if(Input.GetButtonDown("Jump") && onGround) {
			if(masterObject.gameManager.notMute){
				AudioSource.PlayClipAtPoint(firstJumpAudio, transform.position);
			}
			charAnimation.PlayQueued("jump", QueueMode.PlayNow);
	
			// With speed 3.9 this is 295, applied as 295 * 30 in the next FixedUpdate.
			addedForce = 100 + (speed * 50);
			
			secondJump = true;
			
			Poof();
			
		}else if(Input.GetButtonDown("Jump") && secondJump){
			if(masterObject.gameManager.notMute){
				AudioSource.PlayClipAtPoint(secondJumpAudio, transform.position);
			}
			
			charAnimation.PlayQueued("doubleJump", QueueMode.PlayNow);

			secondJump = false;
			
			
			
			// The double jump scales with height: at y = 5 it is (80 + 195) * 0.5 = 137.5, and at
			// or below y = 0 it adds nothing or pushes down.
			addedForce = (80 + (speed * 50)) * (transform.position.y * 0.1f);
		}
		
		if(recovery){
			// Red fades by raising green and blue at 0.5 per second until green passes startColor,
			// then snaps back to grey.
			Color colorShift = new Color(0, Time.deltaTime * RECOVERY_RATE, Time.deltaTime * RECOVERY_RATE);
			
			visibleMesh.renderer.material.color += colorShift;
			
			if(visibleMesh.renderer.material.color.g > startColor){
				visibleMesh.renderer.material.color = new Color(startColor, startColor, startColor);
				recovery = false;
			}
		}
		
		if(greenLit){
			Color colorShift = new Color(Time.deltaTime * RECOVERY_RATE, 0, Time.deltaTime * RECOVERY_RATE);
			
			visibleMesh.renderer.material.color += colorShift;
			
			if(visibleMesh.renderer.material.color.r > startColor){
				visibleMesh.renderer.material.color = new Color(startColor, startColor, startColor);
				greenLit = false;
			}
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		GameObject other = collision.gameObject;
		// Shapes count as ground, so the player can land on them.
		if(other.tag == "ground" || other.tag == "shape"){
			charAnimation.PlayQueued("idle", QueueMode.PlayNow);
			secondJump = false;
			onGround = true;
		}else if(other.tag == "vihollinen" && !recovery && !greenLit){
			if(masterObject.gameManager.notMute){
				AudioSource.PlayClipAtPoint(collisionAudio, transform.position);
			}
			masterObject.AddHealth(-1);
			masterObject.SpeedUp(-2);
			visibleMesh.renderer.material.color = hitColor;
			recovery = true;
		}
	}
	
	void OnCollisionExit(Collision collision) {
		GameObject other = collision.gameObject;
		if(other.tag == "ground" || other.tag == "shape"){
			onGround = false;
		}
	}
	
	void OnCollisionStay(Collision collision) {
		GameObject other = collision.gameObject;
		if (!onGround && other.tag == "ground"){ 
			onGround = true;
		}
	}
	
	public void ResetPos(){
		transform.position = startPos;
		onGround = false;
		secondJump = false;
		visibleMesh.renderer.material.color = new Color(startColor, startColor, startColor);
		recovery = false;
	}
	
	public void Poof(){
		GameObject g = poofPool.pop(activeObjects);
		if(g != null){
			g.transform.position = transform.position + Vector3.up * 2;
		}
	}
	
	public void Sparkle(){
		for(int i = 0; i < 5; i++){
			GameObject g = sparklePool.pop(activeObjects);
			if(g == null){
				break;
			}
			// Each sparkle starts at a different frame i, so the wrap to frame 0 and the removal
			// happen at staggered times; if the pool runs out, fewer than five appear.
			g.transform.position = transform.position + new Vector3(Random.Range(1f, 4f), Random.Range(0f, 4f), 1);
			animationJ thisAnimation = g.GetComponent("animationJ") as animationJ;
			thisAnimation.frame = i;
		}
		visibleMesh.renderer.material.color = new Color(startColor, startColor, startColor);
		visibleMesh.renderer.material.color = greenColor;
		recovery = false;
		greenLit = true;
	}
}
