/*
 * Drives a computer-controlled race car through Unity wheel colliders, once per frame. Update
 * first points the front wheels at the current path waypoint. It then sets motor and brake torque
 * from the race state, spins the wheel meshes, and casts sensor rays whose avoidance steering
 * overrides the waypoint steer on the same frame. The same frame also updates a ranking distance,
 * expires pickups, and rights a flipped or stuck car. Trigger contacts advance checkpoints and
 * laps, start a speed boost, grant a pickup or stop the car after a shot hit. Start must fill the
 * waypoint and checkpoint arrays first, because steering, ranking and respawn all index them.
 */
using UnityEngine;

public class AICar : MonoBehaviour {


	[Header ("For Car names:")]
	public scenesPlayer scenesplayerScript;


	[Header ("For place list:")]
	public placesController placeControllerScript;
	/// <summary>
	/// Set by getName from the flag number; it stays unset when the flag number is outside 1–6.
	/// </summary>
	public string carName;


	[Header ("WheelColliders:")]
	public WheelCollider FL;
	public WheelCollider FR;
	public WheelCollider BL;
	public WheelCollider BR;


	[Header ("wheelsTransform:")]
	public Transform FLTransform; 
	public Transform FRTransform;
	public Transform BLTransform;
	public Transform BRTransform;


	[Header ("powerBars:")]
	public GameObject shooter;
	public GameObject shield;
	public GameObject turbo;


	[Header ("GiftHandle:")]
	public float TimeForEndGifting;
	/// <summary>
	/// 0 means no pickup, 1 shooter, 2 shield, 3 turbo; OnTriggerEnter copies it from a gift cube.
	/// </summary>
	public int giftNum;
	/// <summary>
	/// Seconds since the last pickup; OnTriggerEnter resets it to 0.
	/// </summary>
	private float Timer;
	private bool  haveShield;
	private bool haveTurbo;
	/// <summary>
	/// Public because other cars' rear sensors read it to decide whether to dodge this car.
	/// </summary>
	public bool haveShooter;


	[Header ("Path group:")]
	public Transform[] targets;
	public Transform pathGroup;
	/// <summary>
	/// Index of the waypoint being steered to; it starts at 1 and wraps back to 1 after the last
	/// entry.
	/// </summary>
	public int currentTarget;


	[Header ("Speed:")]
	public float mySpeed;
	public float maxSpeed;
	public float maxTorque;


	[Header ("Steer:")]
	public float lowSpeedSteerAngle;
	public float HighSpeedSteerAngle;


	[Header ("Sensors:")]
	public float frontSensorStartPos;
	public float backSensorStartPos;
	public float sensorsLength;
	public float sideSensorsDist;
	public float sideSensorsAngel;
	public float sidewaySensorsLength;
	public float reversSensorLength;
	/// <summary>
	/// Shared by every raycast in raySensors and faceDown; each cast overwrites it.
	/// </summary>
	public RaycastHit hit;


	[Header ("Avoing:")]
	public float avoidSensativity;
	public float avoidingspeed;


	[Header ("Revers:")]
	public bool reversing;
	/// <summary>
	/// Counts both the low-speed wait before reversing and the time spent reversing.
	/// </summary>
	public float reversTimer;
	public float timeToRevers;
	public float reversForTime;


	[Header ("SpeedArrow:")]
	private bool onSpeedArrow;
	private float speedArrowTimer;


	[Header ("CheckPoints:")]
	public Transform checkGroup;
	private Transform[] chekpoints;
	/// <summary>
	/// Checkpoints passed this lap; the next trigger that counts is the one named after checkGroup
	/// plus "_" plus (currentCheckpoint+1). Wraps to 0 at the end of each lap.
	/// </summary>
	public int currentCheckpoint;
	/// <summary>
	/// Ranking key built by placeList: laps weigh 1000000 and checkpoints 10000, plus the distance
	/// to the last passed checkpoint.
	/// </summary>
	public float distance;


