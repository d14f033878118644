// Issue: Menus I — first launch, login, home and its screens, selecting a fight.
using System;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test starts either from a first launch with new Session() or from Session.SignedIn, and
	/// reads the result from the text of the "show" command, from PlayerPrefs and from the
	/// managers' objects.
	/// </summary>
	public class MenusITests
	{
		// The login's save to the web service must fail here without leaving the machine.
		static GameObject Screen<T>() where T : Component { return UnityEngine.Object.FindObjectsOfType<T>().First().gameObject; }
		/// <summary>
		/// activeInHierarchy is false when the screen or any of its parents is inactive.
		/// </summary>
		static bool Active<T>() where T : Component { return Screen<T>().activeInHierarchy; }
		[Fact]
		public void FirstLaunchShowsTheLogoThenSlidesTheLoginIn()
		{
			var s = new Session();
			// Two seconds after launch the login button is not active yet, so the tap is refused
			// with this message.
			Assert.Contains("no active tk2dUIItem named GuestLoginButton", s.Do("wait 2", "tap GuestLoginButton"));
			Assert.True(GameObject.Find("LogoScreen").activeInHierarchy);
			// The logo's text sits at y = 255 while it is shown.
			Assert.Contains("LogoScreen (tk2dTextMesh) at (0.0, 255.0, 0.0): \"EGO CRUSH\"", s.Do("show"));
			string shown = s.Do("wait 1", "show");
			Assert.Contains("screen LoginScreen", shown);
			Assert.DoesNotContain("LogoScreen", shown);
			// After one more second the logo is gone and the login screen has slid to y = 575.
			Assert.Equal(575, Screen<UILoginManager>().transform.position.y);
			s.NoErrors();
		}

		[Fact]
		public void GuestLoginRefusesBadNamesThenSavesTheNameAndOpensHome()
		{
			var s = new Session();
			// An empty name gets "Enter User Name"; a name starting with a digit, "7up", gets
			// "Enter The Valid User Name".
			Assert.Contains("MessageAlert(Clone): \"Enter User Name\"", s.Do("wait 3", "tap GuestLoginButton", "show"));
			// Each 1.1 s wait comes before the next try, so each try gets its own alert in the
			// output.
			Assert.Contains("MessageAlert(Clone): \"Enter The Valid User Name\"", s.Do("wait 1.1", "type UserNameInput 7up", "tap GuestLoginButton", "show"));
			Assert.Equal("false", PlayerPrefs.GetString("Isloggedin"));
			string shown = s.Do("wait 1.1", "type UserNameInput Alice", "tap GuestLoginButton", "wait 3", "show");
			// The web save fails because http_proxy points at a port nobody listens on. The login
			// still goes ahead, but isSavedUserDetails stays false.
			Assert.Contains("WWW SaveUserInformation FAILED!", shown);
			Assert.Contains("HomeUserName: \"Alice\"", shown);
			Assert.Contains("ChequeUserName: \"Alice\"", shown);
			// Only the output after the last "> show" is checked, since earlier commands in the
			// same script listed LoginScreen.
			Assert.DoesNotContain("LoginScreen", shown.Substring(shown.IndexOf("> show")));
			Assert.Equal("Alice", PlayerPrefs.GetString("UserName"));
			Assert.Equal("true", PlayerPrefs.GetString("Isloggedin"));
			Assert.False(SingletonClass.GetInstance().isSavedUserDetails);
			s.NoErrors();
		}

		[Theory]
		[InlineData(" Bob", "Enter The Valid User Name")]
		[InlineData("0Bob", "Enter The Valid User Name")]
		[InlineData("9", "Enter The Valid User Name")]
		[InlineData("Bob 7", null)]
		[InlineData("_Bob", null)]
		public void GuestNamesStartingWithASpaceOrADigitAreRefused(string name, string message)
		{
			var s = new Session();
			string shown = s.Do("wait 3", "type UserNameInput " + name, "tap GuestLoginButton", "show");
			if (message != null) Assert.Contains("MessageAlert(Clone): \"" + message + "\"", shown);
			// A refused name leaves UserName as " ", while an accepted one is stored exactly as
			// typed, including the inner space of "Bob 7" and the leading underscore of "_Bob".
			Assert.Equal(message == null ? name : " ", PlayerPrefs.GetString("UserName"));
		}

		[Fact]
		public void ReturningPlayerGoesStraightHomeWithTheSavedName()
		{
			// Restart keeps the saved prefs, so the second start finds the player logged in. The
			// bonus was taken today, so no daily check screen appears.
			var s = Session.SignedIn("Carol").Restart();
			string shown = s.Do("wait 1", "show");
			Assert.Contains("screen HomeScreen", shown);
			Assert.Contains("HomeUserName: \"Carol\"", shown);
			Assert.DoesNotContain("LoginScreen", shown);
			Assert.DoesNotContain("DailyCheckScreen", shown);
			// UnityEngine.Object converts to bool, so Assert.False holds when Find returns null.
			Assert.False(GameObject.Find("LogoScreen"));
			s.NoErrors();
		}

		[Fact]
		public void DailyBonusPaysOncePerDayAndSendsTheChequeAchievement()
		{
			var s = new Session();
			string shown = s.Do("wait 3", "type UserNameInput Alice", "tap GuestLoginButton", "wait 3", "show");
			// The first day's cheque pays 200 coins and shows the amount in words and today's date
			// as day/month/year.
			Assert.Contains("Amount: \"$ 200\"", shown);
			Assert.Contains("CoinsText: \"200\"", shown);
			Assert.Contains("AmountInWords: \"Two Hundred  only\"", shown);
			Assert.Contains("ChequeDate: \"" + DateTime.Now.Day + "/" + DateTime.Now.Month + "/" + DateTime.Now.Year + "\"", shown);
			Assert.Equal("200", Session.Saved("Coins"));
			shown = s.Do("tap ContinueButton", "wait 1", "show");
			Assert.Contains("CoinsText: \"200\"", shown);
			Assert.Contains("AchievementText: \"Help others\"", shown);
			// Continuing from the first cheque records the PinkCheque achievement in the
			// ECAchivement JSON.
			Assert.Contains("\"PinkCheque\":{\"Discription\":\"Help others\",\"isachieved\":\"true\"}", PlayerPrefs.GetString("ECAchivement"));

			// Setting LastPlayedDate 25 hours back makes the restart count as the next day, so 300
			// is paid: 200 + 300 = 500.
			PlayerPrefs.SetString("LastPlayedDate", DateTime.Now.AddHours(-25).ToString(CultureInfo.InvariantCulture));
			s = s.Restart();
			shown = s.Do("wait 1", "show");
			Assert.Contains("Amount: \"$ 300\"", shown);
			Assert.Contains("AmountInWords: \"Three Hundred  only\"", shown);
			Assert.Contains("CoinsText: \"500\"", s.Do("tap ContinueButton", "wait 1", "show"));
			Assert.Contains("\"yellowCheque\":{\"Discription\":\"Fraternize with other players\",\"isachieved\":\"true\"}", PlayerPrefs.GetString("ECAchivement"));

			s = s.Restart();
			// A third start on the same day pays nothing, so no cheque screen appears even after
			// the settings screen opens and closes.
			Assert.DoesNotContain("DailyCheckScreen", s.Do("wait 1", "tap SettingButton", "wait 1", "tap SettingOkButton", "wait 1", "show"));
			Assert.Equal("500", Session.Saved("Coins"));
			s.NoErrors();
		}

		[Theory]
		[InlineData(1, 25, "Coins", "300", 2)]
		[InlineData(4, 30, "Gems", "5", 5)]
		[InlineData(9, 47, "Gems", "10", 0)]
		[InlineData(0, 25, "Coins", "200", 1)]
		[InlineData(6, 48, "Coins", "200", 1)]
		[InlineData(3, 23, "Coins", "0", 3)]
		public void DailyBonusFollowsTheTenDayCycle(int countBefore, int hoursAgo, string kind, string total, int countAfter)
		{
			var s = Session.SignedIn("Alice");
			Session.Saved("Coins", "0");
			PlayerPrefs.SetInt("DailyBonusCount", countBefore);
			PlayerPrefs.SetString("LastPlayedDate", DateTime.Now.AddHours(-hoursAgo).ToString(CultureInfo.InvariantCulture));
			s = s.Restart();
			s.Do("wait 1");
			Assert.Equal(total, Session.Saved(kind));
			Assert.Equal(countAfter, PlayerPrefs.GetInt("DailyBonusCount"));
			s.NoErrors();
		}

		[Fact]
		public void DailyBonusDateSavedUnderOneLanguageIsReadUnderAnother()
		{
			// The culture is saved and restored in finally, so later tests run under the machine's
			// culture even if this one fails.
			CultureInfo culture = CultureInfo.CurrentCulture;
			try
			{
				CultureInfo.CurrentCulture = new CultureInfo("en-US");
				var s = Session.SignedIn("Alice");
				// The date was written under en-US and is read under de-DE; the expected 200 coins
				// are the result of that cross-culture read.
				CultureInfo.CurrentCulture = new CultureInfo("de-DE");
				s = s.Restart();
				s.Do("wait 1");
				Assert.Equal("200", Session.Saved("Coins"));
				s.NoErrors();
			}
			finally { CultureInfo.CurrentCulture = culture; }
		}

		[Fact]
		public void HomeButtonsOpenTheirScreensAndBackReturnsHomeTwice()
		{
			var s = Session.SignedIn("Alice");
			// Each tuple holds the home button, the manager type of the screen it opens, and that
			// screen's own back button.
			var mine = new[] { ("InfoButton", typeof(UIInfoManager), "InfoBackButton"), ("AchievementButton", typeof(UIAchievementSceneManager), "AchievementBackButton"), ("SettingButton", typeof(UISettingManager), "SettingOkButton"), ("PlayButton", typeof(UISelectCharacterManager), "CharacterBackButton") };
			var theirs = new[] { ("ATMButton", typeof(UIATMManager)), ("ShopButton", typeof(UIShopSceneManager)), ("WardrobeButton", typeof(UIWardrobeSceneManager)) };
			GameObject home = Screen<UIHomeSceneManager>();
			// Two rounds show that coming back home leaves every button working a second time.
			for (int round = 0; round < 2; round++)
				foreach (var (button, screen, back) in mine)
				{
					s.Do("tap " + button, "wait 1");
					Assert.True(((Component)UnityEngine.Object.FindObjectOfType(screen)).gameObject.activeInHierarchy, button);
					Assert.False(home.activeSelf, button);
					s.Do("tap " + back, "wait 1");
					// Back must show home again and put it back at the origin.
					Assert.True(home.activeSelf && home.transform.position == Vector3.zero, back);
					Assert.False(((Component)UnityEngine.Object.FindObjectOfType(screen)).gameObject.activeSelf, back);
				}
			s.NoErrors();
			foreach (var (button, screen) in theirs) // the money screens: their Back is their issue's, so once here
			{
				s.Do("tap " + button, "wait 1");
				GameObject opened = ((Component)UnityEngine.Object.FindObjectOfType(screen)).gameObject;
				Assert.True(opened.activeSelf && !home.activeSelf, button);
				// SendMessage calls OnBackButtonClick on the opened screen directly.
				opened.SendMessage("OnBackButtonClick");
				s.Do("wait 1");
				Assert.True(home.activeSelf && home.transform.position == Vector3.zero, button);
			}
		}

		[Fact]
		public void CharacterArrowsMoveOneCardAtATimeAndSelectStoresTheCharacter()
		{
			var s = Session.SignedIn("Alice");
			// On the first card the left arrow is inactive, so the tap is refused.
			Assert.Contains("no active tk2dUIItem named LeftArrow", s.Do("tap PlayButton", "wait 1", "tap LeftArrow"));
			// The two right taps without a wait between them, plus the third, land on character 3.
			s.Do("tap RightArrow", "tap RightArrow", "wait 1", "tap RightArrow", "wait 1");
			Assert.Contains("buttons: LeftArrow, RightArrow, SelectButton", s.Do("show"));
			Assert.Contains("we Selected :HeroineIndian", s.Do("tap SelectButton", "wait 1"));
			Assert.Equal(3, SingletonClass.GetInstance().typeofcharacter);
			Assert.True(Active<UISelectLevelManager>());
			Assert.False(Active<UISelectCharacterManager>());
			s.Do("tap LevelBackButton", "wait 1", "tap RightArrow", "wait 1");
			// Six more right taps after the first reach the last card, where the right arrow turns
			// inactive; that card is character 8.
			for (int i = 0; i < 6; i++) s.Do("tap RightArrow", "wait 0.5");
			Assert.Contains("no active tk2dUIItem named RightArrow", s.Do("tap RightArrow"));
			s.Do("tap SelectButton", "wait 1");
			Assert.Equal(8, SingletonClass.GetInstance().typeofcharacter);
			// After Back, one right tap followed by a short 0.1 s wait selects character 2, the
			// card after the first.
			Assert.Contains("we Selected :HeroineAmerican", s.Do("tap LevelBackButton", "wait 1", "tap RightArrow", "wait 0.1", "tap SelectButton", "wait 1"));
			Assert.Equal(2, SingletonClass.GetInstance().typeofcharacter);
			s.NoErrors();
		}

		[Fact]
		public void LevelSelectOpensRoundsOrThePurchaseScreenAndBackGoesWhereTheFlagsSay()
		{
			var s = Session.SignedIn("Alice");
			s.Do("tap PlayButton", "wait 1", "tap SelectButton", "wait 1");
			// Level 2 is not open yet, so its button leads to the purchase screen instead of the
			// rounds.
			s.Do("tap UnlockedLevel2", "wait 1");
			Assert.True(Active<LevelPurchageScript>() && !Active<UISelectLevelManager>());
			s.Do("tap PurchaseCancelButton", "wait 1");
			Assert.True(Active<UISelectLevelManager>() && !Active<LevelPurchageScript>());
			s.Do("tap Level1ButtonUnlocked", "wait 1");
			Assert.True(Active<UIFightAreaLevelManager>() && !Active<UISelectLevelManager>());
			// Level 1 opens its rounds and stores 1 as the level number.
			Assert.Equal(1, SingletonClass.GetInstance().levelNumber);
			s.Do("tap RoundBackButton", "wait 1", "tap LevelBackButton", "wait 1");
			Assert.True(Active<UISelectCharacterManager>() && !Active<UISelectLevelManager>());

			var gm = SingletonClass.GetInstance();
			// Each tuple holds the value of ischaracteractive, the value of iswardrobeactive, and
			// the manager whose screen Back should show. Wardrobe set leads to the wardrobe; both
			// cleared leads to home.
			foreach (var (character, wardrobe, back) in new[] { (false, true, typeof(UIWardrobeSceneManager)), (false, false, typeof(UIHomeSceneManager)) })
			{
				s.Do("tap SelectButton", "wait 1");
				// The flags are set after tapping Select, so the level screen's Back reads these
				// values.
				gm.ischaracteractive = character;
				gm.iswardrobeactive = wardrobe;
				s.Do("tap LevelBackButton", "wait 1");
				Assert.True(((Component)UnityEngine.Object.FindObjectOfType(back)).gameObject.activeSelf, back.Name);
				Assert.False(Active<UISelectLevelManager>());
				// The character screen is switched back on by hand so the next loop can tap its
				// Select button again.
				Screen<UISelectCharacterManager>().SetActive(true);
				s.Do("wait 1");
			}
		}

		[Theory]
		[InlineData(1, null, 2)]
		[InlineData(3, null, 4)]
		[InlineData(1, "levelunlockpack", 6)]
		[InlineData(2, "mdpack", 9)]
		[InlineData(1, "fullgame", 0)]
		public void ClearedLevelsAndSavedPacksDecideWhichLevelsAreOpen(int reached, string pack, int firstPadlock)
		{
			var s = Session.SignedIn("Alice");
			Session.Saved("levelnumber", "" + reached);
			if (pack != null) Session.Saved(pack, "true");
			string shown = s.Do("tap PlayButton", "wait 1", "tap SelectButton", "wait 1", "show");
			Assert.Contains("Level" + reached + "ButtonUnlocked, UnlockedLevel" + (reached + 1) + ",", shown);
			// FirstOrDefault returns 0 when none of levels 1 to 10 shows "locked", which is what
			// fullgame expects.
			Assert.Equal(firstPadlock, Enumerable.Range(1, 10).FirstOrDefault(n => shown.Contains("\"level " + n + " locked\"")));
			if (pack != null)
				Assert.Contains("UnlockedLevel3 takes no touch: its collider is off", s.Do("tap UnlockedLevel3"));
			else
			{
				s.Do("tap UnlockedLevel" + (reached + 1), "wait 1");
				Assert.True(Active<LevelPurchageScript>());
			}
			s.NoErrors();
		}

		[Fact]
		public void ChoosingAnOpenRoundLoadsTheLoadingScreenWhichLoadsTheFight()
		{
			var s = Session.SignedIn("Alice");
			string asked = null;
			// The registered scene records the level name asked for when TrainingRoom loads, so
			// the loop below can stop once it is set.
			Engine.RegisterScene("TrainingRoom", () => asked = Ego_crushSingleton.Instance.levelname);
			string shown = s.Do("tap PlayButton", "wait 1", "tap SelectButton", "wait 1", "tap Level1ButtonUnlocked", "wait 1", "show");
			Assert.Contains("Round2Locked: \"round 2 locked\"", shown);
			Assert.Contains("buttons: Round1Button, RoundBackButton", shown);
			Assert.Contains("no active tk2dUIItem named Round2Button", s.Do("tap Round2Button"));
			var scenes = new List<string>();
			float bar = 0;
			Action<string> loaded = name => scenes.Add(name);
			Engine.SceneLoaded += loaded;
			s.Do("tap Round1Button");
			// The loop allows at most 60 steps of 0.016 s, about one second. It keeps the highest
			// progress bar value seen while the loading scene is current.
			for (int i = 0; i < 60 && asked == null; i++)
			{
				s.Do("wait 0.016");
				if (Application.loadedLevelName == "LoadLevelScreen") bar = Math.Max(bar, UnityEngine.Object.FindObjectOfType<UILoadingScene>().progressBar.Value);
			}
			Engine.SceneLoaded -= loaded;
			// The round loads the loading screen first and then the fight scene, in that order.
			Assert.Equal(new[] { "LoadLevelScreen", "TrainingRoom" }, scenes);
			Assert.Equal("TrainingRoom", asked);
			Assert.InRange(bar, 0.3f, 1f);
			Assert.Equal(1, SingletonClass.GetInstance().roundNumber);
			s.NoErrors();
		}

		[Fact]
		public void RoundsOpenFromTheSavedRounds()
		{
			var s = Session.SignedIn("Alice");
			Session.Saved("levelnumber", "2");
			// Saved takes a "level/round" path here and sets one round inside a level's
			// dictionary.
			Session.Saved("level2/round1", "true");
			Session.Saved("level2/round2", "true");
			s.Do("tap PlayButton", "wait 1", "tap SelectButton", "wait 1", "tap Level2ButtonUnlocked", "wait 1");
			Assert.Contains("buttons: Round1Button, Round2Button, RoundBackButton", s.Do("show"));
			s.Do("tap RoundBackButton", "wait 1", "tap Level1ButtonUnlocked", "wait 1");
			// Level 1, below the reached level 2, shows all three rounds, while level 2 shows only
			// the two saved as open.
			Assert.Contains("buttons: Round1Button, Round2Button, Round3Button, RoundBackButton", s.Do("show"));
			var loaded = new System.Collections.Generic.List<string>();
			Action<string> record = loaded.Add;
			Engine.SceneLoaded += record;
			s.Do("tap Round3Button", "wait 1");
			Engine.SceneLoaded -= record;
			Assert.Equal(3, SingletonClass.GetInstance().roundNumber);
			Assert.Equal(new[] { "LoadLevelScreen", "TrainingRoom" }, loaded);
		}

		[Fact]
		public void SettingsBarsSetAndSaveTheVolumesAndOkReturnsHome()
		{
			var s = Session.SignedIn("Alice");
			string shown = s.Do("tap SettingButton", "wait 1", "show");
			Assert.Contains("MusicBar: 0.50", shown);
			Assert.Contains("SoundBar: 0.50", shown);
			// The sound slider is given 1.7 and stored as 1, so values above the top of the bar
			// are clamped.
			shown = s.Do("type MusicSlider 0.8", "type SoundSlider 1.7", "show", "prefs Music Sound");
			Assert.Contains("MusicBar: 0.80", shown);
			Assert.Contains("Music = 0.8", shown);
			Assert.Contains("Sound = 1", shown);
			// The music volume goes to the main camera's AudioSource and the sound volume to
			// AudioListener.volume.
			Assert.Equal(0.8f, GameObject.Find("Main Camera").GetComponent<AudioSource>().volume);
			Assert.Equal(1f, AudioListener.volume);
			s.Do("tap SettingOkButton", "wait 0.1");
			// 0.1 s after OK the backdrop's alpha is still between 0.8 and 1. After a further
			// second the settings screen has closed and home is back.
			Assert.InRange(Screen<UISettingManager>().transform.Find("transback").GetComponent<SpriteRenderer>().color.a, 0.8f, 1f);
			s.Do("wait 1");
			Assert.True(Active<UIHomeSceneManager>() && !Active<UISettingManager>());
			s = s.Restart();
			// The restart reads the saved music volume back into the bar.
			Assert.Contains("MusicBar: 0.80", s.Do("wait 1", "tap SettingButton", "wait 1", "show"));
			s.NoErrors();
		}

		[Fact]
		public void AnAchievementIsSavedAndShownOnceAndListedAsAchieved()
		{
			var s = Session.SignedIn("Alice");
			Session.Saved("Coins", "60000");
			// Sixty thousand coins pay for BuyLife1, which earns "Buy a life" and shows it in the
			// popup.
			string shown = s.Do("wait 5", "tap ATMButton", "wait 1", "tap BuyLife1Button", "wait 1", "show");
			Assert.Contains("AchievementText: \"Buy a life\"", shown);
			Assert.Contains("\"PurchaseLife\":{\"Discription\":\"Buy a life\",\"isachieved\":\"true\"}", PlayerPrefs.GetString("ECAchivement"));
			s = s.Restart(); // a new start reports the next purchase again
			// The achievement is already recorded, so the same purchase after a restart shows no
			// achievement text.
			Assert.DoesNotContain("AchievementText", s.Do("wait 1", "tap ATMButton", "wait 1", "tap BuyLife1Button", "wait 1", "show"));
			s.Do("tap PurchaseOkButton", "wait 1", "tap ATMBackButton", "wait 1", "tap AchievementButton", "wait 1");
			var bars = Screen<UIAchievementSceneManager>().GetComponentsInChildren<EasyFontTextMesh>().Where(t => t.name == "AchivementText").ToList();
			// The achievement screen lists 27 entries.
			Assert.Equal(27, bars.Count);
			// An entry counts as achieved when its Achivementbarhvr1 child is inactive. Only the
			// life purchase and the first day's cheque are.
			var marked = bars.Where(t => !t.transform.parent.Find("Achivementbarhvr1").gameObject.activeSelf).Select(t => t.Text);
			Assert.Equal(new[] { "Buy a life", "Help others" }, marked.OrderBy(x => x));
			s.Do("tap AchievementBackButton", "wait 1", "tap AchievementButton", "wait 1");
			// Reopening the screen still gives 27 entries, so the list is not added to twice.
			Assert.Equal(27, Screen<UIAchievementSceneManager>().GetComponentsInChildren<EasyFontTextMesh>().Count(t => t.name == "AchivementText"));
			s.NoErrors();
		}

		[Fact]
		public void InfoOpensAndCloses()
		{
			var s = Session.SignedIn("Alice");
			Assert.Contains("screen InfoScreen (UIInfoManager)\n  buttons: InfoBackButton", s.Do("tap InfoButton", "wait 1", "show"));
			Assert.Contains("screen HomeScreen", s.Do("tap InfoBackButton", "wait 1", "show"));
			Assert.False(Active<UIInfoManager>());
			s.NoErrors();
		}
	}
}
