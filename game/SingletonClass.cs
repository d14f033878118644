using System;

using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using UnityEngine;

using GoogleMobileAds;
using GoogleMobileAds.Api;
using IFacebook;
using Common.Constants;
 
/// <summary>
/// A plain class, not a MonoBehaviour, so its one instance is held by a static field and outlives
/// scene loads without needing a GameObject.
/// </summary>
public class SingletonClass 
{
	/// <summary>
	/// "__Internal" binds to native code linked into the app itself, so this call only works in
	/// builds that link a PurchaseItem symbol.
	/// </summary>
	[DllImport ("__Internal", EntryPoint="PurchaseItem")]
	public static extern void PurchaseItem(int PurchaseItem);
	
	/// <summary>
	/// Bound the same way as PurchaseItem; takes no arguments.
	/// </summary>
	[DllImport ("__Internal", EntryPoint="RestoreProduct")]
	public static extern void RestoreProduct();
	/// <summary>
	/// Null until the first GetInstance call; assigning it directly replaces the shared state for
	/// every caller.
	/// </summary>
	public static SingletonClass Instance = null;
	public bool isHeroWon;
	public bool restartlevel = false;// whether the level should restart or not
	public bool nextlevel = false;// whether the next level should be loaded or not
	public float  distanceBtwPlayers;
	public bool isinit = false;//Whether Application is loaded or not.
	
	/// <summary>
	/// A float, so an int divided by it keeps the fraction, e.g. 3 / 10f gives 0.3.
	/// </summary>
	public float TOTALLEVELS = 10;
	public int LEVELROUNDS = 3;
	
	public int coins = 0; // number of coins in the stock.
	public int gems = 0;	// number of gems helded.
	
	public int levelNumber = 1;
	public int roundNumber = 6;
	
	public int collectedcoins = 0; // number of coins collected.
	public int collectedgems = 0;   // number of gems collected.
	
	public int dailybonuscoins = 1000;
	public int dailybonusgems = 50;
	
	public bool isgameoveractive = false;//To indicate if gameover png is active or not.

	/// <summary>
	/// Non-generic, so looked-up values come back as object and need a cast.
	/// </summary>
	public IDictionary mainDifficultyManagerDict;

	public byte[] screenshot;
	
    public Texture2D texturescreen;

    public string path;
	
	public bool ischaracteractive = true; // whether people or adung
	
	public int typeofcharacter = 0; // 0 - people, 1 - adung

    public int Wdcharacter = 0;

	/// <summary>
	/// This list outlives scenes, so entries from an unloaded scene stay here and compare equal to
	/// null.
	/// </summary>
	public List<GameObject> propObjsList = new List<GameObject>();// List of Prop Objects currently visible including Player's and AI's.
	
	public int currentround = 1; // current level round
	public int currentlevel = 1; // current level
	
	public bool isscrollactive = false; // last big fight scrollview active
	
	public bool issharescreenactive = false;	// whether the share screen is active or not
	
	public float timetoEnableProp = 80f;	// Time to enable the prop , new prop after this many time for the user , based on the user selection at the beginning
							// of the user.
	
	public bool isThrowMoveforPlayer2 = false; // whether the thrown action is for player2 or not
	public bool player1Mirrored = false; // Whether Player1 is Mirrored or not, for left Hand Players
	public bool player2Mirrored = false; // Whether Player2 is Mirrored, again for Left hand players
	
	public bool ispopupactive = false; // whether blood popup is active or not
	
	public string enabledPropTag = string.Empty; // Name of the prop to be enabled or already enabled. This decides whether that prop should be activated
												// for player based on the selection at Start Level
	
	public bool isloggedin = false; // whether logged in or not to facebook to post a score
	
	public int maskvalue;	//active mask value selected by the player
	public int suitvalue;	// active suit value selected by the player
	public int maskid;	// mask id selected by the user
	public int suitid;	// suit id selected by the user
	
	public bool stopParticles = false; // whether stop particles after close etc punch or not
	
	public bool IsAtminPlayactive = false;	// whether only win should be accepted i.e. player can hit only 3 hits and win
	
	public int AILevelDifficulty = 1; // default Difficulty level, which decides the AI level
	
	public bool isAicanThrowProp = false; // whether ai can really throw the prop
	
	public bool isShopActive = false; // whether shop screen is active or not
	
	/// <summary>
	/// The two bounds span 200 units (770 - 570).
	/// </summary>
	public float Achievement_Min_Y = 570f; // Min y value for the achievement item
	public float Achievement_Max_Y = 770f; // Max y value for the achievement item
	
	public bool shouldAIThrowProp = false; // whether ai can throw a prop
	
