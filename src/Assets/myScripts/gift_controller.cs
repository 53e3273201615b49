/*
 * Runs a spinning pickup cube. When a car or shield enters it, it hides by disabling its mesh
 * renderer and box collider, so nothing more can pick it up. Ten seconds later giftControl shows
 * it again with a newly drawn gift number, which carController reads on pickup.
 */
using UnityEngine;

public class gift_controller : MonoBehaviour {

public int gift;
	
	public float timeForRegifting;
	public float Timer;
	public bool haveGift;
	
	void Start () {
		// Random.Range with int arguments excludes the upper bound, so gift is 1, 2 or 3.
		gift = Random.Range(1,4);
		timeForRegifting = 10;
		
		gameObject.GetComponent<MeshRenderer>().enabled = true;
		gameObject.GetComponent<BoxCollider>().enabled = true;
		haveGift = true;
	}
	
	void Update () {
		
		
		turn ();
		giftControl ();
		
	}
	
	
	void turn(){
		transform.Rotate(0,100*Time.deltaTime,0);
		
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "cars" || other.tag == "shield"){
			if(haveGift){
				
				Timer = 0;
				haveGift = false;
				gameObject.GetComponent<MeshRenderer>().enabled = false;
				gameObject.GetComponent<BoxCollider>().enabled = false;
			}
		
		}
		
		
		
	}//on trigger
	
	void giftControl(){
		
		// The regift timer runs only while the gift is taken.
		if(haveGift == false){
			Timer += Time.deltaTime;
		}//check haveGift

		if(Timer >= timeForRegifting){
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			gameObject.GetComponent<BoxCollider>().enabled = true;
			haveGift = true;
			Timer = 0;
			
			gift = Random.Range(1,4);
		}
		
		
	
	}//==========================================>
	
	
	
	
	
}//class
