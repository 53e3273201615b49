/*
 * Drives the player's race car: FixedUpdate sets wheel torque, brakes and steering from
 * android_gas and the device tilt. Update turns and places the wheel meshes, switches the back
 * lights and engine sound, and handles pickups and recovery. OnTriggerEnter advances
 * currentCheckpoint and laps as checkpoints are crossed in order. placeList turns that progress
 * into a distance score that placesController ranks. Driving is gated by scenesPlayer's start
 * flag, and lap times come from its race clock. The per-frame methods rely on the checkpoint
 * array, friction template and lap array that Start fills.
 */
using UnityEngine;

public class carController : MonoBehaviour {


	public scenesPlayer  scenesplayerScript;
	public UIController  uicontrollerScript;
	public placesController placeControllerScript;

	public string carname;
	public WheelCollider FL;
	public WheelCollider FR;
	public WheelCollider BL;
	public WheelCollider BR;
	public Transform FLTransform;
	public Transform FRTransform;
	public Transform BLTransform;
	public Transform BRTransform;
	public GameObject backLightOBJ_L;
	public GameObject backLightOBJ_R;
	public Material  backLightIdleMat;
	public Material  backLightReversMat;
	
	
	public GameObject shooter;
	public GameObject shield;
	public GameObject turbo;
	public float TimeForEndGifting;
	/// <summary>
	/// Held pickup: 0 none, 1 shooter, 2 shield, 3 turbo, as gifting maps them.
	/// </summary>
	public int giftNum;
	private float Timer;
	public bool haveShield;
	public bool haveTurbo;
	public bool haveShooter;

	public float mySpeed;
	public float maxSpeed;
	public float reversMaxSpeed;
	public float lowSpeedSteerAngel;
	public float highSpeedSteerAngel;
	public float maxBrake;
	public float maxTorque;
	public AudioClip start;
	public AudioClip drive;
	public AudioClip friction;
	
	
	public Transform checkGroup;
	/// <summary>
	/// Index i holds the checkpoint named after checkGroup with suffix i+1.
	/// </summary>
	private Transform[] chekpoints;
			 
	/// <summary>
	/// Checkpoints crossed this lap; the next one accepted has suffix currentCheckpoint+1, and 0
	/// means the lap has just wrapped.
	/// </summary>
	public int currentCheckpoint;
			 
	public float  distance;
			 
	/// <summary>
	/// Lap being driven, 1 to 3; at 4 the race is over, which stops driving and stuck recovery.
	/// </summary>
	public int laps;
	public float lapTime;
	public float[] lapsArray;
	public float raceTime;
	public float totalTime;
	/// <summary>
	/// This lap's split minus the previous one; negative means faster.
	/// </summary>
	public float PMTimeLap;
	private float lapTimer;
		
			 
	private RaycastHit hit;
			 
	private bool handbrake;
			 
	private bool onSpeedArrow;
	private float speedArrowTimer;
			 
	public bool dead;
	public float deadTime;
	public float deadTimer;

	public float timeToFaceDown;
	public float faceDownTimer;
			 
	public float stuckTimer;
			 
	/// <summary>
	/// A copy of the rear-left forward friction taken in Start; handBrake changes its stiffness and
	/// assigns it to both rear wheels.
	/// </summary>
	private WheelFrictionCurve curve;
	// accelerometer 
	public float android_gas;
	
	// flags texture
	public Texture IsraelTexture;
	public Texture BrazilTexture;
	public Texture ArgentinaTexture;
	public Texture FranceTexture;
	public Texture SpainTexture;
	public Texture GermanyTexture;
	public Material IsraelMat;



