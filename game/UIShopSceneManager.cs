/*
 * Runs the shop screen: it slides and fades the shop in on enable, shows the coin and gem totals,
 * trades gems for coins, and starts real-money gem purchases after a connectivity check. All
 * balances come from a JSON record held in PlayerPrefs: GetDictionaryDetails reloads it into the
 * static dictionaries, each trade edits the "EgoCrushData" entries as strings, and SaveDataBase
 * writes the record back and reloads it. The back button slides the shop away toward the ATM,
 * wardrobe or home screen, depending on shared flags on the SingletonClass instance, and iTween
 * completion callbacks named by string then hide the shop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIShopSceneManager : MonoBehaviour
{
	public GameObject Homescreen;
	public GameObject transback;
	public GameObject loadtime;
	public GameObject shopbackground;
	public EasyFontTextMesh PopupText;
	
	public tk2dUIScrollableArea scrollbarobj;
	public GameObject leftarrow;
	public GameObject rightarrow;
	public GameObject ATMScreen;
	/// <summary>
	/// Last seen local position of the scroll content, sampled each frame to decide which arrow to
	/// show.
	/// </summary>
	Vector3 contenlength;
	Vector3 atmpos;
	
	public Transform posofhealthscreen;
	public Transform posofAtmscreen;
	
	public EasyFontTextMesh coinsfont;
	public EasyFontTextMesh Gemsfont;
	public tk2dUIProgressBar Coinsbar;
	public tk2dUIProgressBar Gemsbar;
	/// <summary>
	/// Divisor that turns a raw balance into a progress bar fraction, so 5000 coins fills 0.005 of
	/// the bar.
	/// </summary>
	private float devideval = 1000000;
	
	public GameObject popup;

	private float temp = -760;
	
	private SingletonClass gameManager = SingletonClass.GetInstance();
	
	/// <summary>
	/// Static, so every instance shares the parsed record: the root object, its JSON text and the
	/// "EgoCrushData" entry that holds the balances.
	/// </summary>
	static IDictionary EgoCrushIDictionaryRoot = null;
	static string EgoCrushname;
	static IDictionary EgoCrushDic = null;
	
	static Dictionary<string, int> gm;
	
	private int Totalcoins;
	
	private int TotalGems;
	
	public GameObject wardrobescene;
	public GameObject BackgroundBgAnim;
	
	/// <summary>
	/// Balances copied by OnCoinsUpdate; FailedTransaction restores TotalGems from gems.
	/// </summary>
	private int coins;
	private int gems;
	
	void OnEnable()
	{
		if(BackgroundBgAnim.activeSelf == false)
			BackgroundBgAnim.SetActive(true);
		
		shopbackground.SetActive(true);
		StartCoroutine(transparentspritefadin(0.5f, shopbackground));
		
		GetDictionaryDetails();
		// Content position is sampled before the shop starts sliding up to y = 0.
		contenlength = scrollbarobj.contentContainer.transform.localPosition;
		iTween.MoveTo(gameObject,iTween.Hash("y",0,"time",0.25,"easeType","linear","oncomplete","bgactiveshop","oncompletetarget",gameObject));
		
		OnCoinsUpdate();
		Debug.Log("The POPUP value is :" +gameManager.ispopupactive);
	}
	
	void OnCoinsUpdate()
	{
		GetDictionaryDetails();
		Debug.Log("The Total Gems IS :" +TotalGems);
		
		coins = Totalcoins;
		gems = TotalGems;
		
        coinsfont.Text = "$" +Totalcoins +"";
        Gemsfont.Text = "$" +TotalGems+ "";

        // Integer balance divided by a float divisor, so the bar gets a fraction rather than a
        // truncated whole number.
        Coinsbar.Value = coins/devideval;
        Gemsbar.Value = gems/devideval;
	}
	
	IEnumerator transparentspritefadin(float time,GameObject aSprGameObject)
	{   
   		SpriteRenderer bgSprite = null;
        // Alpha rises from 0 to 1 over the given time in tk2d UI time, one step per frame, and is
        // then set exactly to 1 so the last frame's value never leaves it short.
        for (float t=0; t<time; t+=tk2dUITime.deltaTime )
        {
			float nt = Mathf.Clamp01(t/time);
			float colorVal = Mathf.Lerp(0, 1, nt);
            bgSprite = aSprGameObject.GetComponent<SpriteRenderer>();
            bgSprite.color = new Color( bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, colorVal );
            
			yield return null;
			
        }
        bgSprite.color = new Color( bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, 1 );
	}
	
	public void GetDictionaryDetails()
	{
		// The first run seeds PlayerPrefs from the bundled resource text; every later run reads
		// the stored copy, so saved balances override the resource.
		if (PlayerPrefs.HasKey("ECDatabase"))
        {
            EgoCrushname = PlayerPrefs.GetString("ECDatabase");
        }
        else
		{
			TextAsset TxtAsset = Resources.Load("GameDetails/EgoCrushDatabase") as TextAsset;
            EgoCrushname = TxtAsset.text;
            PlayerPrefs.SetString("ECDatabase", EgoCrushname);
		}
		EgoCrushIDictionaryRoot = MiniJSONEgoCrush.Json.Deserialize(EgoCrushname) as IDictionary;
        EgoCrushDic = EgoCrushIDictionaryRoot["EgoCrushData"] as IDictionary;
		
		// Both balances are stored as JSON strings and parsed with int.Parse; if a key is absent,
		// the field keeps its earlier value.
		if (EgoCrushDic["Coins"] != null)
        {
			Totalcoins = int.Parse((string)EgoCrushDic["Coins"]);
        }
		
		if (EgoCrushDic["Gems"] != null)
        {
			TotalGems = int.Parse((string)EgoCrushDic["Gems"]);
        }
	}
	
	void Update()
	{
		// Right arrow shows only while x >= -1 and left only while x <= -230; in between both
		// show. For example, x = -100 hides both in the first two checks, and the last check turns
		// both back on.
		contenlength = scrollbarobj.contentContainer.transform.localPosition;
		if(contenlength.x <-1)
		{
			rightarrow.SetActive(false);
		}
		else
		{
			rightarrow.SetActive(true);
		}
		
		if(contenlength.x > -230)
		{
			leftarrow.SetActive(false);
		}
		else
		{
			leftarrow.SetActive(true);
		}
		
		if(contenlength.x <-1 && contenlength.x > -230)
		{
			leftarrow.SetActive(true);
			rightarrow.SetActive(true);
		}
	}
	
	
	private int selectedgems;
	
	/// <summary>
	/// Reloads the record first, so each trade starts from the saved balances rather than from
	/// stale fields.
	/// </summary>
	void OnClickInAppPurchase(tk2dUIItem button)
	{	
		GetDictionaryDetails();
		
		switch(button.name)
		{
		// Gem-to-coin tiers: 100 gems buy 1000 coins, 200 buy 5000, 400 buy 10000 and 500 buy
		// 15000. For example, 250 gems spent on D_2 leaves 50 gems and adds 5000 coins, and both
		// values are saved before the display refreshes.
		case "D_1Button":
			if(TotalGems >= 100)
			{
				print("You have total coins before purchase is" + EgoCrushDic["Coins"]);
				Totalcoins += 1000;
				EgoCrushDic["Coins"] = "" + Totalcoins;
				TotalGems -= 100;
				EgoCrushDic["Gems"] = "" + TotalGems;
				SaveDataBase(EgoCrushIDictionaryRoot);
				popup.SetActive(true);
				PopupText.Text = "You have Purchased the\n Cash Worth of 1000";
				print("You have total coins after purchase is" + EgoCrushDic["Coins"]);
				
				OnCoinsUpdate();
			}
			else
			{
				popup.SetActive(true);
				PopupText.Text = "You Dont Have Enough Gems\n to Make This Purchase!";
			}
			break;
			
		case "D_2Button":
			if(TotalGems >= 200)
			{
				Totalcoins += 5000;
				EgoCrushDic["Coins"] = "" + Totalcoins;
				TotalGems -= 200;
				EgoCrushDic["Gems"] = "" + TotalGems;
				SaveDataBase(EgoCrushIDictionaryRoot);
				popup.SetActive(true);
				PopupText.Text = "You have Purchased the\n Cash Worth of 5000";
				
				OnCoinsUpdate();
			}
			else
			{
				popup.SetActive(true);
				PopupText.Text = "You Dont Have Enough Gems\n to Make This Purchase!";
			}
			break;
			
		case  "D_3Button":
			if(TotalGems >= 400)
			{
				Totalcoins += 10000;
				EgoCrushDic["Coins"] = "" + Totalcoins;
				TotalGems -= 400;
				EgoCrushDic["Gems"] = "" + TotalGems;
				SaveDataBase(EgoCrushIDictionaryRoot);
				popup.SetActive(true);
				PopupText.Text = "You have Purchased the\n Cash Worth of 10000";
				OnCoinsUpdate();
			}
			else
			{
				popup.SetActive(true);
				PopupText.Text = "You Dont Have Enough Gems\n to Make This Purchase!";
			}
			break;
			
		case  "D_4Button":
			if(TotalGems >= 500)
			{
				Totalcoins += 15000;
				EgoCrushDic["Coins"] = "" + Totalcoins;
				TotalGems -= 500;
				EgoCrushDic["Gems"] = "" + TotalGems;
				SaveDataBase(EgoCrushIDictionaryRoot);
				popup.SetActive(true);
				PopupText.Text = "You have Purchased the\n Cash Worth of 15000";
				OnCoinsUpdate();
			}
			else
			{
				popup.SetActive(true);
				PopupText.Text = "You Dont Have Enough Gems\n to Make This Purchase!";
			}
			break;
			
			
		// Store product ids 1, 2 and 3 map to 100, 250 and 500 gems, and id 0 maps to 1000.
		// selectedgems is set after the call but is still in place before the store request,
		// because the coroutine first waits for the web request.
		case "Jems_1Button":
			CallPurchaseItem(1);	
			selectedgems = 100;
		
			loadtime.SetActive(true);
			break;
			
		case "Jems_2Button":
			CallPurchaseItem(2);
			selectedgems = 250;
		
			loadtime.SetActive(true);
			break;
			
		case "Jems_3Button":
			CallPurchaseItem(3);				
			selectedgems = 500;
		
			loadtime.SetActive(true);
			break;
			
		case "Jems_4Button":
			CallPurchaseItem(0);				
			selectedgems = 1000;
			
			loadtime.SetActive(true);
			break;
		}
	}
	
	void CallPurchaseItem(int productId)
	{
		CheckInternetConnection(productId);
	}
	
	void CheckInternetConnection(int productId)
	{
		string url = "http://www.google.com";
		WWW www = new WWW (url);
	   	// The product is bought only after the request completes without an error; on an error the
	   	// loading overlay is hidden and a connection message is shown.
	   	StartCoroutine(CallCheckInternetConnection(www,  productId));
	}
	
	IEnumerator CallCheckInternetConnection(WWW www, int productId)
	{
		yield return www;
		if (www.error == null)
		{
			SingletonClass.PurchaseItem(productId);	
		}
		else
		{
			loadtime.SetActive(false);
			
			popup.SetActive(true);
			PopupText.Text = "Please Check Your\n Internet Connection!";
		}
	}
	
	void bgactive()
	{
		gameManager.isShopActive = false;
	}
	
	void OnRightArrowButtonClick()
	{
	}
	
	void OnBackButtonClick()
	{
		// A popup opened from outside the wardrobe returns to the ATM screen, the wardrobe flag
		// returns to the wardrobe, and anything else returns home; in each case the shop slides
		// down to y = -850 while the target slides up.
		if(gameManager.ispopupactive && !gameManager.iswardrobeactive)
		{
			print ("We are inside the popactive");
			ATMScreen.SetActive(true);	
			StartCoroutine(transparentspritefadout(1.5f, shopbackground));
			iTween.MoveTo(ATMScreen,iTween.Hash("y",0,"time",0.25,"easeType","linear","oncomplete","activehome","oncompletetarget",gameObject));
			iTween.MoveTo(gameObject,iTween.Hash("y",-850,"time",0.25,"easeType","linear","oncomplete","Deactivateshop","oncompletetarget",gameObject));	
		}
		else if(gameManager.iswardrobeactive)
		{
			print ("We are inside the wardrobeactive");
			gameManager.ispopupactive = false;
			wardrobescene.SetActive(true);
			
			StartCoroutine(transparentspritefadout(1.5f, shopbackground));
			iTween.MoveTo(wardrobescene,iTween.Hash("y",0,"time",0.25,"easeType","linear","oncomplete","activewardrobe","oncompletetarget",gameObject));
			iTween.MoveTo(gameObject,iTween.Hash("y",-850,"time",0.25,"easeType","linear","oncomplete","Deactivateshop","oncompletetarget",gameObject));
		}
		else
		{
			Homescreen.SetActive(true);
			
			StartCoroutine(transparentspritefadout(1.5f, shopbackground));
			iTween.MoveTo(Homescreen,iTween.Hash("y",0,"time",0.25,"easeType","linear","oncomplete","activehome","oncompletetarget",gameObject));
			iTween.MoveTo(gameObject,iTween.Hash("y",-850,"time",0.25,"easeType","linear","oncomplete","Deactivateshop","oncompletetarget",gameObject));
		}
	}
	
	
	
	
	/// <summary>
	/// Mirror of the fade-in: alpha falls from 1 to 0 and ends at exactly 0.
	/// </summary>
	IEnumerator transparentspritefadout(float time,GameObject aSprGameObject)
	{   
   		SpriteRenderer bgSprite = null;
        for (float t=0; t<time; t+=tk2dUITime.deltaTime )
        {
			Debug.Log("the sprite is:" +bgSprite);
			float nt = Mathf.Clamp01(t/time);
			float colorVal = Mathf.Lerp(1, 0, nt);
            bgSprite = aSprGameObject.GetComponent<SpriteRenderer>();
            bgSprite.color = new Color( bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, colorVal );
            
			yield return null;
			
        }
        bgSprite.color = new Color( bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, 0);
	}
	
	/// <summary>
	/// iTween completion callback for the home and ATM returns; it hides both the shop and its
	/// background and clears the popup flag.
	/// </summary>
	void activehome()//here active of home screen
	{
		gameObject.SetActive(false);
		shopbackground.SetActive(false);
		gameManager.ispopupactive = false;
	}
	
	void Deactivateshop()
	{
		gameManager.ispopupactive = false;
		gameObject.SetActive(false);
		gameManager.ispopupactive = false;
	}
	
	/// <summary>
	/// iTween completion callback for the wardrobe return; it clears both the popup and wardrobe
	/// flags.
	/// </summary>
	void activewardrobe()
	{
		gameManager.ispopupactive = false;
		gameObject.SetActive(false);
		shopbackground.SetActive(false);
		gameManager.iswardrobeactive = false;
	}
	
	/// <summary>
	/// Adds the gem count chosen by the last Jems button, saves it and refreshes the labels and
	/// bars.
	/// </summary>
	void InPurchaseDone(string value)
	{
		TotalGems += selectedgems;
		EgoCrushDic["Gems"] = "" + TotalGems;
		
		Debug.Log("You have purchsed "+ TotalGems + " in your account");
		
		SaveDataBase(EgoCrushIDictionaryRoot);
		
		loadtime.SetActive(false);
		
		OnCoinsUpdate();
	}
	
	/// <summary>
	/// Rolls gems back to the value last copied by OnCoinsUpdate and saves that value.
	/// </summary>
	void FailedTransaction()
	{
		Debug.Log("YOUR TRANSACTION HAS BEEN FAILED");
		
		TotalGems = gems;
		EgoCrushDic["Gems"] = "" + TotalGems;
		
		SaveDataBase(EgoCrushIDictionaryRoot);
		
		loadtime.SetActive(false);
	}
	
	/// <summary>
	/// Serializes the given root, writes it to PlayerPrefs and flushes it to disk, then parses the
	/// stored text again so the static dictionaries match exactly what was saved.
	/// </summary>
	public void SaveDataBase(IDictionary newDictionary)
	{
		EgoCrushname = MiniJSONEgoCrush.Json.Serialize(newDictionary);
		PlayerPrefs.SetString("ECDatabase", EgoCrushname);
		PlayerPrefs.Save();
		EgoCrushIDictionaryRoot = MiniJSONEgoCrush.Json.Deserialize(EgoCrushname) as IDictionary;
        EgoCrushDic = EgoCrushIDictionaryRoot["EgoCrushData"] as IDictionary;
	}
}
