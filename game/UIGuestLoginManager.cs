/*
 * Handles the guest login panel: it mirrors the typed name into a display label and rejects an
 * empty name, or one starting with a space, with a short-lived alert. On success it stores the
 * name in the shared SingletonClass, marks the player logged in, and slides the login panel and
 * poster away while the home screen slides in.
 */
using UnityEngine;


public class UIGuestLoginManager : MonoBehaviour
{
		
		#region DELAGATE_AND_SINGLETON
				SingletonClass gameManager=SingletonClass.GetInstance();
		#endregion
		#region  FIELDS
				public GameObject homescreen;				
				public tk2dUITextInput username;			
				public GameObject posterimage;			
				public GameObject messagealert;
				public GameObject loginwindow;
		#endregion
		#region VARIABLES
				private char[] usernamearray;
		#endregion
		#region TEXT_MESH
				public EasyFontTextMesh Easyfontusername;
				public EasyFontTextMesh Usernamehome;
		#endregion
		
		private void OnEnable()
				{
				iTween.MoveTo(this.gameObject, iTween.Hash("y",260,"time", 0.25, "easetype","linear","oncomplete", "changepos"));
				}
		
		private void OntextUpdate()
				{
				Easyfontusername.Text=username.Text;
				}
		
		private void OnClickGuestLogin()
				{
				bool spacecharIsPresent=false;
				if(username.Text!=string.Empty)
						{
						string strtoValidate=username.Text;
						// 32 is the space character, so only a leading space is rejected; inner
						// spaces pass.
						if(strtoValidate[0]==32)
						{spacecharIsPresent=true;}									
						}
				if(username.Text==string.Empty)
						{
						printmsg("Enter User Name");
						}
				else if(spacecharIsPresent)
						{
						printmsg("Enter The Valid Name");
						}
				else{	
						homescreen.SetActive(true);
						gameManager.isloggedin=true;
						gameManager.username=username.Text;
						Usernamehome.Text=username.Text;						
						iTween.MoveTo(this.gameObject, iTween.Hash("y",-760,"time", 0.25, "easetype","linear","oncomplete", "GuesthomeActive"));						
						iTween.MoveTo(posterimage, iTween.Hash("y",-760f,"time", 0.25, "easetype","linear"));						
						iTween.MoveTo(homescreen, iTween.Hash("y",0,"time", 0.25, "easetype","linear"));
			 			}
				
				}
		
		private void printmsg(string message)
				{
				// Each alert is a fresh clone of the template placed at the template's local
				// position under the login window and destroyed after one second, so repeated
				// clicks stack separate copies.
				GameObject messageone=(GameObject)Instantiate(messagealert);
				messageone.transform.parent=loginwindow.transform;
				messageone.transform.localPosition=messagealert.transform.localPosition;
				messageone.renderer.enabled=true;
				EasyFontTextMesh messagedisplay=messageone.GetComponent<EasyFontTextMesh>();
				messagedisplay.Text=message;
				Debug.Log("Please Enter Valid Name");
				Destroy(messageone,1f);
				}
		
		/// <summary>
		/// Runs when the panel's slide ends and hides both the panel and the poster.
		/// </summary>
		private void GuesthomeActive()
				{
				this.gameObject.SetActive(false);
				posterimage.SetActive(false);
				}
	}
