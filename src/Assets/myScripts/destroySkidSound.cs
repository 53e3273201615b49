/*
 * Destroys its own game object once timeForDestroy seconds have passed; Start sets that to one
 * second.
 */
using UnityEngine;

public class destroySkidSound : MonoBehaviour {
	
	public float timeForDestroy;
	private float destroyTimer;

	void Start () {
		timeForDestroy = 1;
	
	}
	
	void Update () {
	
		destroyTimer += Time.deltaTime;
		
		if (destroyTimer >= timeForDestroy){
			Destroy(gameObject);
		
		}//destroy timer <===
		
		
	}//update

}//class
