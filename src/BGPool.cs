/*
 * Fills a pool with inactive copies of each prefab, parented to this object, and hands out a
 * random one on request; Shape.Remove returns objects by parenting them back here and deactivating
 * them.
 */
using UnityEngine;

public class BGPool : MonoBehaviour {
	
	public GameObject[] objectsToAdd;
	public int howMany = 3;
	
	public void Start() {
		
		for(int i = 0; i < objectsToAdd.Length; i++){
			for(int a = 0; a < howMany; a++){
				GameObject thisObject = Instantiate(objectsToAdd[i], transform.position, Quaternion.identity) as GameObject;
				thisObject.transform.parent = transform;
				thisObject.active = false;
			}
		}
		
	}
	
	/// <summary>
	/// Reparenting the picked child drops it from this pool's child count; logs and returns null
	/// once every copy is out.
	/// </summary>
	public GameObject pop(GameObject newParent){
		
		if(transform.childCount > 0){
			int childNum = Random.Range(0, transform.childCount);
			GameObject childObject = transform.GetChild(childNum).gameObject;
			childObject.transform.parent = newParent.transform;
			childObject.SetActiveRecursively(true);
			return childObject;
		}else{
			Debug.Log(gameObject.name + ": pool empty :(");
		}
		
		return null;
	}
	
	
}
