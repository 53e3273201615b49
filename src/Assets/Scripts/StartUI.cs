/*
 * Runs the main menu. On start it sets a default difficulty and lays out the background, logo and
 * three 250x70 buttons as pixel offsets from the screen centre, using half the screen size. Each
 * frame with exactly one touch, a button shows its highlight texture while touched and acts when
 * the touch ends: loading scene 2, loading scene 4, or quitting.
 */
using UnityEngine;

public class StartUI : MonoBehaviour {
	//pos
	public GUITexture startImage, LOGO, startButton, scoreTableButton, exitButton;
	
	//buttons
	public Texture startButtonIdle, startButtonOnMouse, scoreTableIdle, scoreTableOnMouse, exitIdle, exitOnMouse;
	
	// Use this for initialization
	void Start () {
		//dificulty
		if(PlayerPrefs.GetInt("Difficulty")==0){
			// GetInt returns 0 for a missing key, so the first run stores 2; a stored 0 is also
			// replaced with 2.
			PlayerPrefs.SetInt("Difficulty",2);
		}
		//start scene
		startImage.pixelInset = new Rect(-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
		
		//LOGO
		LOGO.pixelInset = new Rect(-Screen.width/2+50, Screen.height/2 - Screen.height/3, Screen.width/3, Screen.height/3);
		
		//buttons
		startButton.pixelInset = new Rect(Screen.width/2-300,-Screen.height/2+25,250,70);
		// Buttons sit left of the right edge at -300, -540 and -775, so the 250-wide rects leave
		// gaps of -10, 15 and 25 pixels.
		scoreTableButton.pixelInset = new Rect(Screen.width/2-540,-Screen.height/2+25,250,70);
		exitButton.pixelInset = new Rect(Screen.width/2-775,-Screen.height/2+25,250,70);
	}
	
	// Update is called once per frame
	void Update () {
		// With no touch or with several touches, nothing runs and the textures keep whatever they
		// last showed.
		if(Input.touchCount == 1){
			//start button
			if(startButton.HitTest(Input.GetTouch(0).position)){
				startButton.texture = startButtonOnMouse;
				Touch touch = Input.GetTouch(0);
				if(touch.phase==TouchPhase.Ended)
					Application.LoadLevel(2);
			}
			else{
				startButton.texture = startButtonIdle;
			}
			//scoreTable button
			if(scoreTableButton.HitTest(Input.GetTouch(0).position)){
				scoreTableButton.texture = scoreTableOnMouse;
				Touch touch = Input.GetTouch(0);
				if(touch.phase==TouchPhase.Ended)
					Application.LoadLevel(4);
			}
			else{
				scoreTableButton.texture = scoreTableIdle;
			}
			//exit button
			if(exitButton.HitTest(Input.GetTouch(0).position)){
				exitButton.texture = exitOnMouse;
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					Application.Quit();
				}
			}
			else{
				exitButton.texture = exitIdle;
			}
		}
	}
}
