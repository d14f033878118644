/*
 * Drives the round-selection panel for the current level. On enable it registers itself as
 * gameManager.Roundmanager, reloads the JSON database, slides in and calls OpenLockedRound. That
 * method counts the level's finished rounds and lets CallSwitch turn round buttons and lock
 * overlays on or off. Update keeps the scroll arrows in step with the content position and unlocks
 * every round on levels before the stored levelnumber. Each round click slides the panel away,
 * fades the backdrop and, through the iTween callback, stores the global round number and loads
 * LoadLevelScreen; the back, home and unlock buttons slide the panel out and hand over to other
 * screens.
 */
using UnityEngine;
using System.Collections;
using MiniJSONEgoCrush;

public class UIFightAreaLevelManager : MonoBehaviour
{
	public GameObject HomeScreen;
	public GameObject Levelscreen;
	public GameObject transback;
	public GameObject leftarrow;
	public GameObject rightarrow;
	public GameObject round1button;
	public GameObject round2button;
	public GameObject round3button;
	public GameObject round4button;
	public GameObject round1;
	public GameObject round2;
	public GameObject round3;
	public GameObject Wardrobescene;
	public GameObject content;
	private Vector3 contenlength;
	private Vector3 contentposition;
	public tk2dUIScrollableArea scrollobj;
	public GameObject UnlockedRounds;
	public GameObject LockedRounds;
	private int currentround;
	private SingletonClass gameManager = SingletonClass.GetInstance();
	private float fadetime = 0.5f;
	/// <summary>
	/// Copied from gameManager.levelNumber in OnEnable; the RoundSelected methods build the global
	/// round number from it.
	/// </summary>
	private int currentlevel = 1;
	private static System.Collections.IDictionary levelnodic;
	private static System.Collections.IDictionary EgoCrushIDictionaryRoot;
	private static string EgoCrushname;
	private static System.Collections.IDictionary EgoCrushDic;
	private static System.Collections.IDictionary levels;
	private int roundnumber;
	private int levelnumber;
	/// <summary>
	/// Round counter filled by OpenLockedRound and consumed by CallSwitch; it must be 1 before each
	/// OpenLockedRound call.
	/// </summary>
	private int switchval;
	private Vector3 pos;
	private Transform[] unlockedchild;
	private Transform[] lockedchild;
	private float fadeout=2.5f;
	public GameObject LevelPurchaseScreen;


	void Start()
	{
		switchval = 1;
		GetDictionaryDetails ();
		// When the panel first starts, gameManager.currentround is set to the global round number.
		currentround = gameManager.roundNumber % gameManager.LEVELROUNDS;
		gameManager.currentround = gameManager.roundNumber;
	}

	
	/// <summary>
	/// Same PlayerPrefs-first load as the other screens.
	/// </summary>
	public void GetDictionaryDetails()
	{
		if (PlayerPrefs.HasKey ("ECDatabase")) {
			EgoCrushname = PlayerPrefs.GetString ("ECDatabase");
		} else {
			TextAsset bindata= Resources.Load("GameDetails/EgoCrushDatabase") as TextAsset;
			EgoCrushname = bindata.text;
			PlayerPrefs.SetString("ECDatabase",EgoCrushname);
		}
		
		EgoCrushIDictionaryRoot = Json.Deserialize(EgoCrushname) as System.Collections.IDictionary;
		EgoCrushDic = EgoCrushIDictionaryRoot ["EgoCrushData"]as System.Collections.IDictionary;
		if (EgoCrushDic["levelnumber"] !=null)
		{
			// levelnumber is stored as a string; a missing key keeps the previous value.
			levelnumber = int.Parse((string)EgoCrushDic["levelnumber"]);
			
		}
	}