	void Start () {
		getName();
		getpath ();

		// These fixed values replace whatever the inspector held.
		maxBrake = 70;
		maxSpeed = 300;
		maxTorque = 25;
		reversMaxSpeed = 50;
		lowSpeedSteerAngel = 20;
		highSpeedSteerAngel = 4;
		
		curve = BL.forwardFriction;
		
		onSpeedArrow = false;
		
		// Starting at 1 means the first trigger accepted has suffix 2, so suffix 1 is only crossed
		// after a lap wraps.
		currentCheckpoint = 1;
		laps = 1;
		giftNum = 0;
		TimeForEndGifting = 10;
		
		deadTime = 1.5f;
		dead = false;
		
		haveShield = false;
		
		timeToFaceDown = 3;
		stuckTimer = 7;
		lapTime = 0;
		raceTime = 0;

		lapTimer = 0;
		lapsArray = new float[3];
		
		// Lowers the centre of mass 2.5 units and moves it 1 unit along local z; a lower centre of
		// mass resists rolling over.
		rigidbody.centerOfMass = new Vector3 (rigidbody.centerOfMass.x,rigidbody.centerOfMass.y - 2.5f ,rigidbody.centerOfMass.z + 1f) ;





	
	}

	/// <summary>
	/// flagNum 1 to 6 picks the car name and the texture of the shared flag material; any other
	/// value leaves both unchanged.
	/// </summary>
	void getName(){
		if(scenesplayerScript.flagNum ==1 )
		{
			carname = "Israel";
			IsraelMat.mainTexture = IsraelTexture;
		}
		
		if(scenesplayerScript.flagNum ==2 )
		{
			carname = "Brazil";
			IsraelMat.mainTexture = BrazilTexture;
		}

		if(scenesplayerScript.flagNum ==3 )
		{
			carname = "Argentina";
			IsraelMat.mainTexture = ArgentinaTexture;
		}

		if(scenesplayerScript.flagNum ==4 )
		{
			carname = "France";
			IsraelMat.mainTexture = FranceTexture;
		}

		if(scenesplayerScript.flagNum ==5 )
		{
			carname = "Spain";
			IsraelMat.mainTexture = SpainTexture;
		}

		if(scenesplayerScript.flagNum ==6 )
		{
			carname = "Germany";
			IsraelMat.mainTexture = GermanyTexture;
		}


	}
	
	
	//path points list
	void getpath(){
		// Lookup is by global name, so each child needs the group name plus a 1-based suffix; a
		// missing one makes Find return null and .transform throw.
		chekpoints = new Transform[checkGroup.childCount];
		for(int i = 0 ; i < checkGroup.childCount ; i++){
			chekpoints[i] = GameObject.Find (checkGroup.name + "_" + (i+1) ).transform ;
		}//for  get checkpoint Object from childCount  (getchild)
	}// getpath

	void FixedUpdate () {
		// control may force handbrake on for a dead car, and handBrake then applies the brakes and
		// friction for that state, so this order matters.
		control ();
		handBrake ();
		faceDown ();



	}//fixedupdate
	
