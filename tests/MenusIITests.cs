// Issue: Menus II — coins, gems, lives, shop, wardrobe and the unlock timer, through the main scene.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test builds a saved state with Saved, drives the main scene through Session.Do command
	/// scripts such as "tap", "wait" and "swipe", then checks three things: the saved database read
	/// back through Db, the texts on screen, and which screens GameObject.Find still reaches.
	/// </summary>
	public class MenusIITests
	{
		/// <summary>A start from a saved state: logged in, today's bonus taken, the database changed by `db`, more prefs by `prefs`.</summary>
		static Session Saved(int coins, int gems, Action<IDictionary> db = null, Action prefs = null)
		{
			// A fresh directory per call, named from a new Guid, keeps one test's files from being
			// seen by the next; Engine.Reset receives it before any prefs are written.
			string dir = Path.Combine(Path.GetTempPath(), "egocrush-test-" + Guid.NewGuid().ToString("N"));
			Engine.Reset(dir);
			// The starting database is the bundled JSON resource, parsed into nested dictionaries,
			// so every test begins from the same defaults before its own changes.
			var root = (IDictionary)MiniJSON.Json.Deserialize(Resources.Load<TextAsset>("GameDetails/EgoCrushDatabase").text);
			var data = (IDictionary)root["EgoCrushData"];
			// The database keeps numbers as strings, so coins + "" turns, for example, 80000 into
			// "80000", the form the game reads and Db later returns.
			data["Coins"] = coins + "";
			data["Gems"] = gems + "";
			// The db hook runs after Coins and Gems are set and before serialising, so it can also
			// overwrite those two keys.
			db?.Invoke(data);
			PlayerPrefs.SetString("ECDatabase", MiniJSON.Json.Serialize(root));
			PlayerPrefs.SetString("Isloggedin", "true");
			PlayerPrefs.SetString("UserName", "Ann");
			// Today's date is written with the invariant culture, so the start treats the daily
			// bonus as already taken and pays nothing.
			PlayerPrefs.SetString("LastPlayedDate", DateTime.Now.ToString(CultureInfo.InvariantCulture));
			// The prefs hook runs after the standard keys, so it can overwrite any of them; Save
			// runs after it so the Session sees every key.
			prefs?.Invoke();
			PlayerPrefs.Save();
			return new Session(dir);
		}

		/// <summary>
		/// Db parses the prefs again on each call, so it reflects the latest save rather than a
		/// cached copy; values come back as strings.
		/// </summary>
		static IDictionary Db() { return (IDictionary)((IDictionary)MiniJSON.Json.Deserialize(PlayerPrefs.GetString("ECDatabase")))["EgoCrushData"]; }
		/// <summary>
		/// Round("level3", ...) reads level&lt;n&gt;/round&lt;m&gt;; a missing level key makes the
		/// cast or lookup throw rather than return false.
		/// </summary>
		static string Round(int level, int round) { return (string)((IDictionary)Db()["level" + level])["round" + round]; }
		/// <summary>A part of an active object: "Screen/child" or a name of its own.</summary>
		static T Part<T>(string path) where T : Component
		{
			int slash = path.IndexOf('/');
			// Without a slash the whole path is an object name; with one, the first part names an
			// active root and the rest goes to Transform.Find, which also accepts a deeper path. A
			// missing root leads to a NullReferenceException.
			return (slash < 0 ? GameObject.Find(path).transform : GameObject.Find(path.Substring(0, slash)).transform.Find(path.Substring(slash + 1))).GetComponent<T>();
		}
		static string Text(string path) { return Part<EasyFontTextMesh>(path).Text; }
		/// <summary>
		/// GameObject.Find reaches active objects only, so Shown is false both for a missing screen
		/// and for a hidden one.
		/// </summary>
		static bool Shown(string name) { return GameObject.Find(name) != null; }
		static SingletonClass Game { get { return SingletonClass.GetInstance(); } }
		/// <summary>
		/// Levels(2) sets levelnumber to "2", stores the Level2Cleard flag as given, and marks
		/// rounds 1 to 3 of levels 1 and 2 as "true". Each level&lt;n&gt; key up to upTo must
		/// already be a dictionary in the database.
		/// </summary>
		static Action<IDictionary> Levels(int upTo, string level2Cleared = "true")
		{
			return db =>
			{
				db["levelnumber"] = upTo + "";
				db["Level2Cleard"] = level2Cleared;
				for (int l = 1; l <= upTo; l++) foreach (string r in new[] { "round1", "round2", "round3" }) ((IDictionary)db["level" + l])[r] = "true";
			};
		}

		[Fact]
		public void AtmBuysLivesWithCoinsAndOffersTheShopWhenShort()
		{
			var s = Saved(80000, 0);
			s.Do("tap ATMButton", "wait 1", "tap BuyLife1Button", "wait 1");
			// 80000 coins less the 25000 that BuyLife1 costs leaves 55000, and the life count goes
			// from none to 1.
			Assert.Equal(("1", "55000"), ((string)Db()["LifePoint"], (string)Db()["Coins"]));
			Assert.Equal(("1", "55000"), (Text("ATMScreen/lifevalue"), Text("ATMScreen/coinsfont")));
			// 55000 coins show as 0.055 here and 5000 as 0.005 in the shop test; both fit a bar of
			// coins divided by one million.
			Assert.Equal(0.055f, Part<tk2dUIProgressBar>("ATMScreen/Coinsbar").Value, 4);
			Assert.Equal("You Have Successfully\n Purchased the life", Text("PurchasePopup/Message"));
			// Spaces are removed before matching, so the check holds however the achievement JSON
			// is spaced; [^}]* keeps the match inside the PurchaseLife object.
			Assert.Matches("\"PurchaseLife\":\\{[^}]*\"isachieved\":\"true\"", PlayerPrefs.GetString("ECAchivement").Replace(" ", ""));
			s.Do("tap PurchaseOkButton", "wait 1", "tap BuyLife3Button", "wait 1");
			// BuyLife3 takes 55000 to 5000, so it costs 50000 and adds 3 lives: 1 + 3 = 4.
			Assert.Equal(("4", "5000"), ((string)Db()["LifePoint"], Text("ATMScreen/coinsfont")));
			s.Do("tap PurchaseOkButton", "wait 1", "tap BuyLife1Button", "wait 1");
			// 5000 coins cannot pay for BuyLife1, so lives and coins stay as they were and the ATM
			// popup opens instead of the purchase popup.
			Assert.Equal(("4", "5000"), ((string)Db()["LifePoint"], (string)Db()["Coins"]));
			Assert.True(Shown("ATMPopup"));
			Assert.False(Shown("PurchasePopup"));
			s.Do("tap ATMPopupRevertButton", "wait 1", "tap ATMBackButton", "wait 1");
			Assert.True(Shown("HomeScreen") && !Shown("ATMScreen") && !Shown("ATMPopup"));
			s.NoErrors();
		}

		[Fact]
		public void LivesForGemsSetTheLivesOrSayThereAreTooFewGems()
		{
			var s = Saved(0, 2000);
			s.Do("tap ATMButton", "wait 1", "tap LifeButton", "wait 1");
			Assert.True(Shown("HealthScreen") && !Shown("ATMScreen"));
			Assert.Equal("$2000", Text("HealthScreen/Gemsfont"));
			s.Do("tap Lives3Button", "wait 1");
			// Lives3 costs 1500 gems: 2000 - 1500 = 500, and the life count becomes 3.
			Assert.Equal(("3", "500"), ((string)Db()["LifePoint"], (string)Db()["Gems"]));
			s.Do("tap PopupRevertButton", "wait 1", "tap Lives5Button", "wait 1");
			// Lives5 costs more than the 500 gems left, so nothing changes and the popup explains
			// why.
			Assert.Equal(("3", "500"), ((string)Db()["LifePoint"], (string)Db()["Gems"]));
			Assert.StartsWith("You dont have enough\n Gems", Text("PopupScreen/Message"));
			s.Do("tap PopupRevertButton", "wait 1", "tap HealthBackButton", "wait 1");
			Assert.True(Shown("ATMScreen") && !Shown("HealthScreen"));
			Assert.Equal(("3", "500"), (Text("ATMScreen/lifevalue"), Text("ATMScreen/Gemsfont")));
			s.NoErrors();
		}

		[Fact]
		public void ShopTurnsGemsIntoCashOrSaysThereAreTooFew()
		{
			var s = Saved(0, 300);
			s.Do("tap ShopButton", "wait 1", "tap D_2Button", "wait 1");
			// D_2 trades 200 gems for 5000 coins: 300 gems leave 100.
			Assert.Equal(("5000", "100"), ((string)Db()["Coins"], (string)Db()["Gems"]));
			Assert.Equal(("$5000", "$100"), (Text("ShopScreen/coinsfont"), Text("ShopScreen/Gemsfont")));
			Assert.Equal(0.005f, Part<tk2dUIProgressBar>("ShopScreen/Coinsbar").Value, 4);
			Assert.Equal("You have Purchased the\n Cash Worth of 5000", Text("ShopPopup/Message"));
			s.Do("tap ShopPopupOkButton", "wait 1", "tap D_1Button", "wait 1", "tap ShopPopupOkButton", "wait 1", "tap D_4Button", "wait 1");
			// D_1 then trades the last 100 gems for 1000 coins, giving 6000 coins and 0 gems, so
			// D_4 finds no gems and is refused.
			Assert.Equal(("6000", "0"), ((string)Db()["Coins"], (string)Db()["Gems"]));
			Assert.Equal("You Dont Have Enough Gems\n to Make This Purchase!", Text("ShopPopup/Message"));
			s.Do("tap ShopPopupOkButton", "wait 1", "tap ShopBackButton", "wait 1");
			Assert.True(Shown("HomeScreen") && !Shown("ShopScreen"));
			s.NoErrors();
		}

		[Fact]
		public void WardrobeSwipesToTheHeroBuysHisMaskAndSuitAndSelectsThem()
		{
			var s = Saved(0, 500);
			s.Do("tap WardrobeButton", "wait 1", "swipe right", "wait 1", "tap MaskButton2", "wait 1");
			Assert.Equal(("100", "PURCHASE"), (Text("Mask2Price"), Text("PurchaseText")));
			// After one swipe right and four swipes left, the strip rests at -1400 and the hero's
			// card with MaskButton7 is the one showing.
			s.Do("swipe left", "wait 1", "swipe left", "wait 1", "swipe left", "wait 1", "swipe left", "wait 1");
			Assert.Equal(-1400, Part<Transform>("CharacterScroll/Characters").localPosition.x);
			Assert.True(Shown("MaskButton7") && !Shown("MaskButton2"));
			// Mask7 and Suit6 together cost 300: 500 - 300 = 200 gems.
			s.Do("tap MaskButton7", "tap SuitButton6", "tap PurchaseButton", "wait 1");
			Assert.Equal("200", (string)Db()["Gems"]);
			Assert.Matches("\"Mask7\":\"True\".*\"Suit6\":\"True\"", PlayerPrefs.GetString("ECWardrobe").Replace(" ", ""));
			Assert.Equal(("USE", "USE", "$200"), (Text("Mask7Price"), Text("PurchaseText"), Text("WDGemsfont")));
			Assert.Equal("You have Successfully\n Purchased The Item!", Text("WardrobePopup/Message"));
			// ResetButton clears the choice to mask and suit 0 and hides the mask sprite. The same
			// purchase taps then act as "USE" and pay nothing.
			s.Do("tap WardrobePopupOkButton", "wait 1", "tap ResetButton");
			Assert.Equal((0, 0), (Game.maskid, Game.suitid));
			Assert.False(GameObject.Find("MaskspriteM").renderer.enabled);
			s.Do("tap MaskButton7", "tap SuitButton6", "tap PurchaseButton", "wait 1");
			// Selecting the items also sets the character type to 5 and moves on to level select.
			Assert.Equal((7, 6, 5), (Game.maskid, Game.suitid, Game.typeofcharacter));
			Assert.True(Shown("LevelSelectScreen") && !Shown("WardrobeScreen"));
			s.NoErrors();
		}

		[Fact]
		public void PopupsOfTheMoneyScreensLeadToTheShopAndBack()
		{
			var s = Saved(0, 20);
			// 20 gems cannot buy Mask1, so the gems stay at 20 and the shortage popup opens.
			s.Do("tap WardrobeButton", "wait 1", "tap MaskButton1", "tap PurchaseButton", "wait 1");
			Assert.Equal("20", (string)Db()["Gems"]);
			Assert.True(Shown("PopupScreen"));
			s.Do("tap PopupRevertButton", "wait 1");
			Assert.True(Shown("WardrobeScreen") && !Shown("PopupScreen"));
			// Backing out of the popup leaves the wardrobe flag cleared.
			Assert.False(Game.iswardrobeactive);
			s.Do("tap PurchaseButton", "wait 1", "tap PopupShopButton", "wait 1");
			Assert.True(Shown("ShopScreen") && !Shown("WardrobeScreen") && !Shown("PopupScreen"));
			s.Do("tap ShopBackButton", "wait 1");
			Assert.True(Shown("WardrobeScreen") && !Shown("ShopScreen"));
			// Each money screen's shortage popup has a shop button. The shop's Back returns to the
			// screen that opened it for the wardrobe, and to home for the ATM and lives screens.
			s.Do("tap WardrobeBackButton", "wait 1", "tap ATMButton", "wait 1", "tap LifeButton", "wait 1", "tap Lives1Button", "wait 1", "tap PopupShopButton", "wait 1");
			Assert.True(Shown("ShopScreen") && !Shown("HealthScreen"));
			s.Do("tap ShopBackButton", "wait 1", "tap ATMButton", "wait 1", "tap BuyLife3Button", "wait 1", "tap ATMPopupShopButton", "wait 1");
			Assert.True(Shown("ShopScreen") && !Shown("ATMScreen"));
			s.Do("tap ShopBackButton", "wait 1");
			Assert.True(Shown("HomeScreen"));
			s.NoErrors();
		}

		[Fact]
		public void QuitPopupOfTheFightsAtmSendsThePlayerToTheMenusShop()
		{
			var s = Saved(0, 0);
			Game.islifeactive = true; // as the fight's life button leaves it when no life is left
			// With islifeactive set and no coins, the ATM popup's shop button opens QuitPopup
			// rather than the shop.
			s.Do("tap ATMButton", "wait 1", "tap BuyLife1Button", "wait 1", "tap ATMPopupShopButton", "wait 1");
			Assert.True(Shown("QuitPopup") && !Shown("ATMPopup"));
			// Five seconds give the menu scene time to load again before the flags are read.
			s.Do("tap QuitShopButton", "wait 5");
			Assert.Equal((false, "Ego_Crush_Mainscreen"), (Game.islifeactive, Singleton<Ego_crushSingleton>.Instance.levelname));
			Assert.True(Game.isShopActive || Shown("ShopScreen")); // the shop opens once "LoadLevelScreen" has loaded the menus again
			Assert.False(Shown("QuitPopup") || Shown("ATMScreen"));
			s.NoErrors();
		}

		[Fact]
		public void UnlockTimerCountsDownAcrossARestartAndOpensTheNextRoundOnTheOpenLevelScreen()
		{
			var s = Saved(0, 0, Levels(2), () => PlayerPrefs.SetInt("TimerStart", 1));
			// The countdown starts at 20 minutes: 1200 s - 10.5 s = 1189.5 s, shown as 19 min 49
			// sec.
			s.Do("wait 10.5");
			Assert.Equal("19 min :49 sec ", Text("TimerScreen/TimerDisplay"));
			Assert.Equal("Next round unlocks in", Text("TimerScreen/DisplayTimerMsg"));
			// The timer measures the time away from OldTimeDate. Twelve minutes taken from the
			// roughly 19:49 left gives 7 minutes and some seconds after the restart.
			PlayerPrefs.SetString("OldTimeDate", DateTime.Now.AddMinutes(-12).ToString(CultureInfo.InvariantCulture)); // 12 minutes away from the game
			s = s.Restart();
			s.Do("wait 1");
			Assert.StartsWith("7 min :", Text("TimerScreen/TimerDisplay"));
			// The pause and resume happen on the level select screen, reached through the wardrobe
			// purchase; on resume the timer works out the time spent in the background.
			s.Do("tap WardrobeButton", "wait 1", "tap PurchaseButton", "wait 1", "pause");
			PlayerPrefs.SetString("OldTimeDate", DateTime.Now.AddMinutes(-20).ToString(CultureInfo.InvariantCulture)); // 8 more minutes in the background
			string output = s.Do("resume", "wait 1");
			// Twenty minutes in all have passed, so round 1 of level 3 opens and levelnumber moves
			// from 2 to 3.
			Assert.Equal(("true", "3"), (Round(3, 1), (string)Db()["levelnumber"]));
			Assert.Contains("The Level Number is:3", output);
			// When the timer ends, both of its prefs keys are deleted and its screen closes.
			Assert.False(Shown("TimerScreen") || PlayerPrefs.HasKey("OldTimeDate") || PlayerPrefs.HasKey("TimerStart"));
			s.NoErrors();
		}

		[Theory]
		[InlineData(2, "false", 3)] // level 2 not cleared: nothing opens
		[InlineData(5, "true", 6)] // the free version's timer opens no level past 5
		public void UnlockTimerOpensNothingBeforeLevelTwoIsClearedOrPastLevelFive(int cleared, string level2Cleared, int next)
		{
			// OldTimeDate 25 minutes back means the 20-minute timer has already run out at start,
			// so only the level rules below decide whether anything opens.
			var s = Saved(0, 0, Levels(cleared, level2Cleared), () => { PlayerPrefs.SetInt("TimerStart", 1); PlayerPrefs.SetString("OldTimeDate", DateTime.Now.AddMinutes(-25).ToString(CultureInfo.InvariantCulture)); });
			s.Do("wait 1");
			Assert.Equal("false", Round(next, 1));
			// The timer is closed and its date removed even though no round opened.
			Assert.False(Shown("TimerScreen") || PlayerPrefs.HasKey("OldTimeDate"));
			s.NoErrors();
		}

		[Fact]
		public void UnlockTimerOpensTheRoundAfterItsDisplayEndedAndKeepsWhatWasBoughtMeanwhile()
		{
			// 1170 s back leaves 30 s on the display, which ends during the "wait 30" below while
			// the ATM screen is open.
			var s = Saved(30000, 0, Levels(2), () => { PlayerPrefs.SetInt("TimerStart", 1); PlayerPrefs.SetString("OldTimeDate", DateTime.Now.AddSeconds(-1170).ToString(CultureInfo.InvariantCulture)); });
			s.Do("tap ATMButton", "wait 1", "tap BuyLife1Button", "wait 30");
			Assert.False(Shown("TimerScreen"));
			// The display ending alone does not open round 3.
			Assert.Equal("false", Round(3, 1));
			PlayerPrefs.SetString("OldTimeDate", DateTime.Now.AddMinutes(-20).ToString(CultureInfo.InvariantCulture));
			s.Do("wait 1");
			// Round 3 opens once the saved date is 20 minutes back. The life bought in between and
			// its cost, 30000 - 25000 = 5000 coins, are both kept.
			Assert.Equal(("true", "1", "5000"), (Round(3, 1), (string)Db()["LifePoint"], (string)Db()["Coins"]));
			s.NoErrors();
		}
	}
}
