/*
 * Sets up the opening scene. It loads the stored login state and the JSON database, restores the
 * timer and ad-free flags and shows the saved user name, then chooses what to show first. A
 * pending shop request wins and is cleared. A logged-out player sees the logo, which gives way to
 * the login panel after 2.5 s, and a logged-in player gets the home screen.
 */
using UnityEngine;
using System.Collections;
using Facebook.MiniJSON;
public class UIGameMangerscript : MonoBehaviour
{

	public GameObject loginscene;
	public GameObject homescene;
	private SingletonClass gameManager = SingletonClass.GetInstance();
	private Vector3 loginpos;
	public GameObject shopscene;

	private string Isloggedin;
	public EasyFontTextMesh Username;
	private string HomeUsername;
	public GameObject bganimation;
	public GameObject logoscene;
	public GameObject StartTimer;
	private static System.Collections.IDictionary EgoCrushIDictionaryRoot;
	private static string EgoCrushname;
	private static System.Collections.IDictionary EgoCrushDic;
	private static System.Collections.IDictionary levelnodic;
	

	// Use this for initialization
	void Start()
	{
		gameManager.isLevelShake = false;
		GetloginDetails ();
		GetDictionaryDetails ();
		// This only turns the timer flag on; a stored value other than 1 leaves whatever
		// gameManager already holds.
		if(PlayerPrefs.GetInt("TimerStart")==1)
		{
			gameManager.TimerStart=true;
		}

		if(gameManager.TimerStart)
		{
			print("UIGameMangerscript not nullllllllllllllllllllllll--->");
			StartTimer.SetActive(true);

		}
		Username.Text = HomeUsername;
		gameManager.username = HomeUsername;
		if(gameManager.isShopActive)
		{
			shopscene.SetActive(true);
			gameManager.isShopActive=false;
			gameManager.gamePause = false;
		}
		else if (Isloggedin == "false") {
			logoscene.SetActive(true);
			iTween.MoveTo (logoscene, iTween.Hash ("y", 255, "time", .25, "easetype", "linear", "oncomplete", "changepos"));
			StartCoroutine(waitforlogin());
		} else if (Isloggedin == "true") {
			bganimation.SetActive(true);
			homescene.SetActive (true);
			iTween.MoveTo (homescene, iTween.Hash ("y", 0, "time", 00.25, "easetype", "linear"));
		}
	


		
	}

	public void GetDictionaryDetails()
	{
		if (PlayerPrefs.HasKey ("ECDatabase")) {
			EgoCrushname = PlayerPrefs.GetString ("ECDatabase");
		} else {
			
			TextAsset bindata= Resources.Load("GameDetails/EgoCrushDatabase") as TextAsset;
			EgoCrushname = bindata.text;
			PlayerPrefs.SetString("ECDatabase",EgoCrushname);
			Debug.Log(EgoCrushname);

		}
		

		EgoCrushIDictionaryRoot = Json.Deserialize(EgoCrushname) as System.Collections.IDictionary;
		EgoCrushDic = EgoCrushIDictionaryRoot ["EgoCrushData"]as System.Collections.IDictionary;

		// removeads is a "true"/"false" string; bool.Parse throws on anything else, and a missing
		// key leaves IsAdfree unchanged.
		if (EgoCrushDic["removeads"] !=null)
		{
			gameManager.IsAdfree = bool.Parse((string)EgoCrushDic["removeads"]);
			
		}

		Debug.Log ("The Ad is : "+EgoCrushDic ["removeads"]);

	}

	void GetloginDetails()
	{
		
		//checking if logged in
		if (PlayerPrefs.HasKey ("Isloggedin")) {
			Isloggedin = PlayerPrefs.GetString ("Isloggedin");
			
		} else {
			Debug.Log("you are inside setting playerprefs");
			PlayerPrefs.SetString("Isloggedin","false");
		}
		
		if (PlayerPrefs.HasKey ("UserName")) {
			HomeUsername = PlayerPrefs.GetString ("UserName");
		} else {
			// On first run, this stores a single-space name, which Start then shows as the user
			// name.
			PlayerPrefs.SetString("UserName"," ");
		}
		
		Isloggedin = PlayerPrefs.GetString ("Isloggedin");
		HomeUsername = PlayerPrefs.GetString ("UserName");
	}

	IEnumerator waitforlogin()
	{	
		yield return new WaitForSeconds(2.5f);
		loginscene.SetActive(true);
		// Both tweens call changeposlogo on this object, so it runs twice; it only parks the logo,
		// so the second run changes nothing.
		iTween.MoveTo(loginscene,iTween.Hash("y", 575,"time",0.25,"easetype","linear","oncomplete","changeposlogo","oncompletetarget",gameObject));
		iTween.MoveTo(logoscene,iTween.Hash("y", -495,"time",0.25,"easetype","linear","oncomplete","changeposlogo","oncompletetarget",gameObject));

	}

	void changeposlogo()
	{
		// Moves the logo back above the screen at y 1100, the position the next slide-in to y 255
		// starts from.
		logoscene.transform.localPosition=new Vector3(logoscene.transform.localPosition.x,1100,logoscene.transform.localPosition.z);
		logoscene.SetActive(false);

	}


}
