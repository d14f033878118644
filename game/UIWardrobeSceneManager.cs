/*
 * Runs a wardrobe screen where the player scrolls through eight characters, previews a mask or
 * suit on the one in view, and buys items with gems. Purchase flags and gem/coin totals live in
 * two JSON documents, which are seeded from Resources text assets on first run and afterwards read
 * from and written back to PlayerPrefs. Each item handler first calls OnscrollWardrobe to find the
 * character under the scroll offset and move the overlay sprites onto it. It then stores the item
 * id and price on the shared singleton and calls GetMaskstatus or GetSuitstatus, which switch the
 * main button between USE and PURCHASE. OnPurchaseButtonClick either leaves for level select or
 * runs OnPurchaseDone, which deducts gems, sets flags, saves both documents and refreshes the item
 * buttons through ItemPurchased. Update keeps the arrows, the hero/heroine panels and the gem/coin
 * bars in step with the scroll positions every frame.
 */
using UnityEngine;
using System.Collections;
using MiniJSONEgoCrush;

public class UIWardrobeSceneManager : MonoBehaviour
{
	
	
	/// <summary>
	/// Singleton shared with other screens; maskid, suitid, maskvalue, suitvalue, Wdcharacter,
	/// typeofcharacter and the screen flags are read and written through it.
	/// </summary>
	private SingletonClass gameManager = SingletonClass.GetInstance ();
	bool isscrollactive = true;
	public GameObject Homescreen;
	public GameObject transback;
	
	public GameObject leftarrow;
	public GameObject rightarrow;
	
	/// <summary>
	/// Local position of the character scroll content; its x is zero or negative as the content
	/// scrolls left, and it picks which character is in view.
	/// </summary>
	private Vector3 contenlength;
	public tk2dUIScrollableArea scrollobj;
	public GameObject popup1;
	public GameObject popup2;
	/// <summary>
	/// Content position captured on enable and restored by activehome, so the character scroll
	/// starts from the same place next time.
	/// </summary>
	public Vector3 charpos;
	/// <summary>
	/// World position of this panel at enable time, restored by active1 after the panel slides
	/// away.
	/// </summary>
	Vector3 pos;
	public GameObject content;
	float contentpos;
	
	public GameObject wardrobebackground;
	/// <summary>
	/// These four are looked up by name in OnscrollWardrobe and stay null until the first item
	/// click, which is why OnResetButtonClick checks each for null.
	/// </summary>
	tk2dSprite Femalemask;
	tk2dSprite Femalesuits;
	tk2dSprite Malemask;
	tk2dSprite Malesuits;
	
	// The wardrobe dictionary which we read from Json file.
	static IDictionary EgoCrushIDictionaryRoot;
	/// <summary>
	/// Raw JSON text of the wardrobe document, kept in sync with the PlayerPrefs key "ECWardrobe".
	/// </summary>
	static string EgoCrushname;
	static IDictionary EgoCrushDic;
	
	// Dictionary for getting Gems and Coins.
	static IDictionary EgoCrushIDictionaryRoot1;
	static string EgoCrushname1;
	static IDictionary EgoCrushDic1;
	
	// Dictionary for Getting Total suits and masks.
	static IDictionary ECWardrobeMasks;
	/// <summary>
	/// Keys run "Mask1".."Mask10" and "Suit1".."Suit8", and each value is a string that bool.Parse
	/// must accept, such as "True" or "False".
	/// </summary>
	static IDictionary ECWardrobeSuits;
	
	/// <summary>
	/// Parsed from the "Gems" string of the database document and reduced in memory by
	/// OnPurchaseDone before being saved.
	/// </summary>
	private int TotalGems;
	private int Totalcoins;
	
	
	private string maskname;
	private string suitname;
	private bool issuit;
	private bool ismask;
	private string buttonname;
	/// <summary>
	/// Loop bounds for ItemPurchased, so each key Mask1..Mask10 and Suit1..Suit8 must exist. A
	/// missing key reads as null, and bool.Parse then throws. Masks 1–5 belong to the heroine and
	/// 6–10 to the hero; suits 1–4 to the heroine and 5–8 to the hero.
	/// </summary>
	private int TotalMask = 10;
	private int TotalSuit = 8;
	
	public tk2dUIScrollableArea buttoncontent;
	/// <summary>
	/// Local position of the item button strip; its x decides which scroll arrows are visible.
	/// </summary>
	private Vector3 buttoncontentlength;
	
	public GameObject suitsspriteF;
	public GameObject maskspriteF;
	
	public GameObject suitsspriteM;
	public GameObject maskspriteM;
	
	private GameObject character;
	
	
	private Vector3 spritemaskpos;
	private Vector3 spritesuitpos;
	
	
	public EasyFontTextMesh popup1text;
	public EasyFontTextMesh popup2text;
	/// <summary>
	/// Set by the item handlers to the number of the button just handled.
	/// </summary>
	private int lastclick = 1;
	
	public GameObject heroine;
	public GameObject hero;
	
	private Transform[] heroitem;
	private Transform[] heroinitem;
	
	public EasyFontTextMesh Purchasefont;
	private bool statuscheckMask;
	private bool statuscheckSuit;
	
	private int coins;
	private int gems;
	
	private Vector3 traspos;
	
	/// <summary>
	/// Seconds used for the popup backdrop fade-out and the background fade-in.
	/// </summary>
	private float fadetime = 0.5f;
	
	//  ProgressBar Fonts	
	public EasyFontTextMesh WDcoinsfont;
	public EasyFontTextMesh WDGemsfont;
	
	//  ProgressBar
	
	public tk2dUIProgressBar WDCoinsbar;
	public tk2dUIProgressBar WDGemsbar;
	
	/// <summary>
	/// Scales the totals into the 0–1 range of the progress bars: 250 gems gives 250 / 1000000 =
	/// 0.00025, and 1,000,000 fills a bar.
	/// </summary>
	private float divdeval = 1000000;
	/// <summary>
	/// Sum of the selected suit and mask prices, computed inside OnPurchaseDone.
	/// </summary>
	private int cost;
	public GameObject selectlevel;
	
	
	
	
	public GameObject shoppopup;
	public EasyFontTextMesh shoppopmsg;
	
	
	public Color fontoutlinecolor;
	public Color fontcolor;
	
	public GameObject glowimage;
	