	public void OpenLockedRound()
	{
		GetDictionaryDetails ();

		unlockedchild= UnlockedRounds.GetComponentsInChildren<Transform>();

		transback.SetActive (true);
		contenlength = scrollobj.contentContainer.transform.localPosition;

		// Rounds are only counted on the level matching the database's levelnumber. On any other
		// level, switchval drops from 1 to 0 below and CallSwitch does nothing.
		if(gameManager.levelNumber==levelnumber)
		{
			int level=gameManager.levelNumber;

			string LevelName="level"+level.ToString();
			
			// Expects an entry named level<N> holding round1 up to roundLEVELROUNDS as
			// "true"/"false" strings; bool.Parse throws on a missing or different value.
			levelnodic = EgoCrushDic [LevelName]as System.Collections.IDictionary;

			Debug.Log ("The Level NUMBER IS "+LevelName);
			for(int i=1;i<=gameManager.LEVELROUNDS;i++)
			{
				string RoundName = "round" + i.ToString();
				bool newround = bool.Parse ((string)levelnodic [RoundName]);
				
				Debug.Log("The Round"+i+" is "+ newround);
				
				if(newround)
				{
					switchval++;
				}
			}
		}

		// switchval started at 1 and gained one per finished round. If every round is finished
		// (for example, LEVELROUNDS 3 with three true gives 4), it becomes 0. Otherwise
		// subtracting 1 leaves the count, so two finished rounds give 2, and none finished also
		// gives 0.
		if(switchval==gameManager.LEVELROUNDS+1)
		{
			switchval=0;
		}
		else
		{
			switchval--;
		}
		
		CallSwitch(switchval);
	}

	void OnEnable()
	{
 
		// Other scripts reach this panel through gameManager.Roundmanager.
		gameManager.Roundmanager = this;

		// Reset here because OpenLockedRound adds to the previous value.
		switchval = 1;

		GetDictionaryDetails ();
		currentlevel = gameManager.levelNumber;
		// No oncompletetarget is given, so bgactive is called on this object and shows the
		// backdrop.
		iTween.MoveTo(gameObject,iTween.Hash("x", -726,"time",.25,"easeType","linear","oncomplete","bgactive"));
		// Saved so that active and active1 can put the scroll content back where it started.
		contentposition = content.transform.localPosition;
		OpenLockedRound ();
	}

	void Update()
	{
		int LocalRound = gameManager.currentround % gameManager.LEVELROUNDS;

		// On levels before the stored levelnumber, every round button is shown and every lock
		// overlay is hidden, each frame.
		if(gameManager.levelNumber<levelnumber)
		{
			round1button.SetActive(true);
			round2button.SetActive(true);
			round3button.SetActive(true);
			round1.SetActive(false);
			round2.SetActive(false);
			round3.SetActive(false);
			
			round1.SetActive(false);
			round2.SetActive(false);
			round3.SetActive(false);
		}
		
		contenlength = scrollobj.contentContainer.transform.localPosition;

		// Arrow rules by content x: 0 or more shows only the right arrow, -620 or less shows only
		// the left arrow, and anything strictly between shows both.
		if(contenlength.x<0)
		{
			rightarrow.SetActive(false);
		}
		else
			rightarrow.SetActive(true);
		
		if(contenlength.x>-620)
		{
			leftarrow.SetActive(false);
		}
		else
			leftarrow.SetActive(true);
		
		if(contenlength.x<0 && contenlength.x>-620)
		{
			leftarrow.SetActive(true);
			rightarrow.SetActive(true);
		}
	}


	void OnOfficeCabinClick()
	{
		
		// Each round handler slides the panel off to x -2350 and fades the backdrop; the iTween
		// callback named here picks the round.
		iTween.MoveTo(gameObject,iTween.Hash("x", -2350,"time",.25,"easeType","linear","oncomplete","RoundSelected1","oncompletetarget",gameObject));
		
		StartCoroutine(transparentspritefadout(fadeout,transback));
	}

