/*
 * Drives the login panel: on enable it loads the saved login state from PlayerPrefs and slides the
 * poster in, then a login runs by one of two routes. The guest route checks the typed name; the
 * Facebook route tests connectivity, initialises the SDK if needed, logs in and requests the
 * profile through UserCallBack. Both routes store the name in PlayerPrefs, the shared
 * SingletonClass and two text meshes, send the details to the server unless a save already
 * succeeded, and slide to the home screen after 2 s. activator is shown while Facebook steps run
 * and hidden when they end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.MiniJSON;


public class UILoginManager : MonoBehaviour
{
	/// <summary>
	/// Fetched when this component is constructed, so every path below writes the name and save
	/// state into the same shared object.
	/// </summary>
	private SingletonClass gameManager = SingletonClass.GetInstance();
	public string picturepath;
	public GameObject activator;
	public GameObject homescreen;
	public GameObject posterimage;
	public EasyFontTextMesh Easyfontusername; //for guest login
	private string Isloggedin;
	
	public tk2dUITextInput username;	//for guest login usermane
	public GameObject messagealert;
	private string GuestUsername;
	public  GameObject backgroundanimation;
	
	public EasyFontTextMesh DailycheckUsername;
	
	void Start () 
	{
		picturepath = gameManager.path;
		
	}
	
	void OnEnable()
	{
		GetloginDetails ();
		
		this.posterimage.SetActive (true);
		iTween.MoveTo(posterimage,iTween.Hash("y", 275f, "time", 0.25, "easetype", "linear"));
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		
	}
	/// <summary>
	/// Missing keys are first written with defaults ("false" and a single space) and both values
	/// are then read back, so the fields always hold the stored strings.
	/// </summary>
	private void GetloginDetails()
	{
		//for alerdy logedin 
		if(PlayerPrefs.HasKey("Isloggedin") == true)
		{
			Isloggedin = PlayerPrefs.GetString("Isloggedin");
		}
		else
		{
			PlayerPrefs.SetString("Isloggedin","false");
		}
		if(PlayerPrefs.HasKey("UserName") == true)
		{
			this.GuestUsername = PlayerPrefs.GetString("UserName");
		}
		else
		{
			PlayerPrefs.SetString("UserName"," ");
		}
		
		Isloggedin = PlayerPrefs.GetString("Isloggedin");
		GuestUsername = PlayerPrefs.GetString("UserName");
		
	}
	private void CallToFaceBook()
	{	

 		this.activator.SetActive (true);

		CheckInternetConnection ();

	}
	private void CheckInternetConnection()
	{
		// Connectivity is judged only by whether this request finishes without an error; the
		// response body is ignored.
		string url = "http://www.google.com";
		WWW www = new WWW (url);
		this.StartCoroutine(CallCheckInternetConnection (www));
	}
	
	private void OntextUpdate()
	{
		this.Easyfontusername.Text = this.username.Text;
	}
	
	private IEnumerator CallCheckInternetConnection(WWW www)
	{
		Debug.Log ("Continus checking......pop up...");
		yield return www;
		if (www.error == null) 
		{
			// Three cases: a live session goes straight to the profile request, an uninitialised
			// SDK is initialised with OnECInitComplete as callback, and otherwise a login is
			// started.
			if(FB.IsLoggedIn)
			{
				Debug.Log ("You are already Logged in -- CallCheckInternetConnection()");
				FB.API ("me?fields=email,gender,name", Facebook.HttpMethod.GET ,UserCallBack);
				this.activator.SetActive (false);
				PlayerPrefs.SetString("Isloggedin","true"); 
				
			}
			else if(!isInit)
			{
				FB.Init(OnECInitComplete, null);
			}
			else
			{
				this.CallLoginFB ();
			}
		} 
		else 
		{
			// With no connection, activator is hidden and nothing else runs.
			this.activator.SetActive (false);
		}
		
	}
	private void OnECInitComplete() 
	{
		if(FB.IsLoggedIn)
		{
			Debug.Log ("You are already Logged in -- OnInitComplete()");
			FB.API ("me?fields=email,gender,name", Facebook.HttpMethod.GET ,UserCallBack);
			PlayerPrefs.SetString("Isloggedin","true"); 
			
		}
		else
		{
			this.activator.SetActive (true);
			CallLoginFB ();//call back to login FB
			// isInit is set only here, so an init that finds an existing session leaves it false
			// and the next connectivity check calls FB.Init again.
			isInit = true;
			
		}
		
		
		
		
	}
	private void OnECHideUnity() 
	{
	}
	private void CallLoginFB()
	{
		this.activator.SetActive (true);
		Debug .Log ("I am logging to the facebook ");
		FB.Login ("email,publish_actions", LoginCallback);
	}
	private  void LoginCallback(FBResult result)
	{
		// Errors and cancelled logins both just hide activator; only a logged-in result goes on to
		// the profile request.
		if (result.Error != null)
		{
			this.activator.SetActive (false);
			
		}
		else if(!FB.IsLoggedIn)
		{
			//Cancel login
			this.activator.SetActive (false);
			
		}
		else
		{
			Debug.Log ("the LOGIN WAS Succefull");
			FB.API ("me?fields=email,gender,name", Facebook.HttpMethod.GET ,UserCallBack);
			PlayerPrefs.SetString("Isloggedin","true"); 
			
		}
	}
	
	private string get_data;
	string fbname;
	string fbMailID;
	string fbPhoneNum;
	public EasyFontTextMesh Username;
	private bool isInit;
	private bool isShareMethod;
	private void UserCallBack(FBResult result)
	{
		Debug.Log ("we are inside the callback" + result.Text);
		if(result.Error != null)
		{
			
			get_data = result.Text;
		}
		else
		{
			
			get_data = result.Text;
		}
		
		Debug.Log ("FB Response->>>" + get_data);
		
		// An error response's text is parsed the same way; "name" and "email" must both be
		// present, as the IDictionary indexer gives null for a missing key and ToString then
		// throws, so nothing after it runs.
		var userDictionary = Json.Deserialize(get_data) as IDictionary;
		
		//for name.
		fbname = userDictionary["name"].ToString () ;
		//for email.
		fbMailID = userDictionary["email"].ToString ();
		
		gameManager.PlayerName = fbname;
		gameManager.PlayerEmailID = fbMailID;
		
		
		
		Debug.Log ("The User name is: "+ fbname);
		Debug.Log ("The User Mail ID is: "+ fbMailID);
		PlayerPrefs.SetString("UserName",fbname);
		
		Username.Text = fbname;
		
		gameManager.username = fbname;
		DailycheckUsername.Text = fbname;
		activator.SetActive (false);
		print(" FaceBook User ");
		
		// The save request starts before the 2 s delay, so displayHomeScreen runs whether or not
		// the server has answered.
		saveUserDetails ();
		
		Invoke ("displayHomeScreen", 2f);
		
	}
	private void showmessage()
	{
	}
	/// <summary>
	/// The fields are URL-escaped into the request only, so the shared manager keeps them as typed
	/// and a second save escapes them once again, not twice.
	/// </summary>
	private void saveUserDetails()
	{
		Debug.Log("PlayerName " + gameManager.PlayerName);
		Debug.Log("PlayerEmailID " + gameManager.PlayerEmailID);
		Debug.Log("PlayerMobileNum " + gameManager.PlayerMobileNum);
		
		// convert special characters to escaped values
		string PlayerName = WWW.EscapeURL(gameManager.PlayerName);
		string PlayerEmailID = WWW.EscapeURL(gameManager.PlayerEmailID);
		string PlayerMobileNum = WWW.EscapeURL(gameManager.PlayerMobileNum);
		
		if (!gameManager.PlayerName.Equals (string.Empty) && !gameManager.isSavedUserDetails)
		{
			string url = gameManager.BaseURL + gameManager.SaveUserDataURL + "&name=" + PlayerName 
				+ "&email=" + PlayerEmailID + "&phoneNumber=" + PlayerMobileNum + "&methodName=user.add"  ;
			
			Debug.Log("url " + url);    		
			WWW www = new WWW(url);
			
			// update SaveUserDataURL pass data to server
			StartCoroutine(SaveUserInformation(www));
			
		}
		
		
	}
	private IEnumerator SaveUserInformation(WWW www)
	{
		yield return www;

		if (www.error == null) {
			Debug.Log("WWW SaveUserInformation Ok!: " + www.text);
			var resultDict = Json.Deserialize(www.text) as IDictionary;
			
			print (resultDict["responseCode"]);
			print (resultDict["responseInfo"]);
			
			
			// Matches only when responseCode is the JSON string "1": MiniJSON parses a bare number
			// as a long, which doesn't equal the string. Any other outcome clears the flag so the
			// next save sends again.
			if (resultDict["responseCode"].Equals("1"))
			{
				gameManager.isSavedUserDetails = true;

			}
			else
			{
				gameManager.isSavedUserDetails = false;
			}
		} 
		else 
		{
			Debug.Log("WWW SaveUserInformation FAILED!: " + www.text + " error-> " + www.error);
			gameManager.isSavedUserDetails = false;
		}
	}
	
	
	/// <summary>
	/// invalid is true when the name is rejected. The first char is compared by its code, so 32 is a
	/// space and 48 to 57 are the digits 0 to 9; names starting with either are refused.
	/// </summary>
	private void OnClickGuestLogin()
	{	bool invalid = false;
		if(username.Text!=string.Empty)
		{
			string strtoValidate  = username.Text;
			// Only the first character is checked: "7up" and " abc" are refused, "abc7" is
			// accepted.
			if(strtoValidate[0] == 32)
			{
				invalid = true;
			}
			if(strtoValidate[0] <= 57)
			{
				if(strtoValidate[0]>=48)
				{
					invalid=true;
				}                                                                                                                            
				
			}
			
		}
		
		
		
		// An empty name skips the validation above, so this check alone picks its message.
		if(this.username.Text == string.Empty)
		{
			printmsg("Enter User Name");
			
		}
		
		else if(invalid)
		{
			printmsg("Enter The Valid User Name");
		}	
		else
		{
			// The guest path sets PlayerName but no email before saving.
			GuestUsername = this.username.Text;
			PlayerPrefs.SetString("UserName",GuestUsername);
			PlayerPrefs.SetString("Isloggedin","true");
			
			gameManager.PlayerName = GuestUsername;
			this.Username.Text = GuestUsername;
			this.DailycheckUsername.Text = GuestUsername;
			gameManager.username = GuestUsername;
			
			activator.SetActive (false);
			print(" Guest User ");
			
			saveUserDetails ();
			Invoke ("displayHomeScreen", 2f);
		}
	}
	private void displayHomeScreen()
	{
		// All three slides take 0.25 s; loginhomeactive runs when this panel's slide ends and
		// hides it together with activator.
		backgroundanimation.SetActive (true);
		homescreen.SetActive (true);
		// The oncomplete handler has no target, so it is looked up by that name on this object.
		iTween.MoveTo(this.gameObject ,iTween.Hash("y",-760,"time",0.25,"easetype", "linear","oncomplete","loginhomeactive"));
		iTween.MoveTo(posterimage ,iTween.Hash("y",-760f,"time",0.25,"easetype", "linear"));
		iTween.MoveTo(this.homescreen,iTween.Hash("y",0,"time",0.25,"easetype", "linear"));
	}
	private void printmsg(string message)
	{	
		// Each call adds its own clone under this panel at the template's local position with its
		// renderer switched on, and Destroy removes it after 1 s, so quick repeated clicks stack
		// clones briefly.
		GameObject messengeinstantiate = Instantiate(this.messagealert) as GameObject;
		messengeinstantiate.transform.parent =this.gameObject.transform;
		messengeinstantiate.transform.localPosition = this.messagealert.transform.localPosition;
		messengeinstantiate.renderer.enabled=true;
		EasyFontTextMesh textmesage = messengeinstantiate.GetComponent<EasyFontTextMesh>();
		textmesage.Text = message;
		Debug.Log("Please Enter Valid Name");
		Destroy(messengeinstantiate,1f);
	}
	
	private void loginhomeactive()
	{
		this.activator.SetActive(false);
		this.gameObject.SetActive(false);
	}
	
	
	
	private void LastCallback(FBResult response)
	{
	}
}
