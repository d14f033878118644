/*
 * Shows an in-app purchase popup that slides in over a fading backdrop, sends the chosen product
 * to OpenIAB, and on success writes unlock flags into a JSON save kept in PlayerPrefs. OnEnable
 * subscribes to the OpenIAB billing events, loads the save into static dictionaries and starts the
 * fade and slide, and OnDisable removes the same handlers. Start maps the SKU and initialises
 * OpenIAB. A purchase success event flows through InPurchaseDone, which updates the data
 * dictionary and shared game-manager flags, and then SaveDataBase writes the root out and parses
 * it again. Closing slides the popup away, then either starts the timer or sets the level-shake
 * flag before showing the game-over screen.
 */
using UnityEngine;
using System.Collections;
using OnePF;
using System.Collections.Generic;

public class LevelPurchageScript : MonoBehaviour
{
    const string SKU = "sku";
    public GameObject loadtime;
    public GameObject transback;
    public GameObject gameoverScreen;
    public GameObject popup;
    public EasyFontTextMesh PopupText;
    public GameObject timer;
    /// <summary>
    /// The parsed JSON root. EgoCrushDic is its "EgoCrushData" child held by reference, so writes
    /// made through EgoCrushDic are part of the root that SaveDataBase serialises. These fields are
    /// static, so every instance shares them.
    /// </summary>
    private static System.Collections.IDictionary EgoCrushIDictionaryRoot;
    /// <summary>
    /// Holds the JSON text last read from or written to PlayerPrefs under "ECDatabase".
    /// </summary>
    private static string EgoCrushname;
    private static System.Collections.IDictionary EgoCrushDic;
    private static System.Collections.IDictionary levelnodic;
    private bool removeads, levelunlockpack, mdpack, ceopack, fullgame;
    private int levelValue_purchase;
    private string roundno_purchase;
    private int RoundNumber_purchase, RoundValue_purchase;
    /// <summary>
    /// Filled from the "levelnumber" entry in GetDictionaryDetails.
    /// </summary>
    int UnlockedLevelNumber;
    private bool _isInitialized;
    float fadetime = 0.5f;
    private SingletonClass gameManager = SingletonClass.GetInstance();
    /// <summary>
    /// Starts true. CheckLevel5isUnlocker sets it false when level5 round3 reads "false", and
    /// ClosepopScene only considers the timer while it is false.
    /// </summary>
    private bool Levelcheck = true;
    private string _label = string.Empty;

    private void OnEnable()
    {
        // Each handler added here is removed in OnDisable, so re-enabling the popup does not
        // subscribe a second time and a hidden popup stops receiving billing callbacks.
        OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
        GetDictionaryDetails();
        // The backdrop is shown and then faded from alpha 0 to 1 over fadetime (0.5 s) by the
        // coroutine below.
        transback.SetActive(true);
        popup.SetActive(false);
        GetDictionaryDetails();
        gameManager.isfromPurchage = true;
        StartCoroutine(transparentspritefadin(fadetime, transback));
        // Slides the popup to y = 0 over 0.25 s. OnClickCancle later moves it back up to y = 1100.
        iTween.MoveTo(gameObject, iTween.Hash("y", 0,
            "time", .25, "easeType", "linear"));
    }

