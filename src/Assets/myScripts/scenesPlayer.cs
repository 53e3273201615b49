/*
 * Holds the race state the cars share. A three-second countdown sets start, then raceTimer counts
 * up, and endGame turns on once the last car has finished lap 3. The chosen flag comes from
 * PlayerPrefs, and flags lists the five others. save keeps the best score and when it was set.
 */
using UnityEngine;
using System;

public class scenesPlayer : MonoBehaviour {
	
	//are game start
	public bool start;
	//recount down for start
	public  float countDownTime ;
	//timer ferem count down time
	public float timer;
	
	//timer from start of race
	public float raceTimer;
	
	public int lastPlaceLaps;
	
	public bool endGame;
	
	public int flagNum;
	
	
	public int[] flags ;
	
	
	void Start () {
		
		flagNum = PlayerPrefs.GetInt("flag");
		
		getFlags();
		
		if(PlayerPrefs.GetString("highScore")==string.Empty)
			{
				PlayerPrefs.SetString("highScore", "0");
			}
		
		
		countDownTime = 3;
		timer = 0;
		start = false;
		endGame = false;
		
		
	}//start ==================
	

	void Update () {
		// The countdown, race clock and end check run only in the scene with build index 3.
		if(Application.loadedLevel == 3){
			countDown();
			endgame();
			
			if(start){
				raceTimer += Time.deltaTime;
			}
		}
	}//update =================
	
	public void getFlags(){
		flags = new int[5];
		int arrayNum = 0;
		
		// flagNum 3 gives 1, 2, 4, 5, 6; a value outside 1 to 6 needs a sixth slot and throws.
		for(int i = 0 ;i < 6 ; i++){
			if( i+1 != flagNum ){
				flags[arrayNum] = i+1;
				arrayNum ++;
			}
		}
		
	}//getflags
	
	public void save(string score){
  		// Scores are strings compared as integers, so a non-integer score makes int.Parse throw.
  		if (int.Parse (score)> int.Parse ( PlayerPrefs.GetString("highScore") ))
  		{
			PlayerPrefs.SetString("date", DateTime.Now.ToString());
			PlayerPrefs.SetString("highScore", score);
  		}
	}// save
	
	void countDown(){
		// The timer stops one second past the countdown, and start stays true.
		if(timer < countDownTime + 1){
			timer += Time.deltaTime;
		}
		
		if ( timer >= countDownTime ){
			start = true;
		}
	}// countDown
	
	void endgame(){
		if(lastPlaceLaps > 3){
			endGame = true;
		}
	}
}
