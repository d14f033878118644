// The main scene's money screens: ATM, lives for gems, shop, wardrobe and its popups, the
// purchase and quit popups, and the unlock timer.
using UnityEngine;
using static Host.SceneBuilder;

namespace Host
{
	public static partial class Scenes
	{
		static void MenusII(GameObject ui)
		{
			Screen<UIATMManager>("ATMScreen", ui);
			Screen<UIHealthScoreManager>("HealthScreen", ui);
			Screen<UIShopSceneManager>("ShopScreen", ui);
			Screen<UIWardrobeSceneManager>("WardrobeScreen", ui);
			Script<Swipe>(P["WardrobeScreen"]);
			Screen<wardrobpop>("WardrobePopup", ui);
			Screen<WdPopup1Manager>("WardrobePopup1", ui);
			Screen<UIPopupSceneManager>("PopupScreen", ui);
			Screen<UIpurchasePopup>("PurchasePopup", ui);
			Screen<UIgameQuitManager>("QuitPopup", ui);
			Screen<TimerScript>("TimerScreen", ui);
			Script<UITimer>(P["TimerScreen"]);
		}

		static void LinkMenusII()
		{
			Set(P["ATMScreen"].GetComponent<UIATMManager>(), new { HomeScreen = P["HomeScreen"], Healthscreen = P["HealthScreen"], purchasepopup = P["PurchasePopup"] });
			Set(P["HealthScreen"].GetComponent<UIHealthScoreManager>(), new { ATM = P["ATMScreen"] });
			Set(P["ShopScreen"].GetComponent<UIShopSceneManager>(), new { Homescreen = P["HomeScreen"], ATMScreen = P["ATMScreen"], wardrobescene = P["WardrobeScreen"] });
			Set(P["WardrobeScreen"].GetComponent<UIWardrobeSceneManager>(), new { Homescreen = P["HomeScreen"], selectlevel = P["LevelSelectScreen"] });
			Set(P["PopupScreen"].GetComponent<UIPopupSceneManager>(), new { shop = P["ShopScreen"], wardrobescene = P["WardrobeScreen"], Gamequitpopup = P["QuitPopup"] });
			Set(P["PurchasePopup"].GetComponent<UIpurchasePopup>(), new { AtmScene = P["ATMScreen"] });
			Set(P["TimerScreen"].GetComponent<TimerScript>(), new { SelectLevel = P["LevelSelectScreen"], FightArealevel = P["RoundSelectScreen"] });
		}
	}
}
