/*
 * Runs the health shop panel: on enable it reloads the JSON database from PlayerPrefs, fades in
 * the backdrop, slides the panel in and shows coin and gem totals as text and progress bars. The
 * three purchase buttons spend gems for a set number of life points, then write the changed
 * dictionary back through SaveDataBase, which reparses it. The back button slides this panel down
 * while the ATM panel slides in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIHealthScoreManager : MonoBehaviour 
{
	#region VARIABLE_MANAGEMENTS
		public GameObject transback;			//used for popupAnimation	
		public tk2dUIScrollableArea scrollobj;	//used for scrollable area 
		public GameObject ATM;
		public GameObject popupwindow;
		private Vector3 contenlength;	
		private static IDictionary EgoCrushIDictionaryRoot;		 
		private static string EgoCrushname;
		private static IDictionary EgoCrushDic;
		private static IDictionary levelnodic;
		private int lifepoints;
		private int Totalgems;
		private int Totalcoins;
	#endregion
	#region INPUT_FIELD
		public EasyFontTextMesh coinsfont;
		public EasyFontTextMesh Gemsfont;
		public tk2dUIProgressBar Coinsbar;
		public tk2dUIProgressBar Gemsbar;
	#endregion

	#region SINGLETON_INSTANCE
		SingletonClass gameManager=SingletonClass.GetInstance();
	#endregion
	#region Ego_Crush_ENABLE
	void OnEnable()
		{
		GetDictionaryDetails();	
		transback.SetActive(true);	
		StartCoroutine(Transparentfadein(0.3f,transback));	//for popupAnimation
		gameManager.ispopupactive=false;	
		iTween.MoveTo(this.gameObject, iTween.Hash("y",0,"time", 0.25, "easeType" ,"easeInSine" , "oncomplete", "bgactive"));
		contenlength = scrollobj.contentContainer.transform.localPosition;	//for left right button
		// Bars are scaled against 100000, so 25000 coins gives 0.25.
		float coinsprogbarupdate=Totalcoins /100000f;
		float gemsprogbarupdate=Totalgems/100000f;
		coinsfont.Text="$"+Totalcoins+"";
		Gemsfont.Text="$"+Totalgems+"";
		//progress bar update
		Coinsbar.Value=coinsprogbarupdate;
		Gemsbar.Value=gemsprogbarupdate;
		}
	#endregion

	#region Health_Score_ACTIVATION
	private void bgactive()
		{
		transback.SetActive(true);
		}
	#endregion
	#region popupAnimation
	private IEnumerator Transparentfadein(float time, GameObject aSprGameObject)
				{
				tk2dSprite bgSprite=null;
				float t =0f;
				while (t < time) 
					{
					float nt = Mathf.Clamp01(t/time);
					float colorVal=Mathf.Lerp(0f,1f,nt);
					bgSprite=aSprGameObject.GetComponent<tk2dSprite>();
					bgSprite.color=new Color(bgSprite.color.r,bgSprite.color.g,bgSprite.color.b,colorVal);
					yield return null;
					t += tk2dUITime.deltaTime;
					}					
				bgSprite.color=new Color(bgSprite.color.r,bgSprite.color.g,bgSprite.color.b,1f);
				}
	#endregion
		#region Ego_Crush_Database
/// <summary>
/// Same PlayerPrefs-backed load as the game-over panel but with null checks, so a missing key
/// leaves the field at its previous value instead of failing the parse.
/// </summary>
public void GetDictionaryDetails()		//for getting dictionary details
				{
				if(PlayerPrefs.HasKey("ECDatabase"))
				{		
				EgoCrushname=PlayerPrefs.GetString("ECDatabase");
				}
				else
				{
				TextAsset ECdata=Resources.Load("GameDetails/EgoCrushDatabase") as TextAsset;
				EgoCrushname=ECdata.text;
				PlayerPrefs.SetString("ECDatabase",EgoCrushname);
				}			
				EgoCrushIDictionaryRoot = MiniJSON.Json.Deserialize(EgoCrushname) as IDictionary;
				EgoCrushDic								= EgoCrushIDictionaryRoot ["EgoCrushData"] as IDictionary;
				if(EgoCrushDic["LifePoint"]!=null)
				{
				lifepoints=int.Parse((string)EgoCrushDic["LifePoint"]);
				}
				if(EgoCrushDic["Gems"]!=null)
				{
				Totalgems=int.Parse((string)EgoCrushDic["Gems"]);
				}
				if(EgoCrushDic["Coins"]!=null)
				{
				Totalcoins=int.Parse((string)EgoCrushDic["Coins"]);
				}	
		}
				#endregion
		/// <summary>
		/// Moves the ATM panel to y 0 and this panel to y -760 together; activeatm then deactivates
		/// this panel.
		/// </summary>
		private void OnBackButtonShopClick()
		{
			ATM.SetActive(true);
			iTween.MoveTo(ATM, iTween.Hash("y",0,"time", 0.25, "easeType" ,"linear" , "oncomplete", "healthhomeactive"));
			iTween.MoveTo(this.gameObject, iTween.Hash("y",-760,"time", 0.25, "easeType" ,"linear" , "oncomplete", "activeatm"));
		}	
	private void healthhomeactive()
		{
			this.gameObject.SetActive(false);
		}
	private void activeatm()
		{
			this.gameObject.SetActive(false);
		}
	private void OnLeftArrow_buttonClick()
		{
		}
	private void OnRightArrow_buttonClick()
		{
		}
	#region Health_Score_Button_Animation
	/// <summary>
	/// Costs 500 gems for 1 life point. LifePoint is overwritten with the bought amount, not added
	/// to, and values are written back as strings to match how they are parsed. The popup opens
	/// whether or not enough gems were held: with 400 gems nothing changes but the popup still
	/// shows.
	/// </summary>
	private void OnD_1ButtonClick()
		{
		if(Totalgems>=500)
		{
		EgoCrushDic["LifePoint"]=""+1;
		Totalgems-=500;
		EgoCrushDic["Gems"]=""+Totalgems;
		SaveDataBase(EgoCrushIDictionaryRoot);
		}
		popupwindow.SetActive(true);
		Debug.Log(EgoCrushDic["LifePoint"]);
		}
	/// <summary>
	/// Same pattern: 1500 gems set LifePoint to 3.
	/// </summary>
	private void OnD_2ButtonClick()
		{
		if(Totalgems>=1500)
		{
		EgoCrushDic["LifePoint"]=""+3;
		Totalgems-=1500;
		EgoCrushDic["Gems"]=""+Totalgems;
		SaveDataBase(EgoCrushIDictionaryRoot);
		}
		popupwindow.SetActive(true);
		Debug.Log(EgoCrushDic["LifePoint"]);
		}
	/// <summary>
	/// Same pattern: 2500 gems set LifePoint to 5.
	/// </summary>
	private void OnD_3ButtonClick()
		{
		if(Totalgems>=2500)
		{
		EgoCrushDic["LifePoint"]=""+5;
		Totalgems-=2500;
		EgoCrushDic["Gems"]=""+Totalgems;
		SaveDataBase(EgoCrushIDictionaryRoot);
		}
		popupwindow.SetActive(true);
		Debug.Log(EgoCrushDic["LifePoint"]);
		}
	#endregion
		#region Ego_Crush_Database_Save_Function
	/// <summary>
	/// Serializes the root, which holds EgoCrushDic by reference so the in-place edits are
	/// included, stores it under the shared key and flushes with PlayerPrefs.Save. Reparsing then
	/// replaces both cached dictionaries with fresh objects that match the saved text.
	/// </summary>
	public void SaveDataBase(IDictionary newDictionary)		//for saving the database
		{
		EgoCrushname						=	MiniJSON.Json.Serialize(newDictionary);
		PlayerPrefs.SetString("ECDatabase",EgoCrushname);
		PlayerPrefs.Save();
		EgoCrushIDictionaryRoot				=	MiniJSON.Json.Deserialize(EgoCrushname) as IDictionary;
		EgoCrushDic			=	EgoCrushIDictionaryRoot["EgoCrushData"] as IDictionary;
		}
		#endregion
}
