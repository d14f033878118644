/*
 * Runs the pause overlay: enabling it fades a backdrop sprite in and slides the panel down to y
 * -50. Each button clears gameManager.gamePause, fades the backdrop out and slides the panel up to
 * y 1000, and the tween's oncomplete handler then acts: Restart reloads TrainingRoom, activeplay
 * only hides the overlay, and LoadHome sends the game through the loading scene to the main
 * screen. The home and restart buttons also clear islifeactive, and home resets character and
 * round state and the time scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPausedSceneManager : MonoBehaviour
{
	public GameObject Playscreen;
	public  GameObject transback;
	public  ControlsScript controlscript;
	private bool showNextLevelOptions;
	private  SingletonClass gameManager = SingletonClass.GetInstance();
	
	
	void OnEnable () 
	{
		StartCoroutine (transparentspritefadin(0.5f,transback));
		// BgPauseActive is empty, so nothing happens when this slide ends.
		iTween.MoveTo(this.gameObject,iTween.Hash("y",-50, "time", 0.25, "easeType", "linear","oncomplete","BgPauseActive"));
		
	}
	
	void OnHomeButtonClick () 
	{
		
		gameManager.gamePause = false;
		gameManager.ischaracteractive = false;
		gameManager.islifeactive = false;
		gameManager.roundNumber = gameManager.currentround;
		StartCoroutine (transparentspritefadout(1.5f,transback));
		
		// Within this class only the home path resets Time.timeScale to 1, before its scene load.
		Time.timeScale = 1;
		iTween.MoveTo(this.gameObject,iTween.Hash("y",1000, "time", 0.25, "easeType", "linear","oncomplete","LoadHome"));
		
		
	}
	void OnPlayButtonClick()
	{
		
		gameManager.gamePause = false;
		iTween.MoveTo(this.gameObject,iTween.Hash("y",1000, "time", 0.25, "easeType", "linear","oncomplete","activeplay"));
		StartCoroutine (transparentspritefadout(1.5f,transback));
		
		// An object tagged CF_Joystick must exist: FindWithTag returns null otherwise and enabling
		// its TouchController throws.
		GameObject JoystickOBJ = GameObject.FindWithTag("CF_Joystick");
		JoystickOBJ.transform.GetComponent<TouchController>().enabled = true;
		Debug.Log("we are inside the play button " + SingletonClass.Instance.gamePause);
		
	}
	void OnRestartButtonClick()
	{	
		Debug.Log("we are inside the restart button " + SingletonClass.Instance.gamePause);
		gameManager.gamePause = false;
		gameManager.islifeactive = false;
		
		StartCoroutine (transparentspritefadout(1.5f,transback));
		
		iTween.MoveTo(this.gameObject,iTween.Hash("y",1000, "time", 0.25, "easeType", "linear","oncomplete","Restart"));
		Debug.Log("We call the restart game");
		
	}
	void Restart()
	{
		this.transback.SetActive(false);
		this.gameObject.SetActive(false);
		
		gameManager.isgameoveractive = true;
		
		// TrainingRoom is loaded directly, not through the loading scene, yet still recorded as
		// levelname.
		Ego_crushSingleton.Instance.levelname = "TrainingRoom";
		Application.LoadLevel("TrainingRoom");
	}
	void activeplay()
	{
		Debug.Log("this active play --->");
		this.transback.SetActive(false);
		this.gameObject.SetActive(false);
		gameManager.isgameoveractive = true;
	}
	private void LoadHome()
	{
		this.transback.SetActive(false);
		// levelname is what UILoadingScene.Start reads, so the loading scene goes on to load
		// Ego_Crush_Mainscreen asynchronously.
		Ego_crushSingleton.Instance.levelname = "Ego_Crush_Mainscreen";
		this.gameObject.SetActive(false);
		Application.LoadLevel("LoadLevelScreen");
	}
	private void BgPauseActive()
	{
		
	}
	/// <summary>
	/// Runs on this component, so the handlers that deactivate this object after the 0.25 s slide
	/// stop it well before its 1.5 s end; time must be above 0, or bgSprite is still null at the
	/// final assignment.
	/// </summary>
	IEnumerator transparentspritefadout(float time, GameObject aSprGameObject)
	{
		SpriteRenderer bgSprite=null;
		float t = 0f;
		
		while (t < time)
		{
			Debug.Log ("the sprite is:" + bgSprite);
			
			float nt = Mathf.Clamp01(t / time);
			float colorVal = Mathf.Lerp(1, 0, nt);
			bgSprite = aSprGameObject.GetComponent<SpriteRenderer>();
			bgSprite.color = new Color(bgSprite.color.r, bgSprite.color.g, bgSprite.color.b,colorVal);
			yield return null;
			
			t += tk2dUITime.deltaTime;
		}
		
		bgSprite.color = new Color(bgSprite.color.r,  bgSprite.color.g,  bgSprite.color.b, 0);
	}
	IEnumerator transparentspritefadin(float time, GameObject aSprGameObject)
	{
		SpriteRenderer bgSprite=null;
		float t = 0f;
		while (t < time)
		{
			float nt = Mathf.Clamp01(t / time);
			float colorVal = Mathf.Lerp(0, 1, nt);
			bgSprite = aSprGameObject.GetComponent<SpriteRenderer>();
			bgSprite.color = new Color(bgSprite.color.r, bgSprite.color.g, bgSprite.color.b,colorVal);
			yield return null;
			t += tk2dUITime.deltaTime;
		}
		bgSprite.color = new Color(bgSprite.color.r,  bgSprite.color.g,  bgSprite.color.b, 1);
	}
}
