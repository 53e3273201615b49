/*
 * Flies the projectile 200 units per second along its local z axis. It is destroyed after ten
 * seconds, or on touching a shield, car or ground trigger.
 */
using UnityEngine;

public class laserShoot : MonoBehaviour {

public float timeForDis;
private float Timer;

void Start () {
	timeForDis = 10;
	
}

void Update () {
	
	transform.Translate(0,0,2*Time.deltaTime*100);
	
	Timer += Time.deltaTime;
	
	if(Timer >= timeForDis){
		Destroy(gameObject);
	}
	
}
	
	void OnTriggerEnter(Collider other){
		
		if(other.tag == "shield" || other.tag == "cars" || other.tag == "ground" ){
			Destroy(gameObject);
		}
		
	}
}