	[Header ("Laps:")]
	public int laps;


	[Header ("Track time:")]
	public float[] lapsArray;
	public float raceTime;
	public float totalTime;
	private float lapTimer;


	[Header ("Dead for shoot:")]
	public bool dead;
	public float deadTime;
	private float deadTimer;


	[Header ("Avoid:")]
	private int avoiding;


	[Header ("Handle:")]
	public float timeToFaceDown;
	private float faceDownTimer;
	public float stuckTimer;
	public float timeForStuck;
	private Vector3 lookAt;


	[Header ("Textures:")]
	public Texture IsraelTexture;
	public Texture BrazilTexture;
	public Texture ArgentinaTexture;
	public Texture FranceTexture;
	public Texture SpainTexture;
	public Texture GermanyTexture;


	[Header ("Materials:")]
	public Material BrazilMat;
	public Material ArgentinaMat;
	public Material FranceMat;
	public Material SpainMat;
	public Material GermanyMat;


	/// <summary>
	/// Runs the three setup calls and then assigns the tuning fields, so any Inspector values for
	/// those fields are replaced at startup.
	/// </summary>
	void Start () {

		getName();
		getDifficultyLevel();
		getPath ();
		currentTarget = 1;
		maxSpeed = 300;
		sensorsLength = 15;
		frontSensorStartPos = 5.3f;
		sideSensorsDist = 2;
		sideSensorsAngel = 0.7f;
		sidewaySensorsLength = 12;
		reversSensorLength = 8;
		avoidingspeed = 10;
		reversing= false;
		reversTimer = 0;
		timeToRevers = 1;
		reversForTime = 3.5f;
		currentCheckpoint = 1;
		laps = 1;
		giftNum = 0;
		TimeForEndGifting = 10;
		deadTime = 3;
		dead = false;
		haveShield = false;
		lowSpeedSteerAngle = 25;
		HighSpeedSteerAngle = 8;
		timeToFaceDown = 3;
		stuckTimer = 0;
		timeForStuck = 7;
		raceTime = 0;
		lapTimer = 0;
		lapsArray = new float[3];
		// Lowers the rigidbody's centre of mass by 2.5 units on y, which makes the car less prone
		// to roll.
		GetComponent<Rigidbody>().centerOfMass = new Vector3(GetComponent<Rigidbody>().centerOfMass.x,GetComponent<Rigidbody>().centerOfMass.y-2.5f,GetComponent<Rigidbody>().centerOfMass.z);

	}
	
	
	void Update () {

		// Copies the race clock so lap records store the race timer value.
		lapTimer = scenesplayerScript.raceTimer;
		// avoiding is written later in the frame by raySensors, so this test sees the previous
		// frame's sensor result.
		if(avoiding==0)
		{
			SteerAngel ();
		}

		moveSteer ();
		wheelRotate ();
		raySensors ();
		placeList();
		gifting ();
		faceDown ();
		stuck ();

	}


