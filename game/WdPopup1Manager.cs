/*
 * The popup slides to y 260 when enabled, and to y 1200 when OK is clicked, after which it
 * deactivates itself. Two SingletonClass flags shape this. iswardrobpopupactive skips the overlay
 * fade-in on enable and is cleared once the slide finishes. isfromPurchage keeps the OK path from
 * fading or hiding transback.
 */
using UnityEngine;
using System.Collections;

public class WdPopup1Manager : MonoBehaviour {
	
	
	public GameObject transback;
	SingletonClass gameManager = SingletonClass.GetInstance();
	void OnEnable()
	{
		// On the flag path no overlay work is done here; activewardrobpopup clears the flag so the
		// next enable takes the fade-in path.
		if (gameManager.iswardrobpopupactive) {
			iTween.MoveTo(gameObject, iTween.Hash("y", 260, "time", 0.25, "easeType", "linear","oncomplete","activewardrobpopup","oncompletetarget",gameObject));
			
		} else {
			transback.SetActive (true);
			StartCoroutine (transparentspritefadin (0.5f, transback));
			iTween.MoveTo (gameObject, iTween.Hash ("y", 260, "time", 0.25, "easeType", "linear"));
		}
		
	}
	void activewardrobpopup()
	{
		gameManager.iswardrobpopupactive = false;
	}
	
	void OnClickOk()
	{
		if (!gameManager.isfromPurchage) {
			StartCoroutine (transparentspritefadout (2.5f, transback));
			
		}
		iTween.MoveTo(gameObject, iTween.Hash("y", 1200, "time", 0.25, "easeType", "linear", "oncomplete","closepopup1","oncompletetarget", gameObject));
		
	}
	
	void closepopup1()
	{
		// The flag is checked again at close rather than reusing its value from the click, so its
		// value at this moment decides.
		if (!gameManager.isfromPurchage) {
			
			transback.SetActive (false);
		}
		gameObject.SetActive(false);
		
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
		// The last alpha set inside the loop is below 1, so full opacity is set after the loop.
		bgSprite.color = new Color(bgSprite.color.r,bgSprite.color.g,bgSprite.color.b,1);
		
	}
}
