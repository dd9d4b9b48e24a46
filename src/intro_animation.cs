/*
 * Raises three bees from 10 units below their start heights, then bobs each one on its own sine
 * wave around that height and starts the bear's animation. Nothing moves while frame keeps its
 * initial -1. Once frame is set to 0 the bees rise, and the first bee to pass its rest height
 * switches every bee to the bobbing phase.
 */
using UnityEngine;

public class intro_animation : MonoBehaviour {
	public GameObject[] bees;
	private float[] beeLoc;
	
	public GameObject bear;
	
	public int frame = -1;
	
	private float floatCorrection;
	// Use this for initialization
	void Start () {
		// Rest heights are read before the bees are lowered, so bees needs at least three entries.
		beeLoc = new float[]{bees[0].transform.position.y, bees[1].transform.position.y, bees[2].transform.position.y};
		
		foreach(GameObject bee in bees){
			bee.transform.position = new Vector3(bee.transform.position.x, bee.transform.position.y - 10f, bee.transform.position.z);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(frame == 0){
			MoveBeesUp();
		}
		else if (frame == 1){
			MoveBeesSine();
		}
	}
	
	void MoveBeesUp(){
		int i = 0;
		foreach(GameObject bee in bees){
			bee.transform.Translate (0f, Time.deltaTime*2f, 0f);
			if(bee.transform.position.y > beeLoc[i]){
				frame = 1;
				// Keeping this time makes each sine wave start at zero offset, right where the
				// rising bee stopped.
				floatCorrection = Time.time;
				
				menu_bear animation = transform.FindChild("bear").GetComponent("menu_bear") as menu_bear;
				animation.Animate();
			}
			i++;
		}
	}
	
	void MoveBeesSine(){
		for(int i = 0; i < bees.Length; i++){
			// Bee i completes a cycle every 2/(0.6+0.2i) seconds, that is 3.3 s, 2.5 s and 2 s,
			// swinging 0.2 units either way. The % 2 leaves sin(PI*x) unchanged.
			float offset = Mathf.Sin( Mathf.PI * ( (Time.time - floatCorrection) * (0.6f  + 0.2f*i) % 2f) ) * 0.2f;
			float yPos = beeLoc[i] + offset;
			
			bees[i].transform.position = new Vector3(bees[i].transform.position.x, yPos, bees[i].transform.position.z);
		}
	}
}
