/*
 * Drives the home hub panel: while ishakeactive is set, enabling the panel starts a looping shake
 * on the play button. Each menu button stops that shake, slides the panel off-screen with iTween
 * and activates the chosen screen, and when the slide ends a callback deactivates this panel. The
 * play path chooses between character select and level select from the shared ischaracteractive
 * flag. levelload stores the play scene name before loading the loading scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIHomeSceneManager : MonoBehaviour 
	{
	#region NEW_VIEWS_CHARACTER_SELECT	///for new views like viewCharacter,extres
		public GameObject CharacterSelect;		
		public GameObject Achievement;
		public GameObject ATM;
		public GameObject Setting;
		public GameObject Shop;	
		public GameObject Wardrobe;
		public GameObject levelselect;
		public GameObject transback;
		public GameObject shopbackground;
		private Vector3 pos;
		public Transform posofhealthscreen;
		public Transform posofAtmscreen;
		private Vector3 healthpos;
		private Vector3 atmpos;
		private float temp=-760f;
		private float Fade=0f;
		private bool ishakeactive=true;
		public GameObject Playbutton;
		/// <summary>
		/// Fade length in seconds, used only by the ATM backdrop fade, which is longer than the 0.2
		/// to 0.3 s fades of the other screens.
		/// </summary>
		private float fadetime=1.5f;
		public GameObject infoscreen;		
	#endregion
	#region  GETTING_SINGLETON_INSTANCE
		SingletonClass gameManager =SingletonClass.GetInstance();
	#endregion
	#region ON_ENABLE_FUNCTION
	/// <summary>
	/// The shake loops until iTween.Stop is called on the button, which every handler that slides
	/// the panel away does first.
	/// </summary>
	private void OnEnable()
		{			
		if(ishakeactive)
		{
		iTween.ShakePosition(Playbutton,iTween.Hash("amount",new Vector3(5f,5f,5f),"islocal",false,"time",1f,"delay",1f,"looptype","loop"));
		}
		}
	private void OnInfoButtonClick()
		{	iTween.Stop(Playbutton);
			// Slides right and reuses active1 to deactivate the panel after the move.
			iTween.MoveTo(this.gameObject, iTween.Hash("x",1000,"time",0.25f,"easetype","linear","oncomplete","active1"));
			infoscreen.SetActive(true);
		}
	private void StartCharacterSelect()
		{
				UFE.StartCharacterSelect(2.0f);
		}
	/// <summary>
	/// Clears ishakeactive before leaving; activechar sets it again before deactivating, so the
	/// shake restarts the next time the panel is enabled. Both branches fade in the backdrop and
	/// slide left; only the screen that is activated differs.
	/// </summary>
	private void OnEgoCrushButtonClick()		///EgoCruSh_button_clicking_for_switch_to_new_window
		{
		ishakeactive=false;
		iTween.Stop(Playbutton);
		if(gameManager.ischaracteractive)
		{		
		StartCoroutine(transparentspritefadin(0.2f,transback));
		iTween.MoveTo(this.gameObject, iTween.Hash("x",-1000,"time",0.25f,"easetype","linear","oncomplete","activechar","oncompletetarget",this.gameObject));
		CharacterSelect.SetActive(true);
		}
		else{	
			StartCoroutine(transparentspritefadin(0.2f,transback));
			levelselect.SetActive(true);
			iTween.MoveTo(this.gameObject, iTween.Hash("x",-1000,"time",0.25f,"easetype","linear","oncomplete","activechar","oncompletetarget",this.gameObject));	
		}
		}
			private void activechar() ///for closing the EgoCruSh view
				{	
				ishakeactive=true;
				this.gameObject.SetActive(false);
				}
		#region ACHIEVEMENT_SCREEN
	private void OnAchievementButtonClick()		///achievement_view_activation_button
		{
		iTween.Stop(Playbutton);
		iTween.MoveTo(this.gameObject, iTween.Hash("x",1000,"time",0.25f,"easetype","linear","oncomplete","active1"));
		Achievement.SetActive(true);
		}
			private void active1()			///for closing the Achievement view
				{
			this.gameObject.SetActive(false);
				}
		#endregion
	private void OnTutorialButtonClick()		///tutorial_screen_activation_button
		{
		}
	private void OnATMButtonClick()		///new_atm_screen_actiavtion_button
		{
			iTween.Stop(Playbutton);
			StartCoroutine(transparentspritefadin(fadetime,transback));
			iTween.MoveTo(this.gameObject, iTween.Hash("y",1000,"time",0.25f,"easetype","linear","oncomplete","activeatm"));
			ATM.SetActive(true);
		}
			private void activeatm()		///Atm_screen_closing_function
			{
			this.gameObject.SetActive(false);
			}
		private void OnSettingButtonClick()		///setting_button_activation_button
		{
			iTween.Stop(Playbutton);
			StartCoroutine(transparentspritefadin(0.3f,transback));
			iTween.MoveTo(this.gameObject, iTween.Hash("y",1000,"time",0.25f,"easetype","linear","oncomplete","activesetting"));
			Setting.SetActive(true);
		}
			private void activesetting()	///setting_button_closing_animation
			{
			this.gameObject.SetActive(false);
			}
	private void OnShopButtonClick()			///shop_button_screen_actiavtion_button
		{
			iTween.Stop(Playbutton);
			iTween.MoveTo(this.gameObject, iTween.Hash("y",1000,"time",0.25f,"easetype","linear","oncomplete","activeshop"));
			Shop.SetActive(true);
		}
			private void activeshop()		///shop_button_screen_closing_animation
			{
			this.gameObject.SetActive(false);
			}
	/// <summary>
	/// Reuses activeatm, which only deactivates this panel.
	/// </summary>
	private void OnWardrobeButtonClick()	///Wardrobe_button_screen_actiavtion_button
			{
			iTween.Stop(Playbutton);
			iTween.MoveTo(this.gameObject, iTween.Hash("y",1000,"time",0.25f,"easetype","linear","oncomplete","activeatm"));
			Wardrobe.SetActive(true);
			}	
				private void OnDollerProgressbar()		//doller_progress_bar_activation_button
					{
					}
				private void OnGemsProgressbar()		//gems_progress_bar_activation_button
					{
					}
	#endregion
	#region Character_Select_FUNCTIONS
				/// <summary>
				/// The play scene name is stored in Ego_crushSingleton first, then LoadLevelScreen
				/// is loaded.
				/// </summary>
				private void levelload()
				{
				Singleton<Ego_crushSingleton>.Instance.levelname="Ego_Crush_PlayScenes";
				Application.LoadLevel("LoadLevelScreen");
				}
	#endregion	
	#region TRANSPARENT_SPRITE_MANAGEMENTS
		private IEnumerator transparentspritefadout(float time, GameObject aSprGameObject)		///for_fade_out_function
				{
				SpriteRenderer bgSprite=null;
				float t =0f;
				while (t < time) 
					{ 
					Debug.Log("the sprite is:"+bgSprite);
					float nt = Mathf.Clamp01(t/time);
					float colorVal=Mathf.Lerp(0f,1f,nt);
					bgSprite=aSprGameObject.GetComponent<SpriteRenderer>();
					bgSprite.color=new Color(bgSprite.color.r,bgSprite.color.g,bgSprite.color.b,colorVal);
					yield return null;
					t += tk2dUITime.deltaTime;
					}					
				bgSprite.color=new Color(bgSprite.color.r,bgSprite.color.g,bgSprite.color.b,0f);
				}
		/// <summary>
		/// Raises the sprite's alpha from 0 to 1 over time seconds with tk2dUITime.deltaTime and
		/// pins it to 1 at the end, since the loop exits before t reaches time. time must be
		/// positive, otherwise bgSprite is still null at the last line.
		/// </summary>
		private IEnumerator transparentspritefadin(float time, GameObject aSprGameObject)		//for_fadein_function
				{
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
		
	#endregion
	}