	void control(){
		//get the speed
		mySpeed = Mathf.Round (Mathf.PI * BR.radius * BR.rpm * 60 / 1000);
		
		// start race

		if ( scenesplayerScript.start && laps <= 3 ){

			// forword
			if( mySpeed <= maxSpeed  && mySpeed >= 0 && !handbrake ){
				BL.motorTorque = maxTorque * android_gas ;
				BR.motorTorque = maxTorque * android_gas;
				// The speed arrow is tested first, so for its one second it overrides dead and
				// turbo and adds 30 to the torque.
				if(onSpeedArrow){
					
					speedArrowTimer += Time.deltaTime;
					
					BL.motorTorque = (maxTorque + 30) * android_gas;
					BR.motorTorque = (maxTorque + 30) * android_gas;
					
					if(speedArrowTimer >= 1){
						onSpeedArrow = false;
						speedArrowTimer = 0;
					}//speed arrow time
					
				}else if(dead){
					handbrake = true;
					BL.motorTorque = 0;
					BR.motorTorque = 0;
					BL.brakeTorque = 100;
					BR.brakeTorque = 100;
					
				}else if(haveTurbo){
					BL.motorTorque = (maxTorque + 50) * android_gas;
					BR.motorTorque = (maxTorque + 50) * android_gas;
				}
				
				
				
			}else if(mySpeed < 0 && mySpeed > -reversMaxSpeed && !handbrake){
				BL.motorTorque = maxTorque * android_gas;
				BR.motorTorque = maxTorque * android_gas;
				
			}else{
				BL.motorTorque = 0;
				BR.motorTorque = 0;
			}
			
			
			// neutral / gas up
			if(android_gas == 0 && !dead){
				// With no gas the rear brakes weaken with speed: 1000 at rest, 100 at speed 9, 10
				// at speed 99.
				BL.brakeTorque = 1/(Mathf.Abs(mySpeed) +1)*1000;
				BR.brakeTorque = 1/(Mathf.Abs(mySpeed) +1)*1000;
			}
			
			//gas down
			if(android_gas != 0 && !dead){
				BL.brakeTorque = 0;
				BR.brakeTorque = 0;
				FL.brakeTorque = 0;
				FR.brakeTorque = 0;
			}
			
			
			
			// A hit zeroes deadTimer, so the car recovers 1.5 seconds after the last shot.
			if(deadTimer >= deadTime)
			{
				handbrake = false;
				dead = false;
				deadTimer = 0;
			}
			
			
		
		}else{
					// start game
					BL.brakeTorque = 0;
					BR.brakeTorque = 0;
					
					// Before the start and after the finish, the rear wheels are held with brake
					// torque 50.
					BL.brakeTorque = 50;
					BR.brakeTorque = 50;
				}
		
		////  deadTimer
		deadTimer += Time.deltaTime;
		
		
		
		
		// Lerp clamps its fraction, so the angle goes from 20 degrees at rest to 4 at 60 units per
		// second or more; at 30 it is 12.
		float  _steerAngel = Mathf.Lerp( lowSpeedSteerAngel, highSpeedSteerAngel , rigidbody.velocity.magnitude /60);
		
		FL.steerAngle = _steerAngel * Input.acceleration.x * 2;
		FR.steerAngle = _steerAngel * Input.acceleration.x * 2;
		

		
	}//control

	void Update(){
		// rotate wheel coll
		
		FLTransform.Rotate ( ( FL.rpm / 60 )*360*Time.deltaTime,0,0);
		FRTransform.Rotate ( ( FR.rpm / 60 )*360*Time.deltaTime,0,0);
		BLTransform.Rotate ( ( BL.rpm / 60 )*360*Time.deltaTime,0,0);
		BRTransform.Rotate ( ( BR.rpm / 60 )*360*Time.deltaTime,0,0);
		
		FLTransform.localEulerAngles = new Vector3( FLTransform.localEulerAngles.x , FL.steerAngle - FLTransform.localEulerAngles.z , FLTransform.localEulerAngles.z);
		FRTransform.localEulerAngles = new Vector3( FRTransform.localEulerAngles.x , FR.steerAngle - FRTransform.localEulerAngles.z , FRTransform.localEulerAngles.z);
		
		// The clock is cumulative, so OnTriggerEnter derives the lap splits by subtraction.
		lapTimer = scenesplayerScript.raceTimer;


		wheelPosition();
		
		backLight();
		sound ();
		placeList();
		gifting();
		stuck();
		
	}//update

	void wheelPosition(){
		Vector3 wp;
		
		// rotate visib  
		if(Physics.Raycast (FL.transform.position, -FL.transform.up, out hit , FL.radius + FL.suspensionDistance)){
			wp = hit.point + FL.transform.up * (FL.radius/2);
		}else{
			wp = FL.transform.position - FL.transform.up * FL.suspensionDistance;
		}
		FLTransform.position = wp;


		if(Physics.Raycast (FR.transform.position, -FR.transform.up, out hit , FR.radius + FR.suspensionDistance)){
			wp = hit.point + FR.transform.up * (FR.radius/2);
		}else{
			wp = FR.transform.position - FR.transform.up * FR.suspensionDistance;
		}
		FRTransform.position = wp;


		if(Physics.Raycast (BL.transform.position, -BL.transform.up, out hit , BL.radius + BL.suspensionDistance)){
			wp = hit.point + BL.transform.up * (BL.radius/2);
		}else{
			wp = BL.transform.position - BL.transform.up * BL.suspensionDistance;
		}
		BLTransform.position = wp;



		if(Physics.Raycast (BR.transform.position, -BR.transform.up, out hit , BR.radius + BR.suspensionDistance)){
			wp = hit.point + BR.transform.up * (BR.radius/2);
		}else{
			wp = BR.transform.position - BR.transform.up * BR.suspensionDistance;
		}
		BRTransform.position = wp;
		
	}
	
