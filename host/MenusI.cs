// The main scene's first screens: logo, login, home, daily cheque, character, level and round
// select, settings, achievements, info, level purchase; and the "LoadLevelScreen" scene.
using UnityEngine;
using static Host.SceneBuilder;

namespace Host
{
	public static partial class Scenes
	{
		static void MenusI(GameObject ui)
		{
			P["LogoScreen"] = Obj("LogoScreen", ui, false, null, typeof(SpriteRenderer));
			Screen<UILoginManager>("LoginScreen", ui);
			Screen<UIHomeSceneManager>("HomeScreen", ui);
			Script<HKDailyBonusManager>(P["HomeScreen"]);
			Screen<UIDailyCheckManager>("DailyCheckScreen", ui);
			Screen<UISelectCharacterManager>("CharacterSelectScreen", ui);
			Screen<UISelectLevelManager>("LevelSelectScreen", ui);
			Screen<UIFightAreaLevelManager>("RoundSelectScreen", ui);
			Screen<UISettingManager>("SettingScreen", ui);
			Screen<UIAchievementSceneManager>("AchievementScreen", ui);
			Screen<UIInfoManager>("InfoScreen", ui);
			Screen<LevelPurchageScript>("LevelPurchaseScreen", ui);
			P["AchievementObj"] = Panel<AchievmentsScript>("AchievementObj", null, true).gameObject;
		}

		static void LinkMenusI()
		{
			Set(P["GameManager"].GetComponent<UIGameMangerscript>(), new { loginscene = P["LoginScreen"], homescene = P["HomeScreen"], shopscene = P["ShopScreen"], logoscene = P["LogoScreen"], StartTimer = P["TimerScreen"] });
			Set(P["LoginScreen"].GetComponent<UILoginManager>(), new { homescreen = P["HomeScreen"] });
			Set(P["HomeScreen"].GetComponent<UIHomeSceneManager>(), new { CharacterSelect = P["CharacterSelectScreen"], Achievement = P["AchievementScreen"], ATM = P["ATMScreen"], Setting = P["SettingScreen"], Shop = P["ShopScreen"], Wardrobe = P["WardrobeScreen"], levelselect = P["LevelSelectScreen"], infoscreen = P["InfoScreen"] });
			Set(P["HomeScreen"].GetComponent<HKDailyBonusManager>(), new { dailycheckWindow = P["DailyCheckScreen"] });
			Set(P["CharacterSelectScreen"].GetComponent<UISelectCharacterManager>(), new { LevelSelect = P["LevelSelectScreen"], homescreen = P["HomeScreen"] });
			Set(P["LevelSelectScreen"].GetComponent<UISelectLevelManager>(), new { characterwindow = P["CharacterSelectScreen"], LevelArena = P["RoundSelectScreen"], homescreen = P["HomeScreen"], WardrobeScene = P["WardrobeScreen"], LevelPurchaseScreen = P["LevelPurchaseScreen"] });
			Set(P["RoundSelectScreen"].GetComponent<UIFightAreaLevelManager>(), new { HomeScreen = P["HomeScreen"], Levelscreen = P["LevelSelectScreen"], Wardrobescene = P["WardrobeScreen"], LevelPurchaseScreen = P["LevelPurchaseScreen"] });
			Set(P["SettingScreen"].GetComponent<UISettingManager>(), new { HomeScreen = P["HomeScreen"] });
			Set(P["AchievementScreen"].GetComponent<UIAchievementSceneManager>(), new { HomeScreen = P["HomeScreen"] });
			Set(P["InfoScreen"].GetComponent<UIInfoManager>(), new { HomeScreen = P["HomeScreen"] });
			Set(P["LevelPurchaseScreen"].GetComponent<LevelPurchageScript>(), new { timer = P["TimerScreen"] });
		}
	}
}