	/// <summary>
	/// Positions are captured here before any tween moves the panel, so traspos, charpos and pos
	/// hold the resting layout.
	/// </summary>
	private void OnEnable ()
	{
		traspos = transback.transform.localPosition;
		charpos = scrollobj.contentContainer.transform.localPosition;
		heroitem = hero.GetComponentsInChildren<Transform>();
		heroinitem = heroine.GetComponentsInChildren<Transform>();
		
		// Both documents must be loaded before anything reads ECWardrobeMasks, ECWardrobeSuits or
		// TotalGems.
		GetDictionaryDetails ();
		GetDictionaryDetails1 ();
		ItemPurchased ();
		
		spritemaskpos = maskspriteF.transform.localPosition;
		spritesuitpos = suitsspriteF.transform.localPosition;
		
		pos = gameObject.transform.position;
		// On a fresh entry the panel slides to y = 0 in 0.25 s and bgactive runs when the tween
		// completes; if the wardrobe was already marked active, the background is shown at once.
		if (!gameManager.iswardrobeactive) {
			iTween.MoveTo (gameObject, iTween.Hash ("y", 0, "time", 0.25, "easeType", "linear", "oncomplete", "bgactive", "oncompletetarget", gameObject));
		} else {
			bgactive ();
		}	
		contenlength = scrollobj.contentContainer.transform.localPosition;
		// Clears any previous selection. On the first enable the four overlay sprite fields are
		// still null, so only the ids, prices and purchase button are reset.
		OnResetButtonClick ();


		Debug.Log ("THE POPUP Value IS :" + gameManager.ispopupactive);
		// Runs again after the reset so owned items are restyled with the panel already shown.
		ItemPurchased ();
		
		if (Purchasefont != null) {
			// Loops a 5-unit shake on the purchase button every second after a one-second delay;
			// GetMaskstatus and GetSuitstatus stop or restart it.
			iTween.ShakePosition (Purchasefont.transform.parent.gameObject, iTween.Hash ("amount", new Vector3 (5f, 5f, 5f), "islocal", false, "time", 1.0f, "delay", 1.0f, "looptype", "loop"));
		}
	}
	
	
	/// <summary>
	/// The saved copy under PlayerPrefs "ECWardrobe" is preferred. On first run the Resources asset
	/// GameDetails/wardrobe is used and stored, so later purchases persist. The text must hold a
	/// "Wardrobe" object with "Masks" and "Suits" objects inside it.
	/// </summary>
	public void GetDictionaryDetails ()
	{
		if (PlayerPrefs.HasKey ("ECWardrobe")) {
			EgoCrushname = PlayerPrefs.GetString ("ECWardrobe");
		}		
		else {
			// On first run this asset must exist; otherwise DescriptionTxt is null and reading its
			// text throws.
			TextAsset DescriptionTxt = Resources.Load ("GameDetails/wardrobe") as TextAsset;
			EgoCrushname = DescriptionTxt.text;
			PlayerPrefs.SetString ("ECWardrobe", EgoCrushname);
		}		
		// Each call parses afresh and replaces the static dictionaries, so any edit to
		// ECWardrobeMasks or ECWardrobeSuits that has not gone through SaveDataBase is dropped
		// here.
		EgoCrushIDictionaryRoot = Json.Deserialize (EgoCrushname) as IDictionary;
		EgoCrushDic = EgoCrushIDictionaryRoot ["Wardrobe"] as IDictionary;
		ECWardrobeMasks = EgoCrushDic ["Masks"] as IDictionary;
		ECWardrobeSuits = EgoCrushDic ["Suits"] as IDictionary;
		Debug.Log ("We called the wardrobe dictinory");
	}
	
	
	// for getting Gems and Coins dictionary
	
	public void GetDictionaryDetails1 ()
	{
		// Same scheme as the wardrobe document, using the key "ECDatabase" and the asset
		// GameDetails/EgoCrushDatabase. The text must hold an "EgoCrushData" object.
		if (PlayerPrefs.HasKey ("ECDatabase")) {
			EgoCrushname1 = PlayerPrefs.GetString ("ECDatabase");
		}		
		else {
			TextAsset DescriptionTxt = Resources.Load ("GameDetails/EgoCrushDatabase") as TextAsset;
			EgoCrushname1 = DescriptionTxt.text;
			PlayerPrefs.SetString ("ECDatabase", EgoCrushname1);
		}
		EgoCrushIDictionaryRoot1 = Json.Deserialize (EgoCrushname1) as IDictionary;
		EgoCrushDic1 = EgoCrushIDictionaryRoot1 ["EgoCrushData"] as IDictionary;
		Debug.Log ("We called the EgoCrush dictinory");
		// Gems and Coins must be JSON strings because they are cast to string before int.Parse. A
		// missing key reads as null and leaves the current total unchanged, which is 0 before the
		// first load.
		if (EgoCrushDic1 ["Gems"] != null) {
			TotalGems = int.Parse ((string)EgoCrushDic1 ["Gems"]);
		}
		if (EgoCrushDic1 ["Coins"] != null) {
			Totalcoins = int.Parse ((string)EgoCrushDic1 ["Coins"]);
		}
	}

	/// <summary>
	/// Reloads both documents, then restyles the scene button of every owned item: it hides the gem
	/// icon, moves the label and sets it to "USE" in the owned colours. Buttons for items not owned
	/// are left as they are.
	/// </summary>
	private void ItemPurchased ()
	{
		GetDictionaryDetails ();
		GetDictionaryDetails1 ();
		
		Debug.Log ("We called the purchased item function ---@@@");
		for (int i = 1; i <= TotalMask; i++) {
			
			maskname = "Mask" + i.ToString ();
			buttonname = "MaskButton" + i.ToString ();
			Debug.Log (ECWardrobeMasks [maskname]);
			// Throws if the key is missing or its value is not a boolean string.
			ismask = bool.Parse ((string)ECWardrobeMasks [maskname]);
			if (ismask) {
				
				Debug.Log ("Inside the Mask loop >>>>> button name is" + buttonname);
				// GameObject.Find returns only active objects, so buttons that are hidden at this
				// moment are skipped.
				GameObject button = GameObject.Find (buttonname);
				
				
				if (button != null) {
					Debug.Log (button.name);
					EasyFontTextMesh font = button.GetComponentInChildren<EasyFontTextMesh> ();
					Transform[] items = button.GetComponentsInChildren<Transform> ();
					foreach (Transform item in items) {
						
						// The gem icon is found by exact child name; a renamed child stays
						// visible.
						if (item.transform.name == "DimondSprite") {
							item.transform.renderer.enabled = false;
						}
						
					}
					
					Debug.Log ("we are before the purchase font--->");
					// Moves the label to x = -25 inside its button, keeping its y and z.
					font.transform.localPosition = new Vector3 (-25, font.transform.localPosition.y, font.transform.localPosition.z);
					font.Text = "USE";
					font.FontColorTop = fontcolor;
					font.FontColorBottom = fontcolor;
					font.OutlineColor = fontoutlinecolor;
					// Any owned item found switches the glow on; this loop never switches it off.
					glowimage.SetActive(true);
					Debug.Log ("we are before the purchase font<------<");
				}	
			}
		}
		
		//for loop for suits
		
		for (int i = 1; i <= TotalSuit; i++) {
			// Same restyling for suits, using the keys "Suit1".."Suit8" and the buttons
			// "SuitButton1".."SuitButton8".
			suitname = "Suit" + i.ToString ();
			
			buttonname = "SuitButton" + i.ToString ();
			Debug.Log (ECWardrobeMasks [maskname]);
			issuit = bool.Parse ((string)ECWardrobeSuits [suitname]);
			if (issuit) {

				Debug.Log ("Inside the suit loop @@@@@");
				
				GameObject button = GameObject.Find (buttonname);
				
				if (button != null) {
					
					EasyFontTextMesh font = button.GetComponentInChildren<EasyFontTextMesh> ();
					Transform[] items = button.GetComponentsInChildren<Transform> ();
					foreach (Transform item in items) {
						
						if (item.transform.name == "DimondSprite") {
							item.transform.renderer.enabled = false;
						}
					}

					Debug.Log ("we are before the purchase font--->");
					font.transform.localPosition = new Vector3 (-25, font.transform.localPosition.y, font.transform.localPosition.z);
					font.Text = "USE";
					font.FontColorTop = fontcolor;
					font.FontColorBottom = fontcolor;
					font.OutlineColor = fontoutlinecolor;
					glowimage.SetActive(true);
					Debug.Log ("we are before the purchase font<------<");
				}	
			}
		}
	}
	
