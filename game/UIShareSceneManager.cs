/*
 * Runs the score-sharing panel. It slides in on enable, posts a win or loss message with the
 * stored screenshot to Twitter, and slides back to the game-over screen on close. A failed Twitter
 * sign-in is reported through a singleton flag, which Update polls and clears before showing a
 * login prompt. A separate Facebook login chain runs FB.Init, then FB.Login once init completes.
 */
using UnityEngine;

public class UIShareSceneManager : MonoBehaviour 
{
    public GameObject gameoverscene;
	public GameObject transback;
	bool isInit=false;
	bool isShareMethod = false;
    SingletonClass gameManager = SingletonClass.GetInstance();
	public GameObject activator;
	public GameObject sharepopup;
	public EasyFontTextMesh sharetext;
	void OnEnable()
    {
        iTween.MoveTo(gameObject, iTween.Hash("y", 0, "time", .25, "easeType", "linear", "oncomplete", "bgactive"));
	}
	void Update()
	{
        // Clearing the flag first makes the prompt appear once per failure instead of every frame.
        if (gameManager.IsauthFailed)
        {
            gameManager.IsauthFailed = false;
            sharepopup.SetActive(true);
            sharetext.Text = "Please login to the Twitter\n account to post the score.";
        }

	}
    private void OnTWT_ButtonClick()
    {
         activator.SetActive(true);

        Texture2D fbtexture = gameManager.texturescreen;

        string fbcontent = string.Empty;

		if (gameManager.isHeroWon) 
		{
            fbcontent = "Hey Check Out My Pay Check!!";
		} 
		else {

            // Converts the overall round number to a round within the level. With LEVELROUNDS 3,
            // round 7 gives 1 and round 6 gives 0, which is mapped to 3.
            int currenround = gameManager.roundNumber%gameManager.LEVELROUNDS;
            if (currenround == 0) { currenround = gameManager.LEVELROUNDS; }
            fbcontent = "YOU ARE FIRED, U Lost With " + UFE.config.player1Character.characterName + " In Round "+currenround;
		}
		
		
         SPTwitter.instance.Init();
		
		// Posts directly when already authorised; otherwise it starts authentication without
		// posting the message.
		if(SPTwitter.instance.IsAuthed)
		{
			
			activator.SetActive(true);
            SPTwitter.instance.PostWithAuthCheck(fbcontent, fbtexture);
			Debug.Log("user is authorised");
		}else
		{
			
			activator.SetActive(true);
            SPTwitter.instance.AuthenticateUser();
			
			Debug.Log("user need to authorised first");
		}
    }
	
    /// <summary>
    /// Restores the game-over screen, slides this panel up out of view, and clears
    /// issharescreenactive at once rather than waiting for a tween.
    /// </summary>
    private void OnCloseButtonClick()
	{
		gameoverscene.SetActive(true);
		iTween.MoveTo(gameoverscene,iTween.Hash("y",0,"time",.25,"easeType","linear", "oncomplete","Deactivatesharescreen"));
		iTween.MoveTo(gameObject, iTween.Hash("y", 1000, "time", .25, "easeType", "linear", "oncomplete", "dectivatetransback"));
		gameManager.issharescreenactive = false;
	}

	
	private void Deactivatesharescreen()
	{
		gameObject.SetActive(false);
		gameManager.issharescreenactive = false;
	}
	
    private void dectivatetransback()
    {
        gameObject.SetActive(false);

    }
    private void bgactive()
    {
    }
	public void loginToFacebook()
	{
		
		CallFBInit();
	}
	
	private void CallFBInit()
	{
		
		FB.Init(OnInitComplete, OnHideUnity);
	}
	
	private void OnHideUnity(bool isGameShown)
	{
		Debug.Log("Is game showing? " + isGameShown);
	}
	
	/// <summary>
	/// Login is requested only after init completes, asking for the email and publish_actions
	/// permissions.
	/// </summary>
	private void OnInitComplete()
	{
		
		Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		isInit=true;
		
		CallFBLogin();
		
	}
	
	private void CallFBLogin()
	{
		FB.Login("email,publish_actions", LoginCallback);
	}
	
	private void LoginCallback(FBResult result)
	{
		if (result.Error != null)
			print ("Error Response:\n" + result.Error);
		else if (!FB.IsLoggedIn)
		{
			print ("Login cancelled by Player");
		}
		else
		{
			FbDebug.Log("call login: "+FB.UserId);
			
		}
	}

    private void OnGoogleButtonClick()
    {
    }

    private void OnLinkeInButtonClick()
    {
    }
}
