/*
 * Shows the logo animation, hides it after 2 seconds, and loads scene 1 once 3.5 seconds have
 * passed.
 */
using UnityEngine;

public class LogoController1 : MonoBehaviour {



	public GUITexture Logo;
	public Animator anim;
	public float waitFor;
	public float endScene;
	float Timer;

	void Start () {

		waitFor = 2;
		endScene = 3.5f; 
		anim.SetBool("show", true);

	}


	void Update () {
		Timer += Time.deltaTime;
		if(Timer>waitFor)
		{
			anim.SetBool("show",false);
		}
		if(Timer>endScene)
		{
			Application.LoadLevel(1);
		}
		


	
	}
}