	void OnBullepenClick()
	{
		
		iTween.MoveTo(gameObject,iTween.Hash("x", -2350,"time",.25,"easeType","linear","oncomplete","RoundSelected2","oncompletetarget",gameObject));

		StartCoroutine(transparentspritefadout(fadeout,transback));
	}

	void OnCafateriaClick()
	{
		iTween.MoveTo(gameObject,iTween.Hash("x", -2350,"time",.25,"easeType","linear","oncomplete","RoundSelected3","oncompletetarget",gameObject));
		StartCoroutine(transparentspritefadout(fadeout,transback));
	}

	void OnStreetClick()
	{
		
		iTween.MoveTo(gameObject,iTween.Hash("x", -2350,"time",.25,"easeType","linear","oncomplete","RoundSelected4","oncompletetarget",gameObject));

		StartCoroutine(transparentspritefadout(fadeout,transback));
	}

	void OnBackButtonClick()
	{
		Levelscreen.SetActive(true);
		// active1 runs on this object and restores the scroll position without hiding the
		// backdrop, unlike active.
		iTween.MoveTo(gameObject,iTween.Hash("x", 850,"time",.25,"easeType","linear","oncomplete","active1"));
	}

	void activehome()
	{
		gameObject.SetActive (false);
	}

	void OnHomeButtonClick()
	{
		
		HomeScreen.SetActive (true);
		// With no oncompletetarget, activehome is sent to HomeScreen, not to this panel; this
		// panel's own slide ends in active.
		iTween.MoveTo (HomeScreen, iTween.Hash ("x", 0, "time", .25, "easeType", "linear", "oncomplete", "activehome"));
		iTween.MoveTo(gameObject,iTween.Hash("x", 850,"time",.25,"easeType","linear","oncomplete","active"));
	}

	void OnUnlockLevelClick()
	{
		// The purchase screen opens only when level 2 is cleared, not all levels are bought and
		// the level number is above 5; otherwise the click does nothing.
		if(gameManager.isLevel2Cleard && !gameManager.isPurchageAllLevels && gameManager.levelNumber > 5)
		{
			LevelPurchaseScreen.SetActive(true);
			iTween.MoveTo(gameObject,iTween.Hash("x", 850,"time",.25,"easeType","linear","oncomplete","UnlockLevelSelected","oncompletetarget",gameObject));
			StartCoroutine(transparentspritefadout(fadeout,transback));
		}
	}

	void UnlockLevelSelected()
	{
		// Hides the panel once it has slid off, leaving the purchase screen shown.
		gameObject.SetActive (false);
		gameManager.iswardrobeactive = false;
	}

	void active1()
	{
		content.transform.localPosition = contentposition;
		gameObject.SetActive (false);

	}

	void active()
	{
		
		content.transform.localPosition = contentposition;
		transback.SetActive (false);
		gameObject.SetActive (false);
	}

	void CallSwitch(int val)
	{
		// Only the level matching levelnumber is switched here; earlier levels are handled in
		// Update.
		if(gameManager.levelNumber == levelnumber)
		{
			// Cases 1 and 2 show the round buttons up to val and keep lock overlays on the later
			// rounds. Cases 3 and 0 show all three buttons with no overlays. Any other value
			// changes nothing, and round4button is not touched here.
			switch (val)
			{
				
			case 1:
				
				round1button.SetActive(true);
				round2button.SetActive(false);
				round3button.SetActive(false);
				
				round1.SetActive(false);
				round2.SetActive(true);
				round3.SetActive(true);
				
				round1.SetActive(false);
				round2.SetActive(true);
				round3.SetActive(true);
				
				break;
				
			case 2:
				
				round1button.SetActive(true);
				round2button.SetActive(true);
				round3button.SetActive(false);
				
				round1.SetActive(false);
				round2.SetActive(false);
				round3.SetActive(true);
				
				break;
				
			case 3:
				
				round1button.SetActive(true);
				round2button.SetActive(true);
				round3button.SetActive(true);
				
				round1.SetActive(false);
				round2.SetActive(false);
				round3.SetActive(false);
				
				round1.SetActive(false);
				round2.SetActive(false);
				round3.SetActive(false);
				
				break;
			case 0:

				round1button.SetActive(true);
				round2button.SetActive(true);
				round3button.SetActive(true);
				
				round1.SetActive(false);
				round2.SetActive(false);
				round3.SetActive(false);
				
				round1.SetActive(false);
				round2.SetActive(false);
				round3.SetActive(false);
				break;
			}
		}
	}


