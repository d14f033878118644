/*
 * Drives the level-select panel. On enable it reloads the saved JSON game data, slides the panel
 * in, applies purchased unlocks and switches the level buttons between their two visual states.
 * The save data lives in PlayerPrefs under "ECDatabase" and is seeded from a bundled Resources
 * asset on first run. The parsed dictionaries are static, so every instance reads the same copy.
 * Each level button handler records the chosen level on the shared singleton, slides the panel off
 * with a tween table built in Start, and opens the arena. The back handler picks the screen to
 * return to from singleton flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSONEgoCrush;
public class UISelectLevelManager : MonoBehaviour 
{
	/// <summary>
	/// Shared game-state object. This panel reads purchase and screen flags from it and writes the
	/// chosen level back.
	/// </summary>
	SingletonClass gameManager = SingletonClass.GetInstance();
	
	public GameObject characterwindow, LevelArena, transback, scrollcontent;
	/// <summary>
	/// Root of the parsed save data, with its "EgoCrushData" section held in EgoCrushDic. Both are
	/// static, so each call to GetDictionaryDetails or SaveDataBase replaces them for all
	/// instances.
	/// </summary>
	static IDictionary EgoCrushIDictionaryRoot = null;
	//fetching name from playerpref or localStroage
	static string EgoCrushname=null;
	static IDictionary EgoCrushDic=null;
	/// <summary>
	/// Tween settings shared by every level button handler. They are filled once in Start, so the
	/// handlers depend on Start having run first.
	/// </summary>
	Hashtable hashtable = new Hashtable();
	int currentlevel;
 	string levelname;
    int levelvalue;
    int currentround1;
    public GameObject lockedlevel;
    public Transform[] unlockedchild;
    public Transform[] lockedchild;
    /// <summary>
    /// Saved "levelnumber" value, parsed in GetDictionaryDetails. It bounds the loop in
    /// OpenUnlockLevel and is the start of the range in disableLocks and DisableRound.
    /// </summary>
    int levelnumber;
	int count=1;
	int roundnumber;
    Vector3 pos, charpos;
	float fadetime=0.3f;
	public GameObject homescreen;
	public GameObject WardrobeScene;
	private string levelbutton;
	public GameObject LevelPurchaseScreen;
    static IDictionary levelnodic = null;
	private string unlockedname;
	private string lockedname;
	private GameObject unlocked;
	/// <summary>
	/// Button found by name for the shake effect in OnEnable. stopShakeButton stops its tween and
	/// does nothing while this is null.
	/// </summary>
	private GameObject locked;

    /// <summary>
    /// Both lists are walked in parallel by index. OpenUnlockLevel flips the first levelnumber
    /// pairs and activehome flips the first ten back, so both lists need at least that many
    /// entries.
    /// </summary>
    public List<GameObject> UnlockedList;
    public List<GameObject> LockedList;
	/// <summary>
	/// Order matters here. The data load sets levelnumber, which names the button to shake, and
	/// sets isPurchageAllLevels, which decides whether purchased locks are removed below.
	/// </summary>
	void OnEnable()
	{
   
        gameManager.levelmanager = this;
        GetDictionaryDetails();
        
        if (gameManager.isLevelShake == true)
        {
            
             lockedname = "Level" + (levelnumber).ToString() + "ButtonUnlocked";
            
			locked = GameObject.Find(lockedname);
            
            // The shake starts after a one-second delay and lasts 0.7 seconds. When it ends,
            // LevelShakeComplete clears the shake flag through stopShakeButton.
            iTween.ShakePosition(locked, iTween.Hash("amount",new Vector3(4f,4f,4f),"islocal",false, "time", 0.7f, "delay", 1f,"oncomplete", "LevelShakeComplete", "oncompletetarget", this.gameObject));
          
        }
		
		pos=gameObject.transform.position;
		// Slides the panel to x = 0 in a quarter second; bgactive then shows the transback
		// backdrop.
		iTween.MoveTo(gameObject,iTween.Hash("x",0,"time",.25,"easeType","linear", "oncomplete", "bgactive"));
        Debug.Log("The Level Number is:"+levelnumber);

		if(gameManager.isPurchageAllLevels)
        {
            removeLocksforPurchese();
        }
        // Runs after the purchased unlocks so the list states are applied last. It reloads the
        // data itself, which keeps levelnumber current.
        OpenUnlockLevel();
       
	
	}





    private void LevelShakeComplete()
    {
        stopShakeButton();
    }

    /// <summary>
    /// Reloads the data, then for each index below levelnumber hides the UnlockedList entry and
    /// shows the LockedList entry. With levelnumber 3, indices 0, 1 and 2 are switched and the rest
    /// keep their current state.
    /// </summary>
    public void OpenUnlockLevel()
    {
        GetDictionaryDetails();
        for (int i = 0; i < levelnumber; i++)
        {
            UnlockedList[i].gameObject.SetActive(false);
            LockedList[i].gameObject.SetActive(true);
        }
       
    }

	// Use this for initialization
	void Start () 
	{
		GetDictionaryDetails();
        // A stored level above 3 also marks level 2 as cleared, alongside the saved "Level2Cleard"
        // flag read in GetDictionaryDetails.
        currentlevel = gameManager.levelNumber;
		if (currentlevel > 3) {
			
			gameManager.isLevel2Cleard = true;
		}

        
		// Moves the panel 1000 units left after a 0.1 second delay, over 0.1 seconds;
		// levelselected then deactivates it.
		hashtable.Add("x",-1000);
		hashtable.Add("delay",0.1);
		hashtable.Add("time",0.1);
		hashtable.Add("easetype","easeInSine");
		hashtable.Add("oncomplete","levelselected");
        
	}

	/// <summary>
	/// Loads the save string, preferring the PlayerPrefs copy and otherwise seeding it from the
	/// bundled JSON asset. It then parses the string and copies level and purchase flags onto the
	/// singleton. Flags are stored as strings, so they are compared with Equals against "true"
	/// rather than read as booleans.
	/// </summary>
	public void GetDictionaryDetails()
	{
		//We check whether the PlayerPref or local storage is there
		if (PlayerPrefs.HasKey ("ECDatabase")) {
			EgoCrushname = PlayerPrefs.GetString ("ECDatabase");
		} 
		else
		{
			//If not we store the json file details to playerpref or local storage
			TextAsset textassent = Resources.Load ("GameDetails/EgoCrushDatabase") as TextAsset;
			EgoCrushname = textassent.text;
			PlayerPrefs.SetString ("ECDatabase", EgoCrushname);
            Debug.Log(EgoCrushname);
		}
		//We get the root key from the dictionary
		EgoCrushIDictionaryRoot = Json.Deserialize (EgoCrushname) as IDictionary;
		//We get the details of the player from the dictionary
        EgoCrushDic = EgoCrushIDictionaryRoot["EgoCrushData"] as IDictionary;
        // The level is stored as a JSON string, so it is cast to string and parsed. A missing key
        // or non-numeric text makes int.Parse throw here.
        levelnumber =int.Parse((string)EgoCrushDic["levelnumber"]);
        Debug.Log("The Level Number is:" + levelnumber);
		if (EgoCrushDic["Level2Cleard"].Equals("true")) {
            Debug.Log("The LEVEL 2 IS CLeard");
			gameManager.isLevel2Cleard = true;
            
		}





		// When ads were bought, the banner is destroyed, the ad script on the tk2dCamera object is
		// disabled, the game is marked ad-free and the full-screen ad is hidden.
		if(EgoCrushDic["removeads"].Equals("true") && EgoCrushDic["removeads"] != null)
		{
			
			EgoCrushDic["removeads"] = "true";
			
			GoogleMobileAdsDemoScript adscript= GameObject.Find("tk2dCamera").GetComponent("GoogleMobileAdsDemoScript") as GoogleMobileAdsDemoScript;
			
			if(gameManager.bannerView != null)
			{
				gameManager.bannerView.Destroy();			
			}
			if(adscript != null)
			{
				adscript.enabled = false;
			}
			
			
			gameManager.IsAdfree = true;
			gameManager.googleAdfullScript.HideFullScreenAd();
		}
	
        // The pack checks run in this order and each one overwrites unLockLevels, so the last true
        // pack wins. With both "levelunlockpack" and "ceopack" set, unLockLevels ends at 9.
        if(EgoCrushDic["levelunlockpack"].Equals("true")){
			
            print(" disableLocks until 5 ");
            gameManager.unLockLevels = 5;
            gameManager.isPurchageAllLevels = true;
		 }
		 
        if(EgoCrushDic["mdpack"].Equals("true")){
			
            print(" disableLocks until 8 ");
			 gameManager.unLockLevels = 8;
             gameManager.isPurchageAllLevels = true;
		 }

        if (EgoCrushDic["ceopack"].Equals("true")){
			
            print(" disableLocks until 9 ");
			gameManager.unLockLevels = 9;
            gameManager.isPurchageAllLevels = true;
        }

        if (EgoCrushDic["fullgame"].Equals("true")) {
			
            print(" disableLocks until 10 ");
			gameManager.unLockLevels = 10;
            gameManager.isPurchageAllLevels = true;
        }
	}

    /// <summary>
    /// Each LevelNButtonUnlocked handler follows the same steps: stop any shake, store N as the
    /// chosen level, slide the panel off with the shared table and open the arena.
    /// </summary>
    private void Level1ButtonUnlocked()
    {

     	stopShakeButton();
		gameManager.levelNumber = 1;
	
		iTween.MoveTo(gameObject,hashtable);
        LevelArena.SetActive(true);
	
		
     }



     private void Level2ButtonUnlocked()
     {
	   stopShakeButton();
		gameManager.levelNumber = 2;

		iTween.MoveTo(gameObject,hashtable);
        LevelArena.SetActive(true);
	
		
     }


	private void Level3ButtonUnlocked()
     {
	   	stopShakeButton();		
		gameManager.levelNumber  = 3;

		iTween.MoveTo(gameObject,hashtable);
        LevelArena.SetActive(true);
	
		
     }

	private void Level4ButtonUnlocked()
    {
	  	stopShakeButton();		
		gameManager.levelNumber  = 4;

		iTween.MoveTo(gameObject,hashtable);
        LevelArena.SetActive(true);
	
		
    }

    private void Level5ButtonUnlocked()
    {
	  	stopShakeButton();		
		gameManager.levelNumber  = 5;

		iTween.MoveTo(gameObject,hashtable);
        LevelArena.SetActive(true);
	
		
    }

    private void Level6ButtonUnlocked()
    {
		stopShakeButton();		
		gameManager.levelNumber  = 6;

		iTween.MoveTo(gameObject,hashtable);
        LevelArena.SetActive(true);
	
		
    }

    private void Level7ButtonUnlocked()
    {
		stopShakeButton();		
		gameManager.levelNumber  = 7;

		iTween.MoveTo(gameObject,hashtable);
        LevelArena.SetActive(true);
	
		
    }

    private void Level8ButtonUnlocked()
    {
	  	stopShakeButton();		
		gameManager.levelNumber  = 8;

		iTween.MoveTo(gameObject,hashtable);
        LevelArena.SetActive(true);
	
		
    }

	private void Level9ButtonUnlocked()
    {
	  	stopShakeButton();		
		gameManager.levelNumber  = 9;

		iTween.MoveTo(gameObject,hashtable);
        LevelArena.SetActive(true);
	
		
    }

	private void Level10ButtonUnlocked()
    {
	  	stopShakeButton();		
		gameManager.levelNumber  = 10;

		iTween.MoveTo(gameObject,hashtable);
        LevelArena.SetActive(true);
	
		
    }

     /// <summary>
     /// Opens the purchase screen instead of the arena and slides this panel off the same way as a
     /// level choice.
     /// </summary>
     private void Level3ButtonLocked()
     {
				 stopShakeButton();		
            LevelPurchaseScreen.SetActive(true);
			iTween.MoveTo(gameObject,hashtable);
		
     }

     /// <summary>
     /// Acts only once the shake target has been found; otherwise isLevelShake is left as it is.
     /// </summary>
     private void stopShakeButton()
     {
         if (locked != null)
         {
			 iTween.Stop(locked);
             gameManager.isLevelShake = false;
         }
     }

    /// <summary>
    /// Chooses the return screen by priority: the character window first, then the wardrobe, then
    /// home. The chosen screen slides to x = 0 while this panel leaves to x = 1000.
    /// </summary>
    private void OnBackButtonClick()
    {
	  	stopShakeButton();		
         Debug.Log("IsCharactiactive" + gameManager.ischaracteractive);
         Debug.Log("iswardrobeactive" + gameManager.iswardrobeactive);
        
        if (gameManager.ischaracteractive)
        {
            Debug.Log("We are inside the ischaracteractive of SelectLevel");
            characterwindow.SetActive(true);
			
            iTween.MoveTo(homescreen,iTween.Hash("x",0,"time",.25,"easeType","linear"));
            // Unlike the other branches, this one does not fade transback. It ends in activehome,
            // which also resets the level buttons.
            iTween.MoveTo(gameObject,iTween.Hash("x", 1000, "time", .25, "easeType", "linear", "oncomplete", "activehome", "oncompletetarget", this.gameObject));
        }
		
		
        else if (gameManager.iswardrobeactive)
        {
            Debug.Log("We are inside the iswardrobeactive of SelectLevel");
            WardrobeScene.SetActive(true);
			StartCoroutine (transparentspritefadout(1.5f, transback));
			iTween.MoveTo(WardrobeScene,iTween.Hash("x",0,"time",.25,"easeType","linear"));
			iTween.MoveTo(gameObject,iTween.Hash("x",1000,"time",.25,"easeType","linear", "oncomplete", "Activelevelhome", "oncompletetarget", this.gameObject));

        }
        else
        {
            Debug.Log("We are inside the else of SelectLevel");
			homescreen.SetActive(true);
			StartCoroutine (transparentspritefadout(1.5f, transback));
			iTween.MoveTo(homescreen,iTween.Hash("x",0,"time",.25,"easeType","linear"));
			iTween.MoveTo(gameObject,iTween.Hash("x",1000f,"time",.25,"easeType","linear", "oncomplete", "Activelevelhome", "oncompletetarget", this.gameObject));
        }
    }

    /// <summary>
    /// Restores the first ten entries to their default state, the reverse of OpenUnlockLevel, then
    /// hides the panel.
    /// </summary>
    public void activehome()
    {
        Debug.Log("We are inside the activehome of SelectLevel");

        for (int i = 0; i < 10; i++)
        {
            UnlockedList[i].gameObject.SetActive(true);
            LockedList[i].gameObject.SetActive(false);
        }

        gameObject.SetActive (false);
    }
	/// <summary>
	/// Fades the sprite's alpha linearly from 1 to 0 over time seconds, using tk2d's UI delta time;
	/// with time 1.5, after 0.75 seconds the alpha is 0.5. The last pass through the loop runs
	/// while t is still below time and leaves a small alpha, so the alpha is set to 0 after the
	/// loop.
	/// </summary>
	IEnumerator transparentspritefadout(float time, GameObject aSprGameObject)
	{
		
		SpriteRenderer bgSprite=null;
		float t = 0.0f;
		while(t < time)
		{
			
			Debug.Log("the sprite is:"+bgSprite);
			float nt = Mathf.Clamp01(t/time);
			float colorVal= Mathf.Lerp(1.0f,0.0f,nt);
			bgSprite=aSprGameObject.GetComponent<SpriteRenderer>();
			
			bgSprite.color=new Color(bgSprite.color.r,bgSprite.color.g,bgSprite.color.b,colorVal);
			
			yield return null;
			t += tk2dUITime.deltaTime;
		}
		bgSprite.color=new Color(bgSprite.color.r,bgSprite.color.g,bgSprite.color.b,0.0f);
	}
    private void bgactive()
    {
            transback.SetActive(true);
    }
    /// <summary>
    /// Ends the back slide for the wardrobe and home branches by hiding both the panel and its
    /// backdrop.
    /// </summary>
    private void Activelevelhome()
    {
        Debug.Log("We are inside the ActiveLevelHome of SelectLevel");
        gameObject.SetActive(false);
		transback.SetActive(false);
    }
	

    /// <summary>
    /// Serializes the given root, writes it to PlayerPrefs and flushes it. It then parses the saved
    /// text back into the static fields so they match what was stored.
    /// </summary>
    public void SaveDataBase (System.Collections.IDictionary newDictionary)
	{
		EgoCrushname = Json.Serialize (newDictionary);
		PlayerPrefs.SetString ("ECDatabase", EgoCrushname);
		PlayerPrefs.Save ();
		//We get the root key from the dictionary
        EgoCrushIDictionaryRoot = Json.Deserialize (EgoCrushname) as IDictionary;
		//We get the details of the player from the dictionary
        EgoCrushDic = EgoCrushIDictionaryRoot["EgoCrushData"] as IDictionary;
	
	}
    private void active1()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Tween callback named in the shared table from Start; it hides the panel once it has slid
    /// off.
    /// </summary>
    private void levelselected()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Applies purchases to the scene. It removes ads as GetDictionaryDetails does, then calls
    /// disableLocks once per owned pack. Several packs each run, and the one with the highest level
    /// count covers the widest range.
    /// </summary>
    private void removeLocksforPurchese()
    {
        Debug.Log("We Are Calling RemoveLocks for Purchase");

        if (EgoCrushDic["removeads"].Equals("true"))
        {

            if (EgoCrushDic["removeads"] != null)
            {
                EgoCrushDic["removeads"] = "true";
            }
            //destroy add
            GoogleMobileAdsDemoScript adscript = GameObject.Find("tk2dCamera").GetComponent("GoogleMobileAdsDemoScript") as GoogleMobileAdsDemoScript;

            if (gameManager.bannerView != null)
            {
                gameManager.bannerView.Destroy();
            }
            if (adscript != null)
            {
                adscript.enabled = false;
            }
            gameManager.IsAdfree = true;
        }

        print("EgoCrushDic-> " + Json.Serialize(EgoCrushDic));
        //unlock purchased levels
        if (EgoCrushDic["levelunlockpack"].Equals("true"))
        {

            print(" disableLocks until 7 ");

            disableLocks(5);

        }



        if (EgoCrushDic["mdpack"].Equals("true"))
        {

            print(" disableLocks until 8 ");
            disableLocks(8);
        }

        if (EgoCrushDic["ceopack"].Equals("true"))
        {

            print(" disableLocks until 9 ");
            disableLocks(9);
        }

        if (EgoCrushDic["fullgame"].Equals("true"))
        {

            print(" disableLocks until 10 ");
            disableLocks(10);
        }
    }

    /// <summary>
    /// Marks every round as won for levels from levelnumber up to levelCount - 1, plus rounds up to
    /// currentround1 of the current level, then saves.
    /// </summary>
    private void DisableRound(int levelCount)
    {
        Debug.Log("LEVE NUMBER IN DISABLE ROUND IS" + levelnumber);
        // Nothing is marked won unless the target is beyond the saved level, but the data is saved
        // in either case.
        if (levelCount > levelnumber)
        {
            Debug.Log("the current level is bigger " + levelCount);
            // With levelnumber 2 and levelCount 5, this marks every round of "level2", "level3"
            // and "level4".
            for (int i = levelnumber; i < levelCount; i++)
            {
                string leveludpatend = "level" + (i).ToString();
				levelnodic = EgoCrushDic [leveludpatend] as IDictionary;
                for (int j = 1; j <= gameManager.LEVELROUNDS; j++)
                {
                    string roundupdateend = "round" + (j).ToString();
					levelnodic [roundupdateend] = "true";
                }
            }
			int selectedlevel = gameManager.levelNumber;
			string leveludpatend1 = "level" + (selectedlevel).ToString();
			levelnodic = EgoCrushDic [leveludpatend1] as IDictionary;
            for (int j = 1; j <= currentround1; j++)
            {
                string roundupdateend = "round" + (j).ToString();
				levelnodic [roundupdateend] = "true";
            }
			// The chosen level becomes the new saved level, stored as a string like the loaded
			// value.
			EgoCrushDic ["levelnumber"] =string.Empty+selectedlevel;
        }

        SaveDataBase(EgoCrushIDictionaryRoot);
    }

    /// <summary>
    /// Walks the levelvalue field from levelnumber up to levelCount inclusive, skipping level 1.
    /// With levelnumber 3 and levelCount 5, it handles levels 3, 4 and 5.
    /// </summary>
    private void disableLocks(int levelCount)
    {
        Debug.Log("We are Unlocking Purchased Level");
        levelvalue = levelnumber;
        while (levelvalue <= levelCount)
        {
            if (levelvalue > 1)
            {
                print("levelvalue -> " + levelvalue);
                // These locals shadow the fields of the same name, so the shake target held in the
                // locked field is not changed here.
                string unlockedname = "UnlockedLevel" + (levelvalue).ToString();
                string lockedname = "Level" + ((levelvalue)).ToString() + "ButtonUnlocked";
                GameObject unlocked = GameObject.Find(unlockedname);
                GameObject locked = GameObject.Find(lockedname);
                if(unlocked != null)
                {
                    unlocked.SetActive(true);
                    // Levels above 2 also have their BoxCollider disabled, so that object stops
                    // receiving collider hits.
                    if (levelvalue > 2)
                    {
                        unlocked.GetComponent<BoxCollider>().enabled = false;
                    }
                    // GetComponentsInChildren returns the object itself plus its active
                    // descendants, so any active child named "Locked" is hidden.
                    Transform[] AllChildren = unlocked.GetComponentsInChildren<Transform>();
                    foreach (Transform go in AllChildren)
                    {
                        Debug.Log("child name is" + go.name);
                        if (go.name == "Locked")
                        {
                            go.gameObject.SetActive(false);
                        }
                    }

                }

            }
            levelvalue++;
        }
    }

}
