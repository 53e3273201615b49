using UnityEngine;

public class cameraController : MonoBehaviour {
	//out scripts
	public carController carcontrollerScript;
	//position&rotation controllers&temp
	public Transform car;
	public float distance, height, rotationTime, hieghtTime, focal;
	private float currentAngel,wantedAngle;
	private Quaternion currentrotation;
	private float currentHeight, wantedHeight;
	
	// Use this for initialization
	void Start () {
		//how far the camera from the car
		distance = 20;
		//how the height of the camera
		height = 10;
		//how fast the camera rotates
		rotationTime = 2.5f;
		//how fast the camera changes it height
		hieghtTime = 2.5f;
		//FOV (duh)
		focal = 90;
	}
	
	// Update is called once per frame
	void Update () {
		// The chase camera runs through lap 3. After that the camera jumps to a fixed overview
		// pose with a 60° field of view.
		if(carcontrollerScript.laps <= 3){
			//camera's position&rotation controllers
			currentAngel = transform.eulerAngles.y;
			//back to wheels so the camera always behind the car 
			//if_else to rotate car forward and revers
			if(carcontrollerScript.mySpeed < 0)
				wantedAngle = car.localEulerAngles.y-180;
			else
				wantedAngle = car.localEulerAngles.y;
			currentHeight = transform.position.y;
			wantedHeight = car.position.y + height;
			//x,y,z position
			currentAngel = Mathf.LerpAngle(currentAngel,wantedAngle,rotationTime*Time.deltaTime);
			currentHeight = Mathf.Lerp(currentHeight,wantedHeight,hieghtTime*Time.deltaTime);
			//x,z position
			currentrotation = Quaternion.Euler(0,currentAngel,0);
			transform.position = car.position;
			// The camera is placed 20 units back along the smoothed heading. Height is overwritten
			// next, so only x and z come from this.
			transform.position -= currentrotation*Vector3.forward*distance;
			//y position
			transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
			//camera always foucust on the car
			transform.LookAt(car);
			//FOV
			camera.fieldOfView = focal;
		}
		else{
			camera.fieldOfView = 60;
			gameObject.transform.position = new Vector3(150, 60, 370);
			gameObject.transform.eulerAngles = new Vector3(37, -90, 0);
		}
	}
}
