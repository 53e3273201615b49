/*
 * Ranks the cars every frame by the distance score each car script keeps, and after the race by
 * total time. Scores are copied into distanceList and sorted. Each place is then filled by
 * searching for the car whose score equals that value. The player's car is found by its name, and
 * its rank goes to carPlace. The last car's lap count goes to scenesPlayer, which ends the game
 * once that car passes lap 3.
 */
using UnityEngine;

public class placesController : MonoBehaviour {
	
	public scenesPlayer scenesPlayerScript;
	public AICar AICarScript;
	public carController carcontrollerScript;
	
	public GameObject[] cars;
	
	public float[] distanceList;
	
	public string[] placeList;
	
	public int carPlace;
	
	public int lastPlaceLaps;
	
	// Use this for initialization
	void Start () 
	{
		
		distanceList = new float[cars.Length];
	
		placeList = new string[cars.Length];

	
	}//Start
	
	// Update is called once per frame
	void Update () 
	{
	
		for(int i = 0 ; i < cars.Length ; i++)
		{
			// Only the object named car_BMW carries carController; every other car must carry
			// AICar.
			if (cars[i].name == "car_BMW")
			{
				carcontrollerScript = cars[i].GetComponent<carController>();
				distanceList[i] = carcontrollerScript.distance;
			}
			else
			{
				AICarScript = cars[i].GetComponent<AICar>();
				distanceList[i] = AICarScript.distance;
			}
			
		}//for ===

		// Sorting then reversing gives descending scores, so index 0 is the leader.
		System.Array.Sort(distanceList);
		
		System.Array.Reverse(distanceList);
		
		for(int j = 0 ; j < cars.Length ; j++)
		{
			
			for(int z = 0 ; z < cars.Length ; z++)
			{
			
				if (cars[z].name == "car_BMW")
				{
					carcontrollerScript = cars[z].GetComponent<carController>();
		
					// IndexOf over the first j places skips cars already placed, so two cars with
					// equal scores fill two places.
					if (carcontrollerScript.distance == distanceList[j] && System.Array.IndexOf(placeList, cars[z].name, 0, j) < 0)
					{
						placeList[j] = cars[z].name;
					
						carPlace = j+1 ;//number of place of user car
					}
				}
				else
				{
					AICarScript = cars[z].GetComponent<AICar>();
					
					if (AICarScript.distance == distanceList[j] && System.Array.IndexOf(placeList, cars[z].name, 0, j) < 0)
					{
						placeList[j] = cars[z].name;
					}
				}
			}//for z===
		}// for j ======
		
		// The last-place name is resolved again through GameObject.Find, so car names must be
		// unique in the scene.
		if(GameObject.Find(placeList[cars.Length-1]).name == "car_BMW")
			{
			lastPlaceLaps = GameObject.Find(placeList[cars.Length-1]).GetComponent<carController>().laps;
			scenesPlayerScript.lastPlaceLaps = lastPlaceLaps;
			}
			else
			{
			lastPlaceLaps = GameObject.Find(placeList[cars.Length-1]).GetComponent<AICar>().laps;
			scenesPlayerScript.lastPlaceLaps = lastPlaceLaps;
			}



		if (scenesPlayerScript.endGame)
		{
			for(int i = 0 ; i < cars.Length ; i++)
			{
				if (cars[i].name == "car_BMW")
				{
					carcontrollerScript = cars[i].GetComponent<carController>();
					distanceList[i] = carcontrollerScript.totalTime;
				}
				else
				{
					AICarScript = cars[i].GetComponent<AICar>();
					distanceList[i] = AICarScript.totalTime;
				}
				
			}//for ===

			// Ascending here: the lowest total time comes first.
			System.Array.Sort(distanceList);
			
			for(int j = 0 ; j < cars.Length ; j++)
			{
				
				for(int z = 0 ; z < cars.Length ; z++)
				{
					
					if (cars[z].name == "car_BMW")
					{
						carcontrollerScript = cars[z].GetComponent<carController>();
						
						if (carcontrollerScript.totalTime == distanceList[j] && System.Array.IndexOf(placeList, cars[z].name, 0, j) < 0)
						{
							placeList[j] = cars[z].name;
							
							carPlace = j+1 ;//number of place of user car
						}
					}
					else
					{
						AICarScript = cars[z].GetComponent<AICar>();
						
						if (AICarScript.totalTime == distanceList[j] && System.Array.IndexOf(placeList, cars[z].name, 0, j) < 0)
						{
							placeList[j] = cars[z].name;
						}
					}
				}//for z===
			}// for j ======
		}
		
		
		
	}
}