	void handBrake(){
		// Releasing the button leaves handbrake on while dead, so a hit car stays braked until
		// control clears both.
		if( Input.GetButton("handbrake") ){
			handbrake = true;
			
		}else{
			if(!dead){
				handbrake = false;
			}
			
		}
		
		
		if(handbrake){
			BL.motorTorque = 0;
			BR.motorTorque = 0;
			
			FL.brakeTorque = maxBrake;
			FR.brakeTorque = maxBrake;
			
			// Above 1 unit per second, rear stiffness 0.3 makes the car slide; near rest it
			// returns to 1.
			if(rigidbody.velocity.magnitude > 1){
				
				
				curve.stiffness = 0.3f;
				BL.forwardFriction = curve;
				BR.forwardFriction = curve;
				BL.sidewaysFriction = curve;
				BR.sidewaysFriction = curve;
			}else{
				
				curve.stiffness = 1;
				BL.forwardFriction = curve;
				BR.forwardFriction = curve;
				BL.sidewaysFriction = curve;
				BR.sidewaysFriction = curve;
			}
			
		}else{
			curve.stiffness = 1;
			BL.forwardFriction = curve;
			BR.forwardFriction = curve;
			BL.sidewaysFriction = curve;
			BR.sidewaysFriction = curve;

			
		}
		
		
	}
	
	
	void backLight(){
		// && binds tighter than ||, so the lights show when gas opposes forward motion, or
		// whenever the handbrake is on.
		if(mySpeed >0 && android_gas < 0 || handbrake){
			
			backLightOBJ_L.renderer.material = backLightReversMat;
			backLightOBJ_R.renderer.material = backLightReversMat;
		}else{
			backLightOBJ_L.renderer.material = backLightIdleMat;
			backLightOBJ_R.renderer.material = backLightIdleMat;
		}
	}
	
	void sound(){
		if( mySpeed > 0 && mySpeed < 20 && android_gas > .5f ){
			audio.pitch = 1.5f;
			audio.volume = .7f;
			audio.clip = start;
			audio.loop = false;
			if (!audio.isPlaying){
				audio.Play();
			}
			
		}
		
		if(mySpeed > 20 || mySpeed < 0)
		{
			audio.clip = drive;
			audio.loop = true;
			if (!audio.isPlaying){
				audio.Play();
			}
			// Pitch follows speed: 250 gives 0.5.
			audio.pitch = mySpeed / 500;
			audio.volume = 1;
		}
		

		
		if(mySpeed == 0){
			audio.Stop ();
		}
		
	}
	
	void placeList(){
		if(currentCheckpoint != 0){  
			// Laps weigh 1000000 and checkpoints 10000, so they decide the order first. Distance
			// from the last checkpoint passed settles cars in the same leg: lap 2, checkpoint 3
			// and 40 units past it give 2030040. At 0 the old value is kept.
			distance = transform.InverseTransformPoint(chekpoints[currentCheckpoint-1].position).magnitude + (10000* currentCheckpoint) + (1000000* laps );	
			
		}
	}
	