	void Update ()
	{
		// Read every frame, since the scroll areas can move at any time.
		contenlength = scrollobj.contentContainer.transform.localPosition; //Constantly updating the value  of progress of width.
		buttoncontentlength = buttoncontent.contentContainer.transform.localPosition;
		
		
		// At x >= -1100 the heroine panel is shown, and below it the hero panel. At exactly -1100
		// both tests pass and the second wins, so the hero is shown.
		if (contenlength.x >= -1100f) {
			heroine.SetActive (true);
			hero.SetActive (false);
		}
		
		if (contenlength.x <= -1100f) {
			heroine.SetActive (false);
			hero.SetActive (true);
		}
		
		coins = Totalcoins;
		gems = TotalGems;
		// Shows the totals held in memory, so a purchase is reflected on the next frame.
		WDcoinsfont.Text = "$" + Totalcoins + "";
		WDGemsfont.Text = "$" + TotalGems + "";
		// The int is promoted to float before dividing: 500 gems gives 0.0005.
		WDCoinsbar.Value = coins / divdeval;
		WDGemsbar.Value = gems / divdeval;
		
		
		
		
		// The strip starts at x near 0 and moves negative. At x = 0 only the right arrow shows, at
		// x = -1400 only the left arrow, and anywhere strictly between -1 and -1300, for example
		// -600, the last test shows both.
		if (buttoncontentlength.x < -1f) {
			rightarrow.SetActive (false);
		} else {
			rightarrow.SetActive (true);
		}
		if (buttoncontentlength.x > -1300f) {
			leftarrow.SetActive (false);
		} else {
			leftarrow.SetActive (true);
		}
		if ((buttoncontentlength.x < -1f) && (buttoncontentlength.x > -1300f)) {
			leftarrow.SetActive (true);
			rightarrow.SetActive (true);
		}
		
		
	}
	
	//updating the pos of scroll in if condition
	private void OnscrollWardrobe ()
	{
		
		contenlength = scrollobj.contentContainer.transform.localPosition;
		Debug.Log ("the contentlength of characterscroll is :" + contenlength.x);
		
		if (contenlength.x <= 1 && contenlength.x >= -339) //1
		{
			// Found by name, so the character object must be active or the reparenting throws.
			character = GameObject.Find ("Character1");
			// Setting transform.parent keeps the world position, which is why each item handler
			// then resets the local position to snap the overlay onto the character.
			maskspriteF.transform.parent = character.transform;
			suitsspriteF.transform.parent = character.transform;
			Debug.Log (maskspriteF.transform.localPosition);
			gameManager.Wdcharacter = 1;
		}
		else if (contenlength.x <= -339 && contenlength.x >= -699) //2
		{
			character = GameObject.Find ("Character2");
			maskspriteF.transform.parent = character.transform;
			suitsspriteF.transform.parent = character.transform;
			gameManager.Wdcharacter = 2;
		}
		
		else if (contenlength.x <= -699 && contenlength.x >= -1049) //3
		{
			character = GameObject.Find ("Character3");
			maskspriteF.transform.parent = character.transform;
			suitsspriteF.transform.parent = character.transform;
			gameManager.Wdcharacter = 3;
		}
		else if (contenlength.x <= -1049 && contenlength.x >= -1399) //4
		{
			character = GameObject.Find ("Character4");
			maskspriteF.transform.parent = character.transform;
			suitsspriteF.transform.parent = character.transform;
			gameManager.Wdcharacter = 4;
			
		}
		
		else if (contenlength.x <= -1399 && contenlength.x >= -1749) //5
		{
			character = GameObject.Find ("Character5");
			maskspriteM.transform.parent = character.transform;
			suitsspriteM.transform.parent = character.transform;
			gameManager.Wdcharacter = 5;
		}
		
		
		else if (contenlength.x <= -1749 && contenlength.x >= -2099) //6
		{
			character = GameObject.Find ("Character6");
			maskspriteM.transform.parent = character.transform;
			suitsspriteM.transform.parent = character.transform;
			gameManager.Wdcharacter = 6;
		} else if (contenlength.x <= -2099 && contenlength.x >= -2449) //7
		{
			character = GameObject.Find ("Character7");
			maskspriteM.transform.parent = character.transform;
			suitsspriteM.transform.parent = character.transform;
			gameManager.Wdcharacter = 7;
		} else if (contenlength.x <= -2449 && contenlength.x >= -2799) //8
		{
			character = GameObject.Find ("Character8");
			maskspriteM.transform.parent = character.transform;
			suitsspriteM.transform.parent = character.transform;
			gameManager.Wdcharacter = 8;
		}
		string fmaskname = "MaskspriteF";
		string fsuitname = "SuitSpriteF";
		string mmaskname = "MaskspriteM";
		string msuitname = "SuitSpriteM";
		// All four overlay sprites must be active in the scene, whichever character is selected,
		// or GetComponent is called on null.
		Femalemask = GameObject.Find (fmaskname).GetComponent<tk2dSprite> ();
		Femalesuits = GameObject.Find (fsuitname).GetComponent<tk2dSprite> ();
		Malemask = GameObject.Find (mmaskname).GetComponent<tk2dSprite> ();
		Malesuits = GameObject.Find (msuitname).GetComponent<tk2dSprite> ();

	}
	
	
	
	/// <summary>
	/// Heroine masks are ids 1–5, priced 50, 100, 150, 200 and 250 for buttons 1–5. They can be
	/// applied only while x &gt;= -1055; for example, x = -1060 opens popup1 instead.
	/// </summary>
	private void OnWardrobe_Button1Click ()
	{

		OnscrollWardrobe ();
		if (contenlength.x >= -1055) {
			
			isscrollactive = true;
			Femalemask.gameObject.renderer.enabled = true;
			Femalemask.SetSprite ("WDheroine_mask_1");
			// Places the overlay at the character's origin with z = -10.
			maskspriteF.transform.localPosition = new Vector3 (0f, 0f, -10f);
			gameManager.maskvalue = 50;
			gameManager.maskid = 1;
			// Recomputes USE/PURCHASE from the full selection, which is the mask just chosen plus
			// any suit chosen earlier.
			GetMaskstatus (1);
			lastclick = 1;
			
			
			
			
			
		} else {
			
			popup1.SetActive (true);
			
		}
		
	}
	
