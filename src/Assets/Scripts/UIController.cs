/*
 * Drives the in-race HUD and the end-of-race results screen. Start places each element as a pixel
 * offset from the screen centre, hides the results table and menu button, and plays the traffic
 * light audio. Each Update reads state from carcontrollerScript, placeControllerScript and
 * scenesplayerScript and shows it as text and textures. Update also writes android_gas back to the
 * car controller from pedal touches. Once scenesplayerScript.endGame is set, it shows six result
 * lines built from placeList. Pressing the menu button then saves a score and loads scene 1.
 */
using UnityEngine;

public class UIController : MonoBehaviour {
	//out scripes
	public scenesPlayer scenesplayerScript;
	//inside game's textures&text
	public GUITexture gasPedal,brakePedal; //andriod's pedals
	public GUIText text,Revers; //car speed&status
	public GUITexture texture; //car status rotation
	public GUIText place,lap; //car place&lap num
	public GUITexture gifts; //bonus's indecator
	public GUITexture traficLight; // game's intro traficLight
	public Texture gun,sheild,turbo; //bonus's indecator' textures
	public Texture traficLight_Green,traficLight_Orange,traficLight_Red; //game's intro turfic light
	//warning about car stuck
	public GUIText worning;
	//lap time
	public GUIText lapTime;
	//PM lap time
	public GUIText PMTimeLap;
	//outside end game
	public GUITexture placeTable; //place table
	public GUIText placeTable_line1;
	public GUIText placeTable_line2;
	public GUIText placeTable_line3;
	public GUIText placeTable_line4;
	public GUIText placeTable_line5;
	public GUIText placeTable_line6;
	public GUITexture menu_Button; //game's end button
	public Texture menu_Button_Idle,menu_Button_OnMouse; //end game menu button
	public placesController placeControllerScript;
	public carController carcontrollerScript;
	//cars speed
	public float speed;
	//car first in list
	public int carPlace;
	/// <summary>
	/// Start overwrites any inspector value with 3 seconds.
	/// </summary>
	public float timeForLapTimeToShow; 
	/// <summary>
	/// Adds deltaTime while lapTimeShow is true and is reset to 0 in every frame where it is false.
	/// </summary>
	private float lapTimeShowTimer;
	/// <summary>
	/// While true, Update shows the lap time, and clears the flag itself once lapTimeShowTimer
	/// reaches timeForLapTimeToShow.
	/// </summary>
	public bool lapTimeShow;
	