	void gifting(){
		// OnTriggerEnter zeroes Timer on each pickup; once it passes the pickup's duration, the
		// gift is cleared.
		Timer += Time.deltaTime;
		if(Timer >= TimeForEndGifting){
			giftNum = 0;
		}
		
		
		if(giftNum == 0){
			shooter.SetActive(false);
			shield.SetActive(false);
			turbo.SetActive(false);
			haveShield = false;
			haveTurbo =false;
			haveShooter = false;
			TimeForEndGifting = 10;
		}
		if(giftNum == 1){
			shooter.SetActive(true);
			shield.SetActive(false);
			turbo.SetActive(false);
			haveShield = false;
			haveTurbo =false;
			haveShooter = true;
			TimeForEndGifting = 10;
			
		}
		if(giftNum == 2){
			shooter.SetActive(false);
			shield.SetActive(true);
			turbo.SetActive(false);
			haveShield = true;
			haveTurbo =false;
			haveShooter = false;
			TimeForEndGifting = 10;
		}
		
		
		if(giftNum == 3){
			shooter.SetActive(false);
			shield.SetActive(false);
			turbo.SetActive(true);
			haveShield = false;
			haveTurbo =true;
			haveShooter = false;
			TimeForEndGifting = 4;
			
		}
	}// gifting
	
	void faceDown(){
		
		// The ray runs 4 units up from 2 units above the car. Ground there means the car lies on
		// its roof, and after 3 seconds it is set upright, keeping only its heading.
		if( Physics.Raycast(transform.position + transform.up *2 ,transform.up, out hit , 4)){
			if(hit.collider.tag == "ground"){
				
				faceDownTimer += Time.deltaTime;
				if( faceDownTimer >= timeToFaceDown){
					transform.eulerAngles = new Vector3 (0,transform.eulerAngles.y,0);
				}
				
				
			}else{
				faceDownTimer = 0;
			}
			
			
		}else{
			faceDownTimer = 0;
		}
		
	}

	void stuck(){
		
		if ( scenesplayerScript.start && laps <= 3 )
		{
			// Moving slower than 1 unit per second for 7 seconds in a row puts the car upright on
			// the last checkpoint passed.
			if(rigidbody.velocity.magnitude < 1){
				stuckTimer -= Time.deltaTime;
			}
			else
			{
				stuckTimer = 7;
			}
			if( stuckTimer <= 0)
			{
			
				transform.eulerAngles = new Vector3 (0 , transform.eulerAngles.y , 0);
				// At 0 the lap has just wrapped, so the last checkpoint passed is the final one in
				// the array.
				int lastCheckpoint = currentCheckpoint == 0 ? chekpoints.Length - 1 : currentCheckpoint - 1;
				transform.position = chekpoints[lastCheckpoint].position;
				stuckTimer = 7;
			}
		}
	}
	
	
	
	void OnTriggerEnter(Collider other){
		
		if ( other.tag == "speed arrow" ){
			onSpeedArrow = true;
			speedArrowTimer = 0;
		}
		
		// laps
		if ( other.transform.parent == checkGroup && other.gameObject.name == checkGroup.gameObject.name + "_"  + (currentCheckpoint + 1) ){
			currentCheckpoint ++;
		}
		
		if(currentCheckpoint >= chekpoints.Length ){
				currentCheckpoint = 0;
			if(laps == 1){
				lapsArray[0] = lapTimer;
				lapTime = lapsArray[0];
				PMTimeLap = 0;
			}
			if(laps == 2){
				// Laps finished at 60 and 115 seconds give a second split of 55 and a PMTimeLap of
				// -5.
				lapsArray[1] = lapTimer - lapsArray[0];
				lapTime = lapsArray[1];
				PMTimeLap = lapTime - lapsArray[0];
			}
			if(laps == 3){
				lapsArray[2] = lapTimer - lapsArray[0] - lapsArray[1];
				lapTime = lapsArray[2];
				PMTimeLap = lapTime - lapsArray[1];
				
			}
			
			laps ++;
			raceTime = lapTimer;
			// laps reaching 4 freezes totalTime, which placesController ranks after the race.
			if(laps == 4){
				totalTime = lapTimer;
			}
			
			//UI
			uicontrollerScript.lapTimeShow = true;
		}
		
		///giftcube
		if ( other.tag == "giftcube" ){
			giftNum = other.GetComponent<gift_controller>().gift;
			Timer = 0;

		}
		
		///shoot
		if ( other.tag == "shoot" ){
			// A shield still restarts deadTimer but keeps the car alive.
			if(!haveShield){
				dead = true;
			}
			deadTimer = 0;
		}
		
		
		
	}//trigger


}//calss