	/// <summary>
	/// Same as button 1 for heroine mask 2, priced 100.
	/// </summary>
	private void OnWardrobe_Button2Click ()
	{

		OnscrollWardrobe ();
		if (contenlength.x >= -1055) {
			
			isscrollactive = true;
			Femalemask.gameObject.renderer.enabled = true;
			Femalemask.SetSprite ("WDheroine_mask_2");
			maskspriteF.transform.localPosition = new Vector3 (0f, 0f, -10f);
			
			gameManager.maskvalue = 100;
			gameManager.maskid = 2;
			GetMaskstatus (2);
			lastclick = 2;
			
			
		} else {
			
			popup1.SetActive (true);		
		}	
	}
	
	/// <summary>
	/// Heroine mask 3, priced 150.
	/// </summary>
	private void OnWardrobe_Button3Click ()
	{

		OnscrollWardrobe ();
		if (contenlength.x >= -1055) {
			
			isscrollactive = true;
			Femalemask.gameObject.renderer.enabled = true;
			Femalemask.SetSprite ("WDheroine_mask_3");
			maskspriteF.transform.localPosition = new Vector3 (0f, 0f, -10f);

			gameManager.maskvalue = 150;
			gameManager.maskid = 3;
			GetMaskstatus (3);
			lastclick = 3;
			
		} else {
			
			popup1.SetActive (true);
			
		}
	}
	
	
	/// <summary>
	/// Heroine mask 4, priced 200.
	/// </summary>
	private void OnWardrobe_Button4Click ()
	{

		OnscrollWardrobe ();
		if (contenlength.x >= -1055) {
			
			isscrollactive = true;
			Femalemask.gameObject.renderer.enabled = true;
			Femalemask.SetSprite ("WDheroine_mask_4");
			
			maskspriteF.transform.localPosition = new Vector3 (0f, 0f, -10f);

			gameManager.maskvalue = 200;
			gameManager.maskid = 4;
			GetMaskstatus (4);
			lastclick = 4;
		} else {
			
			popup1.SetActive (true);
			
		}
	}
	
	/// <summary>
	/// Heroine mask 5, priced 250.
	/// </summary>
	private void OnWardrobe_Button5Click ()
	{

		OnscrollWardrobe ();
		if (contenlength.x >= -1055) {
			
			isscrollactive = true;
			Femalemask.gameObject.renderer.enabled = true;
			Femalemask.SetSprite ("WDheroine_mask_5");
			maskspriteF.transform.localPosition = new Vector3 (0f, 0f, -10f);

			gameManager.maskvalue = 250;
			gameManager.maskid = 5;
			GetMaskstatus (5);
			lastclick = 5;
			
		} else {
			
			popup1.SetActive (true);
			
			
		}
	}
	
	/// <summary>
	/// Heroine suits are ids 1–4, priced 100, 200, 300 and 500 for buttons 6–9, under the same x
	/// &gt;= -1055 rule as the masks.
	/// </summary>
	private void OnWardrobe_Button6Click ()
	{

		OnscrollWardrobe ();
		if (contenlength.x >= -1055) {
			
			isscrollactive = true;
			Femalesuits.gameObject.renderer.enabled = true;
			Femalesuits.SetSprite ("WDheroine_suit_1");
			suitsspriteF.transform.localPosition = new Vector3 (0f, 0f, -10f);

			gameManager.suitvalue = 100;
			gameManager.suitid = 1;
			GetSuitstatus (1);
			lastclick = 6;
		} else {
			
			popup1.SetActive (true);
			
		}
		
	}
	
	
	
	/// <summary>
	/// Heroine suit 2, priced 200.
	/// </summary>
	private void OnWardrobe_Button7Click ()
	{

		OnscrollWardrobe ();
		if (contenlength.x >= -1055) {
			
			isscrollactive = true;
			Femalesuits.gameObject.renderer.enabled = true;
			Femalesuits.SetSprite ("WDheroine_suit_2");
			suitsspriteF.transform.localPosition = new Vector3 (0f, 0f, -10f);

			gameManager.suitvalue = 200;
			gameManager.suitid = 2;
			GetSuitstatus (2);
			lastclick = 7;
			
		} else {
			
			popup1.SetActive (true);
			
			
		}
	}
	
	/// <summary>
	/// Heroine suit 3, priced 300.
	/// </summary>
	private void OnWardrobe_Button8Click ()
	{

		OnscrollWardrobe ();
		if (contenlength.x >= -1055) {
			
			isscrollactive = true;
			Femalesuits.gameObject.renderer.enabled = true;
			Femalesuits.SetSprite ("WDheroine_suit_3");
			suitsspriteF.transform.localPosition = new Vector3 (0f, 0f, -10f);
			
			gameManager.suitvalue = 300;
			gameManager.suitid = 3;
			GetSuitstatus (3);
			lastclick = 8;
			
		} else {
			
			popup1.SetActive (true);
			
			
		}
	}
	
	/// <summary>
	/// Heroine suit 4, priced 500.
	/// </summary>
	private void OnWardrobe_Button9Click ()
	{

		OnscrollWardrobe ();
		if (contenlength.x >= -1055) {
			
			isscrollactive = true;
			Femalesuits.gameObject.renderer.enabled = true;
			Femalesuits.SetSprite ("WDheroine_suit_4");
			suitsspriteF.transform.localPosition = new Vector3 (0f, 0f, -10f);
			
			gameManager.suitvalue = 500;
			gameManager.suitid = 4;
			GetSuitstatus (4);
			lastclick = 9;
			
		} else {
			
			popup1.SetActive (true);
			
			
		}
	}
	/// <summary>
	/// Hero masks are ids 6–10, priced 50 to 250 for buttons 10–14. They apply only while -2455
	/// &lt;= x &lt;= -1061, so an offset such as -1058 fits neither this range nor the heroine one
	/// and opens popup1.
	/// </summary>
	private void OnWardrobe_Button10Click ()
	{

		OnscrollWardrobe ();
		if (contenlength.x <= -1061 && contenlength.x >= -2455) {
			
			isscrollactive = true;
			Malemask.gameObject.renderer.enabled = true;
			Malemask.SetSprite ("WDhero_mask_1");
			maskspriteM.transform.localPosition = new Vector3 (0f, 0f, -10f);

			gameManager.maskvalue = 50;
			gameManager.maskid = 6;
			GetMaskstatus (6);
			lastclick = 10;
			
		} else {
			
			popup1.SetActive (true);
			
			
		}
	}
	/// <summary>
	/// Hero mask id 7, priced 100.
	/// </summary>
	private void OnWardrobe_Button11Click ()
	{

		OnscrollWardrobe ();
		if (contenlength.x <= -1061 && contenlength.x >= -2455) {
			
			isscrollactive = true;
			Malemask.gameObject.renderer.enabled = true;
			Malemask.SetSprite ("WDhero_mask_2");
			maskspriteM.transform.localPosition = new Vector3 (0f, 0f, -10f);

			gameManager.maskvalue = 100;
			gameManager.maskid = 7;
			GetMaskstatus (7);
			
		} else {
			
			popup1.SetActive (true);
			
		}
	}
	/// <summary>
	/// Hero mask id 8, priced 150.
	/// </summary>
	private void OnWardrobe_Button12Click ()
	{

		OnscrollWardrobe ();
		if (contenlength.x <= -1061 && contenlength.x >= -2455) {
			
			isscrollactive = true;
			Malemask.gameObject.renderer.enabled = true;
			Malemask.SetSprite ("WDhero_mask_3");
			maskspriteM.transform.localPosition = new Vector3 (0f, 0f, -10f);

			gameManager.maskvalue = 150;
			gameManager.maskid = 8;
			GetMaskstatus (8);
			
		} else {
			
			popup1.SetActive (true);
			
		}
	}
	
