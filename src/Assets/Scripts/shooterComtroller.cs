using UnityEngine;

public class shooterComtroller : MonoBehaviour 
{

	public GameObject shoot;		//The laser ray object to be instantiated
	public float timeForLoad;		//Time to get a new laser ray
	public float frontSideSensors;	// How far from the center the sensor rays start
	private bool carInFront;		//if there is a car in front, then this bool = true
	private RaycastHit hit;
	private float Timer;			//Shoot timer, sets to 0 when the car shoot

	// Use this for initialization
	void Start () 
	{
		// Start overwrites whatever the Inspector set: one second between shots and sensors 2
		// units either side of the centre.
		timeForLoad = 1;
		frontSideSensors = 2;
		carInFront = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Timer counts up even with no target, so a car that has waited longer than timeForLoad
		// fires on the first frame it sees one.
		Timer += Time.deltaTime;	//to count the time
		shootSensor();
		laserShoot ();
	}

	//this function has the sensors that sees if a car is in front of the CPU car, and if it does true the carInFront bool
	void shootSensor()
	{
		//the left sensor that shoots a ray to the front of the car
		//if the left sensor hits to a car or the sheild, true the carInFront bool
		if(Physics.Raycast(transform.position + -transform.right * frontSideSensors, transform.forward, out hit, 100) && (hit.collider.tag == "cars" || hit.collider.tag == "shield"))
		{
			Debug.DrawLine(transform.position, hit.point);
			carInFront = true;
		}//left sensor end
		//if the right sensor hits to a car or the sheild, true the carInFront bool
		else if(Physics.Raycast(transform.position + transform.right * frontSideSensors, transform.forward, out hit, 100) && (hit.collider.tag == "cars" || hit.collider.tag == "shield"))
		{
			// Reached only when the left sensor misses; hit then holds the right sensor's result.
			Debug.DrawLine(transform.position, hit.point);
			carInFront = true;
		}
		//if neither sensor hits a car or the sheild, false the carInFront bool 
		else
		{
			carInFront = false;
		}
	}//shootSensor()

	//instantiate the laser ray object
	void laserShoot()
	{
		if(carInFront && Timer >= timeForLoad)
		{
			//cannon sound
			this.audio.Play();
			
			//creat the ray
			Instantiate(shoot, gameObject.transform.position + transform.forward * 10, gameObject.transform.rotation);
			
			//timer set to 0
			Timer = 0;
		}
	}//laserShoot()

}
