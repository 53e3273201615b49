/*
 * Builds a road from template pieces parented to this object. Each build call copies a template
 * found by name at target with the current yaw and renames the copy road_ plus its index. target
 * and rotation then move to where the next piece joins. Type 1 is a straight of length 83, types 2
 * and 3 curve 30 degrees right or left, and type 0 removes the newest piece.
 */
using UnityEngine;

public class roadBuilder : MonoBehaviour {
	
	public Vector3 target;	//position
	public float rotation;

	private GameObject road;
	
	public int lastRoad ; 
	
	/// <summary>
	/// A 101st piece overruns these 100 slots and throws IndexOutOfRangeException.
	/// </summary>
	private GameObject[] roadarray = new GameObject[100];

	
	public void build (int type){
		// The child count is the new piece's index: with road_0 to road_2 present it is 3.
		lastRoad = gameObject.transform.childCount;
		
		if (gameObject.transform.childCount == 0){
			//set first road position
			target = gameObject.transform.position;
			rotation = 0;
		}
		
		// ======= forword
		if(type == 1 ){
			road = GameObject.Find("road_forword");
			
			// The copy is found again by its new name to parent and store it, so only one object
			// may carry that name.
			Instantiate(road,target,Quaternion.Euler (0,rotation,0)).name = "road_" + lastRoad;
			GameObject.Find("road_"+lastRoad).transform.parent = gameObject.transform;
			roadarray[lastRoad] = GameObject.Find("road_"+lastRoad);
			
			rotation = roadarray[lastRoad].transform.localEulerAngles.y;
			target = roadarray[lastRoad].transform.position + roadarray[lastRoad].transform.forward * 83;
			// lenth 83
			
		}//======  forword
		
		
		
		//=======side right
		if(type == 2 ){
			road = GameObject.Find("road_side_right");
			
			Instantiate(road,target,Quaternion.Euler (0,rotation,0)).name = "road_" + lastRoad;
			GameObject.Find("road_"+lastRoad).transform.parent = gameObject.transform;
			roadarray[lastRoad] = GameObject.Find("road_"+lastRoad);
			
			// The curve ends turned 30 degrees, 31.2 forward and 5.6 right of its start.
			rotation = roadarray[lastRoad].transform.localEulerAngles.y + 30;
			target = roadarray[lastRoad].transform.position + roadarray[lastRoad].transform.forward * 31.2f + roadarray[lastRoad].transform.right * 5.6f ;
			// lenth 31.2
		}//==== side right
		
		
		
		//=======side LEFT
		if(type == 3 ){
			road = GameObject.Find("road_side_left");
			
			Instantiate(road,target,Quaternion.Euler (0,rotation,0)).name = "road_" + lastRoad;
			GameObject.Find("road_"+lastRoad).transform.parent = gameObject.transform;
			roadarray[lastRoad] = GameObject.Find("road_"+lastRoad);
			
			rotation = roadarray[lastRoad].transform.localEulerAngles.y -30;
			target = roadarray[lastRoad].transform.position + roadarray[lastRoad].transform.forward * 31.2f + roadarray[lastRoad].transform.right * -5.6f ;
			// lenth 31.2
		}//==== side left
		
		
		// remove road
		if(type == 0){
				// With road_0 to road_2 present, lastRoad goes from 3 to 2 and target and rotation
				// return to road_2's start. road_2 is then destroyed, so the next piece takes its
				// place.
				if ( lastRoad >1 ){
					rotation = roadarray[lastRoad-1].transform.localEulerAngles.y;
					target = roadarray[lastRoad-1].transform.position;
					lastRoad --;

					
				   
				}
			road = GameObject.Find("road_"+lastRoad);
				
				DestroyImmediate(road);
					
			
		}// remove road
	

	}//build
}//calss