	/// <summary>
	/// Hero mask id 9, priced 200.
	/// </summary>
	private void OnWardrobe_Button13Click ()
	{

		OnscrollWardrobe ();
		if (contenlength.x <= -1061 && contenlength.x >= -2455) {
			
			isscrollactive = true;
			Malemask.gameObject.renderer.enabled = true;
			Malemask.SetSprite ("WDhero_mask_4");
			maskspriteM.transform.localPosition = new Vector3 (0f, 0f, -10f);

			gameManager.maskvalue = 200;
			gameManager.maskid = 9;
			GetMaskstatus (9);
			lastclick = 13;
			
		} else {
			
			popup1.SetActive (true);
			
			
		}
	}
	/// <summary>
	/// Hero mask id 10, priced 250.
	/// </summary>
	private void OnWardrobe_Button14Click ()
	{

		OnscrollWardrobe ();
		if (contenlength.x <= -1061 && contenlength.x >= -2455) {
			
			isscrollactive = true;
			Malemask.gameObject.renderer.enabled = true;
			Malemask.SetSprite ("WDhero_mask_5");
			maskspriteM.transform.localPosition = new Vector3 (0f, 0f, -10f);

			gameManager.maskvalue = 250;
			gameManager.maskid = 10;
			GetMaskstatus (10);
			lastclick = 14;
		} else {
			
			popup1.SetActive (true);
			
		}
	}
	
	/// <summary>
	/// Hero suits are ids 5–8, priced 100, 200, 300 and 500 for buttons 15–18, under the hero range
	/// rule.
	/// </summary>
	private void OnWardrobe_Button15Click ()
	{

		OnscrollWardrobe ();
		if (contenlength.x <= -1061 && contenlength.x >= -2455) {
			
			isscrollactive = true;
			Malesuits.gameObject.renderer.enabled = true;
			Malesuits.SetSprite ("WDhero_suit_1");
			suitsspriteM.transform.localPosition = new Vector3 (0f, 0f, -10f);

			gameManager.suitvalue = 100;
			gameManager.suitid = 5;
			GetSuitstatus (5);
			lastclick = 15;
			
		} else {
			
			popup1.SetActive (true);
			
		}
	}
	
