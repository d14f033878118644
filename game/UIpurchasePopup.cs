/*
 * When enabled, the popup activates the transback overlay, fades it in over 0.5 s and slides
 * itself to y 0. The OK button fades the overlay out over 2.5 s and slides AtmScene and the popup
 * away. When the popup's tween ends, OnOkbutton hides all three, clears gamePause and re-enables
 * the TouchController on the object tagged CF_Joystick.
 */
using UnityEngine;
using System.Collections;

public class UIpurchasePopup : MonoBehaviour {

	public GameObject AtmScene;
	public GameObject transback;
	SingletonClass gameManager = SingletonClass.GetInstance();
	
	
	void OnEnable()
	{
		// The overlay is activated first so the fade-in is visible; the coroutine sets alpha to 0
		// on its first frame.
		transback.SetActive(true);
		StartCoroutine (transparentspritefadin (0.5f, transback));
		
		iTween.MoveTo(gameObject, iTween.Hash("y", 0, "time", 0.25, "easeType", "linear","oncomplete", "StopPurchasepopup", "oncompletetarget", gameObject));
	}
	
	void OnOkButtonClick()
	{
		
		StartCoroutine (transparentspritefadout (2.5f, transback));
		iTween.MoveTo(AtmScene, iTween.Hash("y",760, "time", 0.25, "easeType", "linear", "oncomplete","GotoPlayscene","oncompletetarget", gameObject));
		iTween.MoveTo(gameObject, iTween.Hash("y", 1000, "time", 0.25, "easeType", "linear", "oncomplete","OnOkbutton","oncompletetarget", gameObject));
	}
	
	void OnOkbutton()
	{
		gameObject.SetActive(false);
		transback.SetActive(false);
		AtmScene.SetActive(false);
		gameManager.gamePause = false;
		GameObject JoystickOBJ = GameObject.FindWithTag("CF_Joystick");
		JoystickOBJ.transform.GetComponent<TouchController>().enabled = true;
	}
	
	
	
	
	IEnumerator transparentspritefadout(float time,GameObject aSprGameObject){
		SpriteRenderer bgSprite=null;
		for (float t=0.0f;t<time;) {
			Debug.Log ("the sprite is:"+bgSprite);
			float nt=Mathf.Clamp01(t/time);
			float colorVal=Mathf.Lerp(1.0f,0.0f,nt);
			bgSprite = aSprGameObject.GetComponent<SpriteRenderer>();
			bgSprite.color = new Color (bgSprite.color.r,bgSprite.color.g,bgSprite.color.b,colorVal);
			
			yield return null;
			t+= tk2dUITime.deltaTime;
			
		}
		bgSprite.color = new Color(bgSprite.color.r,bgSprite.color.g,bgSprite.color.b,0);
	}
	
	/// <summary>
	/// Alpha rises from 0 toward 1. For time 0.5 and t 0.25, alpha is 0.5.
	/// </summary>
	IEnumerator transparentspritefadin(float time,GameObject aSprGameObject){
		SpriteRenderer bgSprite=null;
		for (float t=0.0f;t<time;) {
			float nt=Mathf.Clamp01(t/time);
			float colorVal=Mathf.Lerp(0.0f,1.0f,nt);
			bgSprite = aSprGameObject.GetComponent<SpriteRenderer>();
			bgSprite.color = new Color (bgSprite.color.r,bgSprite.color.g,bgSprite.color.b,colorVal);
			
			yield return null;
			t+= tk2dUITime.deltaTime;
			
		}
		
	}
}
