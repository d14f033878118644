/*
 * Shows the shared countdown from SingletonClass each frame. When it reaches 0:00, it clears the
 * timer flags, hides the whole display hierarchy and resets the countdown to 20 minutes.
 */
using UnityEngine;

public class UITimer : MonoBehaviour {

	public EasyFontTextMesh TimerDisplay;
	public EasyFontTextMesh DisplayTimerMsg;
	
	private SingletonClass gameManager = SingletonClass.GetInstance();
	
	void Star()
	{
	}
	
	void OnEnable()
	{
		Debug.Log("The Timer is " +gameManager.TimerStart);
		DisplayTimerMsg.Text = "Next round unlocks in";
		if(gameManager.TimerStart == true)
			this.gameObject.SetActive(true);
	}
	
	void Awake()
	{
		
		if(gameManager.TimerStart == true)
			this.gameObject.SetActive(true);
	}
	
	void Update()
	{
		
		TimerDisplay.Text = string.Format ("{0}:{1}", gameManager.TimerMinutes+" min ",gameManager.TimerSeconds+" sec "); 
		
		// Zero is the end condition: the root object is hidden, and the next countdown is preset
		// to 20 minutes and 0 seconds.
		if(gameManager.TimerMinutes == 0 && gameManager.TimerSeconds == 0)
		{
			gameManager.TimerStart_Temp = false;
			TimerDisplay.Text = string.Empty;
			TimerDisplay.transform.root.gameObject.SetActive(false);
			gameManager.TimerStart = false;
			
			gameManager.TimerSeconds = 0;
			gameManager.TimerMinutes = 20;
		}
	}
}