	/// <summary>
	/// Hero suit id 6, priced 200.
	/// </summary>
	private void OnWardrobe_Button16Click ()
	{

		OnscrollWardrobe ();
		if (contenlength.x <= -1061 && contenlength.x >= -2455) {
			
			isscrollactive = true;
			Malesuits.gameObject.renderer.enabled = true;
			Malesuits.SetSprite ("WDhero_suit_2");
			suitsspriteM.transform.localPosition = new Vector3 (0f, 0f, -10f);
			
			gameManager.suitvalue = 200;
			gameManager.suitid = 6;
			GetSuitstatus (6);
			lastclick = 16;		

		} else {
			
			popup1.SetActive (true);
			
		}
	}
	
	
	/// <summary>
	/// Hero suit id 7, priced 300.
	/// </summary>
	private void OnWardrobe_Button17Click ()
	{

		OnscrollWardrobe ();
		if (contenlength.x <= -1061 && contenlength.x >= -2455) {
			
			isscrollactive = true;
			Malesuits.gameObject.renderer.enabled = true;
			Malesuits.SetSprite ("WDhero_suit_3");
			suitsspriteM.transform.localPosition = new Vector3 (0f, 0f, -10f);
			
			gameManager.suitvalue = 300;
			gameManager.suitid = 7;
			GetSuitstatus (7);
			lastclick = 17;
			
		} else {
			
			popup1.SetActive (true);
			
		}
	}
	
	
	/// <summary>
	/// Hero suit id 8, priced 500.
	/// </summary>
	private void OnWardrobe_Button18Click ()
	{

		OnscrollWardrobe ();
		if (contenlength.x <= -1061 && contenlength.x >= -2455) {
			
			isscrollactive = true;
			Malesuits.gameObject.renderer.enabled = true;
			Malesuits.SetSprite ("WDhero_suit_4");
			suitsspriteM.transform.localPosition = new Vector3 (0f, 0f, -10f);

			gameManager.suitvalue = 500;
			gameManager.suitid = 8;
			GetSuitstatus (8);
			lastclick = 18;
			
		} else {
			
			popup1.SetActive (true);
			
		}
	}
	
	
	
	
	/// <summary>
	/// Reads ownership by the ids stored on gameManager. When both a mask and a suit are selected,
	/// the button shows USE only if both are owned; with mask 2 owned and suit 3 not, it shows
	/// PURCHASE. With no suit selected, mask ownership alone decides. A missing key keeps the
	/// ismask or issuit value from the previous evaluation.
	/// </summary>
	public void GetMaskstatus (int maskval)
	{
		Debug.Log ("The Suit ID IS: " + gameManager.suitid);
		
		Debug.Log ("The Mask ID IS: " + gameManager.maskid);
		
		maskname = "Mask" + gameManager.maskid.ToString ();
		suitname = "Suit" + gameManager.suitid.ToString ();
		
		if (gameManager.maskid != 0 && gameManager.suitid != 0) {
			maskname = "Mask" + gameManager.maskid.ToString ();
			
			if (ECWardrobeMasks [maskname] != null) {
				ismask = bool.Parse ((string)ECWardrobeMasks [maskname]);
			}
			suitname = "Suit" + gameManager.suitid.ToString ();
			
			if (ECWardrobeSuits [suitname] != null) {
				issuit = bool.Parse ((string)ECWardrobeSuits [suitname]);
			}
			Debug.Log ("THe SUIT IS SELECTE IS: " + ECWardrobeSuits [suitname]);
			Debug.Log ("THe Mask IS SELECTE IS: " + ECWardrobeMasks [maskname]);
			if (ismask && issuit) {
				// USE state: label at x = -21, glow on and the looping shake restarted.
				Purchasefont.transform.localPosition = new Vector3 (-21, Purchasefont.transform.localPosition.y, Purchasefont.transform.localPosition.z);
				Purchasefont.Text = "USE";
				glowimage.SetActive(true);
				iTween.ShakePosition (Purchasefont.transform.parent.gameObject, iTween.Hash ("amount", new Vector3 (5f, 5f, 5f), "islocal", false, "time", 1.0f, "delay", 1.0f, "looptype", "loop"));
				

			} else {
				// PURCHASE state: the wider label moves to x = -72, the glow goes off and all
				// iTween motion on the button parent stops.
				Purchasefont.transform.localPosition = new Vector3 (-72, Purchasefont.transform.localPosition.y, Purchasefont.transform.localPosition.z);
				Purchasefont.Text = "PURCHASE";
				glowimage.SetActive(false);
				iTween.Stop(Purchasefont.transform.parent.gameObject);
				

			}
		} 
		
		else {
			maskname = "Mask" + gameManager.maskid.ToString ();
			if (ECWardrobeMasks [maskname] != null) {
				ismask = bool.Parse ((string)ECWardrobeMasks [maskname]);
			}
			Debug.Log ("THe Mask IS SELECTE IS: " + ECWardrobeMasks [maskname]);
			if (ismask) {
				Purchasefont.transform.localPosition = new Vector3 (-21, Purchasefont.transform.localPosition.y, Purchasefont.transform.localPosition.z);
				Purchasefont.Text =  "USE";
				glowimage.SetActive(true);
				iTween.ShakePosition (Purchasefont.transform.parent.gameObject, iTween.Hash ("amount", new Vector3 (5f, 5f, 5f), "islocal", false, "time", 1.0f, "delay", 1.0f, "looptype", "loop"));
			} else {
				
				
				Purchasefont.transform.localPosition = new Vector3 (-72, Purchasefont.transform.localPosition.y, Purchasefont.transform.localPosition.z);
				Purchasefont.Text = "PURCHASE";
				glowimage.SetActive(false);
				
				iTween.Stop(Purchasefont.transform.parent.gameObject);
			}
			
		}
	}
	
	
	/// <summary>
	/// Mirrors GetMaskstatus with the roles swapped. With both selected, both must be owned; with
	/// no mask selected, suit ownership alone decides.
	/// </summary>
	public void GetSuitstatus (int suitval)
	{
		
		Debug.Log ("The Suit ID IS: " + gameManager.suitid);
		
		Debug.Log ("The Mask ID IS: " + gameManager.maskid);
		
		maskname = "Mask" + gameManager.maskid.ToString ();
		suitname = "Suit" + gameManager.suitid.ToString ();
		
		if (gameManager.maskid != 0 && gameManager.suitid != 0) {
			
			if (ECWardrobeMasks [maskname] != null) {
				ismask = bool.Parse ((string)ECWardrobeMasks [maskname]);
			}
			if (ECWardrobeSuits [suitname] != null) {
				issuit = bool.Parse ((string)ECWardrobeSuits [suitname]);
			}
			if (ismask && issuit) {
				Debug.Log ("We are inside the USE function of getsuit");
				Purchasefont.transform.localPosition = new Vector3 (-21, Purchasefont.transform.localPosition.y, Purchasefont.transform.localPosition.z);
				Purchasefont.Text = "USE";
				glowimage.SetActive(true);
				iTween.ShakePosition (Purchasefont.transform.parent.gameObject, iTween.Hash ("amount", new Vector3 (5f, 5f, 5f), "islocal", false, "time", 1.0f, "delay", 1.0f, "looptype", "loop"));
				
			} else {
				Debug.Log ("We are inside the PURCHASE function of getsuit");
				Purchasefont.transform.localPosition = new Vector3 (-72, Purchasefont.transform.localPosition.y, Purchasefont.transform.localPosition.z);
				Purchasefont.Text = "PURCHASE";
				glowimage.SetActive(false);
				iTween.Stop(Purchasefont.transform.parent.gameObject);
			}
			
		}
		
		else {
			if (ECWardrobeSuits [suitname] != null) {
				issuit = bool.Parse ((string)ECWardrobeSuits [suitname]);
			}
			Debug.Log ("THe SUIT IS SELECTE IS: " + ECWardrobeSuits [suitname]);
			if (issuit) {
				
				
				Debug.Log ("We are inside the USE function of getsuit2");
				Purchasefont.transform.localPosition = new Vector3 (-21, Purchasefont.transform.localPosition.y, Purchasefont.transform.localPosition.z);
				Purchasefont.Text = "USE";
				glowimage.SetActive(true);
				iTween.ShakePosition (Purchasefont.transform.parent.gameObject, iTween.Hash ("amount", new Vector3 (5f, 5f, 5f), "islocal", false, "time", 1.0f, "delay", 1.0f, "looptype", "loop"));
				
			} else {
				
				
				Debug.Log ("We are inside the USE function of getsuit2");
				Purchasefont.transform.localPosition = new Vector3 (-72, Purchasefont.transform.localPosition.y, Purchasefont.transform.localPosition.z);
				Purchasefont.Text = "PURCHASE";
				glowimage.SetActive(false);
				iTween.Stop(Purchasefont.transform.parent.gameObject);
			}
			
		}
	}

	/// <summary>
	/// Fades the backdrop over fadetime and slides both popups up to y = 1200. Each tween calls
	/// fadeoutbg on completion, so it runs once per popup; it only resets state, so running it
	/// twice is harmless.
	/// </summary>
	private void OnOkButtonClick ()
	{

		StartCoroutine (transparentspritefadout (fadetime, transback));
		
		iTween.MoveTo (popup1, iTween.Hash ("y", 1200, "time", 0.25, "easeType", "linear", "oncomplete", "fadeoutbg", "oncompletetarget", gameObject));
		iTween.MoveTo (popup2, iTween.Hash ("y", 1200, "time", 0.25, "easeType", "linear", "oncomplete", "fadeoutbg", "oncompletetarget", gameObject));
	}
	
	void fadeoutbg ()
	{
		
		// Restores the backdrop position captured in OnEnable before hiding it.
		transback.transform.localPosition = traspos;
		popup1.SetActive (false);
		popup2.SetActive (false);
		transback.SetActive (false);
	}
	
	private void OnPurchaseOkButtonClick ()
	{
	}
	
	
	
