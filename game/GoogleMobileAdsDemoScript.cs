using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The banner ad on the menu camera: requested once per run unless ads are removed.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public string adUnitId = "YOUR_AD_UNIT_ID";
	private SingletonClass gameManager = SingletonClass.GetInstance();

	void Start()
	{
		gameManager.mobileademoscript = this;
		if (gameManager.IsAdfree || gameManager.IsbannerCalled)
		{
			return;
		}
		gameManager.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		gameManager.bannerView.LoadAd(new AdRequest.Builder().Build());
		gameManager.bannerView.Show();
		gameManager.IsbannerCalled = true;
	}
}
