using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The full-screen ad: loaded when a fight starts, shown after a round, hidden when ads are
/// removed. It registers itself with the SingletonClass when it wakes.
/// </summary>
public class GoogleAdfullScreen : MonoBehaviour
{
	public string adUnitId = "YOUR_AD_UNIT_ID";
	private SingletonClass gameManager = SingletonClass.GetInstance();

	void Awake()
	{
		gameManager.googleAdfullScript = this;
	}

	public void FullScreenAddSettings()
	{
		gameManager.fullScreenAdd = new InterstitialAd(adUnitId);
		gameManager.fullScreenAdd.LoadAd(new AdRequest.Builder().Build());
	}

	public void ShowFullScreenAd()
	{
		if (gameManager.fullScreenAdd != null && gameManager.fullScreenAdd.IsLoaded())
		{
			gameManager.fullScreenAdd.Show();
		}
	}

	public void HideFullScreenAd()
	{
		if (gameManager.fullScreenAdd != null)
		{
			gameManager.fullScreenAdd.Destroy();
			gameManager.fullScreenAdd = null;
		}
	}
}
