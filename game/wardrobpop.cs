/*
 * When enabled, the popup activates the transback overlay, fades it in over 0.5 s and slides to y
 * 260. OK fades the overlay out over 2.5 s and slides the popup to y 1200, after which closepopup1
 * hides both. Unlike WdPopup1Manager, it reads no SingletonClass flags.
 */
using UnityEngine;
using System.Collections;

public class wardrobpop : MonoBehaviour {

	public GameObject transback;
	
	
	void OnEnable()
	{
		
		transback.SetActive(true);
		StartCoroutine (transparentspritefadin (0.5f, transback));
		iTween.MoveTo(gameObject, iTween.Hash("y", 260, "time", 0.25, "easeType", "linear"));
	}
	
	void OnClickOk()
	{
		StartCoroutine (transparentspritefadout (2.5f, transback));
		iTween.MoveTo(gameObject, iTween.Hash("y", 1200, "time", 0.25, "easeType", "linear", "oncomplete","closepopup1","oncompletetarget", gameObject));
		
	}
	
	void closepopup1()
	{
		
		// Deactivating this object stops the fade-out coroutine it runs, so hiding transback here
		// is what removes the overlay.
		transback.SetActive(false);
		gameObject.SetActive(false);
		
	}
	
	IEnumerator transparentspritefadout(float time,GameObject aSprGameObject){
		SpriteRenderer bgSprite=null;
		// Alpha equals 1 minus t/time, so at t 1.0 of 2.5 it is 0.6.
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
		bgSprite.color = new Color(bgSprite.color.r,bgSprite.color.g,bgSprite.color.b,1);
		
	}
}
