/*
 * A popup slides in when enabled and offers two exits. Cancel fades the transback overlay and
 * moves both the popup and Atmscreenplay off screen. OpenPlayscene then re-enables the joystick
 * and clears gamePause on the shared SingletonClass instance. Shop sets isShopActive and slides
 * the popup out, after which GotoShop stores the target level name in another singleton and loads
 * LoadLevelScreen.
 */
using UnityEngine;
using System.Collections;

public class UIgameQuitManager : MonoBehaviour {

	public GameObject Atmscreenplay;
	public GameObject PopupPlayscene;
	public GameObject transback;
	SingletonClass gameManager = SingletonClass.GetInstance();
	
	
	void OnEnable()
	{
		// Slides to y 0 over 0.25 s; changepospopup only logs when the slide ends.
		iTween.MoveTo(gameObject, iTween.Hash("y", 0, "time", 0.25, "easeType", "linear", "oncomplete","changepospopup","oncompletetarget", gameObject));
	}
	
	void changepospopup()
	{
		Debug.Log ("We are inside the change position of popo!!!!!!");
		
	}
	void OnClickcancel()
	{
		StartCoroutine (transparentspritefadout (2.5f, transback));
        iTween.MoveTo(gameObject, iTween.Hash("y", 1100, "time", 0.25, "easeType", "linear", "oncomplete", "OpenPlayscene", "oncompletetarget", gameObject));
		
        // Both tweens name OpenPlayscene as their completion call on this object.
        iTween.MoveTo(Atmscreenplay, iTween.Hash("y", 760, "time", 0.25, "easeType", "linear", "oncomplete", "OpenPlayscene", "oncompletetarget", gameObject));
	}
	
    void OpenPlayscene()
    {

        GameObject JoystickOBJ = GameObject.FindWithTag("CF_Joystick");
        JoystickOBJ.transform.GetComponent<TouchController>().enabled = true;
        // Deactivating this object stops the fade coroutine started on it, so transback is hidden
        // directly further down.
        gameObject.SetActive(false);
		Atmscreenplay.SetActive (false);
		gameManager.gamePause = false;
		transback.SetActive (false);
    }
	
	
	void OnShopClick()
	{
		StartCoroutine (transparentspritefadout (2.5f, transback));
		gameManager.isShopActive = true;
        iTween.MoveTo(gameObject, iTween.Hash("y", 1100, "time", 0.25, "easeType", "linear", "oncomplete", "GotoShop"));
	}
	void GotoShop()
	{
		gameManager.islifeactive = false;

		gameObject.SetActive (false);
		Atmscreenplay.SetActive (false);
		Singleton<Ego_crushSingleton>.Instance.levelname = "Ego_Crush_Mainscreen";
		Application.LoadLevel ("LoadLevelScreen");
		transback.SetActive (false);
	}
	
	/// <summary>
	/// Alpha falls linearly from 1 to 0 while RGB is kept. For time 2.5 and t 1.25, nt is 0.5 and
	/// alpha is 0.5.
	/// </summary>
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

}