	public bool gamePause = false; // whether this is the pause state.
	public string username = string.Empty;
	public bool islifeactive = false; // whether heart is active or not
	public bool isFreeVersion = true;	// whether this is the lite version or not 
	public int unLockLevels = 6;		// the value for unlocking the levels for the lite version
	
	public int numberOfHitsCanTakeContinuously = 3; //number of hits the player can take continuously (By default set to 3)
	public bool isLevel2Cleard = false;
	public bool isLevelShake = false;
	public int player1ContinuousHit = 0; 	// count for player1 continuous hits
	
	/// <summary>
	/// Local clock time, so intervals measured from it shift if the device clock or time zone
	/// changes.
	/// </summary>
	public DateTime lastHitTime = DateTime.Now; // last hit time of the player1
	
	public int hitTimeDifference = 0; // time between the last hit and the (hit-timer start time)
	
	public bool iswardrobpopupactive = false; // whether the clothes closet pop up is active
	
	public bool dailycheckactive = false; // whether the daily bonus screen is active
	/// <summary>
	/// A separate flag from the public isinit, because C# names are case-sensitive.
	/// </summary>
	private bool isInit = false; // to indicate whether the Singleton is loaded or not
	
	public bool iswardrobeactive = false; // whether the wardrobe is active or not
	
	public IDictionary AchievementDict = null; // Achievement IDctionary		
	
	public bool isfromPurchage = false; // whther we are in the purchage page
	
	public string FBUserID = string.Empty; // fb user id of the user logged in
	public bool IsauthFailed = false; // whether facebook authentication failed or succeeded.
	
	public int initcalled = 0; // to indicate whether google ad large banner init had been called or not
	public bool isPinkCheck = false;  //whether the pink check box is selected or not for Helping others
	public bool isYellowCheck = false;  //whether the Yellow check box is selected or not for Fraternizing With other Players
	public bool isGreenCheck = false;  //whether the green check box is selected or not for Polite communication
	
	public bool isLifePurchaged = false;// To indicate whether life is purchaged or not.
	public bool isCollected1000= false;// Achievement coins 1000 achieved or not.
	public bool isCollected10000 = false;// Achievement coins 10000 achieved or not.
	public bool isCollected100000 = false;// Achievement coins 100000 achieved or not.
	
	public bool OnGameComplete= false;//If the game is over or not.
	public bool isPurchageAllLevels = false;//Whether user has purchaged all levels.
	
	public string BaseURL = "http://www.api-host.example/JREST/PROD/rest.php?";
	public string SaveUserDataURL = "applicationKey=YOUR_APPLICATION_KEY";
	
	public string PlayerName = string.Empty;
	public string PlayerEmailID = string.Empty;
	public string PlayerMobileNum = string.Empty;
	
	public bool isSavedUserDetails = false; //Whether the user has his/her details already saved.
	
	
	public GoogleAdfullScreen googleAdfullScript = null; // google full screen script
	
	public GUIScript guiscript = null; // GUI Script is bieing used to set the Bubble Text on the Bubble Prop.
	
	//Timer Information.
	public TimerScript timer = null; //Timer Script Instance
	public float TimerMinutes = 20f;
	public float TimerSeconds = 0;
	public float TimerMiliSeconds = 1f;
	public bool TimerStart = false;
	public bool TimerStart_Temp = false;
	
	/// <summary>
	/// Separate from isFreeVersion; nothing here keeps the two in step.
	/// </summary>
	public bool IsAdfree = false;			//whether this is the free version or paid version
	
	/// <summary>
	/// Scene objects held by a long-lived instance; they read as null after their scene unloads
	/// unless reassigned.
	/// </summary>
	public UISelectLevelManager levelmanager = null; 	// referencing level manager for easy access
	public UIFightAreaLevelManager Roundmanager = null; // referencing round manager for easy access
	
	public BannerView bannerView; 		// banner view used for banner ad
	public bool IsbannerCalled = false; // to know whether banner ad is called or not.
	public GoogleMobileAdsDemoScript mobileademoscript; // Google mobile script
	
	public InterstitialAd fullScreenAdd; // interstitial ad used for full screen
	
	/// <summary>
	/// Private, so code outside this class gets the instance only through GetInstance or the
	/// Instance field.
	/// </summary>
	private SingletonClass() 
	{
		// Restarts the hit clock at creation, so the first interval is measured from when the
		// instance was made.
		lastHitTime = DateTime.Now;
	}

	/// <summary>
	/// Creates the instance on the first call and returns that same object on every later call.
	/// </summary>
	public static SingletonClass GetInstance() 
	{
		if(Instance == null) 
		{
			Instance = new SingletonClass();
		}
		return Instance;
	}

}
