/*
 * Shows the saved date and high score on a full-screen backdrop and returns to scene 1 when a
 * single touch is lifted over the menu button.
 */
using UnityEngine;
using UnityEngine.UI;

public class scoreTableUIController : MonoBehaviour 
{
	public GUITexture screenImage;
	public GUITexture menu_Button;
	public GUITexture medal;
	public Texture menu_Button_Idle;
	public Texture menu_Button_OnMouse;
	public GUIText scoreTable_line1;

	// Use this for initialization
	void Start () 
	{
		// pixelInset is relative to the object's position, so negative half-sizes center the image
		// on it.
		screenImage.pixelInset = new Rect(-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
		medal.pixelInset = new Rect (-150, Screen.height/2-300, 300, 300);
		menu_Button.pixelInset = new Rect(Screen.width/2-225, -Screen.height/2+10, 200, 50);

		scoreTable_line1.pixelOffset = new Vector2 (-265, 0);
	}

	// Update is called once per frame
	void Update () 
	{
		scoreTable_line1.text = "Date:  " + PlayerPrefs.GetString("date") + "\n\n         Score:  " + PlayerPrefs.GetString("highScore");

		if(Input.touchCount == 1)
		{

			if(menu_Button.HitTest(Input.GetTouch(0).position))
			{
				menu_Button.texture = menu_Button_OnMouse;
				
				// The scene loads only on release over the button, so sliding off before lifting
				// cancels it.
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					Application.LoadLevel(1);
				}
			}
			else
			{
				menu_Button.texture = menu_Button_Idle;
			}

		}

	}
}
