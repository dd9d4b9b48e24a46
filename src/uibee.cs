/*
 * Slides the menu cursor along x toward targetX and switches between its dead and intro objects.
 */
using UnityEngine;

public class uibee : MonoBehaviour {

	public float targetX; 
	public float smooth = 3f;
	
	public GameObject dead;
	public GameObject intro;
	
	void Start () {
		dead.SetActiveRecursively(false);		
	}

	void Update () {
		// Each frame covers deltaTime*smooth of the remaining distance, about 5% at 60 fps with
		// smooth 3, so the cursor eases in. Its y and z never change here.
		transform.position = Vector3.Lerp(transform.position, new Vector3(targetX, transform.position.y, transform.position.z), Time.deltaTime * smooth);
	}
	
	public void newTarget(float newTarget){
		targetX = newTarget;
	}
	
	public void ShowDead(){
		dead.SetActiveRecursively(true); 
		intro.SetActiveRecursively(false);
	}
	
	public void ShowIntro(){
		dead.SetActiveRecursively(false); 
		intro.SetActiveRecursively(true);
	}
} 
