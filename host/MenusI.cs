// The main scene's first screens: logo, login, home, daily cheque, character, level and round
// select, settings, achievements, info, level purchase.
using UnityEngine;
using static Host.SceneBuilder;

namespace Host
{
	public static partial class Scenes
	{
		static void MenusI(GameObject ui)
		{
			// First launch: the logo, then the login panel over a poster and the moving background.
			P["LogoScreen"] = Sprite(ui.transform, "LogoScreen", false, "EGO CRUSH");
			P["BackgroundAnimation"] = Sprite(ui.transform, "BackgroundAnimation", false);
			UILoginManager login = Screen<UILoginManager>("LoginScreen", ui);
			GameObject alert = Obj("MessageAlert", login.gameObject, true, null, typeof(MeshRenderer), typeof(EasyFontTextMesh));
			// The alert stays invisible until the login shows a message.
			alert.renderer.enabled = false;
			var input = Obj("UserNameInput", login.gameObject, true, null, typeof(tk2dUITextInput)).GetComponent<tk2dUITextInput>();
			// Every edit of the name is sent to the login's OntextUpdate.
			input.sendMessageTarget = login.gameObject;
			input.SendMessageOnTextChangeMethodName = "OntextUpdate";
			Set(login, new { username = input, Easyfontusername = Text(login, "TypedUserName"), messagealert = alert, activator = Sprite(login, "Spinner", false, "please wait"), posterimage = Sprite(ui.transform, "PosterImage", false) });
			Button(login, "GuestLoginButton", "OnClickGuestLogin");
			Button(login, "FacebookLoginButton", "CallToFaceBook");

			// Home, with the totals and the daily bonus; the cheque it opens.
			UIHomeSceneManager home = Screen<UIHomeSceneManager>("HomeScreen", ui);
			HKDailyBonusManager bonus = Script<HKDailyBonusManager>(home.gameObject);
			// The bonus and the cheque are both given this same object, so they fill the same coin
			// and gem texts and bars.
			var totals = new { coinsfont = Text(home, "CoinsText"), Gemsfont = Text(home, "GemsText"), Coinsbar = Bar(home.gameObject, "CoinsBar"), Gemsbar = Bar(home.gameObject, "GemsBar") };
			Set(bonus, totals);
			Set(bonus, new { Username = Text(home, "HomeUserName") });
			Set(home, new { Playbutton = Button(home, "PlayButton", "OnEgoCrushButtonClick").gameObject });
			Button(home, "InfoButton", "OnInfoButtonClick");
			Button(home, "AchievementButton", "OnAchievementButtonClick");
			Button(home, "ATMButton", "OnATMButtonClick");
			Button(home, "SettingButton", "OnSettingButtonClick");
			Button(home, "ShopButton", "OnShopButtonClick");
			Button(home, "WardrobeButton", "OnWardrobeButtonClick");
			UIDailyCheckManager cheque = Screen<UIDailyCheckManager>("DailyCheckScreen", ui);
			Set(cheque, totals);
			Set(cheque, new { DailycheckUsername = Text(cheque, "ChequeUserName"), Dailydate = Text(cheque, "ChequeDate"), Amount = Text(cheque, "Amount"), AmountInwords = Text(cheque, "AmountInWords") });
			Set(bonus, new { dailycheckWindow = cheque.gameObject, PinkCheck = Sprite(cheque, "PinkCheck", false), GreenCheck = Sprite(cheque, "GreenCheck", false), GoldCheck = Sprite(cheque, "GoldCheck", false) });
			Button(cheque, "ContinueButton", "OnContinueButtonClick");

			// Character select: eight cards 350 apart on a scrolling strip.
			UISelectCharacterManager characters = Screen<UISelectCharacterManager>("CharacterSelectScreen", ui);
			tk2dUIScrollableArea strip = Scroll(characters.gameObject, "CharacterScroll", "CharacterCards");
			Obj("CharacterBack", strip.gameObject, true, "CharacterBack", typeof(BoxCollider), typeof(SpriteRenderer));
			GameObject cards = strip.contentContainer;
			// There are eight cards without "Player". Card i is People[i + 1] in the fight.
			string[] people = { "HeroineAfrican", "HeroineAmerican", "HeroineIndian", "HeroineJapanese", "HeroAfrican", "HeroAmerican", "HeroIndian", "HeroJapanese" };
			// Cards sit 350 apart, from x 0 to x 2450.
			for (int i = 0; i < people.Length; i++) Sprite(cards.transform, people[i]).transform.localPosition = new Vector3(350 * i, 0, 0);
			Set(characters, new { scrollbarobj = strip, content = cards, leftarrow = Button(characters, "LeftArrow", "OnLeft_ArrowButtonClick").gameObject, rightarrow = Button(characters, "RightArrow", "OnRight_ArrowButtonClick").gameObject });
			Button(characters, "SelectButton", "OnSelectButtonClick");
			Button(characters, "CharacterBackButton", "OnBackButtonClick");

			// Level select: per level a locked button (its padlock child "Locked") and the open one.
			UISelectLevelManager levels = Screen<UISelectLevelManager>("LevelSelectScreen", ui);
			GameObject grid = Obj("LevelButtons", levels.gameObject);
			// The padlocked buttons go to UnlockedList and the open ones to LockedList (see the
			// Set below).
			var locked = new GameObject[10];
			var open = new GameObject[10];
			for (int n = 1; n <= 10; n++)
			{
				// Every padlocked button sends Level3ButtonLocked, whatever its level.
				locked[n - 1] = Button(grid, "UnlockedLevel" + n, "Level3ButtonLocked", levels.gameObject).gameObject;
				locked[n - 1].AddComponent<BoxCollider>();
				Sprite(locked[n - 1].transform, "Locked", true, "level " + n + " locked");
				open[n - 1] = Button(grid, "Level" + n + "ButtonUnlocked", "Level" + n + "ButtonUnlocked", levels.gameObject).gameObject;
				open[n - 1].AddComponent<BoxCollider>();
				// The open buttons start hidden.
				open[n - 1].SetActive(false);
			}
			Set(levels, new { scrollcontent = grid, UnlockedList = locked, LockedList = open });
			Button(levels, "LevelBackButton", "OnBackButtonClick");

			// Round picker: the round buttons, the padlocks over the closed ones.
			UIFightAreaLevelManager rounds = Screen<UIFightAreaLevelManager>("RoundSelectScreen", ui);
			tk2dUIScrollableArea roundScroll = Scroll(rounds.gameObject, "RoundScroll", "RoundContent");
			GameObject roundContent = roundScroll.contentContainer;
			GameObject openRounds = Obj("UnlockedRounds", roundContent), lockedRounds = Obj("LockedRounds", roundContent);
			// Handlers are in round order, one per Round1..4 button.
			string[] places = { "OnOfficeCabinClick", "OnBullepenClick", "OnCafateriaClick", "OnStreetClick" };
			var roundButtons = new GameObject[4];
			for (int r = 0; r < 4; r++) roundButtons[r] = Button(openRounds, "Round" + (r + 1) + "Button", places[r], rounds.gameObject).gameObject;
			// Only the round 1 button is active at first.
			roundButtons[1].SetActive(false);
			roundButtons[2].SetActive(false);
			roundButtons[3].SetActive(false);
			Set(rounds, new
			{
				content = roundContent, scrollobj = roundScroll, UnlockedRounds = openRounds, LockedRounds = lockedRounds,
				round1button = roundButtons[0], round2button = roundButtons[1], round3button = roundButtons[2], round4button = roundButtons[3],
				round1 = Sprite(lockedRounds.transform, "Round1Locked", false, "round 1 locked"), round2 = Sprite(lockedRounds.transform, "Round2Locked", true, "round 2 locked"),
				round3 = Sprite(lockedRounds.transform, "Round3Locked", true, "round 3 locked"), leftarrow = Sprite(rounds, "RoundLeftArrow"), rightarrow = Sprite(rounds, "RoundRightArrow")
			});
			Button(rounds, "RoundBackButton", "OnBackButtonClick");
			Button(rounds, "RoundHomeButton", "OnHomeButtonClick");
			Button(rounds, "UnlockLevelButton", "OnUnlockLevelClick");

			// Settings: two sliders, each over its bar.
			UISettingManager settings = Screen<UISettingManager>("SettingScreen", ui);
			tk2dUIScrollbar Slider(string name, string bar, string message)
			{
				var slider = Obj(name, settings.gameObject, true, null, typeof(tk2dUIScrollbar)).GetComponent<tk2dUIScrollbar>();
				slider.highlightProgressBar = Bar(slider.gameObject, bar);
				slider.sendMessageTarget = settings.gameObject;
				slider.SendMessageOnScrollMethodName = message;
				return slider;
			}
			tk2dUIScrollbar music = Slider("MusicSlider", "MusicBar", "OnMusicScroll"), sound = Slider("SoundSlider", "SoundBar", "OnSoundScroll");
			// Main Camera is found by name, so it must exist before MenusI runs, or audio is null.
			Set(settings, new { settings = music, musicbar = music.highlightProgressBar, soundbar = sound.highlightProgressBar, thumbnailMusic = Sprite(music, "MusicThumb"), thumbnailSound = Sprite(sound, "SoundThumb"), audio = GameObject.Find("Main Camera") });
			Button(settings, "SettingOkButton", "Ok_button");

			// Achievements: one bar per entry, copied from the bar prefab into the scrolling list.
			UIAchievementSceneManager achievements = Screen<UIAchievementSceneManager>("AchievementScreen", ui);
			tk2dUIScrollableArea list = Scroll(achievements.gameObject, "AchievementScroll", "AchievementList");
			GameObject barPrefab = Engine.RegisterPrefab("Prefabs/AchivementBar", () =>
			{
				var bar = new GameObject("AchivementBar", typeof(SpriteRenderer));
				Obj("AchivementText", bar, true, "AchivementFont", typeof(EasyFontTextMesh));
				Sprite(bar.transform, "Achivementbartab");
				Sprite(bar.transform, "Achivementbarhvr1", true, "not achieved");
				return bar;
			});
			GameObject bars = list.contentContainer;
			// The clones go into the list's content container.
			Set(achievements, new { achivementclone = barPrefab, scrollbar = list, clonechild = bars, scrollobjepos = Obj("FirstBarPosition", bars) });
			Button(achievements, "AchievementBackButton", "OnBackButtonClick");

			UIInfoManager info = Screen<UIInfoManager>("InfoScreen", ui);
			Button(info, "InfoBackButton", "OnBackbuttonClick");

			// The fight builds a second purchase screen with this same method.
			LevelPurchaseScreen(ui);

			// The achievement tracker outlives scene loads: a later load keeps the first one.
			P["AchievementObj"] = GameObject.Find("AchievementObj");
			// A later load returns here, so any new step must go above this check.
			if (P["AchievementObj"] != null) return;
			AchievmentsScript tracker = Panel<AchievmentsScript>("AchievementObj", null, true);
			GameObject shown = Sprite(tracker, "AchievementPopup", false);
			Set(tracker, new { AchievementPopup = shown, AchiveDiscripObj = Text(shown.transform, "AchievementText").gameObject });
			P["AchievementObj"] = tracker.gameObject;
		}

