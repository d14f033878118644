/*
 * Shows the game-completed panel by sliding it to y 0, and returns to the main screen by way of
 * LoadLevelScreen.
 */
using UnityEngine;

public class UIGameCompletedManager : MonoBehaviour {


	private SingletonClass gameManager = SingletonClass.GetInstance();

	void OnEnable()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("y", 0, "time", .25, "oncomplete", "bgactive", "oncompletetarget", gameObject));
	}

	void OnHomeButtonClick()
	{
		gameManager.ischaracteractive = false;
		// Ego_Crush_Mainscreen is recorded as the level name before the loader scene is opened.
		Singleton<Ego_crushSingleton>.Instance.levelname ="Ego_Crush_Mainscreen";
		gameObject.SetActive (false);
		Application.LoadLevel ("LoadLevelScreen");
	}

	void homeScreenGameComplete()
	{
		gameObject.SetActive (false);
		Singleton<Ego_crushSingleton>.Instance.levelname ="Ego_Crush_Mainscreen";
		gameObject.SetActive (false);
		Application.LoadLevel ("LoadLevelScreen");
	}
}
