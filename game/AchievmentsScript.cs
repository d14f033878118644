/*
 * Unlocks one-time achievements kept as JSON in PlayerPrefs under the "ECAchivement" key, copying
 * the bundled AchievementsData text there when the key is absent. AchievementUpdate reloads and
 * parses that JSON on each call, sets the named entry's "isachieved" to "true" if it is not
 * already, writes the whole tree back, saves, and then shows the popup. The popup runs as a chain
 * of iTween moves linked by oncomplete callbacks, ShowAchievementPopup to DisableAchipopup to
 * Deactiveachipopup, moving this GameObject between the Y values supplied by SingletonClass.
 */
using UnityEngine;
using System.Collections;
using MiniJSONEgoCrush;
using System;


public class AchievmentsScript : MonoBehaviour
{

    public GameObject AchievementPopup;

    public GameObject AchiveDiscripObj;
    EasyFontTextMesh achiveDiscrip;

    /// <summary>
    /// Supplies Achievement_Min_Y and Achievement_Max_Y, the two Y positions the popup tween moves
    /// between.
    /// </summary>
    private SingletonClass gameManager = SingletonClass.GetInstance();

    /* Achievment bool list*/

    private bool winmangerLevel;
    private bool winGMR2;
    private bool winVPR2;
    private bool winSVPR3;
    private bool winDirectorR2;
    private bool winCOOLevel;
    private bool winBODR1;
    private bool winMDr3;
    private bool winCEOLevel;
    private bool winChairmanLevel;

   public enum Achievements
    {
        WinManager,
        WinGenralManager,
        WinVicePresident,
        WinSenVicePresident,
        WinCEO,
        WinCOO,
        WinChairman,
        WinBOD,
        WinDirector,
        WinMD,
        Collect100Doller,
        Collect1000Doller,
        Collect10000Doller,
        CollectPinkCheque,
        CollectYellowCheque,
        CollectGreenCheque,
        UseLifeOnce,
        UseLifeTwice,
        PurchaseLife,
        JumpAndPowerKick,
        JumpAndPowerPunch,
        HitwithProp,
        HitwithLaptop,
        HitwithBurger,
        HitwithPizza,
        HitwithBranch,
        HitwithMug,
        HitwithBooks,
        HitwithPot
    }


    private int collectedMoneyInOneLevel;
    private int collectedmoney;
    private bool collectedPinkChecque;
    private bool collectedYellowChecque;
    private bool collectedGreenChecque;

    private int lifeused;
    private bool lifePurchaged;
    private bool jumpPowerKick;
    private bool jumpPowerPunch;
    private bool crunchPowerKick;
    private bool hitWithProp;
    private bool hitWithLapy;
    private bool hitWithBurger;
    private bool hitWithPizza;
    private bool hitWithMug;
    private bool hitWithBook;
    private bool hitWithPot;



    System.Collections.IDictionary EgoCrushIDictionaryRoot;

    // Use this for initialization
    void Start()
    {
        string text;

        // After the first run the stored copy is read instead of the resource, so achievements
        // unlocked earlier stay unlocked.
        if (PlayerPrefs.HasKey("ECAchivement"))
        {
            text = PlayerPrefs.GetString("ECAchivement");
        }
        else
        {

            TextAsset textasset = Resources.Load("GameDetails/AchievementsData") as TextAsset;
            text = textasset.text;

            PlayerPrefs.SetString("ECAchivement", text);
        }

        // JSON Deserialization
        System.Collections.IDictionary Dictionary = Json.Deserialize(text) as System.Collections.IDictionary;
       
        

        // Keeps this object alive across scene loads, so any scene can reach it to unlock
        // achievements.
        DontDestroyOnLoad(this);


    }

    // Update is called once per frame
    void Update()
    {

    }




    /* Update acheivevment Parameter*/

    public void AchievementUpdate(string AchievementName)
    {
        Debug.Log(" AchievementUpdate ->> "+ AchievementName);
        string text;
        if (PlayerPrefs.HasKey("ECAchivement"))
        {
            text = PlayerPrefs.GetString("ECAchivement");
        }
        else
        {

            TextAsset textasset = Resources.Load("GameDetails/AchievementsData") as TextAsset;
            text = textasset.text;

            PlayerPrefs.SetString("ECAchivement", text);
        }
        // JSON Deserialization
        EgoCrushIDictionaryRoot = Json.Deserialize(text) as System.Collections.IDictionary;


        System.Collections.IDictionary EgoCrushAchievementObjects = EgoCrushIDictionaryRoot["Achievements"] as System.Collections.IDictionary;
        // AchievementName must match a key under "Achievements"; otherwise achievement is null and
        // the Contains call below throws.
        System.Collections.IDictionary achievement = EgoCrushAchievementObjects[AchievementName] as System.Collections.IDictionary;


        if (achievement.Contains("isachieved"))
        {


            // Only the string "true" counts as done, so a first WinManager call unlocks it and
            // shows the popup, while a second call does nothing.
            if (!achievement["isachieved"].ToString().Equals("true"))
            {
                /* change Achievement */

                achievement["isachieved"] = "true";

                // achievement is the same dictionary object held inside the root, so serializing
                // the root includes the new flag.
                string Json_Updated = Json.Serialize(EgoCrushIDictionaryRoot);

                PlayerPrefs.SetString("ECAchivement", Json_Updated);
                // The description label is optional; when it is set, it is filled before the popup
                // appears.
                if(AchiveDiscripObj != null)
                {
                    achiveDiscrip = AchiveDiscripObj.GetComponent<EasyFontTextMesh>();
                    achiveDiscrip.Text = (string)achievement["Discription"];
                }
                
                PlayerPrefs.Save();

                ShowAchievementPopup();
            }

        }

    }

    void ShowAchievementPopup()
    {
        AchievementPopup.SetActive(true);
        // Waits 1.5 s, then slides to Achievement_Min_Y over 0.25 s, then calls DisableAchipopup.
        iTween.MoveTo(gameObject, iTween.Hash("y", gameManager.Achievement_Min_Y, "delay", 1.50, "time", 0.25, "easeType", "linear", "oncomplete", "DisableAchipopup", "oncompletetarget", gameObject));
    }
    void DisableAchipopup()
    {
        // Holds the popup for 2.5 s, then slides back to Achievement_Max_Y, then calls
        // Deactiveachipopup.
        iTween.MoveTo(gameObject, iTween.Hash("y", gameManager.Achievement_Max_Y, "delay", 2.50, "time", 0.25, "easeType", "linear", "oncomplete", "Deactiveachipopup", "oncompletetarget", gameObject));
    }

    void Deactiveachipopup()
    {
        // Last step of the tween chain; it hides the popup until the next unlock.
        AchievementPopup.SetActive(false);
    }



}