		/// <summary>The level packs (their billing is the store's), in the menus and in the fight; Cancel goes back where it came from.</summary>
		static LevelPurchageScript LevelPurchaseScreen(GameObject ui)
		{
			LevelPurchageScript purchase = Screen<LevelPurchageScript>("LevelPurchaseScreen", ui);
			GameObject popup = Sprite(purchase, "LevelPurchaseMessage", false);
			Set(purchase, new { popup, PopupText = Text(popup.transform, "LevelPurchaseMessageText"), loadtime = Sprite(purchase, "PurchaseSpinner", false, "please wait") });
			// Each pack's button sends OnClickBUY_ plus the pack name; "MDPackButton" sends
			// "OnClickBUY_MDPack".
			foreach (string pack in new[] { "RemoveAds", "LevelUnlockPack", "MDPack", "CEOPack", "FullGame" }) Button(purchase, pack + "Button", "OnClickBUY_" + pack);
			Button(purchase, "RestoreButton", "RestorePurchasedProduct");
			Button(purchase, "PurchaseCancelButton", "OnClickCancle");
			return purchase;
		}

		/// <summary>
		/// This runs once every screen named here has been built into P, including ShopScreen,
		/// WardrobeScreen, TimerScreen and GameManager.
		/// </summary>
		static void LinkMenusI()
		{
			// Transform.Find with no slash looks only at direct children, where Text placed these
			// name labels.
			GameObject background = P["BackgroundAnimation"], homeName = P["HomeScreen"].transform.Find("HomeUserName").gameObject;
			GameObject chequeName = P["DailyCheckScreen"].transform.Find("ChequeUserName").gameObject;
			Set(P["GameManager"].GetComponent<UIGameMangerscript>(), new { loginscene = P["LoginScreen"], homescene = P["HomeScreen"], shopscene = P["ShopScreen"], logoscene = P["LogoScreen"], StartTimer = P["TimerScreen"], bganimation = background, Username = homeName });
			Set(P["LoginScreen"].GetComponent<UILoginManager>(), new { homescreen = P["HomeScreen"], backgroundanimation = background, Username = homeName, DailycheckUsername = chequeName });
			Set(P["HomeScreen"].GetComponent<UIHomeSceneManager>(), new { CharacterSelect = P["CharacterSelectScreen"], Achievement = P["AchievementScreen"], ATM = P["ATMScreen"], Setting = P["SettingScreen"], Shop = P["ShopScreen"], Wardrobe = P["WardrobeScreen"], levelselect = P["LevelSelectScreen"], infoscreen = P["InfoScreen"] });
			Set(P["CharacterSelectScreen"].GetComponent<UISelectCharacterManager>(), new { LevelSelect = P["LevelSelectScreen"], homescreen = P["HomeScreen"] });
			Set(P["LevelSelectScreen"].GetComponent<UISelectLevelManager>(), new { characterwindow = P["CharacterSelectScreen"], LevelArena = P["RoundSelectScreen"], homescreen = P["HomeScreen"], WardrobeScene = P["WardrobeScreen"], LevelPurchaseScreen = P["LevelPurchaseScreen"] });
			Set(P["RoundSelectScreen"].GetComponent<UIFightAreaLevelManager>(), new { HomeScreen = P["HomeScreen"], Levelscreen = P["LevelSelectScreen"], Wardrobescene = P["WardrobeScreen"], LevelPurchaseScreen = P["LevelPurchaseScreen"] });
			Set(P["SettingScreen"].GetComponent<UISettingManager>(), new { HomeScreen = P["HomeScreen"] });
			Set(P["AchievementScreen"].GetComponent<UIAchievementSceneManager>(), new { HomeScreen = P["HomeScreen"] });
			Set(P["InfoScreen"].GetComponent<UIInfoManager>(), new { HomeScreen = P["HomeScreen"] });
			// In the menus, the purchase screen's gameoverScreen is the level select. In the fight
			// it is the game-over screen.
			Set(P["LevelPurchaseScreen"].GetComponent<LevelPurchageScript>(), new { timer = P["TimerScreen"], gameoverScreen = P["LevelSelectScreen"] });
		}
	}
}