	/// <summary>
	/// Chooses an entry of scenesplayerScript.flags and a material by GameObject name. It then maps
	/// that flag number to carName and the material's texture.
	/// </summary>
	void getName()
	{
		int flagNum = 0;
		// Used when the name matches none of the five cars.
		Material BMat = BrazilMat;

		if(gameObject.name == "car_AI_1")
		{
			flagNum = scenesplayerScript.flags[0];
			BMat = FranceMat;
		}



		if(gameObject.name == "car_AI_2")
		{
			flagNum = scenesplayerScript.flags[1];
			BMat = GermanyMat;
		}

		
		if(gameObject.name == "car_AI_3")
		{
			flagNum = scenesplayerScript.flags[2];
			BMat = BrazilMat;
		}

		
		if(gameObject.name == "car_AI_4")
		{
			flagNum = scenesplayerScript.flags[3];
			BMat = SpainMat;
		}

		
		if(gameObject.name == "car_AI_5")
		{
			flagNum = scenesplayerScript.flags[4];
			BMat = ArgentinaMat;
		}


		//------------------------------------
		if(flagNum == 1)
		{
			// Flag numbers 1–6 each set a name and texture; any other value, including the 0 left
			// by an unmatched name, changes nothing.
			carName = "Israel";
			BMat.mainTexture = IsraelTexture;
		}

		if(flagNum == 2)
		{
			carName = "Brazil";
			BMat.mainTexture = BrazilTexture;
		}

		if(flagNum == 3)
		{
			carName = "Argentina";
			BMat.mainTexture = ArgentinaTexture;
		}

		if(flagNum == 4)
		{
			carName = "France";
			BMat.mainTexture = FranceTexture;
		}

		if(flagNum == 5)
		{
			carName = "Spain";
			BMat.mainTexture = SpainTexture;
		}

		if(flagNum == 6)
		{
			carName = "Germany";
			BMat.mainTexture = GermanyTexture;
		}
	}


	/// <summary>
	/// Reads the difficulty saved by the menu buttons to pick drive torque 25, 30 or 35. Any other
	/// value, including the 0 PlayerPrefs returns for an unset key, keeps the Inspector value.
	/// </summary>
	void getDifficultyLevel()
	{
		if(PlayerPrefs.GetInt("Difficulty")==1)
		{
			maxTorque=25;
		}

		if(PlayerPrefs.GetInt("Difficulty")==2)
		{
			maxTorque=30;
		}
		
		if(PlayerPrefs.GetInt("Difficulty")==3)
		{
			maxTorque=35;
		}
	}

	void SteerAngel()
	{
		// Waypoint in the car's local space; x divided by magnitude runs from -1 (fully left) to 1
		// (fully right).
		Vector3 relativeVector = transform.InverseTransformPoint(targets[currentTarget].position);

		// The steer limit blends from 25 to 8 degrees as speed goes from 0 to 60; at 30 it is 25 +
		// (8 - 25) × 0.5 = 16.5.
		float steerAngel = Mathf.Lerp(lowSpeedSteerAngle,HighSpeedSteerAngle,GetComponent<Rigidbody>().velocity.magnitude/60);
		// A waypoint dead ahead gives 0; one directly to the right gives the full positive limit.
		FL.steerAngle  = steerAngel * (relativeVector.x/relativeVector.magnitude);
		FR.steerAngle  = steerAngel * (relativeVector.x/relativeVector.magnitude);

		// The next waypoint is taken once within 100 units, before the car reaches this one.
		if(relativeVector.magnitude < 100)
		{
			currentTarget++;
			if(currentTarget < targets.Length)
			{
				// Integer Random.Range(1,3) returns 1 or 2, so the next waypoint comes from path1
				// or path2. It is looked up by its 1-based name and replaces that entry in
				// targets.
				int t = Random.Range(1,3);
				targets[currentTarget] = GameObject.Find("path"+t+"_"+(currentTarget+1)).transform;
			}
			
		}
		// Wraps to index 1, the same start index Start uses.
		if(currentTarget >= targets.Length) 
		{
			currentTarget = 1;
		}
	}



