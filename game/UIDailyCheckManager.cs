/*
 * Runs the daily bonus panel. When enabled, it places the achievement object, fades in the dark
 * backdrop and stamps today's date. It then slides the panel down into view and writes the bonus
 * from gameManager.dailybonuscoins as a figure and in words. The Continue button fades the
 * backdrop and slides the panel off, and iTween then calls bgdeactive. That method rereads the
 * coin and gem totals from the JSON database, fills the two progress bars and hides the panel.
 * Achievement messages go to the object named AchievementObj, so that object must exist in the
 * scene before OnEnable runs.
 */
using UnityEngine;
using System.Collections;
using MiniJSONEgoCrush;

public class UIDailyCheckManager : MonoBehaviour
{

	private SingletonClass gameManager = SingletonClass.GetInstance();

	private float fadetime = 0.5f;
	public GameObject transback;
	private int collectedcoins;
	public EasyFontTextMesh AmountInwords;
	public EasyFontTextMesh Amount;
	public EasyFontTextMesh Dailydate;
	private string HomeUsername;
	private string Isloggedin;
	public EasyFontTextMesh DailycheckUsername;
	/// <summary>
	/// Static, so the parsed database is shared by every instance of this class and replaced on
	/// each GetDictionaryDetails call.
	/// </summary>
	private static System.Collections.IDictionary EgoCrushIDictionaryRoot;
	private static string EgoCrushname;
	private static System.Collections.IDictionary EgoCrushDic;
	public EasyFontTextMesh coinsfont;
	public EasyFontTextMesh Gemsfont;
	public tk2dUIProgressBar Coinsbar;
	public tk2dUIProgressBar Gemsbar;
	private int Totalcoins;
	private int Totalgems;
	private GameObject AchievemetGameOBJ;
	/// <summary>
	/// Bar scale: a total of 1000000 fills a bar, so 250000 coins gives a value of 0.25.
	/// </summary>
	private float divideval = 1000000.0f;
	void OnEnable()
	{
		Vector3 AchieveOBJPos = new Vector3 (-520, 750.0f, 250.0f);

		AchievemetGameOBJ = GameObject.Find ("AchievementObj");

		gameManager.Achievement_Min_Y = 570;
		gameManager.Achievement_Max_Y = 770;
		AchievemetGameOBJ.transform.localPosition = AchieveOBJPos;

		GetloginDetails ();

		gameManager.dailycheckactive = false;

		transback.SetActive (true);
		StartCoroutine (transparentspritefadin (fadetime, transback));
		Debug.Log ("The USER NAME IS :" + gameManager.username);
		System.DateTime oDate = System.DateTime.Today;
		string day = System.DateTime.Now.Day.ToString ();

		string month = System.DateTime.Now.Month.ToString ();
		string year = System.DateTime.Now.Year.ToString ();
		// There is no zero padding, so single-digit days and months show as one digit each.
		Dailydate.Text = string.Empty + day + "/" + month + "/" + year;

		// Waits 0.2 s, then slides the panel to y 325 over 0.25 s.
		iTween.MoveTo (gameObject, iTween.Hash ("y", 325,"delay",0.2f, "time", .25, "easeType", "linear", "oncomplete", "bgactive"));
		collectedcoins = gameManager.dailybonuscoins;

		getamountwords (collectedcoins);

	}

	public void GetDictionaryDetails()
	{
		// Once this key exists, the database always comes from the PlayerPrefs copy, so later
		// changes to the resource file are not picked up.
		if (PlayerPrefs.HasKey ("ECDatabase")) {
			EgoCrushname = PlayerPrefs.GetString ("ECDatabase");
		} else {
			TextAsset bindata= Resources.Load("GameDetails/EgoCrushDatabase") as TextAsset;
			EgoCrushname = bindata.text;
			PlayerPrefs.SetString("ECDatabase",EgoCrushname);
		}

		EgoCrushIDictionaryRoot = Json.Deserialize(EgoCrushname) as System.Collections.IDictionary;
		EgoCrushDic = EgoCrushIDictionaryRoot ["EgoCrushData"]as System.Collections.IDictionary;
		if (EgoCrushDic ["Coins"] != null) {
			// Coins and Gems are stored as strings; int.Parse throws if one is not a whole number,
			// and a missing key leaves the previous total in place.
			Totalcoins = int.Parse ((string)EgoCrushDic ["Coins"]);
		}
		if (EgoCrushDic ["Gems"] != null) {
			Totalgems = int.Parse ((string)EgoCrushDic ["Gems"]);
		}
	}

	void Updateprogress()
	{
		GetDictionaryDetails ();
		Debug.Log ("The Value of Totalcoins is" + Totalcoins);
		// The integer totals are divided as floats, so the fractional bar fill is kept.
		float Coinsvalue = Totalcoins / divideval;
		float Gemsvalue = Totalgems / divideval;
		coinsfont.Text=string.Empty+Totalcoins+string.Empty;
		Gemsfont.Text = string.Empty + Totalgems + string.Empty;
		Coinsbar.Value = Coinsvalue;
		Gemsbar.Value = Gemsvalue;
	}

	void GetloginDetails()
	{
		
		//checking if logged in
		if (PlayerPrefs.HasKey ("Isloggedin")) {
			Isloggedin = PlayerPrefs.GetString ("Isloggedin");
			
		} else {
			// On first run, this stores the logged-out default.
			PlayerPrefs.SetString("Isloggedin","false");
		}
		
		if (PlayerPrefs.HasKey ("UserName")) {
			HomeUsername = PlayerPrefs.GetString ("UserName");
		} else {
			PlayerPrefs.SetString("UserName"," ");
		}

		// These are reread after any defaults are written, so both fields hold the stored values
		// whether or not the keys existed before.
		Isloggedin = PlayerPrefs.GetString ("Isloggedin");
		HomeUsername = PlayerPrefs.GetString ("UserName");
	}

