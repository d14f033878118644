/*
 * When enabled, the popup slides to y 0 and then deactivates activator; OK slides it to y 900 and
 * then deactivates it.
 */
using UnityEngine;

public class UIsharepopup : MonoBehaviour {

	public GameObject transback;
	public GameObject activator;
	void OnEnable()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("y", 0, "time", 0.25, "easeType", "linear", "oncomplete", "stopactivator", "oncompletetarget", gameObject));
	}
	
	void OnOkButtonClick()
	{
		iTween.MoveTo(gameObject, iTween.Hash("y", 900, "time", 0.25, "easeType", "linear", "oncomplete","Onscreenshotdone","oncompletetarget", gameObject));
	}
	
	void Onscreenshotdone()
	{
		gameObject.SetActive(false);
		
	}
	/// <summary>
	/// This runs only after the slide-in completes, so activator stays active during the 0.25 s
	/// move.
	/// </summary>
	void stopactivator()
	{
		activator.SetActive (false);
	}
}