	void moveSteer()
	{
		// With radius 0.5 and 1000 rpm this gives π × 0.5 × 1000 × 60 / 1000 ≈ 94.2, rounded to
		// 94.
		mySpeed = Mathf.Round((Mathf.PI * BR.radius * BR.rpm * 60) / 1000);


		// The car drives only after the race starts and until lap 3 ends; otherwise all four
		// wheels get a light brake of 10.
		if(scenesplayerScript.start==true && laps<=3)
		{
			// The front wheels are never driven. Their brakes are cleared here, so the front
			// wheels brake only in the else branch.
			FL.motorTorque = 0;
			FR.motorTorque = 0;
			FL.brakeTorque = 0;
			FR.brakeTorque = 0;


			if(mySpeed <= maxSpeed)
			{
				if(!reversing)
				{

					BL.motorTorque = maxTorque ;
					BR.motorTorque =  maxTorque;
					// Priority is speed-arrow boost (+30 for one second), then dead, then turbo
					// (+50). While boosting, dead is not handled and deadTimer does not advance.
					if(onSpeedArrow)
					{
						speedArrowTimer +=Time.deltaTime;
						BL.motorTorque = maxTorque + 30;
						BR.motorTorque =  maxTorque+30;
						if(speedArrowTimer >= 1)
						{
							onSpeedArrow = false;
							speedArrowTimer = 0;
						}
					}

					else if(dead)
					{
						deadTimer += Time.deltaTime;
						BL.motorTorque = 0 ;
						BR.motorTorque =  0;
						// raySensors clears rear brakes only when the car is not dead, so this 100
						// holds for the whole dead time.
						BL.brakeTorque = 100 ;
						BR.brakeTorque =  100;
						if(deadTimer>=deadTime)
						{
							dead = false;
							deadTimer =0;
						}
					}

					else if(haveTurbo)
					{
						BL.motorTorque = maxTorque + 50 ;
						BR.motorTorque =  maxTorque + 50;
					}


				}

				else
				{
					// Reversing overrides boost, dead and turbo, and always uses plain negative
					// torque.
					BL.motorTorque = -maxTorque;
					BR.motorTorque =  -maxTorque;
				}
			}

			else
			{
				// Above maxSpeed the car coasts; brakes are left to raySensors.
				BL.motorTorque = 0 ;
				BR.motorTorque = 0 ;
			}
		}

		else
		{
			BL.motorTorque = 0 ;
			BR.motorTorque = 0 ;
			FL.motorTorque = 0 ;
			FR.motorTorque = 0 ;
			BL.brakeTorque = 10 ;
			BR.brakeTorque = 10 ;
			FL.brakeTorque = 10 ;
			FR.brakeTorque = 10 ;
		}

	}

	void wheelRotate()
	{
		// rpm/60 gives revolutions per second; ×360 ×deltaTime gives degrees this frame, e.g. 120
		// rpm at 0.02 s is 14.4°.
		FLTransform.Rotate((FL.rpm/60)*360*Time.deltaTime, 0,0);
		FRTransform.Rotate((FR.rpm/60)*360*Time.deltaTime, 0,0);
		BLTransform.Rotate((BL.rpm/60)*360*Time.deltaTime, 0,0);
		BRTransform.Rotate((BR.rpm/60)*360*Time.deltaTime, 0,0);

		// Copies the collider's steer angle into the front meshes' local y, minus their local z,
		// and keeps their x spin.
		FLTransform.localEulerAngles = new Vector3(FLTransform.localEulerAngles.x,FL.steerAngle - FLTransform.localEulerAngles.z,FLTransform.localEulerAngles.z);
		FRTransform.localEulerAngles = new Vector3(FRTransform.localEulerAngles.x,FR.steerAngle - FRTransform.localEulerAngles.z,FRTransform.localEulerAngles.z);
	}

	void getPath()
	{
		// The arrays are sized by child count but filled by global name lookup "<group name>_<n>"
		// with n from 1. A missing name makes GameObject.Find return null, and .transform then
		// throws.
		targets = new Transform[pathGroup.childCount];
		chekpoints = new Transform[checkGroup.childCount];

		for(int i =0 ; i<pathGroup.childCount; i++)
		{
			targets[i] = GameObject.Find(pathGroup.name+"_"+(i+1)).transform;
		}


		for(int i =0 ; i<checkGroup.childCount; i++)
		{
			chekpoints[i] = GameObject.Find(checkGroup.name+"_"+(i+1)).transform;
		}

	}


