/*
 * Runs the settings panel. On enable it reloads the shared JSON save data, reads the music and
 * sound volumes from PlayerPrefs with 0.5 as the default, and slides the panel to y = 270. When
 * the slide ends, bgactive places each slider thumb at volume × 220 and sets both progress bars.
 * The scroll handlers write each volume back to PlayerPrefs as it changes, and the OK button saves
 * the database and slides the panel away.
 */
using UnityEngine;
using System.Collections;
using MiniJSONEgoCrush;

public class UISettingManager : MonoBehaviour {

	public GameObject HomeScreen, transback;
    public tk2dUIProgressBar musicbar;
    public tk2dUIProgressBar soundbar;
    public tk2dUIScrollbar settings;
    Vector3 pos;
	float fadetime=0.3f;
	static IDictionary EgoCrushIDictionaryRoot = null;
	//fetching name from playerpref or localStroage
	static string EgoCrushname=null;
	static IDictionary EgoCrushDic=null;
    float Musicvalue, Soundvalue;
    public GameObject thumbnailMusic;
    public GameObject thumbnailSound;
    float thumbnailMusicvalue, thumbnailSoundvalue;
    public AudioSource audio;
    void Start()
    {
        Debug.Log("the thumbnail posistion is--->>" + thumbnailMusic.transform.localPosition);
        Debug.Log("the volume is "+ musicbar.Value);
    }
	void OnEnable () 
	{
		transback.SetActive(true);
        GetDictionaryDetails();
        GetSounddetails();
        // The thumb x position is the volume scaled to 220 units, so a volume of 0.5 puts the
        // thumb at 110.
        thumbnailMusicvalue = Musicvalue * 220;
        thumbnailSoundvalue = Soundvalue * 220;
        Debug.Log("the volume is " + Soundvalue);
       
        Debug.Log("the thumbnail value is---->>>" + thumbnailSoundvalue);
		pos=gameObject.transform.position;
		iTween.MoveTo(gameObject,iTween.Hash("y",270,"time",.3,"easeType","linear", "oncomplete", "bgactive"));
		

	}
    /// <summary>
    /// Missing keys are created with 0.5. Only the sound default is also pushed to UFE; in this
    /// class, the music volume reaches the AudioSource only through OnMusicScroll.
    /// </summary>
    private void GetSounddetails()
    {
        if (PlayerPrefs.HasKey("Music"))
        {
            Musicvalue = PlayerPrefs.GetFloat("Music");
        }
        else
        {
            PlayerPrefs.SetFloat("Music", 0.5f);
            Musicvalue = 0.5f;
        }
        if (PlayerPrefs.HasKey("Sound"))
        {
            Soundvalue = PlayerPrefs.GetFloat("Sound");
        }
        else
        {
            PlayerPrefs.SetFloat("Sound", 0.5f);
            Soundvalue = 0.5f;
            UFE.SetVolume(0.5f);
        }
        Debug.Log("The Sound Value is " + PlayerPrefs.GetFloat("Sound"));
    }
    /// <summary>
    /// Runs as the slide-in tween's callback, so thumbs and bars are set after the panel reaches
    /// its place rather than while it moves.
    /// </summary>
    private void bgactive()
    {
        thumbnailMusic.transform.localPosition = new Vector3(thumbnailMusicvalue, thumbnailMusic.transform.localPosition.y, thumbnailMusic.transform.localPosition.z);
        thumbnailSound.transform.localPosition = new Vector3(thumbnailSoundvalue, thumbnailSound.transform.localPosition.y, thumbnailSound.transform.localPosition.z);
        musicbar.Value = Musicvalue;
        soundbar.Value = Soundvalue;
    }
    /// <summary>
    /// Applies the music bar value to the AudioSource and saves it at once, so the setting persists
    /// even if the panel is left without pressing OK.
    /// </summary>
    private void OnMusicScroll()
    {
        audio.volume = musicbar.Value;
		PlayerPrefs.SetFloat("Music",musicbar.Value);
		PlayerPrefs.Save();
    }
    /// <summary>
    /// The stored value is read back from PlayerPrefs before it is passed to UFE, so UFE gets the
    /// same number that was saved.
    /// </summary>
    private void OnSoundScroll()
    {
		PlayerPrefs.SetFloat("Sound",soundbar.Value);
		Debug.Log("The Sound Value is "+PlayerPrefs.GetFloat("Sound"));
		PlayerPrefs.Save();
		UFE.SetVolume(PlayerPrefs.GetFloat("Sound"));

    }

	/// <summary>
	/// Same load as in the level-select panel: use the PlayerPrefs copy or seed it from the bundled
	/// JSON asset. The root and its "EgoCrushData" section are then kept in static fields.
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
		}
		//We get the root key from the dictionary
        EgoCrushIDictionaryRoot = Json.Deserialize(EgoCrushname) as IDictionary;
		//We get the details of the player from the dictionary
        EgoCrushDic = EgoCrushIDictionaryRoot["EgoCrushData"] as IDictionary;
	}

	/// <summary>
	/// Brings the home screen back to y = 0 and sends this panel to y = -850 while the backdrop
	/// fades. The panel's own tween ends in active1, which hides the panel and the backdrop.
	/// </summary>
	private void Ok_button()
    {
		HomeScreen.SetActive(true);
		StartCoroutine (transparentspritefadout(1.5f, transback));
    	SaveDataBase(EgoCrushIDictionaryRoot);
        iTween.MoveTo(HomeScreen, iTween.Hash("y", 0, "time", .25, "easeType", "linear", "oncomplete", "activehome"));
        iTween.MoveTo(gameObject, iTween.Hash("y", -850, "time", .25, "easeType", "linear", "oncomplete", "active1"));
    }
    private void activehome()
    {
        gameObject.SetActive(false);
		transback.SetActive(false);
    }
	
	
	/// <summary>
	/// Writes the whole root back to PlayerPrefs and reparses it. The volumes themselves are stored
	/// separately under "Music" and "Sound".
	/// </summary>
	public void SaveDataBase (System.Collections.IDictionary newDictionary)
	{
		Debug.Log ("We saved the volume");
		EgoCrushname = Json.Serialize (newDictionary);
		PlayerPrefs.SetString ("ECDatabase", EgoCrushname);
		PlayerPrefs.Save ();
		//We get the root key from the dictionary
        EgoCrushIDictionaryRoot = Json.Deserialize(EgoCrushname) as IDictionary;
		//We get the details of the player from the dictionary
        EgoCrushDic = EgoCrushIDictionaryRoot["EgoCrushData"] as IDictionary;
	}
	
	/// <summary>
	/// Linear alpha fade from 1 to 0 over time seconds, with a final set to exactly 0 after the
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
    private void active1()
    {
		
		transback.SetActive(false);
        gameObject.SetActive(false);
    }
}