	void bgdeactive()
	{
		// The totals and bars are refreshed from the database only here, when the panel closes.
		Updateprogress ();
		gameObject.SetActive (false);
		transback.SetActive (false);

		// Only the first flag that is set is reported to AchievementUpdate, checked in the order
		// pink, yellow, then green.
		if(gameManager.isPinkCheck)
		{
			AchievemetGameOBJ.SendMessage ("AchievementUpdate", "PinkCheque");
		}
		else if(gameManager.isYellowCheck)
		{
			AchievemetGameOBJ.SendMessage ("AchievementUpdate", "yellowCheque");
		}
		else if(gameManager.isGreenCheck)
		{
			AchievemetGameOBJ.SendMessage ("AchievementUpdate", "GreenCheque");
		}
	}

	void OnContinueButtonClick()
	{
		// The backdrop fade lasts 2.5 s but the slide lasts 0.25 s; bgdeactive then deactivates
		// this object, which stops the fade coroutine, and hides transback itself.
		StartCoroutine (transparentspritefadout (2.5f, transback));
		iTween.MoveTo (gameObject, iTween.Hash ("y", 1300, "time", .25, "easeType", "linear", "oncomplete", "bgdeactive", "oncompletetarget", gameObject));
	}

	void getamountwords(int amt)
	{
		// The figure shows collectedcoins, while the words come from amt; OnEnable passes the same
		// value for both.
		Amount.Text="$ "+collectedcoins;

		Debug.Log ("we called the amount function" + collectedcoins);
		string[] ones = {"One","Two","Three","Four","Five","Six","Seven","Eight","Nine","Ten","Eleven","Twelve","Thirteen","Fourteen",		"Fifteen","Sixteen","Seventeen","Eighteen","Ninteen"};
		string[] tens ={"Ten","Twenty","Thirty","Fourty","Fifty","Sixty","Seventy","Eighty","Ninty"};

		string amtinwords=string.Empty;

		// Amounts from 100000 to 999999 start with a count of Lacs. For example, 312300 gives Lacs
		// 3 and "Three Lac ", leaving 12300. That gives "Twelve Thousand \n", leaving 300, then
		// "Three Hundred ", and the remaining 0 adds nothing.
		if(amt>99999 && amt<1000000)
		{
			int Lacs=amt/100000;

			Debug.Log ("we inside Lac function");
			amtinwords=amtinwords+ones[Lacs-1]+" Lac ";
			amt%=100000;
		}
		// From 20 thousand on, the thousands are written as tens and ones, e.g. "Fourty Five".
		if(amt>999 && amt<100000)
		{
			int thousands=amt/1000;
			Debug.Log ("we inside Thousand function");
			amtinwords=amtinwords+(thousands<20 ? ones[thousands-1] : tens[thousands/10-1]+(thousands%10>0 ? " "+ones[thousands%10-1] : ""))+" Thousand \n";
			amt%=1000;
		}
		if(amt>99 && amt<1000)
		{
			Debug.Log ("we inside hundred function");
			int hundreds=amt/100;
			amtinwords=amtinwords+ones[hundreds-1]+" Hundred ";
			amt%=100;
		}
		if(amt>19 && amt<100)
		{
			int tensnumber=amt/10;
			amtinwords=amtinwords+tens[tensnumber-1]+" ";
			amt%=10;
		}
		if(amt>0 && amt<20)
		{
			amtinwords=amtinwords+ones[amt-1];
		}
		
		// Zero, negative values and values of 1000000 or more pass none of the steps, so the text
		// becomes just " only".
		AmountInwords.Text = amtinwords + " only";
	}

	IEnumerator transparentspritefadout(float time,GameObject  aSprGameObject)
	{
		SpriteRenderer bgSprite = null;
		float t;
		
		t = 0.0f;
		// t grows by tk2dUITime.deltaTime each frame. time must be positive, because the
		// SpriteRenderer used by the last line is only fetched inside the loop.
		while (t < time) {
			
			// The alpha falls from 1 to 0 during the loop and the final line sets it to exactly 0.
			float nt = Mathf.Clamp01 (t / time);
			float colorVal = Mathf.Lerp (1, 0, nt);
			bgSprite = aSprGameObject.GetComponent<SpriteRenderer> ();
			bgSprite.color = new Color (bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, colorVal);
			yield return null;
			t += tk2dUITime.deltaTime;
		}
		bgSprite.color = new Color (bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, 0);
	}

	IEnumerator transparentspritefadin(float time,GameObject  aSprGameObject)
	{
		SpriteRenderer bgSprite = null;
		float t;
		
		t = 0.0f;
		// This mirrors the fade-out: alpha climbs from 0 to 1, then is pinned at exactly 1.
		while (t < time) {
			
			float nt = Mathf.Clamp01 (t / time);
			float colorVal = Mathf.Lerp (0, 1, nt);
			bgSprite = aSprGameObject.GetComponent<SpriteRenderer> ();
			bgSprite.color = new Color (bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, colorVal);
			yield return null;
			t += tk2dUITime.deltaTime;
		}
		bgSprite.color = new Color (bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, 1.0f);
	}
}
