/*
 * Touch pause menu built from GUITexture elements. Start hides the overlay and buttons and places
 * them from the screen size. Update acts only with exactly one touch: releasing on the pause
 * button sets Time.timeScale to 0 and shows the menu. While paused, each button swaps to its hover
 * texture under the touch and acts on release: resume restores time and hides the menu, restart
 * loads scene 2, and menu loads scene 1.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour {

	public GUITexture pause_Button, menu_Button , resume_Button, restart_Button;
	public Texture menu_Button_Idle, menu_Button_OnMouse,Restart_Button_Idle, Restart_Button_OnMouse, 
	Resume_Button_Idle,Resume_Button_OnMouse;
	public GUITexture blackScreen;


	void Start () {

		// The three menu buttons are 250×70, centred horizontally and stacked 80 px apart around
		// mid-screen; at 1280×720 their bottoms sit at 460, 380 and 300.
		blackScreen.enabled = false;
		resume_Button.enabled= false;
		restart_Button.enabled = false;
		menu_Button.enabled = false;
		
		//adapting in resize the screen:
		blackScreen.pixelInset = new Rect(0,0, Screen.width, Screen.height);
		//adapting in resize the screen:
		resume_Button.pixelInset = new Rect((Screen.width/2) - 125, (Screen.height/2)+100, 250, 70);
		//adapting in resize the screen:
		restart_Button.pixelInset = new Rect((Screen.width/2) - 125, (Screen.height/2)+20,250, 70);
		//adapting in resize the screen:
		menu_Button.pixelInset = new Rect((Screen.width/2) - 125,(Screen.height/2)-60 ,250, 70);
		//adapting in resize the screen:
		pause_Button.pixelInset = new Rect(-(Screen.width/2),(Screen.height/2) - 75,75, 75);
	


	}

	void Update () {


	
		if(Input.touchCount ==1){
			
			if(pause_Button.HitTest(Input.GetTouch(0).position))
			{	
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					// A time scale of 0 stops physics and every deltaTime-based timer, but Update
					// keeps running, so the menu below still works.
					Time.timeScale = 0;
					blackScreen.enabled = true;
					resume_Button.enabled= true;
					restart_Button.enabled = true;
					menu_Button.enabled = true;
				}
				
			}

			// Checked in the same frame, so the release that paused the game also updates the
			// button textures.
			if(Time.timeScale ==0)
			{
				
				if(resume_Button.HitTest(Input.GetTouch(0).position)  && resume_Button.enabled == true)
				{
					
					resume_Button.texture = Resume_Button_OnMouse;
					if(Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						Time.timeScale = 1;
						blackScreen.enabled = false;
						resume_Button.enabled= false;
						restart_Button.enabled = false;
						menu_Button.enabled = false;
					}
				}
				
				else
				{
					resume_Button.texture = Resume_Button_Idle;
				}
				
				if(restart_Button.HitTest(Input.GetTouch(0).position) && restart_Button.enabled == true)
				{
					restart_Button.texture = Restart_Button_OnMouse;
					if(Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						// Time.timeScale persists across scene loads, so it is restored before
						// loading or the new scene would start frozen.
						Time.timeScale = 1;
						Application.LoadLevel(2);
					}
				}
				
				else
				{
					restart_Button.texture = Restart_Button_Idle;
				}
				
				if(menu_Button.HitTest(Input.GetTouch(0).position) && menu_Button.enabled==true)
				{
					menu_Button.texture = menu_Button_OnMouse;
					if(Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						Time.timeScale = 1;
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
}
