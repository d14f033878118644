using UnityEngine;
using System.Collections;

/// <summary>
/// Screen where saved coins buy extra lives. Lives, coins and gems live in one JSON string stored
/// under the "ECDatabase" PlayerPrefs key, which is loaded again before each purchase.
/// </summary>
public class UIATMManager : MonoBehaviour {
	
	#region VARIABLES
	
	// Variable used to initialise the game manager
	private SingletonClass gameManager = SingletonClass.GetInstance ();
	public GameObject HomeScreen;
	public GameObject Healthscreen;
	// The value of the coins we reqd to purchage the 1st life
	private int COINSvalue1 = 25000;
	
	// The value of the coins we reqd to purchage the 3 lives pack
	private int COINSvalue2 = 50000;
	
	private Vector3 pos;
	
	/// <summary>
	/// Divisor that turns raw totals into the progress bar fill, e.g. 250000 coins gives 0.25 and
	/// 1000000 fills the bar.
	/// </summary>
	private float divideval = 1000000;
	/// <summary>
	/// These are static, so every instance shares the last parsed database until the next
	/// GetDictionaryDetails or SaveDataBase call.
	/// </summary>
	private static System.Collections.IDictionary EgoCrushIDictionaryRoot;
	private static string EgoCrushname;
	private static System.Collections.IDictionary EgoCrushDic;
	private static System.Collections.IDictionary  levelnodic;
	
	// Variable holds the value of the life points presnt
	private int lifepoints;
	
	// The variable used for Gems
	private int Totalgems;
	private int Totalcoins;
	
	public GameObject popupwindow;
	public GameObject purchasepopup;
	
	// To enable the message that appars in the player doesnt have enough money
	public EasyFontTextMesh  popmsg;
	
	// The text mesh object that shows the number of lives
	public EasyFontTextMesh  lifevalue;
	
	public EasyFontTextMesh lifevalueInGamePlay;
	
	public EasyFontTextMesh coinsfont;
	public EasyFontTextMesh Gemsfont;
	
	public tk2dUIProgressBar Coinsbar;
	public tk2dUIProgressBar Gemsbar;

	
	#endregion
	
	/// <summary>
	/// Neither click flag is read in this class.
	/// </summary>
	bool isAtmRightClick = true;
	bool isAtmLeftClick = true;
	
	private GameObject AchievemetGameOBJ;

	#region UNITY_DEFAULT_METHODS
	
	// Unity method called when the manager is enabled
	void OnEnable()
	{
		Debug.Log("We are inside the atm scene---->1");
		Vector3 AchieveOBJPos=new Vector3(-520, 750, 250);
		// Find returns null when no active object is named "AchievementObj", and the next lines
		// would then throw.
		AchievemetGameOBJ=GameObject.Find("AchievementObj");
		gameManager.Achievement_Min_Y=570;
		gameManager.Achievement_Max_Y=770;
		AchievemetGameOBJ.transform.localPosition=AchieveOBJPos;
		
		// Get the lifepoints in the Dictionary
		GetDictionaryDetails ();
		// Must follow GetDictionaryDetails, because the bars and labels show whatever Totalcoins
		// and Totalgems hold at this point.
		ProgressbarUpdate ();
		
		Debug.Log("We are inside the atm scene---->2");
		// Check Condition if the islife active
		if(gameManager.islifeactive)
		{
			Debug.Log("We are inside the atm scene---->3");
			// Move the game object to down so that only the pop up appears
			iTween.MoveTo(gameObject,iTween.Hash("y",-275,"time",0.25,"easeType","linear","oncomplete","AtmActiveplayscene","oncompletetarget",gameObject));
		}
		else
		{
			// Move the ATM in y
			iTween.MoveTo(gameObject,iTween.Hash("y",0,"time",0.25,"easeType","linear","oncomplete","bgactive"));
		}
	}
	
	#endregion
	
	void ProgressbarUpdate()
	{
		// int divided by float is float division, so the fraction is not truncated to zero.
		float CoinsvalF = Totalcoins / divideval;
		float GemsvalF = Totalgems / divideval;
		
		coinsfont.Text = string.Empty + Totalcoins + string.Empty;
		Gemsfont.Text = string.Empty + Totalgems + string.Empty;
		
		Coinsbar.Value = CoinsvalF;
		Gemsbar.Value = GemsvalF;
	}
	