	// Use this for initialization
	void Start () {
		//lap time stuff
		carPlace = 1; 
		timeForLapTimeToShow = 3;
		lapTimeShowTimer=0; 
		lapTimeShow = false;
		//remove revers indicater
		Revers.enabled = false;
		//pedals settings
		gasPedal.pixelInset = new Rect((-Screen.width/2)-100,(-Screen.height/2+250),400,200);
		// The rects overlap vertically: gas spans -h/2+250 to -h/2+450 and brake spans -h/2+100 to
		// -h/2+300, so the 50-pixel band between them is shared.
		brakePedal.pixelInset = new Rect((-Screen.width/2)-25,(-Screen.height/2+100),250,200);
		//car speed stuff
		text.pixelOffset = new Vector2(Screen.width/2-130,-Screen.height/2+100);
		//place 
		place.pixelOffset = new Vector2(-(Screen.width/2)+150,Screen.height/2-70);
		//revers
		Revers.pixelOffset = new Vector2(Screen.width/2-175,-Screen.height/2+85);
		//car status texture
		texture.pixelInset = new Rect(Screen.width/2-330,-Screen.height/2-100,400,400);
		//bonus indicater
		gifts.pixelInset = new Rect(-(Screen.width/2)+30,-Screen.height/2+10,128,128);
		//intro traffic light
		traficLight.pixelInset = new Rect(-125,Screen.height/2-250,250,250);
		//lap indicater
		lap.pixelOffset = new Vector2(Screen.width/2-280,Screen.height/2-30);
		//warning 
		worning.pixelOffset = new Vector2(-250,Screen.height/2);
		//lap time
		lapTime.pixelOffset = new Vector2(-Screen.width/2+20,Screen.height/2-120);
		//PM lap time
		PMTimeLap.pixelOffset = new Vector2(-Screen.width/2+20,Screen.height/2-160);
		//menu button 
		menu_Button.pixelInset = new Rect(Screen.width/2-225,-(Screen.height/2)+10,200,50);
		//outside game
		placeTable.pixelInset = new Rect(-Screen.width/2+20,-(Screen.height/2)+20,Screen.width-40,Screen.height-40);
		//place table's text
		placeTable_line1.pixelOffset = new Vector2((-Screen.width/2)+(0.1f*Screen.width),(Screen.height/2)-(0.19f*Screen.height));
		// Font size scales with width; at 1280 pixels wide this gives 32.
		placeTable_line1.fontSize = Screen.width/40;
		
		placeTable_line2.pixelOffset = new Vector2((-Screen.width/2)+(0.1f*Screen.width),(Screen.height/2)-(0.32f*Screen.height));
		placeTable_line2.fontSize = Screen.width/40;

		placeTable_line3.pixelOffset = new Vector2((-Screen.width/2)+(0.1f*Screen.width),(Screen.height/2)-(0.45f*Screen.height));
		placeTable_line3.fontSize = Screen.width/40;

		placeTable_line4.pixelOffset = new Vector2((-Screen.width/2)+(0.1f*Screen.width),(Screen.height/2)-(0.58f*Screen.height));
		placeTable_line4.fontSize = Screen.width/40;

		placeTable_line5.pixelOffset = new Vector2((-Screen.width/2)+(0.1f*Screen.width),(Screen.height/2)-(0.71f*Screen.height));
		placeTable_line5.fontSize = Screen.width/40;

		placeTable_line6.pixelOffset = new Vector2((-Screen.width/2)+(0.1f*Screen.width),(Screen.height/2)-(0.84f*Screen.height));
		placeTable_line6.fontSize = Screen.width/40;
		//hide outside game's stuff
		menu_Button.enabled=false;
		// These stay hidden until Update sees endGame and enables them.
		placeTable.enabled=false;
		placeTable_line1.enabled=false;
		placeTable_line2.enabled=false;
		placeTable_line3.enabled=false;
		placeTable_line4.enabled=false;
		placeTable_line5.enabled=false;
		placeTable_line6.enabled=false;
		gasPedal.enabled = true;
		brakePedal.enabled = true;
		//intro traffic light audio
		traficLight.audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
		//our car's place
		carPlace = placeControllerScript.carPlace;
		//our car's speed
		speed = Mathf.Abs(carcontrollerScript.mySpeed);
		//inside game's place indecator
		place.text = ""+carPlace+"/"+placeControllerScript.placeList.Length;
		// speed is the absolute value of mySpeed, so reversing shows a positive number and the
		// Revers label shows the direction.
		text.text = ""+speed;
		//lap indecator 
		lap.text= "laps: "+carcontrollerScript.laps+"/3";
		//lap time
		int timerMint= (int)(carcontrollerScript.lapTime/60);
		// Splits lapTime in seconds into whole minutes, the seconds left over, and hundredths. For
		// example, 75.456 gives 1, 15 and 45.
		int timerSec= (int)(carcontrollerScript.lapTime-(timerMint*60));
		int timerMillSec= (int)((carcontrollerScript.lapTime-(int)carcontrollerScript.lapTime)*100);
		// Each part is padded to two digits, so 75.456 shows as "01:15:45"; the third field holds
		// hundredths, not milliseconds.
		lapTime.text = ""+timerMint.ToString().PadLeft(2,'0')+":"+timerSec.ToString().PadLeft(2,'0')+":"+timerMillSec.ToString().PadLeft(2,'0');
		//PM Time lap
		int PM_timerMint= (int)(carcontrollerScript.PMTimeLap/60);
		// PMTimeLap can be negative. The int casts truncate toward zero, so every part keeps the
		// same sign.
		int PM_timerSec= (int)(carcontrollerScript.PMTimeLap-(PM_timerMint*60));
		int PM_timerMillSec= (int)((carcontrollerScript.PMTimeLap-(int)carcontrollerScript.PMTimeLap)*100);
		// Mathf.Abs drops the minus from each part; the sign is added back later by the PMTimeLap
		// colour step. For example, -5.25 becomes "00:05:25" here and "-00:05:25" after that step.
		PMTimeLap.text = ""+Mathf.Abs(PM_timerMint).ToString().PadLeft(2,'0')+":"+Mathf.Abs(PM_timerSec).ToString().PadLeft(2,'0')+":"+Mathf.Abs(PM_timerMillSec).ToString().PadLeft(2,'0');

		// Only the first touch is checked, for both the menu button and the pedals.
		if(Input.touchCount>0){
			// Before endGame the button stays on its idle texture even when touched, and a touch
			// release does nothing.
			if(menu_Button.HitTest(Input.GetTouch(0).position)&&scenesplayerScript.endGame){
				menu_Button.texture = menu_Button_OnMouse;
				Touch touch = Input.GetTouch(0);
				if(touch.phase==TouchPhase.Ended){
					//save our car's score
					scenesplayerScript.save(((int)((1/carcontrollerScript.totalTime)*1000000)).ToString());
					Application.LoadLevel(1);
				}
			}
			else{
				menu_Button.texture = menu_Button_Idle;
			}
			// Gas is tested first, so a touch in the band shared with the brake rect counts as
			// gas.
			if(gasPedal.HitTest(Input.GetTouch(0).position)){
				//gas pedal
				carcontrollerScript.android_gas = 1;
			}
			else if(brakePedal.HitTest(Input.GetTouch(0).position)){
				//brake pedal
				carcontrollerScript.android_gas = -1;
			}
			else{
				//if no pedal thouch car not moving
				carcontrollerScript.android_gas = 0;
			}
		}
		else{
			//if no pedal thouch car not moving
			carcontrollerScript.android_gas = 0;
		}
		//when speed goes below zero show revers line
		if(carcontrollerScript.mySpeed < 0){
			// A negative mySpeed means the car is moving backward, so the reverse label shows.
			Revers.enabled = true;
		}
		else{
			Revers.enabled = false;
		}
		//pick ups(gifts)
		if(carcontrollerScript.giftNum == 0){
			// giftNum 0 hides the indicator and 1 to 3 pick a texture; any other value leaves the
			// indicator as it was.
			gifts.enabled = false;
		}
		else if(carcontrollerScript.giftNum == 1){
			gifts.texture = gun;
			gifts.enabled = true;
		}
		else if(carcontrollerScript.giftNum == 2){
			gifts.texture = sheild;
			gifts.enabled = true;
		}
		else if(carcontrollerScript.giftNum == 3){
			gifts.texture = turbo;
			gifts.enabled = true;
		}
		//game's intro traffic light
		if(scenesplayerScript.timer <= 1){
			// A timer up to 1 shows red, above 1 up to 2 shows orange, above 2 up to 3 shows
			// green, and above 3 hides the light.
			traficLight.texture = traficLight_Red;
			traficLight.enabled = true;
		}
		else if(scenesplayerScript.timer <= 2 && scenesplayerScript.timer > 1){
			traficLight.texture = traficLight_Orange;
			traficLight.enabled = true;
		}
		else if(scenesplayerScript.timer <= 3  && scenesplayerScript.timer > 2){
			traficLight.texture = traficLight_Green;
			traficLight.enabled = true;
		}
		else if(scenesplayerScript.timer > 3){
			traficLight.enabled = false;
		}
		//warning about stuck
		if(carcontrollerScript.stuckTimer <= 6){
			// The warning shows the stuck timer truncated to whole seconds, so 4.7 shows "warning
			// 4"; above 6 it is hidden.
			worning.enabled = true; 
			worning.text = "warning "+((int)carcontrollerScript.stuckTimer);
		}
		else{
			worning.enabled = false;
		}
		//PM time lap color
		if(carcontrollerScript.PMTimeLap >= 0){
			// The sign is prefixed here because the text built earlier holds only absolute values.
			// Zero or above is shown red with "+", below zero green with "-".
			PMTimeLap.text = "+"+PMTimeLap.text;
			PMTimeLap.color = Color.red;
		}
		else{
			PMTimeLap.text = "-"+PMTimeLap.text;
			PMTimeLap.color = Color.green;
		}
		//for show lap time and PM time lap
		if(lapTimeShow){
			// The timer only advances while showing; the else branch resets it, so every new show
			// lasts the full timeForLapTimeToShow.
			lapTimeShowTimer+=Time.deltaTime;
			lapTime.enabled=true;
			// The PM time is shown only once laps exceeds 2; before that only the lap time is
			// shown.
			if(carcontrollerScript.laps > 2){
				PMTimeLap.enabled=true;
			}
			// Clearing the flag here lets the else branch hide both texts on the next frame.
			if(timeForLapTimeToShow <= lapTimeShowTimer){
				lapTimeShow = false;
			}
		}
		else{
			lapTimeShowTimer=0;
			lapTime.enabled=false;
			PMTimeLap.enabled=false;
		}
		// Past three laps the driving HUD is hidden, and Revers is turned off after the reverse
		// check above has set it.
		if(carcontrollerScript.laps > 3){
			lap.enabled = false;
			place.enabled = false;
			text.enabled = false;
			texture.enabled = false;
			Revers.enabled = false;
		}
		//place table
		if(scenesplayerScript.endGame){
			// This runs every frame while endGame is set. It re-enables the table and disables the
			// pedals, so pedal touches no longer enable the pedal GUITextures.
			menu_Button.enabled=true;
			gasPedal.enabled = false;
			brakePedal.enabled = false;
			placeTable.enabled=true;
			placeTable_line1.enabled=true;
			placeTable_line2.enabled=true;
			placeTable_line3.enabled=true;
			placeTable_line4.enabled=true;
			placeTable_line5.enabled=true;
			placeTable_line6.enabled=true;
			//first
			if(placeControllerScript.placeList[0] != "car_BMW"){
				AICar aicar = GameObject.Find(placeControllerScript.placeList[0]).GetComponent<AICar>();
				// Each line is the car name, a run of spaces, then totalTime formatted as minutes,
				// seconds and hundredths, padded the same way as the lap time.
				placeTable_line1.text = aicar.carName+"                                                                          "+((int)(aicar.totalTime / 60)).ToString().PadLeft(2,'0')+":"+((int)(aicar.totalTime - ((int)(aicar.totalTime /60))*60)).ToString().PadLeft(2,'0')+":"+((int)((aicar.totalTime-((int)aicar.totalTime))*100)).ToString().PadLeft(2,'0');
			}
			else{
				carController carcontroller = GameObject.Find(placeControllerScript.placeList[0]).GetComponent<carController>();
				placeTable_line1.text =carcontroller.carname+"                                                                          "+((int)(carcontroller.totalTime / 60)).ToString().PadLeft(2,'0')+":"+((int)(carcontroller.totalTime - ((int)(carcontroller.totalTime /60))*60)).ToString().PadLeft(2,'0')+":"+((int)((carcontroller.totalTime-((int)carcontroller.totalTime))*100)).ToString().PadLeft(2,'0');
			}
			//second 
			if(placeControllerScript.placeList[1]!="car_BMW"){
				AICar aicar = GameObject.Find(placeControllerScript.placeList[1]).GetComponent<AICar>();
				placeTable_line2.text =aicar.carName+"                                                                          "+((int)(aicar.totalTime / 60)).ToString().PadLeft(2,'0')+":"+((int)(aicar.totalTime - ((int)(aicar.totalTime /60))*60)).ToString().PadLeft(2,'0')+":"+((int)((aicar.totalTime-((int)aicar.totalTime))*100)).ToString().PadLeft(2,'0');
			}
			else{
				carController carcontroller = GameObject.Find(placeControllerScript.placeList[1]).GetComponent<carController>();
				placeTable_line2.text =carcontroller.carname+"                                                                          "+((int)(carcontroller.totalTime / 60)).ToString().PadLeft(2,'0')+":"+((int)(carcontroller.totalTime - ((int)(carcontroller.totalTime /60))*60)).ToString().PadLeft(2,'0')+":"+((int)((carcontroller.totalTime-((int)carcontroller.totalTime))*100)).ToString().PadLeft(2,'0');
			}
			//third
			if(placeControllerScript.placeList[2]!="car_BMW"){
				AICar aicar = GameObject.Find(placeControllerScript.placeList[2]).GetComponent<AICar>();
				placeTable_line3.text =aicar.carName+"                                                                          "+((int)(aicar.totalTime / 60)).ToString().PadLeft(2,'0')+":"+((int)(aicar.totalTime - ((int)(aicar.totalTime /60))*60)).ToString().PadLeft(2,'0')+":"+((int)((aicar.totalTime-((int)aicar.totalTime))*100)).ToString().PadLeft(2,'0');
			}
			else{
				carController carcontroller = GameObject.Find(placeControllerScript.placeList[2]).GetComponent<carController>();
				placeTable_line3.text =carcontroller.carname+"                                                                          "+((int)(carcontroller.totalTime / 60)).ToString().PadLeft(2,'0')+":"+((int)(carcontroller.totalTime - ((int)(carcontroller.totalTime /60))*60)).ToString().PadLeft(2,'0')+":"+((int)((carcontroller.totalTime-((int)carcontroller.totalTime))*100)).ToString().PadLeft(2,'0');
			}
			//forth
			if(placeControllerScript.placeList[3]!="car_BMW"){
				AICar aicar = GameObject.Find(placeControllerScript.placeList[3]).GetComponent<AICar>();
				placeTable_line4.text =aicar.carName+"                                                                          "+((int)(aicar.totalTime / 60)).ToString().PadLeft(2,'0')+":"+((int)(aicar.totalTime - ((int)(aicar.totalTime /60))*60)).ToString().PadLeft(2,'0')+":"+((int)((aicar.totalTime-((int)aicar.totalTime))*100)).ToString().PadLeft(2,'0');
			}
			else{
				carController carcontroller = GameObject.Find(placeControllerScript.placeList[3]).GetComponent<carController>();
				placeTable_line4.text =carcontroller.carname+"                                                                          "+((int)(carcontroller.totalTime / 60)).ToString().PadLeft(2,'0')+":"+((int)(carcontroller.totalTime - ((int)(carcontroller.totalTime /60))*60)).ToString().PadLeft(2,'0')+":"+((int)((carcontroller.totalTime-((int)carcontroller.totalTime))*100)).ToString().PadLeft(2,'0');
			}
			//fifth
			if(placeControllerScript.placeList[4]!="car_BMW"){
				AICar aicar = GameObject.Find(placeControllerScript.placeList[4]).GetComponent<AICar>();
				placeTable_line5.text =aicar.carName+"                                                                          "+((int)(aicar.totalTime / 60)).ToString().PadLeft(2,'0')+":"+((int)(aicar.totalTime - ((int)(aicar.totalTime /60))*60)).ToString().PadLeft(2,'0')+":"+((int)((aicar.totalTime-((int)aicar.totalTime))*100)).ToString().PadLeft(2,'0');
			}
			else{
				carController carcontroller = GameObject.Find(placeControllerScript.placeList[4]).GetComponent<carController>();
				placeTable_line5.text =carcontroller.carname+"                                                                          "+((int)(carcontroller.totalTime / 60)).ToString().PadLeft(2,'0')+":"+((int)(carcontroller.totalTime - ((int)(carcontroller.totalTime /60))*60)).ToString().PadLeft(2,'0')+":"+((int)((carcontroller.totalTime-((int)carcontroller.totalTime))*100)).ToString().PadLeft(2,'0');
			}
			//sitxth
			if(placeControllerScript.placeList[5]!="car_BMW"){
				AICar aicar = GameObject.Find(placeControllerScript.placeList[5]).GetComponent<AICar>();
				placeTable_line6.text =aicar.carName+"                                                                          "+((int)(aicar.totalTime / 60)).ToString().PadLeft(2,'0')+":"+((int)(aicar.totalTime - ((int)(aicar.totalTime /60))*60)).ToString().PadLeft(2,'0')+":"+((int)((aicar.totalTime-((int)aicar.totalTime))*100)).ToString().PadLeft(2,'0');
			}
			else{
				carController carcontroller = GameObject.Find(placeControllerScript.placeList[5]).GetComponent<carController>();
				placeTable_line6.text =carcontroller.carname+"                                                                          "+((int)(carcontroller.totalTime / 60)).ToString().PadLeft(2,'0')+":"+((int)(carcontroller.totalTime - ((int)(carcontroller.totalTime /60))*60)).ToString().PadLeft(2,'0')+":"+((int)((carcontroller.totalTime-((int)carcontroller.totalTime))*100)).ToString().PadLeft(2,'0');
			}
		}
	}
}
