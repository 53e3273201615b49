/*
 * Fires a projectile when a touch on the right half of the screen ends, at most once per
 * timeForLoad seconds. Each shot spawns 10 units ahead with this object's rotation and plays the
 * audio source.
 */
using UnityEngine;

public class playerShooterController : MonoBehaviour {
	
	public GameObject shoot;
	public float timeForLoad ;
	
	private float Timer;

	void Start () {
		timeForLoad = 1;
		
		
	}//start
	
	void Update () {
		
		Timer += Time.deltaTime;
		
		
		if(Input.touchCount == 1 ){
			if(Input.GetTouch(0).position.x > Screen.width /2){
				if(Input.GetTouch(0).phase == TouchPhase.Ended){
					if(Timer >= timeForLoad){
					audio.Play();
					Instantiate(shoot,gameObject.transform.position + transform.forward *10,gameObject.transform.rotation);
					Timer = 0;
					}
					
				}//if
			}// if x
			
		}else{
			
			
			//if two fingers
			if(Input.touchCount == 2){
				// With two touches, only the second one can fire.
				if(Input.GetTouch(1).position.x > Screen.width /2){
					
					if(Input.GetTouch(1).phase == TouchPhase.Ended && Timer >= timeForLoad){
						
						audio.Play();
						
						Instantiate(shoot,gameObject.transform.position + transform.forward *10,gameObject.transform.rotation);
						Timer = 0;
						
					}
				}
			}
			
			
		}
	}//update
}//class