	void raySensors()
	{
		// Both values are rebuilt from zero every frame by the sensors below.
		avoidSensativity = 0;
		avoiding = 0;
		Vector3 startSensorsPos = transform.position;
		startSensorsPos += transform.forward * frontSensorStartPos;

		// Centre front ray: a solid hit (not ground, pickup, arrow or shot) puts brake 10 on the
		// rear wheels. Otherwise brakes are cleared only while racing and not dead, so moveSteer's
		// dead and idle braking survive, since this runs after moveSteer.
		if(Physics.Raycast(startSensorsPos, transform.forward, out hit, sensorsLength))
		{
			if(hit.collider.tag != "ground" && hit.collider.tag != "speed arrow" &&
			   hit.collider.tag != "giftcube" && hit.collider.tag !="shoot"){

				Debug.DrawLine(transform.position + transform.forward *frontSensorStartPos , hit.point, Color.red);
				BL.brakeTorque = 10 ;
				BR.brakeTorque = 10 ;
			}

			else if(!dead && scenesplayerScript.start==true && laps<=3)
			{
				BL.brakeTorque = 0 ;
				BR.brakeTorque = 0 ;
			}
		}
		
		else if(!dead && scenesplayerScript.start==true && laps<=3)
		{
			BL.brakeTorque = 0 ;
			BR.brakeTorque = 0 ;
		}


		// sides : -----------

		startSensorsPos += transform.right * sideSensorsDist;
		// Right front sensor: a straight hit steers left by 2. The angled ray is tried only when
		// the straight one misses; a solid hit steers left by 1.5, while an arrow or gift cube
		// steers right by 1, toward it.
		if(Physics.Raycast(startSensorsPos, transform.forward, out hit, sensorsLength))
		{
			if(hit.collider.tag != "ground" && hit.collider.tag != "speed arrow" &&
			   hit.collider.tag != "giftcube" &&hit.collider.tag != "shoot"){
				Debug.DrawLine(startSensorsPos,hit.point);
				avoiding ++;
				avoidSensativity -= 2;
			}
		}
		
		else if(Physics.Raycast(startSensorsPos, transform.forward + (transform.right*sideSensorsAngel), out hit, sensorsLength))
		{
			if(hit.collider.tag != "ground" && hit.collider.tag != "speed arrow" && 
			   hit.collider.tag != "giftcube" && hit.collider.tag !="shoot"){
				Debug.DrawLine(startSensorsPos,hit.point);
				avoiding ++;
				avoidSensativity -= 1.5f;
			}
			if(hit.collider.tag == "speed arrow" || hit.collider.tag == "giftcube"){
				Debug.DrawLine(startSensorsPos,hit.point);
				avoiding ++;
				avoidSensativity += 1;
			}
		}
		
		// side : ---------------
		startSensorsPos = transform.position;
		// Left front sensor, the mirror of the right one; the origin is rebuilt because it was
		// moved right.
		startSensorsPos += transform.forward * frontSensorStartPos;
		startSensorsPos += -transform.right * sideSensorsDist;
		
		if(Physics.Raycast(startSensorsPos, transform.forward, out hit, sensorsLength))
		{
			if(hit.collider.tag != "ground" && hit.collider.tag != "speed arrow" && 
			   hit.collider.tag != "giftcube" && hit.collider.tag !="shoot"){
				Debug.DrawLine(startSensorsPos,hit.point);
				avoiding ++;
				avoidSensativity += 2;
			}
		}
		
		else if(Physics.Raycast(startSensorsPos, transform.forward+(-transform.right *sideSensorsAngel), out hit, sensorsLength))
		{
			if(hit.collider.tag != "ground" && hit.collider.tag != "speed arrow" &&
			   hit.collider.tag != "giftcube" && hit.collider.tag !="shoot"){
				Debug.DrawLine(startSensorsPos,hit.point);
				avoiding ++;
				avoidSensativity += 1.5f;
			}
			if(hit.collider.tag == "speed arrow" || hit.collider.tag == "giftcube"){
				Debug.DrawLine(startSensorsPos,hit.point);
				avoiding ++;
				avoidSensativity -= 1;
			}
		}

		

		// side-side: ------------------
		if(Physics.Raycast(transform.position, transform.right, out hit,sidewaySensorsLength) &&
		   hit.collider.tag != "ground" && hit.collider.tag != "speed arrow" && hit.collider.tag != "giftcube" && hit.collider.tag !="shoot"){
			// A solid object directly beside the car within sidewaySensorsLength nudges it away by
			// 0.5; the next check mirrors this for the left side.
			Debug.DrawLine(transform.position,hit.point);
			avoiding ++;
			avoidSensativity -= 0.5f;
		}
		
		if(Physics.Raycast(transform.position, -transform.right, out hit,sidewaySensorsLength) &&
		   hit.collider.tag != "ground" && hit.collider.tag != "speed arrow" && hit.collider.tag != "giftcube" && hit.collider.tag !="shoot"){
			Debug.DrawLine(transform.position,hit.point);
			avoiding ++;
			avoidSensativity += 0.5f;
		}

		//cars.. right

		startSensorsPos = transform.position;
		// Rear-right ray, aimed back and toward the centreline, reaching 10 units further than the
		// front rays.
		startSensorsPos += -transform.forward * backSensorStartPos;
		startSensorsPos += transform.right * sideSensorsDist;

		if(Physics.Raycast(startSensorsPos, -transform.forward + (-transform.right*sideSensorsAngel), out hit, sensorsLength+10))
		{
			// Counts a car only while mySpeed is over 160 and the other car moves more than 20
			// slower; it steers left by 0.5.
			if(hit.collider.tag == "cars" && mySpeed>160){
				if(hit.rigidbody.velocity.magnitude + 20 < GetComponent<Rigidbody>().velocity.magnitude)
				{
					if(hit.rigidbody.velocity.magnitude <GetComponent<Rigidbody>().velocity.magnitude + 20)
					{
						Debug.DrawLine(startSensorsPos,hit.point, Color.green);
						avoiding ++;
						avoidSensativity -= 0.5f;
					}
				}
			}
		}


		// cars.. left

		startSensorsPos = transform.position;
		// Rear-left mirror; any slower car behind counts and steers right by 0.5.
		startSensorsPos += -transform.forward * backSensorStartPos;
		startSensorsPos += -transform.right * sideSensorsDist;
		
		if(Physics.Raycast(startSensorsPos, -transform.forward+(transform.right*sideSensorsAngel), out hit, sensorsLength+10))
		{
			if(hit.collider.tag == "cars" && mySpeed >160){
				if(hit.rigidbody.velocity.magnitude < GetComponent<Rigidbody>().velocity.magnitude){
					Debug.DrawLine(startSensorsPos,hit.point, Color.green);
					avoiding ++;
					avoidSensativity += 0.5f;
				}
			}
		}

		// shooter..

		startSensorsPos = transform.position;
		// A straight-back ray of 100 looks for a car behind that holds a shooter and no shield.
		// The car named car_BMW is read through carController instead of AICar.
		startSensorsPos += -transform.forward * backSensorStartPos;

		if(Physics.Raycast(startSensorsPos, -transform.forward, out hit, 100))
		{
			if(hit.collider.tag == "cars"){
				if(hit.collider.gameObject.name!="car_BMW")
				{
					AICar carr = hit.collider.gameObject.GetComponent<AICar>();
					if(carr.haveShooter && !carr.haveShield)
					{
						Debug.DrawLine(startSensorsPos,hit.point, Color.magenta);
						avoiding ++;
						avoidSensativity += 0.5f;
					}
				}
				else
				{
					carController carr = hit.collider.gameObject.GetComponent<carController>();
					if(carr.haveShooter && !carr.haveShield)
					{
						Debug.DrawLine(startSensorsPos,hit.point, Color.magenta);
						avoiding ++;
						avoidSensativity += 0.5f;
					}
				}
			}
		}

		// auto avoid: -------------------

		startSensorsPos = transform.position;
		// Fallback when the side sensors summed to 0: a solid front hit steers by the sign of the
		// world-space hit normal's x, +1 when it is negative and -1 otherwise.
		startSensorsPos += transform.forward * frontSensorStartPos;
	
		if(Physics.Raycast(startSensorsPos, transform.forward, out hit, sensorsLength) && avoidSensativity ==0 &&
		   hit.collider.tag != "ground" && hit.collider.tag != "speed arrow" && 
		   hit.collider.tag != "giftcube" && hit.collider.tag !="shoot"){
			
			Debug.DrawLine(transform.position + transform.forward*frontSensorStartPos , hit.point);
			avoiding ++;
			
			if(hit.normal.x < 0)
			{
				avoidSensativity = 1;
			}
			
			else
			{
				avoidSensativity = -1;
			}
			
		}


		// revers: ------------------
	

		if(scenesplayerScript.start==true && laps<=3)
		{

			// Moving slower than 2 for timeToRevers (1 s) starts reversing; any faster frame
			// resets the wait.
			if(GetComponent<Rigidbody>().velocity.magnitude<2 && reversing == false)
			{
				reversTimer  +=Time.deltaTime;

				if(reversTimer>=timeToRevers)
				{
					reversTimer =0;
					reversing = true;
				}
			}
			
			else if( reversing == false)
			{
				reversTimer = 0;
			}
		}


		if(reversing){

			// Steers opposite to the waypoint's side, doubled: a waypoint straight right gives -2.
			// Reversing ends after reversForTime - 1, which is 2.5 s.
			Vector3 relativeVector = transform.InverseTransformPoint(targets[currentTarget].position);
			avoidSensativity = 2*-(relativeVector.x/relativeVector.magnitude);
			reversTimer +=Time.deltaTime;
			if(reversTimer >= reversForTime-1)
			{
				reversing = false;
				reversTimer = 0;
			}
		}

		// The reversing steer is also applied only through this call, so it takes effect only on
		// frames where some sensor fired.
		if(avoiding != 0)
		{
			avoidingSteer(avoidSensativity);
		}


	}

