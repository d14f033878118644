/*
 * Builds the scrolling achievements list and slides it on and off screen. Each enable reads the
 * achievement JSON from PlayerPrefs, which is seeded once from a resource file, and shares it with
 * the singleton. It then creates one bar per entry that has both a description and an achieved
 * flag, stacks the bars 130 units apart, and sizes the scroll area from their count. Tween
 * completion callbacks do the rest: sliding in fades the background up, and sliding out destroys
 * the bars and resets the container.
 */
using UnityEngine;
using System.Collections;

public class UIAchievementSceneManager : MonoBehaviour {
	
	
	
	public GameObject HomeScreen;
	public GameObject achivementclone;
	public tk2dUIScrollableArea scrollbar;
	
	Vector3 contenlength;
	
	Vector3 pos;
	
	float contentvalue;
	public Transform scrollobjepos;
	
	EasyFontTextMesh achivefont;
	EasyFontTextMesh achivefont1;
	
	public GameObject AchievementPopup;
	
	private string check = "true";
	
	private static System.Collections.IDictionary EgoCrushIDictionaryRoot;
	private static string EgoCrushAchivement;
	private static System.Collections.IDictionary EgoCrushDic;
	private static System.Collections.IDictionary Achievmentdis;
	private static string[] Achievement;
	private int achivementno;
	
	public GameObject clonechild;
	public GameObject achievmentbackground;
	
	public GameObject transback;
	
	public GameObject downarrow;
	
	public Vector3 clonechildpos;
	
	
	/// <summary>
	/// Subtracted from the summed bar heights so the scroll length covers only what doesn't fit in
	/// view; for example, 10 bars give 1300 - 570 = 730.
	/// </summary>
	static private float offset= 570;
	void Start()
	{
		// Saved so deactiveAchievement can put the scrolled container back where it started.
		clonechildpos = clonechild.transform.localPosition;
		
		
		Transform[] childern = scrollbar.GetComponentsInChildren<Transform>();
		
		foreach(Transform ch in childern)
		{
			if(ch.tag == "AchivementFont")
			{
				// getting the description of the 1st achievement
				Debug.Log("Achievement is" + Achievmentdis[Achievement]);
				achivefont1 = ch.GetComponent<EasyFontTextMesh>();
				achivefont1.Text = (string)Achievmentdis["Achievement1"];
				ch.tag ="Untagged";
				
				
				
			}
		}
	}
	
	// Unity method that is called whe n the component are active
	void OnEnable()
	{
		
		// Initialise the content value to 0
		contentvalue = 0;
		
		GetDictionaryDetails();
		
		iTween.MoveTo(gameObject,iTween.Hash("x",0,"time",0.25,"easeType","linear","oncomplete","bgactive"));
		
		contenlength = scrollbar.contentContainer.transform.localPosition;
		
		Vector3 createpos = new Vector3(0.0f,0.0f,0.0f);
		createpos = scrollobjepos.position;
		int indexno = 0;
		// indexno counts every key, shown or not, so a bar stays at the start position only when
		// it belongs to the first key; otherwise it goes 130 below the previous position.
		foreach(string key in EgoCrushDic.Keys)
		{
			System.Collections.IDictionary  achiveitemsofAchivement= EgoCrushDic[key] as System.Collections.IDictionary;
			indexno++;
			if(achiveitemsofAchivement.Contains("Discription") && achiveitemsofAchivement.Contains("isachieved"))
			{
				
				//Instantiate the class
				GameObject clone = (GameObject)GameObject.Instantiate(achivementclone.gameObject);
				clone.transform.parent = clonechild.transform;
				clone.transform.position = createpos;
				clone.layer = 10;
				if(indexno==1)
				{
					clone.transform.position = createpos;	
				}
				else
				{
				createpos.y -= 130;
				}
				clone.transform.position = createpos;
				
				contentvalue += 130.0f;
				
				Transform[] children = clone.GetComponentsInChildren<Transform>();
				
				foreach(Transform ch in children)
				{
					if(ch.tag == "AchivementFont")
					{
						achivefont = ch.GetComponent<EasyFontTextMesh>();
						
						// Per-index vertical adjustments to the text position for particular
						// entries, keyed by the same counter.
						if(indexno == 19)
						{
							achivefont.transform.localPosition = new Vector3
								(achivefont.transform.localPosition.x , 4, achivefont.transform.localPosition.z);
						}
						if(indexno == 18 || indexno == 15 ||indexno == 4 ||indexno == 21)
						{
							achivefont.transform.localPosition = new Vector3
								(achivefont.transform.localPosition.x , 1, achivefont.transform.localPosition.z);
						}
						
						achivefont.Text = (string)achiveitemsofAchivement["Discription"];
						ch.tag = "Untagged";
						achivefont.RefreshMeshEditor();
					}
					// Sets the achievement check box
					
					string checkAchievement;
					
					// This check runs on every child of the bar, so any children with these two
					// names are switched when the entry's flag is the string "true".
					checkAchievement = (string)achiveitemsofAchivement["isachieved"];
					if(checkAchievement == "true")
					{
						Debug.Log("we are inside the check function");
						if(ch.transform.name == "Achivementbarhvr1")
						{
							Debug.Log("we are inside the check function 1st condition");
							ch.GetComponent<Transform>().gameObject.SetActive(false);
						}
						if(ch.transform.name == "Achivementbartab")
						{
							Debug.Log("we are inside the check function 2nd condition");
							ch.GetComponent<Transform>().gameObject.SetActive(true);
						}
						
						
					}
				}
			}
			
			
		}
		scrollbar.ContentLength = contentvalue-offset;
		
	}
	
