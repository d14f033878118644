/*
 * Shows the end-of-round result panel. On enable it reloads the saved JSON game database and works
 * out the coins gained as the shared manager's live coin total minus the saved total. It prints
 * that amount as digits and in English words, along with the date and player name. It then slides
 * the panel into view and captures a screenshot. Each button slides the panel away with iTween and
 * names a callback that runs once the move ends: the home, play and restart callbacks load another
 * scene through the shared SingletonClass flags and round data, and the share callback swaps in
 * the share screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIGameOverManager : MonoBehaviour
{
		#region EGOCRUSH_GAME_DATABASE
		public GameObject ShareScreen;
		public GameObject transback;
		public GameObject pausebutton;
		public EasyFontTextMesh Amount;
		public EasyFontTextMesh AmountInwords;
		public EasyFontTextMesh currentdate;
		public EasyFontTextMesh Username;
		/// <summary>
		/// Coin count read from the saved database by GetDictionaryDetails; OnEnable compares it
		/// with the manager's live total.
		/// </summary>
		private int coins;
		private int gems;
		/// <summary>
		/// Manager's coin total at enable time; collectedcoins holds the difference from the saved
		/// count, made non-negative before it is turned into words.
		/// </summary>
		private int totalcoins;
		private int collectedcoins;
		
		private static IDictionary EgoCrushIDictionaryRoot;
		private static string EgoCrushname;
		private static IDictionary EgoCrushDic;
		
		/// <summary>
		/// Copy of the Amount label text including its "$" sign; getamountwords reads its length,
		/// so it must be set before that call.
		/// </summary>
		private string amountlenghth;		
		private string todaysDate;
		private string thismonth;
		private string thisyear;
		private int totalwords;
		#endregion
		#region background music
		public AudioSource backgroundmusic;
		#endregion
		#region LEVEL_AND_ROUND_DATA
		private int levelValue_gameOver;
		private string roundno_gameOver;
		private int RoundNumber_gameOver;
		private int RoundValue_gameOver;
		public GameObject LevelPurchageScreen;		
		private static IDictionary levelnodic;
		private string levelname_gameOver;
		private string Roundname_gameOver;
		private bool roundval_gameOver;
		/// <summary>
		/// Set by StartNewRound_GameOver when the saved flag for the round is true; cleared on
		/// every enable so an earlier result does not carry over.
		/// </summary>
		private bool NextroundOpen;
		#endregion
		#region DELAGATE_AND_SINGLETON
		/// <summary>
		/// Shared game state: the panel reads coins, username and level/round numbers from it and
		/// writes flags such as nextlevel and restartlevel back for the scene that loads next.
		/// </summary>
		SingletonClass gameManager =SingletonClass.GetInstance();
		private bool check=true;
		#endregion
	//=======================================================================
		void Start()
		{
				NextroundOpen=false;
		}
	//=======================================================================
		private void OnEnable ()
		{
				// Must run first, because it fills coins, which the collected amount below
				// subtracts.
				GetDictionaryDetails();	
				NextroundOpen=false;
				// Once the share button has set issharescreenactive, the backdrop is not
				// reactivated or faded in here.
				if(!gameManager.issharescreenactive)
				{
				transback.SetActive(true);
				StartCoroutine(transparentspritefadin(0.3f,transback));
				}
				todaysDate = DateTime.Now.Day.ToString();
				thismonth = DateTime.Now.Month.ToString();
				thisyear =DateTime.Now.Year.ToString();
				// Day, month and year are joined without zero padding, so single-digit days and
				// months show one digit.
				currentdate.Text = "" +todaysDate + "/" + thismonth +"/" + thisyear;
				totalcoins=gameManager.coins;
				// Gain is the live total minus the saved total, e.g. live 1200 and saved 1000 give
				// 200; a drop in coins gives a negative value, which both labels show as its
				// absolute value.
				gameManager.collectedcoins=totalcoins-coins;
				collectedcoins=gameManager.collectedcoins;
				Amount.Text="$"+Mathf.Abs(collectedcoins);
				amountlenghth=Amount.Text;	
				collectedcoins=Mathf.Abs(collectedcoins);
				getamountwords(collectedcoins);	
				gameManager.stopParticles=true;	
			    Username.Text=""+gameManager.username;
			    // Slides the panel to y 0 over 0.25 s; bgactive then starts the screenshot, so the
			    // capture happens with the panel in place.
			    iTween.MoveTo(this.gameObject, iTween.Hash("y",0,"time", 0.25, "oncomplete","bgactive", "oncompletetarget", this.gameObject));
			
						
		}
	//======================================================================
		private void getamountwords(int amt)
		{
		// Builds the wording by testing magnitude bands from largest to smallest; each matched
		// band appends its word and reduces amt with a modulo so the next band sees only the
		// remainder. Example: 345 gives "Three Hundred ", leaves 45 for "Fourty ", then 5 for
		// "Five", ending as "Three Hundred Fourty Five only". With 0 no band matches and the label
		// reads just " only". This table is indexed by value minus one and covers 1 to 19.
		string[] AmtInWords = {"One","Two","Three","Four","Five","Six","Seven","Eight", "Nine", "Ten","Eleven","Twelve",
		"Thirteen", "Fourteen", "Fifteen","Sixteen","Seventeen", "Eighteen","Ninteen"};
		// Tens words, indexed by the tens digit minus one.
		string[] PowerValue={"Ten","Twenty","Thirty","Fourty","Fifty","Sixty","Seventy","Eighty","Ninty"};		    
		 string amtWords=string.Empty;
		 
		// Hundred-thousands band: the leading digit picks a word and the rest is left for the
		// lower bands.
		if(amt >99999 &&amt<1000000)
				{
				int powerNum = amt/100000;
				Debug.Log("we inside Lac function");
				amtWords+=AmtInWords[powerNum-1] + " Lac ";
				amt = amt % 100000;
				}
		// Tens of thousands from 20000: appends the tens word and adds " Thousand " itself only
		// when the remainder is under 1000, e.g. 20500 gives "Twenty Thousand " and leaves 500;
		// otherwise the next band writes the thousands digit and " Thousand ".
		if(amt >19999 &&amt<100000)
				{
				int powerNum = amt/10000;
				Debug.Log("we inside Thousand function");
				amtWords += PowerValue[powerNum-1];
				amt = amt % 10000;
				if(amt <1000)
				{
				amtWords += " Thousand " ;
				}
				}
		if(amt>999 && amt<20000)
				{
				int powerNum = amt/1000;
				Debug.Log("we inside Thousand function");
				amtWords+=AmtInWords[powerNum-1] + " Thousand ";
				amt = amt % 1000;
				}
		if(amt >99 && amt<1000)
				{
				Debug.Log("we inside hundred function");
				int powerNum = amt/100;
				amtWords+=AmtInWords[powerNum-1] + " Hundred ";
				amt = amt % 100;				
				}
		if(amt >19 && amt<100)
				{	
				int powerNum = amt/10;
				amtWords += PowerValue[powerNum-1] + " ";
				amt = amt % 10;
				}
		if(amt >0 && amt<20)
				{
				amtWords+=AmtInWords[amt-1];
				}	
		    // A length of three or fewer means "$" plus at most two digits.
		    if(amountlenghth.Length<=3)
				{			
				AmountInwords.transform.localPosition=new Vector3(AmountInwords.transform.localPosition.x,AmountInwords.transform.localPosition.y,AmountInwords.transform.localPosition.z);
				Amount.transform.localPosition=new Vector3(Amount.transform.localPosition.x,AmountInwords.transform.localPosition.y,Amount.transform.localPosition.z);
				}
				AmountInwords.Text=amtWords+" only";
		}
	//======================================================================
	//======================================================================	
		public void GetDictionaryDetails()
				{
				// Reads the JSON database from PlayerPrefs, seeding it from the bundled resource
				// on first use, then loads the coin and gem counts. Values are stored as strings,
				// so a missing or non-numeric entry makes int.Parse throw.
				if(PlayerPrefs.HasKey("ECDatabase"))
				{
				EgoCrushname=PlayerPrefs.GetString("ECDatabase");
				}
				else
				{
				TextAsset ECdata=Resources.Load("GameDetails/EgoCrushDatabase") as TextAsset;
				EgoCrushname=ECdata.text;
				// Caches the bundled text so later reads, and the writes made by the health panel,
				// go through the same PlayerPrefs key.
				PlayerPrefs.SetString("ECDatabase",EgoCrushname);
				}			
				EgoCrushIDictionaryRoot = MiniJSONEgoCrush.Json.Deserialize(EgoCrushname) as IDictionary;
				EgoCrushDic								= EgoCrushIDictionaryRoot ["EgoCrushData"] as IDictionary;
				coins 						    = int.Parse((string)EgoCrushDic["Coins"]);
				gems 							= int.Parse((string)EgoCrushDic["Gems"]);		
				}
	//======================================================================
		private void OnHomeButtonClick()
				{
				StartCoroutine(transparentspritefadout(2.5f,transback));
				iTween.MoveTo(this.gameObject, iTween.Hash("y",1000,"time", 0.25, "easeType" ,"linear" , "oncomplete", "Loadhomescreen"));
				gameManager.ischaracteractive=false;
				}
	//======================================================================
		private void OnPlayButtonClick()
				{
				gameManager.isgameoveractive=true;			
				gameManager.nextlevel=true;
				StartCoroutine(transparentspritefadout(2.5f,transback));
				Debug.Log(" The LEvel NUMBER IS "+gameManager.levelNumber);
				Debug.Log("The Round NUmber is "+gameManager.roundNumber);				
				// oncompletetarget makes iTween call Nextlevel on this panel after the 0.25 s
				// move; nextlevel is cleared again there.
				iTween.MoveTo(this.gameObject, iTween.Hash("y",1000,"time", 0.25, "easeType" ,"linear" , "oncomplete", "Nextlevel","oncompletetarget", this.gameObject));
				backgroundmusic.Play();
				}
	//======================================================================
		private void OnShareButtonClick()
				{
				ShareScreen.SetActive(true);
				iTween.MoveTo(this.gameObject, iTween.Hash("y",-1000,"time", 0.25, "easeType" ,"linear" , "oncomplete", "Sharewindow"));
				// Stays set after leaving the panel, so the next OnEnable skips the backdrop
				// fade-in.
				gameManager.issharescreenactive=true;
				}
	//======================================================================
		private void OnRestartButtonClick()
				{       
				StartCoroutine(transparentspritefadout(2.5f,transback));
				iTween.MoveTo(this.gameObject, iTween.Hash("y",1000,"time", 0.25, "easeType" ,"linear" , "oncomplete", "restarlevel"));
				// Cleared again in restarlevel after the scene load is requested.
				gameManager.restartlevel=true;
				backgroundmusic.Play();
				}
	//======================================================================
		public void StartNewRound_GameOver()
				{
					// Decides whether the round is unlocked: the global round number is folded
					// into a 1-based round within the level and looked up under "level<n>" then
					// "round<k>". With LEVELROUNDS of 5, round 10 gives 10 % 5 = 0, mapped to 5,
					// so the key is "round5".
					GetDictionaryDetails();
					Debug.Log("LEVEL NUMBER IS"+gameManager.levelNumber);
					Debug.Log("Round NUMBER IS"+gameManager.roundNumber);
					int roundnumval=gameManager.roundNumber%gameManager.LEVELROUNDS;
					if(roundnumval==0)
							{roundnumval=gameManager.LEVELROUNDS;}
					levelname_gameOver ="level" + gameManager.levelNumber.ToString();
					levelnodic = EgoCrushDic[levelname_gameOver] as IDictionary;
					Roundname_gameOver="round"+roundnumval.ToString();
					Debug.Log("The ROUND NUMBER OF"+roundnumval+"IS "+levelnodic[Roundname_gameOver]);							
					// The flag is stored as the string "true" or "false"; bool.Parse throws on
					// anything else or on a missing key.
					roundval_gameOver=bool.Parse((string)levelnodic[Roundname_gameOver]);
					if(roundval_gameOver)
					{NextroundOpen=true;}
				}	
	//=====================================================================
		private void Nextlevel()
				{
				// Runs after the play-button slide. When roundNumber is below 7 or levelNumber
				// below 3, the training room loads directly. Otherwise an open round loads it, a
				// closed round at or past unLockLevels shows the purchase screen, and a lower
				// level loads only when isPurchageAllLevels is set. If no branch matches, the
				// panel just closes with no scene change.
				gameManager.nextlevel=false;
				transback.SetActive(false);				
				this.gameObject.SetActive(false);
				Debug.Log("Is Purchased all Levelvels"+gameManager.isPurchageAllLevels);
				Debug.Log("Is next round is Open"+NextroundOpen);
				Debug.Log("The Unlocked level number is"+gameManager.unLockLevels);
				if(gameManager.roundNumber >=7 && gameManager.levelNumber>=3)
						{						
						StartNewRound_GameOver();
							if(NextroundOpen)
							{
							Debug.Log("Next ROund is Opend");
							Singleton<Ego_crushSingleton>.Instance.levelname = "TrainingRoom";							
							Application.LoadLevel("TrainingRoom");
							}
							else if(gameManager.levelNumber>=gameManager.unLockLevels && !NextroundOpen)
							{
							Debug.Log("Next ROund is Closed");
							LevelPurchageScreen.SetActive(true);
							}
							else if(gameManager.levelNumber<=gameManager.unLockLevels && gameManager.isPurchageAllLevels) 
							{
							Debug.Log("Purchased the Levels till"+gameManager.unLockLevels);
							Singleton<Ego_crushSingleton>.Instance.levelname = "TrainingRoom";							
							Application.LoadLevel("TrainingRoom");						
							}
						}
					else
						{
						Debug.Log("We Are opening Free Levels");
						Singleton<Ego_crushSingleton>.Instance.levelname = "TrainingRoom";						
						Application.LoadLevel("TrainingRoom");
						}						
				}				
	//======================================================================
		private void Loadhomescreen()
				{
				// The destination scene name is stored in Ego_crushSingleton before
				// LoadLevelScreen is loaded.
				this.gameObject.SetActive(false);				
				transback.SetActive(false);	
				Singleton<Ego_crushSingleton>.Instance.levelname = "Ego_Crush_Mainscreen";
				this.gameObject.SetActive(false);
				Application.LoadLevel("LoadLevelScreen");
				}
	//=====================================================================
		private void restarlevel()
				{	
				Debug.Log("restartLevel -> "+gameManager.restartlevel+" HeroWon ->> "+gameManager.isHeroWon);			
				transback.SetActive(false);	
				// After a win the round number steps back by one and the level is recomputed as
				// ceil(round / LEVELROUNDS); with LEVELROUNDS of 5, round 6 becomes 5 and the
				// level becomes 1.
				if(gameManager.isHeroWon)
				{
				print ("restarting same level on HeroWon");
				gameManager.roundNumber--;			
				gameManager.levelNumber = Mathf.CeilToInt((float)gameManager.roundNumber / (float)gameManager.LEVELROUNDS);
				}
				else
				{				
				print ("restarting same Level on Oponent Won");	
				}
				
				Singleton<Ego_crushSingleton>.Instance.levelname = "TrainingRoom";					
				Application.LoadLevel("TrainingRoom");	
				gameManager.restartlevel=false;			
				}
	//=======================================================================
		private void Sharewindow()
				{
				ShareScreen.SetActive(true);
				this.gameObject.SetActive(false);	
				}
	//=======================================================================
		private void bgactive()
				{	
				StartCoroutine( TakeScreenshotGameover() );
				}
	//=======================================================================
		private IEnumerator TakeScreenshotGameover()
				{
				// Waiting for the end of the frame lets ReadPixels copy the fully rendered screen;
				// the texture and its PNG bytes are then stored on the manager.
				yield return new WaitForEndOfFrame();
				int width=Screen.width;
				int height=Screen.height;
				Texture2D tex=new Texture2D(width,height,TextureFormat.RGB24,false);
				tex.ReadPixels(new Rect(0,0,width,height),0,0);
				tex.Apply();
				gameManager.texturescreen=tex;
				gameManager.screenshot=tex.EncodeToPNG();
				Debug.Log("We Took the ScreenSHot At GAMEOVER");
				}
	//=========================Gameover_PopupAnimation=======================
		private IEnumerator transparentspritefadout(float time, GameObject aSprGameObject)
				{    
				// Fades the sprite's alpha from 1 to 0 over time seconds using
				// tk2dUITime.deltaTime; the last line pins alpha to exactly 0 because the loop
				// stops before t reaches time. time must be positive, otherwise the loop never
				// runs and bgSprite is still null at the last line.
				SpriteRenderer bgSprite=null;
				float t =0f;
				while (t < time) 
					{
					float nt = Mathf.Clamp01(t/time);
					float colorVal=Mathf.Lerp(1f,0f,nt);
					bgSprite=aSprGameObject.GetComponent<SpriteRenderer>();
					bgSprite.color=new Color(bgSprite.color.r,bgSprite.color.g,bgSprite.color.b,colorVal);
					yield return null;
					t += tk2dUITime.deltaTime;
					}					
				bgSprite.color=new Color(bgSprite.color.r,bgSprite.color.g,bgSprite.color.b,0f);
				}
	//=======================================================================
		private IEnumerator transparentspritefadin(float time, GameObject aSprGameObject)
				{
				// Mirror of the fade-out, raising alpha from 0 to 1 and pinning it to 1; the same
				// positive-time precondition applies.
				SpriteRenderer bgSprite=null;
				float t =0f;
				while (t < time) 
					{
					float nt = Mathf.Clamp01(t/time);
					float colorVal=Mathf.Lerp(0f,1f,nt);
					bgSprite=aSprGameObject.GetComponent<SpriteRenderer>();
					bgSprite.color=new Color(bgSprite.color.r,bgSprite.color.g,bgSprite.color.b,colorVal);
					yield return null;
					t += tk2dUITime.deltaTime;
					}					
				bgSprite.color=new Color(bgSprite.color.r,bgSprite.color.g,bgSprite.color.b,1f);
				}
	//=======================================================================
}
