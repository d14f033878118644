/*
 * Slides this info panel to x 0 when it is enabled while fading a backdrop sprite in, and reverses
 * that on the back button: the home screen is shown and slid back while this panel slides off to x
 * -1100. The fade coroutines run on this component, so deactivating its object in deactiveInfo
 * also stops any fade still running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIInfoManager : MonoBehaviour
{
	public GameObject Transback;
	public GameObject HomeScreen;
	private float fadetime = 0.5f;

	void OnEnable () 
	{
		iTween.MoveTo(this.gameObject,iTween.Hash("x", 0, "time", 0.25, "easetype", "linear"));
		Transback.SetActive (true);
		StartCoroutine (transparentspritefadin(fadetime,Transback));
	}
	
	void OnBackbuttonClick () 
	{
		HomeScreen.SetActive (true);
		StartCoroutine (transparentspritefadout(2.5f,Transback));
		// deactiveInfo runs when this 0.25 s slide ends, long before the 2.5 s fade-out would
		// finish.
		iTween.MoveTo(this.gameObject,iTween.Hash("x", -1100, "time", 0.25f,"easeType", "linear","oncomplete","deactiveInfo","oncompletetarget",this.gameObject));
		iTween.MoveTo(HomeScreen,iTween.Hash("x",0, "time", 0.25f,"easeType", "linear","oncomplete","deactive","oncompletetarget",this.gameObject));


	}
	void deactiveInfo()
	{
		Transback.SetActive (false);
		this.gameObject.SetActive (false);

	}
	IEnumerator transparentspritefadout(float time, GameObject aSprGameObject)
	{
		SpriteRenderer bgSprite=null;
		float t = 0f;
		
		// time must be above 0; otherwise the loop never runs and bgSprite is still null at the
		// final assignment.
		while (t < time)
		{
			Debug.Log ("the sprite is:" + bgSprite);
			
			float nt = Mathf.Clamp01(t / time);
			float colorVal = Mathf.Lerp(1, 0, nt);
			bgSprite = aSprGameObject.GetComponent<SpriteRenderer>();
			bgSprite.color = new Color(bgSprite.color.r, bgSprite.color.g, bgSprite.color.b,colorVal);
			yield return null;
			
			// t grows only after the yield, so the first frame is drawn with the alpha for t = 0.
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
		// The last lerp step can stop short of 1, e.g. with time 0.5 and t 0.4 alpha is 0.8, so
		// full opacity is set exactly.
		bgSprite.color = new Color(bgSprite.color.r,  bgSprite.color.g,  bgSprite.color.b, 1);
	}
}