	void OnLifeButtonClick()
	{
        
		// The screen slides off first, and ActiveHealthScreen hides it once the 0.25 second move
		// ends.
		iTween.MoveTo(gameObject, iTween.Hash("y", 1000, "time", 0.25,"easetype","linear","oncomplete","ActiveHealthScreen"));
		Healthscreen.SetActive(true);

	}
	private void ActiveHealthScreen()
	{
		gameObject.SetActive(false);
	}
	
	// Method that gets the dictionary details from the list
	public void GetDictionaryDetails()
	{
		// Check if the playr pref has a key
		if(PlayerPrefs.HasKey("ECDatabase"))
		{
			// A stored copy takes priority, so the bundled text file is read only on the first run
			// and any saved progress is kept.
			EgoCrushname=PlayerPrefs.GetString("ECDatabase");
			
		}
		else
		{
		// Get the text date from the text file
		TextAsset ECdata = Resources.Load("GameDetails/EgoCrushDatabase") as TextAsset;// open the list
		// Throws when the resource is missing, because the "as" cast leaves ECdata null.
		EgoCrushname=ECdata.text;
		PlayerPrefs.SetString("ECDatabase",EgoCrushname);
		}
		// Converting the text file into dictionary format
		EgoCrushIDictionaryRoot = (System.Collections.IDictionary) MiniJSONEgoCrush.Json.Deserialize(EgoCrushname);
		
		// Accessing the Array items
		EgoCrushDic = EgoCrushIDictionaryRoot["EgoCrushData"] as System.Collections.IDictionary;
		
		// Check if the key is empty
		if(EgoCrushDic["LifePoint"] != null)
		{
			// Convert the life string to int
			lifepoints = int.Parse((string)EgoCrushDic["LifePoint"]);
			lifevalue.Text = string.Empty + lifepoints;
			
		}
		// The in-game label is optional, so a null check keeps this screen working outside
		// gameplay.
		if (lifevalueInGamePlay != null)
		{
			lifevalueInGamePlay.Text = string.Empty + lifepoints;
		}
		
		// Check if the key is empty
		if(EgoCrushDic["Gems"] != null)
		{
			
			Totalgems =  int.Parse((string)EgoCrushDic["Gems"]);
			
		}
		
		
		// Check if the key is empty
		if(EgoCrushDic["Coins"] != null)
		{
			
			Totalcoins =  int.Parse((string)EgoCrushDic["Coins"]);
			
		}
		
	}
	
	private void AtmActiveplayscene()
	{
		
		
	}
	/// <summary>
	/// Buys one life for COINSvalue1 coins. The database is reloaded first so the check uses the
	/// saved coin total rather than a stale one.
	/// </summary>
	void OnD_1ButtonClick()
	{
		GetDictionaryDetails();
		Debug.Log("THe total coins is" + EgoCrushDic["Coins"]);
		if(Totalcoins >= COINSvalue1)
		{
			// Increment the life value
			lifepoints ++;
			Debug.Log(EgoCrushDic["LifePoint"]);
			EgoCrushDic["LifePoint"] = string.Empty + lifepoints;
			Totalcoins = Totalcoins - COINSvalue1;
			EgoCrushDic["Coins"] = string.Empty + Totalcoins;
			// Saves before showing the popup, so the spent coins and the added life persist even
			// if the screen closes right away.
			SaveDataBase(EgoCrushIDictionaryRoot);
			popmsg.Text = "You Have Successfully\n Purchased the life";
			purchasepopup.SetActive(true);
			ProgressbarUpdate();
			
			// Keeping track of the purchase of the life
			if(!gameManager.isLifePurchaged)
			{
				gameManager.isLifePurchaged = true;
				AchievemetGameOBJ.SendMessage("AchievementUpdate","PurchaseLife");
			}
			lifevalue.Text = string.Empty + lifepoints;
			if(lifevalueInGamePlay != null)
			{
				lifevalueInGamePlay.Text = string.Empty + lifepoints;
				
			}
			
			
		}
		else
		{
			
			// A short balance in the free version opens popupwindow; otherwise it shows the "not
			// enough cash" text.
			if(gameManager.isFreeVersion)
			{
				popupwindow.SetActive(true);
			}
			else
			{
				popmsg.Text = "You dont have enough\n Cash to purchase !" +
					"\n\n Wanna Get Some ?"+ 
						"\n Play And Get Cash!";
				purchasepopup.SetActive(true);
				
			}
		}
		
	}
	