	/// <summary>
	/// Records typeofcharacter from the scroll first. With nothing selected, both ids are 0 and the
	/// panel leaves for level select. If the button reads USE, it leaves the same way. Otherwise
	/// the purchase is attempted.
	/// </summary>
	private void OnPurchaseButtonClick ()
	{

		OnSelectButtonClick ();
		if (gameManager.maskid == 0 && gameManager.suitid == 0) {
			gameManager.iswardrobpopupactive=false;
			gameManager.ischaracteractive = false;
			gameManager.iswardrobeactive = true;	
			StartCoroutine (transparentspritefadin (0.2f, transback));
			
			iTween.Stop(Purchasefont.transform.parent.gameObject); 
			selectlevel.SetActive (true);
			
			
			// Slides the panel to x = -1000 in 0.25 s; activelevelscene then hides it and the
			// background.
			iTween.MoveTo (gameObject, iTween.Hash ("x", -1000, "time", 0.25f, "easetype", "linear", "oncomplete", "activelevelscene", "oncompletetarget", gameObject));
		} else {

			if (Purchasefont.Text == "USE") {
				gameManager.ischaracteractive = false;
				gameManager.iswardrobeactive = true;
				
				StartCoroutine (transparentspritefadin (0.2f, transback));
				
				iTween.Stop(Purchasefont.transform.parent.gameObject); 
				selectlevel.SetActive (true);
				
				iTween.MoveTo (gameObject, iTween.Hash ("x", -1000, "time", 0.25f, "easetype", "linear", "oncomplete", "activelevelscene", "oncompletetarget", gameObject));
			}
			else {	
				if (gameManager.maskid != 0 || gameManager.suitid != 0) {
					OnPurchaseDone ();
				}
				
			}
		}
		
	}
	
	void activelevelscene ()
	{

		gameObject.SetActive (false);
		wardrobebackground.SetActive (false);
		
	}
	
	
	
	/// <summary>
	/// Reads current ownership for each selected id, then requires TotalGems &gt;= suit price +
	/// mask price; with mask 100 and suit 300 selected, at least 400 gems are needed to enter
	/// either purchase branch. Each unowned selected item is bought and charged its own price, so
	/// both can be bought in one call. A single selection that is already owned shows a message and
	/// resets the selection.
	/// </summary>
	void OnPurchaseDone ()
	{

		popup2.SetActive (false);

		Debug.Log ("The Total Cost is:" + cost);
		
		if (gameManager.maskid != 0) {
			Debug.Log ("THe MaskId is not Zero");
			maskname = "Mask" + gameManager.maskid.ToString ();
			ismask = bool.Parse ((string)ECWardrobeMasks [maskname]);
		}
		if (gameManager.suitid != 0) {
			Debug.Log ("THe Suit is not Zero");
			suitname = "Suit" + gameManager.suitid.ToString ();
			issuit = bool.Parse ((string)ECWardrobeSuits [suitname]);
		}
		
		Debug.Log ("The Total Cost is:" + cost);
		
		if (gameManager.suitid != 0 || gameManager.maskid != 0) {
			Debug.Log ("The TotalGems is: " + TotalGems);
			cost = gameManager.suitvalue + gameManager.maskvalue;
			if (TotalGems >= cost) {
				if (ismask == false && gameManager.maskid != 0) {
					
					Debug.Log ("We are inside the Mask Purchase Function_-----@@@@>");
					TotalGems = TotalGems - gameManager.maskvalue;
					// "" + true produces "True", which bool.Parse reads back on later loads.
					ECWardrobeMasks [maskname] = "" + true;
					// Gems are stored back as a string to match the format GetDictionaryDetails1
					// parses.
					EgoCrushDic1 ["Gems"] = "" + TotalGems;
					
					popup1text.Text = "You have Successfully\n Purchased The Item!";
					popup1.SetActive (true);
					Purchasefont.transform.localPosition = new Vector3 (-21, Purchasefont.transform.localPosition.y, Purchasefont.transform.localPosition.z);
					Purchasefont.Text = "USE";
					
					iTween.ShakePosition (Purchasefont.transform.parent.gameObject, iTween.Hash ("amount", new Vector3 (5f, 5f, 5f), "islocal", false, "time", 1.0f, "delay", 1.0f, "looptype", "loop"));
					
				} else if (ismask == true && gameManager.suitid == 0) {
					popup1text.Text = "you have already purchased \n this item please select \n other item";
					popup1.SetActive (true);
					Debug.Log ("you have already purchased this item please select other item of ISMASK");
					OnResetButtonClick ();
				}
				
				if (issuit == false && gameManager.suitid != 0) {
					
					Debug.Log ("We are inside the Suit Purchase Function_-----####>");
					TotalGems = TotalGems - gameManager.suitvalue;
					ECWardrobeSuits [suitname] = "" + true;
					EgoCrushDic1 ["Gems"] = "" + TotalGems;
					popup1text.Text = "You have Successfully\n Purchased The Item!";
					popup1.SetActive (true);
					Debug.Log ("You have purchased the item with worth of: " + gameManager.suitvalue);
					Purchasefont.transform.localPosition = new Vector3 (-21, Purchasefont.transform.localPosition.y, Purchasefont.transform.localPosition.z);
					Purchasefont.Text = "USE";
					
					iTween.ShakePosition (Purchasefont.transform.parent.gameObject, iTween.Hash ("amount", new Vector3 (5f, 5f, 5f), "islocal", false, "time", 1.0f, "delay", 1.0f, "looptype", "loop"));
					
				} else if (issuit == true && gameManager.maskid == 0) {
					
					popup1text.Text = "you have already purchased \n this item please select \n other item";
					popup1.SetActive (true);
					Debug.Log ("you have already purchased this item please select other item ISSUIT");
					OnResetButtonClick ();
				}
				//save the dictionary...
				SaveDataBase (EgoCrushIDictionaryRoot);
				SaveDataBase1 (EgoCrushIDictionaryRoot1);
				ItemPurchased ();
			} else if (gameManager.isFreeVersion) {
				shoppopmsg.Text="You dont have enough\n Gems to purchase !\n\n Wanna Get Some ?\n Please Visit Shop!";
				gameManager.iswardrobeactive=true;			
				shoppopup.SetActive(true);	
									
				

			} else {
				popup1text.Text = "You dont have enough\n Gems to purchase !\n\n Wanna Get Some ?\n Play and get Gems!";
				popup1.SetActive (true);	
			}
			
		} else {
			
			popup1text.Text = "Please Select atleast\n one item for purchase";
			popup1.SetActive (true);
			
		}
		
		
	}
	
	/// <summary>
	/// Serializes the given root, stores it and flushes PlayerPrefs, then reparses so the root and
	/// EgoCrushDic1 point at fresh objects.
	/// </summary>
	public void SaveDataBase1 (IDictionary newDictionary)
	{
		EgoCrushname1 = Json.Serialize (newDictionary);		
		PlayerPrefs.SetString ("ECDatabase", EgoCrushname1);
		PlayerPrefs.Save ();		
		EgoCrushIDictionaryRoot1 = Json.Deserialize (EgoCrushname1) as IDictionary;	
		EgoCrushDic1 = EgoCrushIDictionaryRoot1 ["EgoCrushData"] as IDictionary;
	}
	
	/// <summary>
	/// Reassigns the root and EgoCrushDic but not ECWardrobeMasks or ECWardrobeSuits, which keep
	/// referring to the objects from before the save until GetDictionaryDetails runs again.
	/// </summary>
	public void SaveDataBase (IDictionary newDictionary)
	{
		EgoCrushname = Json.Serialize (newDictionary);		
		PlayerPrefs.SetString ("ECWardrobe", EgoCrushname);
		PlayerPrefs.Save ();		
		EgoCrushIDictionaryRoot = Json.Deserialize (EgoCrushname) as IDictionary;
		
		EgoCrushDic = EgoCrushIDictionaryRoot ["Wardrobe"] as IDictionary;
	}
	
	
	