	void bgactive()
	{
		transback.SetActive (true);
	}

	IEnumerator transparentspritefadout(float time,GameObject  aSprGameObject)
	{
		SpriteRenderer bgSprite = null;
		float t;
		
		t = 0.0f;
		while (t < time) {
			// The log prints null on the first frame because the sprite is fetched after it.
			Debug.Log("the sprite is:" +bgSprite);
			
			float nt = Mathf.Clamp01 (t / time);
			float colorVal = Mathf.Lerp (1, 0, nt);
			bgSprite = aSprGameObject.GetComponent<SpriteRenderer> ();
			bgSprite.color = new Color (bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, colorVal);
			yield return null;
			t += tk2dUITime.deltaTime;
		}
		bgSprite.color = new Color (bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, 0);
	}

	void RoundSelected1()
	{
		transback.SetActive(false);
		// Global round number: if LEVELROUNDS were 4, level 3 would give (3-1)*4+1 = 9 here.
		int roundno = (currentlevel - 1) * gameManager.LEVELROUNDS + 1;
		Debug.Log ("Round no is"+roundno);
		gameManager.roundNumber = roundno; 
		// Parks the wardrobe at y -800 before the scene changes.
		Wardrobescene.transform.localPosition = new Vector3 (0, -800.0f, Wardrobescene.transform.localPosition.z);

		gameManager.iswardrobeactive = false;
		Singleton<Ego_crushSingleton>.Instance.levelname ="TrainingRoom";
		Application.LoadLevel ("LoadLevelScreen");
	}

	void RoundSelected2()
	{
		transback.SetActive(false);
		// Same as RoundSelected1 with offset 2; RoundSelected3 and RoundSelected4 use 3 and 4.
		int roundno = (currentlevel - 1) * gameManager.LEVELROUNDS + 2;
		Debug.Log ("Round no is"+roundno);
		gameManager.roundNumber = roundno; 
		Wardrobescene.transform.localPosition = new Vector3 (0, -800.0f, Wardrobescene.transform.localPosition.z);
		
		gameManager.iswardrobeactive = false;
		Singleton<Ego_crushSingleton>.Instance.levelname ="TrainingRoom";
		Application.LoadLevel ("LoadLevelScreen");
	}

	void RoundSelected3()
	{
		transback.SetActive(false);
		int roundno = (currentlevel - 1) * gameManager.LEVELROUNDS + 3;
		gameManager.roundNumber = roundno; 
		Wardrobescene.transform.localPosition = new Vector3 (0, -800.0f, Wardrobescene.transform.localPosition.z);
		
		gameManager.iswardrobeactive = false;
		Singleton<Ego_crushSingleton>.Instance.levelname ="TrainingRoom";
		Application.LoadLevel ("LoadLevelScreen");
	}

	void RoundSelected4()
	{
		transback.SetActive(false);
		int roundno = (currentlevel - 1) * gameManager.LEVELROUNDS + 4;
		gameManager.roundNumber = roundno; 
		Wardrobescene.transform.localPosition = new Vector3 (0, -800.0f, Wardrobescene.transform.localPosition.z);
		
		gameManager.iswardrobeactive = false;
		Singleton<Ego_crushSingleton>.Instance.levelname ="TrainingRoom";
		Application.LoadLevel ("LoadLevelScreen");
	}
}