	void avoidingSteer(float avoidSensativity)
	{
		// Blends over 70 instead of 60, and the multiplier can exceed 1: at 30, 25 - 17 × 30/70 ≈
		// 17.7 degrees, and ×(-2) gives about -35.4.
		float steerAngel = Mathf.Lerp(lowSpeedSteerAngle,HighSpeedSteerAngle,GetComponent<Rigidbody>().velocity.magnitude/70);
		FL.steerAngle  = steerAngel * avoidSensativity;
		FR.steerAngle  = steerAngel * avoidSensativity;
	}



	void placeList()
	{
		if(currentCheckpoint != 0)
		{
			// Lap 2, checkpoint 3 and 40 units from checkpoint 3 give 2000000 + 30000 + 40 =
			// 2030040. While currentCheckpoint is 0, distance keeps its previous value.
			distance = 10000*currentCheckpoint + 1000000*laps + transform.InverseTransformPoint(chekpoints[currentCheckpoint-1].position).magnitude;

		}
	
	}


	void faceDown()
	{
		// An upward ray from 2 units above that hits ground means the car is upside down. After
		// timeToFaceDown seconds pitch and roll are zeroed and yaw is kept; the timer resets only
		// when the ray stops hitting ground.
		if(Physics.Raycast(transform.position + transform.up *2, transform.up, out hit, 4))
		{
			if(hit.collider.tag == "ground")
			{
				faceDownTimer += Time.deltaTime;
				if(faceDownTimer>= timeToFaceDown)
				{
					transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
				}
			}
			else
			{
				faceDownTimer = 0;
			}
		}
		else
		{
			faceDownTimer = 0;
		}
	}



	
	void gifting()
	{
		// Once Timer passes the duration, the pickup clears to 0.
		Timer += Time.deltaTime;

		if(Timer>=TimeForEndGifting)
		{
			giftNum =0;
		} 


		
		// Each frame rewrites the power-bar objects and flags from giftNum; a value outside 0–3
		// leaves them as they were.
		if(giftNum==0)
		{
			shooter.SetActive(false);
			shield.SetActive(false);
			turbo.SetActive(false);
			haveShield = false;
			haveTurbo = false;
			haveShooter = false;
			TimeForEndGifting = 10;
		}	

		if(giftNum==1)
		{
			shooter.SetActive(true);
			shield.SetActive(false);
			turbo.SetActive(false);
			haveShield = false;
			haveTurbo = false;
			haveShooter = true;
			TimeForEndGifting = 10;
		}
		
		if(giftNum==2)
		{
			shooter.SetActive(false);
			shield.SetActive(true);
			turbo.SetActive(false);
			haveShield = true;
			haveTurbo = false;
			haveShooter = false;
			TimeForEndGifting = 10;

		}

		if(giftNum==3)
		{
			shooter.SetActive(false);
			shield.SetActive(false);
			turbo.SetActive(true);
			haveShield = false;
			haveTurbo = true;
			haveShooter = false;
			// A shorter duration than the others; the expiry check on the next frame compares
			// Timer against it.
			TimeForEndGifting = 4;
		}


	}

