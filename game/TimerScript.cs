/*
 * Runs a twenty-minute countdown that survives app restarts and, when it runs out, unlocks the
 * next locked round in the saved game data. The start moment is stored in PlayerPrefs under
 * OldTimeDate. Awake and resume rebuild the remaining minutes and seconds from it. Each frame,
 * Update either stores that moment once the shared manager reports the timer has started, or calls
 * compareTime, which ticks the values held in the manager. After more than nineteen elapsed
 * minutes, compareTime clears the stored keys and calls UnlocklevelFrmTimer, which rewrites the
 * JSON level data cached in PlayerPrefs through SaveDataBase.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using System;
using System.Text;
using System.Globalization;


using MiniJSONEgoCrush;


public class TimerScript : MonoBehaviour {


	
	/// <summary>
	/// Static, so every instance shares these parsed dictionaries; SaveDataBase replaces them after
	/// each write.
	/// </summary>
	private static IDictionary EgoCrushIDictionaryRoot;
	private static string EgoCrushname;
	private static IDictionary EgoCrushDic;
	private static IDictionary levelnodic;
	private int LevelNumber;
	public GameObject LoadIndicator;
	public GameObject SelectLevel;

	
	/// <summary>
	/// Local copies of the countdown kept in the manager; miliseconds counts hundredths of a
	/// second, restarting at 100 each second.
	/// </summary>
	private float  minutes;
	private float seconds;
	private float miliseconds;
	

   
	private int levelValue_Timer;
	private string roundno_Timer;
	private int RoundNumber_Timer;
	 private int RoundValue_Timer;
	
	

	public GameObject timedisplay;
	public GameObject FightArealevel;
	
	private string currentTime; 
	bool checktime;
	
	SingletonClass gameManager = SingletonClass.GetInstance();
	 bool roundval_timer=true;
	 bool checklevel_Timer=true;

	void Awake ()
	{
		
		// A stored start moment means a countdown was running before this load, so the remaining
		// time is rebuilt from the wall clock instead of from saved counters.
		if (!PlayerPrefs.GetString ("OldTimeDate").Equals (string.Empty)) {
			if (PlayerPrefs.GetInt ("TimerStart") == 1) {
				gameManager.TimerStart = true;
				GetDictionaryDetails ();
			}
													
			string old_Timer_Str = PlayerPrefs.GetString ("OldTimeDate");
			int _totalSeconds = get_compareSeconds (DateTime.Now.ToString (), old_Timer_Str);
			// Seconds left in the current minute: with 125 seconds elapsed, 125 % 60 is 5, giving
			// 59 - 5 = 54.
			int secondsLeft = (59 - (_totalSeconds - (_totalSeconds / 60) * 60));
			// Remaining whole minutes: with 2 elapsed minutes this gives 17, so the display
			// resumes near 17:54.
			gameManager.TimerMinutes = 19 - get_compareMinutes (DateTime.Now.ToString (), old_Timer_Str);
			
			gameManager.TimerSeconds = secondsLeft;
		}

		minutes = gameManager.TimerMinutes;
		seconds = gameManager.TimerSeconds;
		miliseconds = gameManager.TimerMiliSeconds;
	}

	void OnApplicationFocus ()
	{
	}
	
	void OnApplicationPause (bool pauseStatus)
	{
	
		if (pauseStatus) {
						print ("paused");
			
				} else {
						print ("Resume");
						// Same reconstruction as Awake, so time spent in the background counts
						// against the countdown.
						if (!PlayerPrefs.GetString ("OldTimeDate").Equals (string.Empty)) {
								string old_Timer_Str = PlayerPrefs.GetString ("OldTimeDate");
								int _totalSeconds = get_compareSeconds (DateTime.Now.ToString (), old_Timer_Str);
								int secondsLeft = (59 - (_totalSeconds - (_totalSeconds / 60) * 60));
								gameManager.TimerMinutes = 19 - get_compareMinutes (DateTime.Now.ToString (), old_Timer_Str);
				
								gameManager.TimerSeconds = secondsLeft;
						}
				}
	
		
	}
	
	/// <summary>
	/// Returns the elapsed time truncated to whole seconds; the stored string is read in the
	/// invariant culture.
	/// </summary>
	int get_compareSeconds (string currentTime_Str, string old_Timer_Str)
	{
		DateTime oldDate = DateTime.Parse (old_Timer_Str, CultureInfo.InvariantCulture);
		DateTime newDate = DateTime.Parse (currentTime_Str);
		
		TimeSpan t = newDate - oldDate;
		int totalDays = (int)t.TotalDays;
		int totalHours = (int)t.TotalHours;
		int totalMinutes = (int)t.TotalMinutes;
		int totalseconds = (int)t.TotalSeconds;
		int totalmilliseconds = (int)t.TotalMilliseconds;
		
		return totalseconds;
	}
	
	/// <summary>
	/// Returns the elapsed time truncated to whole minutes, which drives both the remaining minutes
	/// and the expiry check.
	/// </summary>
	int get_compareMinutes (string currentTime_Str, string old_Timer_Str)
	{
		DateTime oldDate = DateTime.Parse (old_Timer_Str, CultureInfo.InvariantCulture);
		DateTime newDate = DateTime.Parse (currentTime_Str);
		
		TimeSpan t = newDate - oldDate;
		int totalDays = (int)t.TotalDays;
		int totalHours = (int)t.TotalHours;
		int totalMinutes = (int)t.TotalMinutes;
		int totalseconds = (int)t.TotalSeconds;
		int totalmilliseconds = (int)t.TotalMilliseconds;
		
		return totalMinutes;
	}

	
       

	void compareTime (string currentTime_Str, string old_Timer_Str)
	{
		DateTime oldDate = DateTime.Parse (old_Timer_Str, CultureInfo.InvariantCulture);
		DateTime newDate = DateTime.Parse (currentTime_Str);
		
		TimeSpan t = newDate - oldDate;
		int totalDays = (int)t.TotalDays;
		int totalHours = (int)t.TotalHours;
		int totalMinutes = (int)t.TotalMinutes;
		int totalseconds = (int)t.TotalSeconds;
		int totalmilliseconds = (int)t.TotalMilliseconds;

		// More than 19 elapsed minutes means at least 20 full minutes have passed.
		if (totalMinutes > 19) {
						// TimerStart_Temp stops Update from storing a fresh start moment once the
						// keys below are deleted.
						gameManager.TimerStart_Temp = true;
						gameManager.TimerMinutes = 0;
						gameManager.TimerSeconds = 0;
						
						if (!PlayerPrefs.GetString ("OldTimeDate").Equals (string.Empty)) {
								PlayerPrefs.DeleteKey ("OldTimeDate");
						}if (!PlayerPrefs.GetInt ("TimerStart").Equals (string.Empty)) {
							PlayerPrefs.DeleteKey ("TimerStart");
					}
					UnlocklevelFrmTimer ();
				
				} else {
						// Reloads the local fields from the manager so values changed elsewhere
						// are ticked, not overwritten.
						SetTimer ();
			
						// One second ends when the hundredths reach zero. At zero seconds, a
						// minute is taken and seconds wrap to 59; otherwise one second is taken.
						if (miliseconds <= 0 && minutes >= 0) {
				
								if (seconds <= 0) {
										minutes--;
										gameManager.TimerMinutes--;
										seconds = 59;
										gameManager.TimerSeconds = 59;
								} else if (seconds >= 0) {
										seconds--;
										gameManager.TimerSeconds--;
								}
								miliseconds = 100;
								gameManager.TimerMiliSeconds = 100;
						}
			
						
						// Subtracting deltaTime times 100 makes 100 units last one real second at
						// any frame rate.
						miliseconds -= (Time.deltaTime * 100);
			
						gameManager.TimerMiliSeconds = miliseconds;
				}
    }
    
	void OnEnable ()
	{
		SetTimer ();
		GetDictionaryDetails ();
	}

	public void SetTimer ()
	{
		miliseconds = gameManager.TimerMiliSeconds;
		seconds = gameManager.TimerSeconds;
		minutes = gameManager.TimerMinutes;
	}

	void Start ()
	{
		gameManager.timer = this;
	}

	public void GetDictionaryDetails ()
	{
		// The database string is loaded from Resources only the first time; later reads use the
		// PlayerPrefs copy, which holds saved progress.
		if (PlayerPrefs.HasKey ("ECDatabase")) {
			EgoCrushname = PlayerPrefs.GetString ("ECDatabase");
		} else {
			TextAsset bindata = Resources.Load ("GameDetails/EgoCrushDatabase") as TextAsset;
			EgoCrushname = bindata.text;
			PlayerPrefs.SetString ("ECDatabase", EgoCrushname);
		}
		
		EgoCrushIDictionaryRoot = Json.Deserialize (EgoCrushname) as IDictionary;
		EgoCrushDic = EgoCrushIDictionaryRoot ["EgoCrushData"] as IDictionary;

		// Values in the JSON are stored as strings, hence the Parse calls.
		LevelNumber = int.Parse ((string)EgoCrushDic ["levelnumber"]);

		gameManager.isLevel2Cleard = bool.Parse ((string)EgoCrushDic ["Level2Cleard"]);

	}
	void Update ()
	{
		
		if (PlayerPrefs.GetString ("OldTimeDate").Equals (string.Empty)) {
						// The start moment is written once, only while the manager says the timer
						// is running and it has not just expired.
						if (gameManager.TimerStart == true && gameManager.TimerStart_Temp != true) {
								print ("PlayerPrefs Not  NULLLLL--update null 222-->");
				
								PlayerPrefs.SetInt ("TimerStart", 1);
								// Written and read back in the invariant culture, so a
								// change of the device's language or region reads the same time.
								PlayerPrefs.SetString ("OldTimeDate", DateTime.Now.ToString (CultureInfo.InvariantCulture));
						}
				} else {
						string old_Timer_Str = PlayerPrefs.GetString ("OldTimeDate");
			
						compareTime (DateTime.Now.ToString (), old_Timer_Str);
				}

	}


	public void UnlocklevelFrmTimer ()
	{
		GetDictionaryDetails ();
		StartNewRound ();
		// Resetting these flags lets the next call of StartNewRound scan again from the first
		// level.
		checklevel_Timer = true;
		roundval_timer = true;
	}

	public void StartNewRound ()
	{

						levelValue_Timer = 1;
		
						// Finds the first round whose flag is "false", scanning levels from 1
						// upward and rounds 1 to LEVELROUNDS inside each.
						while (levelValue_Timer < (gameManager.TOTALLEVELS)) {
						string _levelNumber = "level" + levelValue_Timer.ToString ();
						
						levelnodic = EgoCrushDic [_levelNumber] as IDictionary;
						RoundValue_Timer = 1;

						while (RoundValue_Timer <= gameManager.LEVELROUNDS) {

								Debug.Log("<<< the level Value of "+levelValue_Timer);
								roundno_Timer = "round" + RoundValue_Timer.ToString ();
								roundval_timer = bool.Parse ((string)levelnodic [roundno_Timer]);

								if (roundval_timer == false) {
										Debug.Log("<<< the level Value of "+levelValue_Timer);
										// Overall round index: with 3 rounds per level, level 2
										// round 2 gives (2 - 1) * 3 + 2 = 5.
										RoundNumber_Timer = ((levelValue_Timer - 1) * gameManager.LEVELROUNDS) + RoundValue_Timer;
										checklevel_Timer = false;
										break;
								}
								RoundValue_Timer += 1;
						}
		
		
						if (!checklevel_Timer) {
								Debug.Log ("We are inside the checklevel_Timer" + levelValue_Timer);
								break;
						}
						levelValue_Timer += 1;
				}

		// The round is unlocked only if a locked round was found and the Level2Cleard flag is set.
		if (levelValue_Timer < 6) {
						Debug.Log ("The LEvelnumber Is select is>>" + levelValue_Timer);
						Debug.Log ("The RoundNumber_Timer is  select is>>>" + RoundNumber_Timer);
						Debug.Log ("The isLevel2Cleard is >>>" + gameManager.isLevel2Cleard);
						if (gameManager.isLevel2Cleard == true && checklevel_Timer == false) {
								Debug.Log ("Level 2 IS Cleared");
								// Records the level reached and marks the found round as open,
								// then persists the whole tree.
								EgoCrushDic ["levelnumber"] = string.Empty + levelValue_Timer;
								levelnodic [roundno_Timer] = "true";
								SaveDataBase (EgoCrushIDictionaryRoot);	
						}
				}


		// Refreshes whichever screen is currently active so the newly opened round shows.
		if (SelectLevel != null && SelectLevel.activeSelf == true) {
							gameManager.levelmanager.OpenUnlockLevel ();
		}else if(FightArealevel!=null && FightArealevel.activeSelf==true){
				gameManager.Roundmanager.OpenLockedRound();
		}
				
	}

	void CallNextRound ()
	{
		Singleton<Ego_crushSingleton>.Instance.levelname = "TrainingRoom";
		Application.LoadLevel ("LoadLevelScreen");

		Debug.Log ("we Are Calling NEW ROUND START....>>");
	}

	public void SaveDataBase (IDictionary newDictionary)
	{

		EgoCrushname = Json.Serialize (newDictionary);
		PlayerPrefs.SetString ("ECDatabase", EgoCrushname);
		PlayerPrefs.Save ();

		// Re-parsing makes the static dictionaries match exactly what was just stored.
		EgoCrushIDictionaryRoot = Json.Deserialize (EgoCrushname) as IDictionary;
		EgoCrushDic = EgoCrushIDictionaryRoot ["EgoCrushData"] as IDictionary;
	}

}