	/// <summary>
	/// Hides whichever overlay sprites have been looked up and sets all ids and prices to 0,
	/// meaning nothing is selected. It also returns the purchase button to its USE state at (-21,
	/// 0, -12), with the glow on and the shake running.
	/// </summary>
	private void OnResetButtonClick ()
	{
		
		if (Malesuits != null) {
			
			Malesuits.gameObject.renderer.enabled = false;
		}
		
		
		if (Malemask != null) {
			
			Malemask.gameObject.renderer.enabled = false;
		}
		
		
		if (Femalesuits != null) {
			
			Femalesuits.gameObject.renderer.enabled = false;
		}

		if (Femalemask != null) {
			
			Femalemask.gameObject.renderer.enabled = false;
		}
		
		gameManager.suitid = 0;
		gameManager.maskid = 0;
		gameManager.maskvalue = 0;
		gameManager.suitvalue = 0;
		Purchasefont.transform.localPosition = new Vector3 (-21, 0, -12);
		Purchasefont.Text = "USE";
		glowimage.SetActive(true);
		iTween.ShakePosition (Purchasefont.transform.parent.gameObject, iTween.Hash ("amount", new Vector3 (5f, 5f, 5f), "islocal", false, "time", 1.0f, "delay", 1.0f, "looptype", "loop"));
		
	}
	
	/// <summary>
	/// Uses the same eight bands as OnscrollWardrobe to set typeofcharacter; an offset outside them
	/// leaves the previous value.
	/// </summary>
	private void OnSelectButtonClick ()
	{

		contenlength = scrollobj.contentContainer.transform.localPosition;
		Debug.Log ("the contentlength of characterscroll is :" + contenlength.x);
		
		if (contenlength.x <= 1 && contenlength.x >= -339) //1
		{
			gameManager.typeofcharacter = 1;
			
		} else if (contenlength.x <= -339 && contenlength.x >= -699) //2
		{
			gameManager.typeofcharacter = 2;
		} else if (contenlength.x <= -699 && contenlength.x >= -1049) //3
		{
			gameManager.typeofcharacter = 3;
		} else if (contenlength.x <= -1049 && contenlength.x >= -1399) //4
		{
			gameManager.typeofcharacter = 4;
		} else if (contenlength.x <= -1399 && contenlength.x >= -1749) //5
		{
			gameManager.typeofcharacter = 5;
		} else if (contenlength.x <= -1749 && contenlength.x >= -2099) //6
		{
			gameManager.typeofcharacter = 6;
		} else if (contenlength.x <= -2099 && contenlength.x >= -2449) //7
		{
			gameManager.typeofcharacter = 7;
		} else if (contenlength.x <= -2449 && contenlength.x >= -2799) //8
		{
			gameManager.typeofcharacter = 8;
		}
	
	}
	
	/// <summary>
	/// Lerps the SpriteRenderer alpha from 1 to 0 over time seconds of tk2dUITime, then forces 0.
	/// With time 0.5, at i = 0.25 the alpha is 0.5. The object needs a SpriteRenderer, and time
	/// must be positive; with zero the loop never runs and bgSprite is still null at the final
	/// assignment.
	/// </summary>
	IEnumerator transparentspritefadout (float time, GameObject aSprGameObject)
	{
		SpriteRenderer bgSprite = null;
		float i = 0.0f;
		while (i < time) {
			float nt = Mathf.Clamp01 (i / time);
			float colorVal = Mathf.Lerp (1f, 0.0f, nt);
			bgSprite = aSprGameObject.GetComponent<SpriteRenderer> ();
			bgSprite.color = new Color (bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, colorVal);
			yield return null;
			i += tk2dUITime.deltaTime;
		}
		bgSprite.color = new Color (bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, 0f);
	}
	/// <summary>
	/// Mirror of the fade-out, from alpha 0 to 1, ending at exactly 1, with the same SpriteRenderer
	/// and positive-time requirements.
	/// </summary>
	IEnumerator transparentspritefadin (float time, GameObject aSprGameObject)
	{
		SpriteRenderer bgSprite = null;
		float i = 0.0f;
		while (i < time) {
			float nt = Mathf.Clamp01 (i / time);
			float colorVal = Mathf.Lerp (0.0f, 1f, nt);
			bgSprite = aSprGameObject.GetComponent<SpriteRenderer> ();
			bgSprite.color = new Color (bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, colorVal);
			yield return null;
			i += tk2dUITime.deltaTime;
		}
		bgSprite.color = new Color (bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, 1f);
	}
	
	private void OnSelectcharcterbuttonClick ()
	{

		// No oncompletetarget is given, so iTween sends active1 to the moved object, which is this
		// panel.
		iTween.MoveTo (gameObject, iTween.Hash ("y", 850, "time", 0.25
		, "easeType", "linear", "oncomplete", "active1"));
	}
	
	/// <summary>
	/// Shows the home screen and fades the background over 1.5 s. It then slides home to y = 0 and
	/// this panel to y = -850; both completions hide this panel, through activehome and active1.
	/// </summary>
	private void OnBackButtonClick ()
	{

		Homescreen.SetActive (true);
		StartCoroutine (transparentspritefadout (1.5f, wardrobebackground));
		iTween.Stop(Purchasefont.transform.parent.gameObject);
		iTween.MoveTo (Homescreen, iTween.Hash ("y", 0, "time", 0.25, "easeType", "linear", "oncomplete", "activehome", "oncompletetarget", gameObject));
		iTween.MoveTo (gameObject, iTween.Hash ("y", -850, "time", 0.25, "easeType", "linear", "oncomplete", "active1", "oncompletetarget", gameObject));
	}
	
	/// <summary>
	/// Clears iswardrobeactive so the next OnEnable slides the panel in again, and parks it at y =
	/// -800 with the scroll reset to charpos.
	/// </summary>
	void activehome ()
	{
		scrollobj.contentContainer.transform.localPosition = charpos;
		gameObject.SetActive (false);
		gameManager.iswardrobeactive = false;
		wardrobebackground.SetActive (false);
		transform.localPosition = new Vector3 (0f, -800f, transform.localPosition.z);
		
	}
	
	/// <summary>
	/// Runs once the panel is in place. The item buttons are active by now, so GameObject.Find
	/// inside ItemPurchased can reach them.
	/// </summary>
	void bgactive ()
	{
	
		wardrobebackground.SetActive (true);
		StartCoroutine (transparentspritefadin (fadetime, wardrobebackground));
		ItemPurchased ();
		
	}
	
	/// <summary>
	/// Restores the world position captured in OnEnable so the panel reopens where it started.
	/// </summary>
	void active1 ()
	{
		
		transback.SetActive (false);
		gameObject.transform.position = pos;
		gameObject.SetActive (false);
	}
	

	
}
