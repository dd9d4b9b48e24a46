/*
 * Character controller with a held first jump and a timed double jump. Update reads the jump
 * button and sets a constant force that FixedUpdate applies while airborne, and touching ground
 * re-arms the jump.
 */
using UnityEngine;

public class hahmo : MonoBehaviour {
	
	public Vector3 upForce = new Vector3(0, 0, 0);
	public bool firstJump;
	public bool secondJump;
	private float lastJump;
	private Transform visibleMesh;
	
	private Animation charAnimation; 
	
	bool keyDown = false;
	bool onGround = false;
	
	
	// Use this for initialization
	void Start () {
		visibleMesh = transform.FindChild("visibleMesh");
		charAnimation = visibleMesh.GetComponent("Animation") as Animation;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetButton ("Jump") && firstJump) {
				charAnimation.PlayQueued("jump", QueueMode.PlayNow);
				rigidbody.AddForce(0, 90, 0, ForceMode.Impulse);
				lastJump = Time.time;
				firstJump = false;
				secondJump = true;
				upForce = Vector3.up * 60;
				keyDown = true;
				onGround = false;
		}else if(Input.GetButtonDown("Jump") && secondJump){
			charAnimation.PlayQueued("doubleJump", QueueMode.PlayNow);
			// The double-jump impulse grows with the time since the first jump; pressed 0.5 s
			// later, it is 45 instead of 90.
			rigidbody.AddForce(0, 90 * (Time.time - lastJump), 0, ForceMode.Impulse);
				secondJump = false;
				upForce = Vector3.up * 60;
				keyDown = true;
				onGround = false;
		}else if(Input.GetButtonUp("Jump")) {
				upForce = new Vector3(0, 0, 0);
				keyDown = false;
				// On release the constant force points downward, so the character comes back down
				// sooner.
				upForce = Vector3.up * -60;
		}
	}
	
	
	void FixedUpdate(){
		if(!onGround){
			rigidbody.AddForce(upForce);
		} 
	}
	
	void OnCollisionEnter(Collision collision) {
		GameObject other = collision.gameObject;
		if(other.tag == "ground"){
			charAnimation.PlayQueued("idle", QueueMode.PlayNow);
			secondJump = false;
			onGround = true;
			
		}
	}
	
	void OnCollisionStay(Collision collision) {
		

		GameObject other = collision.gameObject;
		// The first jump is re-armed only while touching ground with the button released, so
		// holding it through a landing does not jump again.
		if (!firstJump && other.tag == "ground" && !keyDown){ 
			firstJump = true; 
		}
	}
}
