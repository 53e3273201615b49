/*
 * Menu UI handler. Button callbacks save the difficulty in PlayerPrefs or load scenes by index.
 * Update does work chosen by the loaded level: flag selection from a scrollbar in scene 2 and
 * high-score text in scene 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class NUI : MonoBehaviour {

	public int flagNum;
	public Scrollbar flagBar;
	public Text highScore;


	void Start () {
		flagNum = 0;


	}
	

	void Update () {
		//if in menu scene:
		if(Application.loadedLevel == 2)
		{
			flagScroll();
		}

		//if in highscores scene:
		if(Application.loadedLevel == 4)
		{
			highScoreText();
		}

		
	}


	// printing the highScore:
	void highScoreText()
	{
		// Reads the date and score stored as strings under those keys. The font size is width/40
		// in integer division, e.g. 1280 px gives 32.
		highScore.text = "Date:  "+ PlayerPrefs.GetString("date")+"\n\nScore:  " + PlayerPrefs.GetString("highScore");
		//adapting to screen size
		highScore.fontSize = (Screen.width/40);
	}

	void flagScroll()
	{
		// Splits the scrollbar into six bands, 0–0.1 as flag 1 up to 0.9–1 as flag 6, and saves
		// the result under "flag" every frame; e.g. 0.45 gives 3.
		if(flagBar.value < 0.1f && flagBar.value >=0)
		{
			flagNum =1;
			PlayerPrefs.SetInt("flag", flagNum);
		}
		if(flagBar.value < 0.3f && flagBar.value >=0.1f)
		{
			flagNum =2;
			PlayerPrefs.SetInt("flag", flagNum);
		}

		if(flagBar.value < 0.5f && flagBar.value >=0.3f)
		{
			flagNum =3;
			PlayerPrefs.SetInt("flag", flagNum);
		}
		if(flagBar.value < 0.7f && flagBar.value >=0.5f)
		{
			flagNum =4;
			PlayerPrefs.SetInt("flag", flagNum);
		}
		if(flagBar.value < 0.9f && flagBar.value >=0.7f)
		{
			flagNum =5;
			PlayerPrefs.SetInt("flag", flagNum);
		}
		if(flagBar.value <= 1 && flagBar.value >=0.9f)
		{
			flagNum =6;
			PlayerPrefs.SetInt("flag", flagNum);
		}

	}
	







	//Functions:
	public void ExitButtonPressed()
	{
		Application.Quit();
	}

	public void highScoreButtonPressed()
	{
		Application.LoadLevel(4);
	}

	public void StartRaceButtonPressed()
	{
		Application.LoadLevel(2);
	}

	public void EasyButtonPressed()
	{
		// Read by AICar.getDifficultyLevel to choose drive torque.
		PlayerPrefs.SetInt("Difficulty", 1);
	}

	public void mediumButtonPressed()
	{
		PlayerPrefs.SetInt("Difficulty", 2);	
	}

	public void HardButtonPressed()
	{
		PlayerPrefs.SetInt("Difficulty", 3);	
	}

	public void MenuButtonPressed()
	{
		Application.LoadLevel(1);
	}

	public void ContinueButtonPressed()
	{
		Application.LoadLevel(3);
	}



}