	void stuck()
	{
		// Under speed 1 for timeForStuck (7 s) the car is placed upright at the last passed
		// checkpoint. A count of 0 means it just wrapped, so the last array entry is used.
		if(GetComponent<Rigidbody>().velocity.magnitude <1 && laps <=3)
		{
			stuckTimer += Time.deltaTime;
			if(stuckTimer >= timeForStuck)
			{
				transform.eulerAngles = new Vector3(0, transform.eulerAngles.y,0);
				transform.position = chekpoints[currentCheckpoint == 0 ? chekpoints.Length - 1 : currentCheckpoint-1].position;
				stuckTimer = 0;
			
			}
		}
		else
		{
			stuckTimer = 0;
		}
	}



	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "speed arrow")
		{
			// Restarts the one-second boost that moveSteer applies.
			onSpeedArrow = true;
			speedArrowTimer = 0;
		}
		

	

		//CheckPoint:
		if(other.transform.parent == checkGroup && other.gameObject.name == checkGroup.gameObject.name+"_"+(currentCheckpoint+1))
		{
			// Only the next checkpoint in order counts, so skipped or repeated triggers change
			// nothing.
			currentCheckpoint++;
		}
		
		
		//when pass over of first checkpoint
		if(currentCheckpoint >= chekpoints.Length)
		{
			// Past the last checkpoint the count wraps to 0 and the lap ends: the race timer goes
			// into lapsArray[laps-1]. Reaching lap 4 stores totalTime, and the laps<=3 tests
			// elsewhere then stop the car.
			currentCheckpoint=0;
			if(laps==1)
			{
				lapsArray[0] = lapTimer;
			}
			if(laps==2)
			{
				lapsArray[1] = lapTimer;
			}
			if(laps==3)
			{
				lapsArray[2] = lapTimer;
			}
			laps++;
			raceTime = lapTimer;
			if(laps == 4)
			{
				totalTime = lapTimer;
			}
		}

	

		//gifting cubes:
		if(other.tag == "giftcube")
		{
			// The gift value comes from the cube's gift_controller, and Timer restarts the pickup
			// duration.
			giftNum = other.GetComponent<gift_controller>().gift;
			Timer = 0;
		}

		if(other.tag == "shoot" && !haveShield)
		{
			// A shot hit stops the car unless it holds a shield.
			dead = true;
		}
		
		
	}


}