    private void OnDisable()
    {
        OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    private void Start()
    {
        // The same "sku" name is mapped for both the Google and Amazon stores. The buy methods
        // below pass full product ids instead.
        OpenIAB.mapSku(SKU, OpenIAB_Android.STORE_GOOGLE, SKU);
        OpenIAB.mapSku(SKU, OpenIAB_Android.STORE_AMAZON, SKU);
        initPurchase();
    }

    private void initPurchase()
    {
        string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        Options opt = new Options();
        // Both timeouts are twice the library defaults. Inventory checking is off and the verify
        // mode is set to skip.
        opt.checkInventoryTimeoutMs = Options.INVENTORY_CHECK_TIMEOUT_MS * 2;
        opt.discoveryTimeoutMs = Options.DISCOVER_TIMEOUT_MS * 2;
        opt.checkInventory = false;
        opt.verifyMode = OptionsVerifyMode.VERIFY_SKIP;
        // The preferred and available store lists both contain only the Google store.
        opt.prefferedStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE };
        opt.availableStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE };
        opt.storeKeys = new Dictionary<string, string> { { OpenIAB_Android.STORE_GOOGLE, key } };
        opt.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
        OpenIAB.init(opt);
    }

    /// <summary>
    /// Each frame sets alpha to t/time while keeping the RGB values; with time 0.5 and t 0.25 that
    /// gives 0.5. Because t advances after the yield, the loop ends before alpha reaches 1, so the
    /// final line pins it at exactly 1.
    /// </summary>
    IEnumerator transparentspritefadin(float time, GameObject aSprGameObject)
    {
        SpriteRenderer bgSprite = null;
        float t = 0.0f;
        while (t < time)
        {
            float nt = Mathf.Clamp01(t / time);
            float colorVal = Mathf.Lerp(0f, 1f, nt);
            bgSprite = aSprGameObject.GetComponent<SpriteRenderer>();
            bgSprite.color = new Color(bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, colorVal);
            yield return null;
            t += tk2dUITime.deltaTime;
        }
        bgSprite.color = new Color(bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, 1f);
    }

    /// <summary>
    /// Clears the isfromPurchage flag that OnEnable set, then slides up to y = 1100 and calls
    /// ClosepopScene on this object when the tween completes.
    /// </summary>
    private void OnClickCancle()
    {
        gameManager.isfromPurchage = false;
        iTween.MoveTo(gameObject, iTween.Hash("y", 1100, "time", .25,
            "easeType", "linear", "oncomplete", "ClosepopScene", "oncompletetarget", gameObject));
    }

    private void CheckLevel5isUnlocker()
    {
        levelnodic = EgoCrushDic["level5"] as System.Collections.IDictionary;
        // bool.Parse throws for any string other than "true" or "false" (case and surrounding
        // white space ignored), so the save must hold one of those for level5 round3.
        bool trLvl = bool.Parse((string)levelnodic["round3"]);
        Debug.Log("The LEvel Five is Cleared" + levelnodic["round3"]);
        if (!trLvl)
        {
            Debug.Log("LEVEl Five Is Cleard");
            Levelcheck = false;
        }
        else
        {
            Levelcheck = true;
        }
    }

    void ClosepopScene()
    {
        loadtime.SetActive(false);
        CheckLevel5isUnlocker();
        Debug.Log("We are inside CLosepopupScene of PurchasePopup");
        Debug.Log("We are inside isLevel2Cleard" + gameManager.isLevel2Cleard);
        // Trace: round3 "false", level 2 cleared, the scene is "TrainingRoom" and no pack bought,
        // so the timer starts. The TimerStart guard means it is activated only once. After any
        // pack purchase, isPurchageAllLevels is true and the level-shake branch runs instead.
        if (!Levelcheck
            && gameManager.isLevel2Cleard && Application.loadedLevelName == "TrainingRoom" && !gameManager.isPurchageAllLevels)
        {
            if (!gameManager.TimerStart)
            {
                Debug.Log("We are calling Timer@@@@!!!!");
                timer.SetActive(true);
                gameManager.TimerStart = true;
            }
        }
        else
        {
            gameManager.isLevelShake = true;
        }
        // Hides both the backdrop and the popup, then brings up the game-over screen.
        transback.SetActive(false);
        gameObject.SetActive(false);
        gameoverScreen.SetActive(true);
    }

    /// <summary>
    /// The mirror of the fade-in: alpha is 1 − t/time each frame and is pinned at 0 after the loop.
    /// </summary>
    IEnumerator transparentspritefadout(float time, GameObject aSprGameObject)
    {
        SpriteRenderer bgSprite = null;
        float t = 0.0f;
        while (t < time)
        {
            Debug.Log("the sprite is:" + bgSprite);
            float nt = Mathf.Clamp01(t / time);
            float colorVal = Mathf.Lerp(1f, 0f, nt);
            bgSprite = aSprGameObject.GetComponent<SpriteRenderer>();
            bgSprite.color = new Color(bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, colorVal);
            yield return null;
            t += tk2dUITime.deltaTime;
        }
        bgSprite.color = new Color(bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, 0f);
    }

    private void OnClickBUY_RemoveAds()
    {
        // Shows the loading overlay before the store request. InPurchaseDone hides it on success,
        // and FailedTransaction also hides it.
        loadtime.SetActive(true);
        OpenIAB.purchaseProduct("com.elbelor.egocrushlite.removeads", string.Empty);
    }

    private void OnClickBUY_LevelUnlockPack()
    {
        loadtime.SetActive(true);
        OpenIAB.purchaseProduct("com.elbelor.egocrushlite.levelunlockpack", string.Empty);
    }

    private void OnClickBUY_MDPack()
    {
        loadtime.SetActive(true);
        OpenIAB.purchaseProduct("com.elbelor.egocrushlite.mdpack", string.Empty);
    }

    private void OnClickBUY_CEOPack()
    {
        loadtime.SetActive(true);
        OpenIAB.purchaseProduct("com.elbelor.egocrushlite.ceopack", string.Empty);
    }

    private void OnClickBUY_FullGame()
    {
        loadtime.SetActive(true);
        OpenIAB.purchaseProduct("com.elbelor.egocrushlite.fullgame", string.Empty);
    }

    /// <summary>
    /// Matches the product id that came back from the store. Each pack branch sets its own flag and
    /// "removeads" to the string "true", which GetDictionaryDetails later reads with bool.Parse. It
    /// sets unLockLevels to 5, 8, 9 or 10 for the level-unlock, md, ceo or full pack, sets
    /// isPurchageAllLevels, and tears down the ads.
    /// </summary>
    private void InPurchaseDone(string value)
    {
        loadtime.SetActive(false);
        print("PURChased Successfully");
        if (value.Equals("com.elbelor.egocrushlite.removeads"))
        {
            print("You have Purchased" + value);
            // The key must already hold a value in the loaded JSON. Otherwise this branch leaves
            // both the flag and the ad state unchanged.
            if (EgoCrushDic["removeads"] != null)
            {
                print("You are inside the Remove Ads");
                EgoCrushDic["removeads"] = "true";
                // Destroys the banner if one exists, disables the ad component found on
                // tk2dCamera, marks the game ad-free and hides the full-screen ad.
                GoogleMobileAdsDemoScript googlescript = GameObject.Find("tk2dCamera").GetComponent("GoogleMobileAdsDemoScript") as GoogleMobileAdsDemoScript;
                if (gameManager.bannerView != null) { gameManager.bannerView.Destroy(); }
                if (googlescript != null)
                    googlescript.enabled = false;
                gameManager.IsAdfree = true;
                gameManager.googleAdfullScript.HideFullScreenAd();
            }
        }
        if (value.Equals("com.elbelor.egocrushlite.levelunlockpack"))
        {
            print("You have Purchased" + value);
            if (EgoCrushDic["levelunlockpack"] != null)
            {
                print("You are inside the levelunlockpack");
                EgoCrushDic["levelunlockpack"] = "true";
                EgoCrushDic["removeads"] = "true";
                gameManager.unLockLevels = 5;
                gameManager.isPurchageAllLevels = true;
                GoogleMobileAdsDemoScript googlescript = GameObject.Find("tk2dCamera").GetComponent("GoogleMobileAdsDemoScript") as GoogleMobileAdsDemoScript;
                if (gameManager.bannerView != null) { gameManager.bannerView.Destroy(); }
                if (googlescript != null)
                    googlescript.enabled = false;
                gameManager.IsAdfree = true;
                gameManager.googleAdfullScript.HideFullScreenAd();
            }
        }
        if (value.Equals("com.elbelor.egocrushlite.mdpack"))
        {
            print("You have Purchased" + value);
            if (EgoCrushDic["mdpack"] != null)
            {
                print("You are inside the mdpack");
                EgoCrushDic["mdpack"] = "true";
                EgoCrushDic["removeads"] = "true";
                gameManager.unLockLevels = 8;
                gameManager.isPurchageAllLevels = true;
                GoogleMobileAdsDemoScript googlescript = GameObject.Find("tk2dCamera").GetComponent("GoogleMobileAdsDemoScript") as GoogleMobileAdsDemoScript;
                if (gameManager.bannerView != null) { gameManager.bannerView.Destroy(); }
                if (googlescript != null)
                    googlescript.enabled = false;
                gameManager.IsAdfree = true;
                gameManager.googleAdfullScript.HideFullScreenAd();
            }
        }
        if (value.Equals("com.elbelor.egocrushlite.ceopack"))
        {
            print("You have Purchased" + value);
            if (EgoCrushDic["ceopack"] != null)
            {
                print("You are inside the ceopack");
                EgoCrushDic["ceopack"] = "true";
                EgoCrushDic["removeads"] = "true";
                gameManager.unLockLevels = 9;
                gameManager.isPurchageAllLevels = true;
                GoogleMobileAdsDemoScript googlescript = GameObject.Find("tk2dCamera").GetComponent("GoogleMobileAdsDemoScript") as GoogleMobileAdsDemoScript;
                if (gameManager.bannerView != null) { gameManager.bannerView.Destroy(); }
                if (googlescript != null)
                    googlescript.enabled = false;
                gameManager.IsAdfree = true;
                gameManager.googleAdfullScript.HideFullScreenAd();
            }
        }
        if (value.Equals("com.elbelor.egocrushlite.fullgame"))
        {
            print("You have Purchased" + value);
            if (EgoCrushDic["fullgame"] != null)
            {
                print("You are inside the fullgame");
                EgoCrushDic["fullgame"] = "true";
                EgoCrushDic["removeads"] = "true";
                gameManager.unLockLevels = 10;
                gameManager.isPurchageAllLevels = true;
                GoogleMobileAdsDemoScript googlescript = GameObject.Find("tk2dCamera").GetComponent("GoogleMobileAdsDemoScript") as GoogleMobileAdsDemoScript;
                if (gameManager.bannerView != null) { gameManager.bannerView.Destroy(); }
                if (googlescript != null)
                    googlescript.enabled = false;
                gameManager.IsAdfree = true;
                gameManager.googleAdfullScript.HideFullScreenAd();
            }
        }
        // Runs after every branch, including when no id matched, so the root is always
        // re-serialised and stored.
        SaveDataBase(EgoCrushIDictionaryRoot);
    }

    private void purchaseSucceededEvent(Purchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase.Sku);
        // Purchase.Sku carries the product id given to purchaseProduct, which is the string
        // InPurchaseDone compares against.
        InPurchaseDone(purchase.Sku);
    }

    private void billingSupportedEvent()
    {
        Debug.Log("billingSupportedEvent");
    }

    private void billingNotSupportedEvent(string error)
    {
        Debug.Log("billingNotSupportedEvent: " + error);
    }

    private void queryInventorySucceededEvent(Inventory inventory)
    {
        Debug.Log("queryInventorySucceededEvent: " + inventory);
    }

    private void queryInventoryFailedEvent(string error)
    {
        Debug.Log("queryInventoryFailedEvent: " + error);
    }

    private void OnPurchaseSucceded(Purchase purchase)
    {
        MonoBehaviour.print("OnPurchaseSucceded ->>>  " + purchase.Sku);
        // Consuming a purchase lets a consumable product be bought again. The result arrives in
        // consumePurchaseSucceededEvent or consumePurchaseFailedEvent.
        OpenIAB.consumeProduct(purchase);
    }

    private void purchaseFailedEvent(int errorCode, string errorMessage)
    {
        Debug.Log("purchaseFailedEvent: " + errorMessage);
    }

    private void consumePurchaseSucceededEvent(Purchase purchase)
    {
        MonoBehaviour.print("consumePurchaseSucceededEvent ->>>  " + purchase.Sku);
    }

    private void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);
        // Keeps the text of the most recent consume error.
        _label = "Consume Failed: " + error;
    }

    void FailedTransaction()
    {
        loadtime.SetActive(false);
        // Hides the overlay and writes the current root back to PlayerPrefs.
        SaveDataBase(EgoCrushIDictionaryRoot);
    }

    public void GetDictionaryDetails()
    {
        // On the first run the bundled TextAsset seeds PlayerPrefs. After that the saved string is
        // used, so purchases written by SaveDataBase survive restarts.
        if (PlayerPrefs.HasKey("ECDatabase"))
        {
            EgoCrushname = PlayerPrefs.GetString("ECDatabase");
        }
        else
        {
            var textAsset = (Resources.Load("GameDetails/EgoCrushDatabase") as TextAsset);
            EgoCrushname = textAsset.text;
            PlayerPrefs.SetString("ECDatabase", EgoCrushname);
        }
        EgoCrushIDictionaryRoot = MiniJSONEgoCrush.Json.Deserialize(EgoCrushname) as IDictionary;
        EgoCrushDic = EgoCrushIDictionaryRoot["EgoCrushData"] as IDictionary;
        if (EgoCrushDic["levelnumber"] != null)
        {
            // The value is stored as a string, so "3" parses to 3. A non-numeric string throws.
            UnlockedLevelNumber = int.Parse((string)EgoCrushDic["levelnumber"]);
        }
        if (EgoCrushDic["removeads"] != null)
        {
            // Sets IsAdfree from the stored "true"/"false" string.
            gameManager.IsAdfree = bool.Parse((string)EgoCrushDic["removeads"]);
        }
    }

    public void SaveDataBase(IDictionary newDictionary)
    {
        // Serialises, stores and flushes with PlayerPrefs.Save, then parses the saved text again.
        // This leaves the static fields pointing at a fresh tree that matches storage, while
        // references taken earlier, such as levelnodic, still point at the old objects.
        EgoCrushname = MiniJSONEgoCrush.Json.Serialize(newDictionary);
        PlayerPrefs.SetString("ECDatabase", EgoCrushname);
        PlayerPrefs.Save();
        EgoCrushIDictionaryRoot = MiniJSONEgoCrush.Json.Deserialize(EgoCrushname) as IDictionary;
        EgoCrushDic = EgoCrushIDictionaryRoot["EgoCrushData"] as IDictionary;
        MonoBehaviour.print("Saved Data Base ");
    }

    public void RestorePurchasedProduct()
    {
        print(" restore Product called");
        CheckNetConnection();
        // The connectivity request starts first. The overlay shown here is hidden by
        // callCheckRestoreProduct only when the request fails.
        loadtime.SetActive(true);
    }

    void CheckNetConnection()
    {
        string url = @"http://www.google.com";
        WWW www = new WWW(url);
        StartCoroutine(callCheckRestoreProduct(www));
    }

    IEnumerator callCheckRestoreProduct(WWW www)
    {
        // Waits for the request to finish. A null error is taken as a working connection, and only
        // then does the restore run. Otherwise the user sees the popup message.
        yield return www;
        if (www.error == null)
        {
            SingletonClass.RestoreProduct();
        }
        else
        {
            loadtime.SetActive(false);
            popup.SetActive(true);
            PopupText.Text = "Please Check Your\n Internet Connection!";
        }
    }
}