	/// <summary>
	/// Buys three lives for COINSvalue2, e.g. 60000 coins becomes 10000 and lifepoints rises by 3.
	/// </summary>
	void OnD_2ButtonClick()
	{
		
		GetDictionaryDetails();
		// Check condition if there are enough coins
		if(Totalcoins >=  COINSvalue2)
		{
			// Increment the life value
			lifepoints += 3;
			EgoCrushDic["LifePoint"] = string.Empty + lifepoints;
			Totalcoins = Totalcoins - COINSvalue2;
			EgoCrushDic["Coins"] = string.Empty + Totalcoins;
			SaveDataBase(EgoCrushIDictionaryRoot);
			popmsg.Text = "You Have Successfully\n Purchased the life";
			purchasepopup.SetActive(true);
			ProgressbarUpdate();
			
			// Keeping track of the purchase of the life
			if(!gameManager.isLifePurchaged)
			{
				gameManager.isLifePurchaged = true;
				AchievemetGameOBJ.SendMessage("AchievementUpdate","PurchaseLife");
			}
			lifevalue.Text = string.Empty + lifepoints;
			if(lifevalueInGamePlay != null)
			{
				lifevalueInGamePlay.Text = string.Empty + lifepoints;
				
			}
		}
		else
		{
			if(gameManager.isFreeVersion)
			{
				popupwindow.SetActive(true);
			}
			else
			{
				popmsg.Text = "You dont have enough\n Cash to purchase !" +
					"\n\n Wanna Get Some ?"+ 
						"\n Play And Get Cash!";
				purchasepopup.SetActive(true);
				
			}
		}
		
	}
	
	// Method called to save the number of lives
	public void SaveDataBase(System.Collections.IDictionary newDictionary)
	{
		EgoCrushname = MiniJSONEgoCrush.Json.Serialize(newDictionary);
		PlayerPrefs.SetString("ECDatabase",EgoCrushname);
		PlayerPrefs.Save();
		// Parses the saved string again so the static dictionaries match exactly what was written
		// to PlayerPrefs.
		EgoCrushIDictionaryRoot = MiniJSONEgoCrush.Json.Deserialize(EgoCrushname) as System.Collections.IDictionary;
		EgoCrushDic = EgoCrushIDictionaryRoot["EgoCrushData"] as System.Collections.IDictionary;
	}
	
	// Method after the back button
	void OnBackButtonClick()
	{
		// Checking past condition
		if(gameManager.islifeactive)
		{
			// Move the camera down so that the ATM moves up
			iTween.MoveTo(gameObject,iTween.Hash("y",900,"time",0.25,"easeType","linear","oncomplete","ATMDeactivePlayscene","oncompletetarget",gameObject));
			
		}
		else
		{
			HomeScreen.SetActive(true);
			
			iTween.MoveTo(HomeScreen,iTween.Hash("y",0,"time",0.25,"easeType","linear","oncomplete","Activehomescreen"));
			iTween.MoveTo(gameObject,iTween.Hash("y",-800,"time",0.25,"easeType","linear","oncomplete","DeactivateATm"));
		}			
	}
	
	void ATMDeactivePlayscene()
	{
		// Throws when no object with the "CF_Joystick" tag is active.
		GameObject JoystickOBJ = GameObject.FindWithTag("CF_Joystick");
		JoystickOBJ.GetComponent<TouchController>().enabled = true;
		gameObject.SetActive(false);
		gameManager.gamePause = false;
	}
	private void Activehomescreen()
	{
		gameObject.SetActive(false);
	}
	private void DeactivateATm()
	{
		gameObject.SetActive(false);
	}

	
}
