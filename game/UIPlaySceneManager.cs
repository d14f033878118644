/*
 * Runs the play-scene HUD. Each frame it reloads a JSON save string from PlayerPrefs key
 * "ECDatabase", which on first run is seeded from a bundled resource text, and shows coins, gems
 * and lives. It also turns both fighters' life points into health bars, measured against the
 * values captured in Start. When the player's bar falls below 30% a beep and a looping shake draw
 * attention to the life button. Tapping that button either spends a stored life to restore health
 * and reset the round timer, or, with none left, pauses play and opens the ATM panel. Pause and
 * life state is shared through the SingletonClass instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UIPlaySceneManager : MonoBehaviour
{
	/// <summary>
	/// Shared singleton; its gamePause flag stops Update, and the pause and life buttons set it.
	/// </summary>
	private SingletonClass gameManager = SingletonClass.GetInstance();
	public GameObject Paused;
	public tk2dUIProgressBar enemyprogressbar;
	public tk2dUIProgressBar playerprogressbar ;
	public tk2dUIProgressBar Dollerprogressbar ;
	public tk2dUIProgressBar gemsprogressbar ;
	public GameObject gameoverscreen ;

	public GameObject transback;
	public GameObject lifebutton;

	public EasyFontTextMesh Dollerfont;
	public EasyFontTextMesh Gemsfont;
	public EasyFontTextMesh PlayerName;
	public EasyFontTextMesh OpponentName;
	public EasyFontTextMesh lifevalue;

	public GameObject characterimage;
	public GameObject Opponenetimage;

	/// <summary>
	/// Parsed root of the save JSON. It is static, so every instance of this component sees the
	/// most recent load or save.
	/// </summary>
	static IDictionary  EgoCrushIDictionaryRoot ;
	static string EgoCrushname ;           
	/// <summary>
	/// The "EgoCrushData" object inside the root; coin, gem, life and used-life counts are read and
	/// written through it as strings.
	/// </summary>
	static IDictionary  EgoCrushDic ;
	static IDictionary levelnodic ;

	Transform[] Charactersprite;
	Transform[] Opponenetsprite;
	
	/// <summary>
	/// Health fractions set in Update: current life points divided by the value captured in Start,
	/// so 1 is full and 0 is empty.
	/// </summary>
	float lifepointsp1;
	float lifepointsp2;
	float player1TargetLife; 
	
	bool showNextLevelOptions;
	/// <summary>
	/// Cleared by lifeAlert so the beep and shake start once per low-health spell;
	/// OnLifeButtonClick sets it again.
	/// </summary>
	bool islifealert = true;
    /// <summary>
    /// Scale for the coin and gem bars, e.g. 250000 coins gives a bar value of 250000 / 1000000 =
    /// 0.25.
    /// </summary>
    float divideval = 1000000;

	/// <summary>
	/// Original bar colour, taken from the enemy bar in Start and used to restore the player bar
	/// after a life is spent.
	/// </summary>
	Color progressbarcolor;

	int lifepoints ;
	int Totalcoins;
	int Totalgems;

	GameObject characterselect;
	public GameObject particle_fallingdown;
	GameObject falling_particles;

	float timetake;
	public GameObject ATMScene;
	public EasyFontTextMesh currentroundno;
	float initialPlayer1Health;
	float initialPlayer2Health;

	public AudioClip HealthBeep;
    public GameObject lifeAlertObj;
	GameObject AchievemetGameOBJ;
	
	int _currentround;
	private int lifeCnt;

	void Start ()
	{
		gameManager.ischaracteractive = false;
        print ("Play script got called ------------>");

		// Captured once; Update divides current life by these, e.g. 600 of 1000 shows a 0.6 bar.
		initialPlayer1Health = UFE.config.player1Character.currentLifePoints;
		initialPlayer2Health = UFE.config.player2Character.currentLifePoints;

        print ("initialPlayer1Health is " + initialPlayer1Health);
        print ("initialPlayer2Health is " + initialPlayer2Health);
		progressbarcolor= enemyprogressbar.clippedSpriteBar.color;
        PlayerName.Text = string.Empty + gameManager.username;
        // The opponent label takes player1Character's name, matching Update, where player 1 drives
        // the enemy bar.
        OpponentName.Text = string.Empty + UFE.config.player1Character.characterName;
        lifebutton.SetActive(true);
		
		// The remainder is 0 on the last round of a level, which is shown as round LEVELROUNDS.
		_currentround = gameManager.roundNumber % gameManager.LEVELROUNDS;

		if(_currentround == 0) {
			currentroundno.Text = "Round " + gameManager.LEVELROUNDS;
		} else {
			currentroundno.Text = "Round " + _currentround;
		}

		GetDictionaryDetails();

    }

    void OnEnable ()
    {
        Vector3 pos = new Vector3(0, 750, -250);

        // Parks the achievement banner at (0, 750, -250) and sets its travel range; this needs an
        // object named AchievementObj in the scene.
        AchievemetGameOBJ = GameObject.Find("AchievementObj");
        gameManager.Achievement_Min_Y = 300f;
        gameManager.Achievement_Max_Y = 500f;
        AchievemetGameOBJ.transform.localPosition = pos;

        // OnEnable runs before Start, so the save is loaded here before coins and gems are copied
        // into the singleton.
        GetDictionaryDetails();
        gameManager.coins = Totalcoins;
        gameManager.gems = Totalgems ;


        // GetComponentsInChildren includes the root transform itself, so the loops below also
        // deactivate the root; the SetActive(true) calls after them turn the roots back on.
        Charactersprite = characterimage.GetComponentsInChildren<Transform>();
        Opponenetsprite = Opponenetimage.GetComponentsInChildren<Transform>();

        // Shows only the child named "PlayerCharacter" plus the character type, e.g.
        // PlayerCharacter3; the opponent child is picked by level number the same way.
        int count = gameManager.typeofcharacter;
        int opcount = gameManager.levelNumber;

        foreach (var a in Charactersprite)
        {
            string spritename = "PlayerCharacter" + count.ToString();

            if (a.transform.name == spritename)
            {
                a.gameObject.SetActive(true);
            }
            else
            {
                a.gameObject.SetActive(false);
            }
        }

        foreach (var a in Opponenetsprite)
        {
            string spritename = "OpponentCharacter" + opcount.ToString();
            if (a.transform.name == spritename)
            {
                a.gameObject.SetActive(true);
            }
            else
            {
                a.gameObject.SetActive(false);
            }
        }

        Opponenetimage.SetActive(true);
        characterimage.SetActive(true);
    }
	/// <summary>
	/// Uses the PlayerPrefs string if present, otherwise the resource text, which is written back
	/// so later calls read the stored copy. Coins and gems are cast to string before parsing, so
	/// they must be JSON strings, while LifePoint goes through ToString. A missing key leaves the
	/// field at its previous value.
	/// </summary>
	public void GetDictionaryDetails(){
		if(PlayerPrefs.HasKey("ECDatabase"))
		{
			EgoCrushname = PlayerPrefs.GetString("ECDatabase");
		}else{                      
			TextAsset TempgameDetail    =  Resources.Load("GameDetails/EgoCrushDatabase") as TextAsset;           
			EgoCrushname               =   TempgameDetail.text;           
			PlayerPrefs.SetString("ECDatabase",EgoCrushname);
		}
		
		EgoCrushIDictionaryRoot = MiniJSON.Json.Deserialize(EgoCrushname) as IDictionary;                                                     
		EgoCrushDic =  EgoCrushIDictionaryRoot["EgoCrushData"] as IDictionary;

		if(EgoCrushDic["Coins"] != null)
		{
			Totalcoins     = int.Parse((string)EgoCrushDic["Coins"]);
		}
		if(EgoCrushDic["Gems"] != null)
		{
			Totalgems      = int.Parse((string)EgoCrushDic["Gems"]);
		}
		if(EgoCrushDic["LifePoint"] != null)
		{
			lifepoints     = int.Parse(EgoCrushDic["LifePoint"].ToString()) ;
		}
	}

    void Update ()
	{
	
		// While paused the HUD stops refreshing entirely, including the coin and life text.
		if (gameManager.gamePause) {
						
			return;
		}
		
		// Reparses the stored string every frame, so any change written to it appears on the next
		// frame.
		GetDictionaryDetails();
        float ddval1 = Totalcoins / divideval;
        float ddval2 = Totalgems /divideval;
		
        Dollerprogressbar.Value = ddval1;
        gemsprogressbar.Value = ddval2;

        // LifePoint is cast to string here, so unlike GetDictionaryDetails this needs a string
        // value.
        lifevalue.Text = string.Empty + (string)EgoCrushDic["LifePoint"];

		if(UFE.config.player1Character == null || UFE.config.player2Character == null) {
			return;
		}				
		
		float timetaken = UFE.GetTimer();
		lifepointsp1 = UFE.config.player1Character.currentLifePoints;
		lifepointsp2 = UFE.config.player2Character.currentLifePoints;

        lifepointsp1 = (lifepointsp1 / initialPlayer1Health);
        lifepointsp2 = (lifepointsp2 / initialPlayer2Health);

		// Player 2's fraction drives the player bar and player 1's the enemy bar; the life button
		// restores player2Character.
		playerprogressbar.Value = lifepointsp2;
		enemyprogressbar.Value = lifepointsp1;

		Dollerfont.Text = string.Empty +(string)EgoCrushDic["Coins"];
		Gemsfont.Text   = string.Empty+(string)EgoCrushDic["Gems"]; 

        // Checked in order, so below 0.3 yellow overwrites green. Colours are not reset when
        // health rises, except the player bar after a life is used.
        if (lifepointsp1 < 0.5f)
        {

            enemyprogressbar.clippedSpriteBar.color = Color.green;
        }

        if (lifepointsp1 < 0.3f)
        {
            enemyprogressbar.clippedSpriteBar.color = Color.yellow;
        }

		if(lifepointsp2 < 0.5f) {
			playerprogressbar.clippedSpriteBar.color = Color.green;
		}
		
		if(lifepointsp2 < 0.3f) {
			playerprogressbar.clippedSpriteBar.color = Color.yellow;

            if (islifealert)
            {
                lifeAlert();
            }
		}

		// A bar at zero or the round timer below zero ends the chance to use a life: the shake
		// stops and the button hides.
		if (playerprogressbar.Value <= 0) {			
			iTween.Stop(lifebutton);
			gameManager.islifeactive = false;
			lifebutton.SetActive(false);
		}

		if (enemyprogressbar.Value <= 0) {			
			iTween.Stop(lifebutton);
			gameManager.islifeactive = false;
			lifebutton.SetActive(false);
		}

		if (timetaken < 0) {			
			iTween.Stop(lifebutton);
			gameManager.islifeactive = false;
			lifebutton.SetActive(false);
		}
    }

    //-lifealert
    void lifeAlert ()
    {
        // The beep and lifeAlertObj need a clip assigned. The shake runs either way and loops
        // until iTween.Stop is called here in Update or in OnLifeButtonClick.
        islifealert = false;
        if (HealthBeep != null)
        {
            Camera.main.audio.PlayOneShot(HealthBeep);
            lifeAlertObj.SetActive(true);
        }
        iTween.ShakePosition(lifebutton, iTween.Hash("amount", new Vector3(5, 5, 5), "islocal", false, "time", 1f, "delay", 1f, "looptype", "loop"));
    }

	void OnPauseButtonClick() {
		
		gameManager.gamePause = true;
		
		// Needs an object tagged CF_Joystick; disabling its TouchController blocks input while the
		// Paused panel shows.
		GameObject JoystickOBJ = GameObject.FindWithTag("CF_Joystick");
		JoystickOBJ.transform.GetComponent<TouchController>().enabled = false;
		
		Paused.SetActive(true);
		transback.SetActive(true);
		
	}
	
	IEnumerator transparentspritefadout(float time, GameObject aSprGameObject) {
		SpriteRenderer bgSprite = null;
		float t = 0f;
		while (t < time) {
			Debug.Log("the sprite is:" + bgSprite);
			float nt = Mathf.Clamp01(t / time);
			float colorVal = Mathf.Lerp(0f, 1f, nt);
			bgSprite = aSprGameObject.GetComponent<SpriteRenderer>();
			bgSprite.color = new Color(bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, colorVal);
			yield return null;
			t = t + tk2dUITime.deltaTime;
		}
		bgSprite.color = new Color(bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, 0f);
	}
	
	/// <summary>
	/// Raises alpha from 0 to 1 over time seconds, e.g. 0.5 at 1 s of a 2 s fade, then pins it at
	/// 1.
	/// </summary>
	IEnumerator transparentspritefadin(float time, GameObject aSprGameObject) {
		SpriteRenderer bgSprite = null;
		float t = 0f;
		while (t < time) {
			float nt = Mathf.Clamp01(t / time);
			float colorVal = Mathf.Lerp(0f, 1f, nt);
			bgSprite = aSprGameObject.GetComponent<SpriteRenderer>();
			bgSprite.color = new Color(bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, colorVal);
			yield return null;
			t = t + tk2dUITime.deltaTime;
		}
		bgSprite.color = new Color(bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, 1f);
	}
	
	void OnLifeButtonClick()
    {
		
		// Reloads first so lifepoints reflects the stored string rather than an older field value.
		GetDictionaryDetails();
		
		Camera.main.audio.Stop();
		Debug.Log("The life points is: " + lifepoints);

		if(lifepoints>0) {
			
			Debug.Log("you have total " + lifepoints);
			// Sets player 2 to a flat 1000 life points, which Update shows as 1000 over the
			// starting value.
			UFE.config.player2Character.currentLifePoints = 1000f;
			playerprogressbar.clippedSpriteBar.color = progressbarcolor;

            
            // UsedLifes counts lives spent; the first and second uses each send an achievement
            // name to AchievementObj.
            if (EgoCrushDic["UsedLifes"] != null && lifepoints > 0)
            {
                string lifeCntStr = EgoCrushDic["UsedLifes"].ToString() ;
                print("UsedLifes" + lifeCntStr);

                lifeCnt = int.Parse(lifeCntStr);
                lifeCnt+= 1;
                EgoCrushDic["UsedLifes"] = string.Empty + lifeCnt;
                if (lifeCnt == 1)
                {
                    AchievemetGameOBJ.SendMessage("AchievementUpdate", "UselifeOnce");
                }
                else if (lifeCnt == 2)
                {
                    AchievemetGameOBJ.SendMessage("AchievementUpdate", "UselifeTwice");
                }
                lifeAlertObj.SetActive(false);
            }
			
			// The lowered count is written back as a string, and SaveDataBase then stores the
			// whole root.
			lifepoints--;

            UFE.SetTimer(UFE.config.roundOptions.timer);
			EgoCrushDic["LifePoint"] = string.Empty+lifepoints;
			
			Debug.Log("Now you have total " + EgoCrushDic["LifePoint"]);
			
			iTween.Stop(lifebutton);
            islifealert = true;
			
			SaveDataBase(EgoCrushIDictionaryRoot);
		} else if(lifepoints==0){
			//If its false then it will redirect to buy life scene
			Debug.Log("you Dont have" + lifepoints);

			// With zero lives, input is disabled, play is paused and islifeactive is set, the flag
			// UIPopupSceneManager reads, before the ATM panel is shown. A negative count matches
			// neither branch.
			GameObject JoystickOBJ = GameObject.FindWithTag("CF_Joystick");
			JoystickOBJ.transform.GetComponent<TouchController>().enabled = false;
			
			gameManager.gamePause = true;
            gameManager.islifeactive = true;

			ATMScene.SetActive(true);
		}
	}
	
	/// <summary>
	/// Serializes the dictionary, stores and flushes it to PlayerPrefs, then reparses it so the
	/// static fields hold a fresh copy of what was saved.
	/// </summary>
	public void SaveDataBase(IDictionary  newDictionary){
		
		EgoCrushname = MiniJSON.Json.Serialize(newDictionary);
		PlayerPrefs.SetString("ECDatabase", EgoCrushname);
		PlayerPrefs.Save ();
		EgoCrushIDictionaryRoot = MiniJSON.Json.Deserialize(EgoCrushname) as IDictionary;
		EgoCrushDic = EgoCrushIDictionaryRoot["EgoCrushData"] as IDictionary;
		print("data saved now");
	}
}
