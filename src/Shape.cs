/*
 * Moves an obstacle left each frame at its own speed plus the game speed. Once it passes newLoc it
 * calls ModifyTimes once with its type, and once it passes killX it returns to the pool it found
 * by name.
 */
using UnityEngine;

public class Shape : MonoBehaviour {
	
	public master masterObject;
	
	public int type;
	public GameObject myPool;
	
	public float thisSpeed = 29f;
	public int healthChange = -1;
	
	public float killX = -40f;
	public float newLoc = 70f;
	
	public bool preg = true;
	
	public string poolName = "ShapePool";
	
	void Start () {
		masterObject = GameObject.Find ("master").GetComponent ("master") as master;
		
		masterObject.AddObject(this);
		
		myPool = GameObject.Find(poolName);
	}
	
	// Update is called once per frame
	void Update () {

		transform.position += new Vector3(-(thisSpeed + masterObject.speed) * Time.deltaTime, 0, 0);
		if(preg){
			if(transform.position.x < newLoc){
				masterObject.ModifyTimes(type);
				preg = false;
				
			}
		}
		
		if(transform.position.x < killX){
			Remove();
		}
	}
	
	/// <summary>
	/// Reverses BGPool.pop: unregisters the object from master, reparents it to the pool and
	/// deactivates it; resetting preg lets its next use report newLoc again.
	/// </summary>
	public virtual void Remove(){
		masterObject.RemoveObject(this);
		transform.parent = myPool.transform;
		transform.position = myPool.transform.position;
		gameObject.active = false;
		
		preg = true;
	}
	
	void Effect(){
		Debug.Log("ndfs");
	}
	virtual public void nextNow(){
		masterObject.shapeTime = Time.time + Random.Range(0f ,1.5f);
		Debug.Log("new shape " + name);
	}
}