	// Method used to get the details from the achievement test
	public void GetDictionaryDetails()
	{
			// The first run copies the bundled resource text into PlayerPrefs; later runs read the
			// stored copy, so saved achievement changes persist.
			if(PlayerPrefs.HasKey("ECAchivement"))
			{
				EgoCrushAchivement=PlayerPrefs.GetString("ECAchivement");
				
			}
			else
			{
			// Get the text date from the text file
			TextAsset ECdata = Resources.Load("GameDetails/AchievementsData") as TextAsset;// open the list
			EgoCrushAchivement=ECdata.text;
			PlayerPrefs.SetString("ECAchivement",EgoCrushAchivement);
		}
		
		// Converting the text file into dictionary format
		EgoCrushIDictionaryRoot = (System.Collections.IDictionary) MiniJSONEgoCrush.Json.Deserialize(EgoCrushAchivement);
		
		// Shares the parsed root with the singleton so other code works on the same dictionary.
		SingletonClass.GetInstance().AchievementDict=EgoCrushIDictionaryRoot;
		
		// Accessing the Array items
		EgoCrushDic = EgoCrushIDictionaryRoot["Achievements"] as System.Collections.IDictionary;
		
		
		
	}
	
	// Method called when we press the back button
	void OnBackButtonClick()
	{
		
		
		
		HomeScreen.SetActive(true);
		
		// The coroutine lowers alpha from 1 toward 0 over 2.5 seconds, then sets it to 0. The
		// background is deactivated at 0.25 seconds anyway.
		StartCoroutine(transparentspritefadout(2.5f,achievmentbackground));
		
		// Both tweens call back on this object after 0.25 seconds: deactiveAchievement clears the
		// list and hides this screen, and deactive hides the background and resets the scroll
		// values.
		iTween.MoveTo(gameObject,iTween.Hash("x",-1050,"time",0.25f,"easeType","linear","oncomplete","deactiveAchievement","oncompletetarget",gameObject));
		iTween.MoveTo(HomeScreen,iTween.Hash("x",0,"time",0.25f,"easeType","linear","oncomplete","deactive","oncompletetarget",gameObject));
		
		
		
	}
	
	private void deactive()
	{
		achievmentbackground.SetActive(false);
		scrollbar.ContentLength = 160;
		contentvalue = 0;
	}
	
	private IEnumerator transparentspritefadout(float time,GameObject aSprGameObject)
	{
		SpriteRenderer bgSprite = null;
		float t=0f;
		while( t< time)
		{
			Debug.Log("the sprite is:" + bgSprite);
			// Alpha falls linearly with elapsed UI time; over 2.5 seconds it is 0.6 at t = 1, and
			// the set after the loop makes it end at exactly 0.
			float nt=Mathf.Clamp01( t / time);
			float colorVal = Mathf.Lerp(1.0f,0.0f,nt);
			bgSprite = aSprGameObject.GetComponent<SpriteRenderer>();
			bgSprite.color = new Color (bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, colorVal);
			
			yield return null;
			
			t += tk2dUITime.deltaTime;
		}
		bgSprite.color = new Color (bgSprite.color.r, bgSprite.color.g, bgSprite.color.b,0.0f);
		
	}
	
	
	private IEnumerator transparentspritefadin(float time,GameObject aSprGameObject)
	{
		
		SpriteRenderer bgSprite = null;
		float t=0f;
		while( t< time)
		{
			// Same loop, rising from 0 to 1; with the 0.3 seconds used by bgactive, alpha is 0.5
			// at 0.15 seconds.
			float nt=Mathf.Clamp01( t / time);
			float colorVal = Mathf.Lerp(0.0f,1.0f,nt);
			bgSprite = aSprGameObject.GetComponent<SpriteRenderer>();
			bgSprite.color = new Color (bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, colorVal);
			
			yield return null;
			
			t += tk2dUITime.deltaTime;
		}
		bgSprite.color = new Color (bgSprite.color.r, bgSprite.color.g, bgSprite.color.b,1.0f);
	}
	
	private void deactiveAchievement()
	{
		achievmentbackground.SetActive(false);	
		Transform[] children = clonechild.GetComponentsInChildren<Transform>();
		
		foreach(Transform ch in children)
		{
			
			// Matches copies by the "(Clone)" suffix that Instantiate adds, so bars built in
			// OnEnable are removed before the next enable builds them again.
			if(ch.transform.name == "AchivementBar(Clone)")
			{
				Destroy(ch.gameObject);
			}
		}
		
		scrollbar.ContentLength = 166;
		clonechild.transform.localPosition = clonechildpos;
		transback.SetActive(false);
		
		
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Runs when the slide-in tween ends, so the background appears and fades in only after the
	/// screen is in place.
	/// </summary>
	private void bgactive()
	{
		achievmentbackground.SetActive(true);
		StartCoroutine(transparentspritefadin(0.3f,achievmentbackground));
		
	}
	
	
}
