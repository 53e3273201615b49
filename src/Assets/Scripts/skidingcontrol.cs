using UnityEngine;

public class skidingcontrol : MonoBehaviour 
{
	public GameObject skidSound;		//Skidding sound object
	public float currentFrictionValue;	//The current slipping value
	public float soundWait;				//A wait float to count how long to delay the sound
	public float skidAt;				//A margin level, to know from which slipping value the car will make skidding sound
	private WheelHit hit;

	void Start () 
	{
		skidAt = 2;
		soundWait = 0.5f;
	}
	void Update () 
	{
		transform.GetComponent<WheelCollider>().GetGroundHit(out hit);
		// Absolute value so slip in either direction counts.
		currentFrictionValue = Mathf.Abs(hit.sidewaysSlip);
		
		//Instantiate the skidding object
		if(skidAt <= currentFrictionValue && soundWait <= 0)
		{
			Instantiate(skidSound, hit.point, Quaternion.identity);
			soundWait = 0.5f;
		}
		//decraese the wait value
		soundWait -= Time.deltaTime;
	}
}
