// Issue: the fight — the fight scene, a bout and everything it leads to.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Computer is player 1 and Human player 2; Game is the shared singleton holding round, pause
	/// and wardrobe state.
	/// </summary>
	public class FightTests
	{
		static SingletonClass Game { get { return SingletonClass.GetInstance(); } }
		static Character_Info Computer { get { return UFE.config.player1Character; } }
		static Character_Info Human { get { return UFE.config.player2Character; } }

		static bool Achieved(string name)
		{
			// With no saved ECAchivement, an empty Achievements object is used, so every name
			// reads as not achieved.
			var all = (IDictionary)((IDictionary)MiniJSONEgoCrush.Json.Deserialize(PlayerPrefs.GetString("ECAchivement", "{\"Achievements\":{}}")))["Achievements"];
			// An entry counts only when it exists and its isachieved field is the string "true".
			return all.Contains(name) && (string)((IDictionary)all[name])["isachieved"] == "true";
		}

		/// <summary>
		/// GameObject.Find returns only active objects, so a screen that exists but is hidden reads
		/// as not active.
		/// </summary>
		static bool Active(string name) { return GameObject.Find(name) != null; }

		/// <summary>Walks up to the computer and punches until it is down, then waits out the end of the round.</summary>
		static string Win(Session s)
		{
			string output = "";
			// Up to 80 approaches: walk for 0.3 s, punch with Button2, then wait 0.6 s for the
			// blow to land.
			for (int i = 0; i < 80 && Computer.currentLifePoints > 0; i++)
			{
				output += s.Do("hold forward 0.3", "wait 0.3", "press Button2", "wait 0.6");
				// Below 300 life, a life is spent when the saved LifePoint is not "0", which
				// refills the human to 1000 so long bouts are not lost.
				if (Human.currentLifePoints < 300 && Session.Saved("LifePoint") != "0") output += s.Do("tap LifeButton");
			}
			// The final 7 s lets the round-end sequence finish and the result screens appear.
			return output + s.Do("wait 7");
		}

		/// <summary>Home from the fight goes through the loading screen (the menus' scene) to the main screen.</summary>
		static void AskedForHome(string output)
		{
			Assert.Equal("Ego_Crush_Mainscreen", Ego_crushSingleton.Instance.levelname);
			// Either the loading screen was named in the output or the scene has already left
			// TrainingRoom.
			Assert.True(output.Contains("'LoadLevelScreen'") || Application.loadedLevelName != "TrainingRoom", output);
		}

		[Fact]
		public void BoutWonPaysTheHitsOpensTheNextRoundAndShowsTheCheque()
		{
			var s = Session.Fight();
			Win(s);
			Assert.True(Computer.currentLifePoints <= 0);
			// The coins saved from the hits must also be what the HUD and the cheque's Amount
			// show.
			string coins = Session.Saved("Coins"), shown = s.Do("show");
			Assert.NotEqual("0", coins);
			Assert.Contains("Coins: \"" + coins + "\"", shown);
			Assert.Contains("OpponentLifeBar: 0.00", shown);
			// Winning level 1 round 1 unlocks level1/round2 and moves the round number to 2.
			Assert.True(bool.Parse(Session.Saved("level1/round2")));
			Assert.Equal(2, Game.roundNumber);
			Assert.Contains("screen GameOverScreen", shown);
			Assert.Contains("Amount: \"$" + coins + "\"", shown);
			Assert.Contains("UserName: \"Ann\"", shown);
			// The cheque date is day/month/year with no zero padding.
			Assert.Contains("Date: \"" + DateTime.Now.Day + "/" + DateTime.Now.Month + "/" + DateTime.Now.Year + "\"", shown);
			Assert.Contains("Thousand", shown);
			s.NoErrors();
		}

		[Fact]
		public void BoutLostOpensNothingAndShowsTheFullScreenAd()
		{
			var s = Session.Fight();
			// With no input for 70 s, the computer beats the idle human.
			string output = s.Do("wait 70", "show");
			Assert.True(Human.currentLifePoints <= 0);
			Assert.Contains("PlayerLifeBar: 0.00", output);
			Assert.Contains("Manager Wins!", output);
			Assert.Contains("Ad: full-screen ad shown", output);
			Assert.Contains("Amount: \"$0\"", output);
			Assert.False(bool.Parse(Session.Saved("level1/round2")));
			Assert.Equal(1, Game.roundNumber);
			s.NoErrors();
		}

		[Fact]
		public void ComputerKeepsItsPaceUnderALanguageWithADecimalComma()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			try
			{
				// de-DE writes decimals with a comma; the computer must still defeat the idle
				// human within 70 s.
				CultureInfo.CurrentCulture = new CultureInfo("de-DE");
				var s = Session.Fight();
				s.Do("wait 70");
				Assert.True(Human.currentLifePoints <= 0);
				s.NoErrors();
			}
			finally { CultureInfo.CurrentCulture = culture; }
		}

		[Theory]
		[InlineData(2, "level3/round1", "true", "3", "true")] // the last round of level 2 opens level 3 and clears level 2
		[InlineData(5, "level6/round1", "false", "5", "false")] // level 6 and on are bought, not won
		public void WinningALevelsLastRoundSavesTheProgressTheCodeAllows(int level, string next, string open, string levelnumber, string cleared)
		{
			// Fight takes the level, the round and pref assignments; LifePoint=5 gives Win lives
			// to spend.
			var s = Session.Fight(level, 3, "levelnumber=" + level, "LifePoint=5");
			Win(s);
			// From level 2 round 3 the win opens level3/round1, sets levelnumber to 3 and marks
			// Level2Cleard; from level 5 level6/round1 stays "false" and levelnumber stays 5.
			Assert.Equal(open, Session.Saved(next));
			Assert.Equal(levelnumber, Session.Saved("levelnumber"));
			Assert.Equal(cleared, Session.Saved("Level2Cleard"));
			s.NoErrors();
		}

		[Fact]
		public void RoundEndingWithAFighterInTheAirIsScoredOnce()
		{
			var s = Session.Fight();
			// Light punches with Button1 until the computer is down.
			for (int i = 0; i < 80 && Computer.currentLifePoints > 0; i++) s.Do("hold forward 0.3", "wait 0.3", "press Button1", "wait 0.5");
			// After 1.8 s the human jumps, so the round ends with Player2 more than 0.5 above the
			// ground.
			s.Do("wait 1.8", "press Up", "wait 0.5");
			Assert.True(GameObject.Find("Player2").transform.position.y > 0.5f);
			s.Do("wait 8");
			Assert.True(Active("GameOverScreen"));
			// A round scored twice would move further than round 2 or unlock level1/round3.
			Assert.Equal(2, Game.roundNumber);
			Assert.False(bool.Parse(Session.Saved("level1/round3")));
			s.NoErrors();
		}

		[Fact]
		public void TimeOverGoesToTheLargerShareOfLife()
		{
			var s = Session.Fight();
			// Six punches take some of the computer's life; holding back for 100 s then keeps the
			// human out of reach until the timer runs out.
			for (int i = 0; i < 6; i++) s.Do("hold forward 0.3", "wait 0.3", "press Button1", "wait 0.5");
			string output = s.Do("hold back 100", "wait 100", "wait 8");
			Assert.Contains("Time Over", output);
			// The human must keep the larger share of life while the computer is still standing,
			// so only the time-over rule can give the win.
			Assert.True(Human.currentLifePoints / Human.lifePoints > Computer.currentLifePoints / Computer.lifePoints && Computer.currentLifePoints > 0);
			Assert.True(Game.isHeroWon);
			Assert.True(Active("GameOverScreen"));
			s.NoErrors();
		}

		[Fact]
		public void HudFollowsTheBoutAndAlertsBelowThirtyPercentOfLife()
		{
			// Level 2 round 2 with 2 lives and 70 gems; the HUD must show these along with the
			// names and a full life bar.
			var s = Session.Fight(2, 2, "LifePoint=2", "Gems=70");
			string shown = s.Do("show");
			foreach (string line in new[] { "Round: \"Round 2\"", "PlayerName: \"Ann\"", "OpponentName: \"GM\"", "OpponentCharacter2: \"GM\"", "PlayerCharacter0: \"Player\"", "Lives: \"2\"", "Gems: \"70\"", "PlayerLifeBar: 1.00", "GemsBar: 0.00" })
				Assert.Contains(line, shown);
			while (Human.currentLifePoints > 600) s.Do("wait 0.5");
			// The bar shows life over 1000 to two decimals, for example 560 life shows 0.56.
			Assert.Contains("PlayerLifeBar: " + (Human.currentLifePoints / 1000).ToString("0.00"), s.Do("show"));
			// At about 60% life there is no alert yet; it must appear once life is below 300, that
			// is 30% of 1000.
			Assert.False(Active("LifeAlert"));
			while (Human.currentLifePoints >= 300) s.Do("wait 0.5");
			Assert.Contains("LifeAlert: \"low life\"", s.Do("wait 0.1", "show"));
			s.NoErrors();
		}

		[Fact]
		public void LifeButtonRefillsCountsTheLivesAndRestartsTheTimer()
		{
			var s = Session.Fight(1, 1, "LifePoint=2");
			s.Do("wait 20");
			// After 20 s the timer is below 90 and the human has taken damage.
			Assert.True(UFE.GetTimer() < 90 && Human.currentLifePoints < 1000);
			s.Do("tap LifeButton", "wait 0.1");
			// One tap refills to exactly 1000 and restarts the timer above 98.
			Assert.Equal(1000, Human.currentLifePoints, 0);
			Assert.True(UFE.GetTimer() > 98);
			// Each tap takes one from LifePoint and adds one to UsedLifes: 2 and 0 become 1 and 1,
			// then 0 and 2.
			Assert.Equal(("1", "1"), (Session.Saved("LifePoint"), Session.Saved("UsedLifes")));
			Assert.True(Achieved("UselifeOnce") && !Achieved("UselifeTwice"));
			Assert.Contains("Lives: \"1\"", s.Do("show"));
			s.Do("tap LifeButton", "wait 0.1");
			Assert.Equal(("0", "2"), (Session.Saved("LifePoint"), Session.Saved("UsedLifes")));
			Assert.True(Achieved("UselifeTwice"));
			s.NoErrors();
		}

		[Fact]
		public void LifeButtonWithoutLivesPausesForTheAtmWhereABuyReturnsToTheBout()
		{
			// No LifePoint pref means no lives, so the tap pauses the bout and opens the ATM;
			// 30000 coins pay for a life.
			var s = Session.Fight(1, 1, "Coins=30000");
			s.Do("tap LifeButton", "wait 0.5");
			Assert.True(Game.gamePause && Active("ATMScreen"));
			Vector3 computer = GameObject.Find("Player1").transform.position;
			s.Do("wait 2");
			// While paused the computer must not move over 2 s.
			Assert.Equal(computer, GameObject.Find("Player1").transform.position);
			s.Do("tap BuyLife1Button", "wait 0.5");
			// Buying one life costs 25000, so 30000 coins drop to 5000.
			Assert.Equal(("1", "5000"), (Session.Saved("LifePoint"), Session.Saved("Coins")));
			Assert.True(Achieved("PurchaseLife"));
			Assert.Contains("You Have Successfully", s.Do("show"));
			s.Do("tap PurchaseOkButton", "wait 0.5");
			Assert.False(Game.gamePause || Active("ATMScreen") || Active("PurchasePopup"));
			// The joystick, turned off during the pause, must be turned back on after the
			// purchase.
			Assert.True(GameObject.FindWithTag("CF_Joystick").GetComponent<TouchController>().enabled);
			s.Do("wait 3");
			Assert.NotEqual(computer, GameObject.Find("Player1").transform.position);
			s.NoErrors();
		}

		[Fact]
		public void PauseResumesRestartsTheRoundAndGoesHome()
		{
			var s = Session.Fight();
			s.Do("tap PauseButton", "wait 0.5");
			Assert.True(Game.gamePause && Active("PauseScreen"));
			// Pausing disables the joystick so touches cannot move the human.
			Assert.False(GameObject.FindWithTag("CF_Joystick").GetComponent<TouchController>().enabled);
			Vector3 computer = GameObject.Find("Player1").transform.position;
			s.Do("wait 2");
			Assert.Equal(computer, GameObject.Find("Player1").transform.position);
			s.Do("tap ResumeButton", "wait 0.5");
			Assert.False(Game.gamePause || Active("PauseScreen"));
			s.Do("wait 20");
			Assert.True(Human.currentLifePoints < 1000);
			GameObject before = GameObject.Find("Player2");
			s.Do("tap PauseButton", "wait 0.5", "tap PauseRestartButton", "wait 0.5");
			// A destroyed GameObject converts to false, so the restart has replaced the old
			// Player2.
			Assert.False(before);
			Assert.Equal(1000, Human.currentLifePoints);
			Assert.Equal(1, Game.roundNumber);
			// The 7 s wait lets the restarted round start before pausing again to go home.
			AskedForHome(s.Do("wait 7", "tap PauseButton", "wait 0.5", "tap PauseHomeButton", "wait 0.5"));
			Assert.False(Game.gamePause);
			s.NoErrors();
		}

		[Fact]
		public void GameOverSharesRestartsPlaysTheNextRoundAndGoesHome()
		{
			var s = Session.Fight();
			Win(s);
			s.Do("tap ShareButton", "wait 0.5");
			Assert.True(Active("ShareScreen") && !Active("GameOverScreen"));
			s.Do("tap ShareCloseButton", "wait 0.5");
			Assert.True(Active("GameOverScreen") && !Active("ShareScreen"));
			// Restart replays round 1; Win then reaches round 2 again, and NextRound loads it with
			// the manager backdrop.
			s.Do("tap RestartButton", "wait 0.5");
			Assert.Equal(1, Game.roundNumber);
			Assert.Contains("Round: \"Round 1\"", s.Do("wait 7", "show"));
			Win(s);
			s.Do("tap NextRoundButton", "wait 0.5");
			Assert.Contains("Round: \"Round 2\"", s.Do("show"));
			Assert.True(Active("BullPen_Manager_Ext(Clone)"));
			// Left idle for 75 s, the human loses round 2.
			s.Do("wait 75");
			Assert.True(Active("GameOverScreen") && !Game.isHeroWon);
			AskedForHome(s.Do("tap HomeButton", "wait 0.5"));
			s.NoErrors();
		}

		[Fact]
		public void NextRoundThatIsLockedOpensTheLevelPurchaseScreen()
		{
			// Level 5 round 3 leads to level 6, which is bought; the purchase screen opens inside
			// TrainingRoom and Cancel returns to the game over screen.
			var s = Session.Fight(5, 3, "levelnumber=5", "LifePoint=5");
			Win(s);
			s.Do("tap NextRoundButton", "wait 0.5");
			Assert.Equal("TrainingRoom", Application.loadedLevelName);
			Assert.True(Active("LevelPurchaseScreen") && Active("Player1"));
			s.Do("tap PurchaseCancelButton", "wait 0.5");
			Assert.True(Active("GameOverScreen") && !Active("LevelPurchaseScreen"));
			s.NoErrors();
		}

		[Fact]
		public void WinningTheLastRoundCompletesTheGame()
		{
			// Level 10 round 3 is the last round, so a win shows the completed screen instead of
			// game over.
			var s = Session.Fight(10, 3, "levelnumber=10", "LifePoint=5");
			string o = Win(s);
			Assert.True(Active("GameCompletedScreen") && !Active("GameOverScreen"), o + s.Do("show"));
			Assert.True(Achieved("WinChairman"));
			AskedForHome(s.Do("tap CompletedHomeButton", "wait 0.5"));
			s.NoErrors();
		}

		[Theory]
		[InlineData(1, "Office_VP_Ext(Clone)", 2, 1, 1, "Heroine_Body", "Heroine_American_Japnese", "heroine_american_diff", "heroine_suit_1", "super_heroine_mask_1")]
		[InlineData(3, "Cafeteria_VP_Ext(Clone)", 6, 6, 7, "Hero_Body", "Hero_Model_American_hair", "Hero_american_dif", "hero_suit_2", "hero-mask_02")]
		public void LooksFollowTheRoundAndTheWardrobe(int round, string backdrop, int character, int suit, int mask, string body, string hair, string skinTexture, string suitTexture, string maskTexture)
		{
			var s = new Session();
			(Game.typeofcharacter, Game.suitid, Game.maskid) = (character, suit, mask);
			Game.levelNumber = Game.currentlevel = 3;
			// The round number stored is 6 + round, giving 7 for round 1 and 9 for round 3.
			Game.roundNumber = Game.currentround = 6 + round;
			s.Do("load TrainingRoom");
			Assert.True(Active(backdrop));
			Texture2D skin = Resources.Load<Texture2D>("Textures/" + skinTexture), worn = Resources.Load<Texture2D>("Textures/" + suitTexture), face = Resources.Load<Texture2D>("Textures/" + maskTexture);
			var merged = (Texture2D)GameObject.Find(body).renderer.material.mainTexture;
			// Row 0 of the merged body texture comes from the suit, rows 5 and 7 from the skin.
			Assert.Equal((worn.GetPixel(0, 0), skin.GetPixel(0, 5), skin.GetPixel(0, 7)), (merged.GetPixel(0, 0), merged.GetPixel(0, 5), merged.GetPixel(0, 7)));
			GameObject shownHair = GameObject.Find(hair);
			Assert.True(shownHair.renderer.enabled);
			// Row 7 of the shown hair texture comes from the mask.
			Assert.Equal(face.GetPixel(0, 7), ((Texture2D)shownHair.renderer.material.mainTexture).GetPixel(0, 7));
			// Exactly one Char_Hair renderer may be on.
			Assert.Single(GameObject.FindGameObjectsWithTag("Char_Hair").Where(h => h.renderer.enabled));
			Assert.Contains(body + " at", s.Do("show"));
			s.NoErrors();
		}

		[Fact]
		public void PropLightsUpAndATapThrowsItAtTheComputer()
		{
			var s = Session.Fight(2, 1);
			Assert.False(Active("pen_Outline"));
			while (UFE.GetTimer() > 79) s.Do("wait 0.5");
			Assert.True(Active("pen_Outline") && GameObject.Find("pen").GetComponent<BoxCollider>() != null);
			GameObject computer = GameObject.Find("Player1");
			while (computer.transform.position.y > 0.01f || Mathf.Abs(computer.transform.position.x - GameObject.Find("Player2").transform.position.x) > 6) s.Do("wait 0.1");
			float life = Computer.currentLifePoints;
			// The click goes to the pen's screen position, so the raycast lands on it.
			Vector3 tap = Camera.main.WorldToScreenPoint(GameObject.Find("pen").transform.position);
			string output = s.Do("click " + tap.x + " " + tap.y, "wait 1");
			Assert.Contains("--RayCast-->> pen", output);
			Assert.False(Active("pen") || Active("pen_Outline"));
			// The thrown pen deals 75 damage and pays 1000 coins.
			Assert.Equal(life - 75, Computer.currentLifePoints);
			Assert.Equal("1000", Session.Saved("Coins"));
			Assert.True(Achieved("HitwithPen") && Achieved("HitAnyProp"));
			s.NoErrors();
		}

		[Fact]
		public void ComputerThrowsTheLitPropWhenItsTimeComes()
		{
			var s = Session.Fight(5, 1);
			while (Active("pen")) s.Do("wait 0.1");
			float life = Human.currentLifePoints;
			s.Do("wait 0.5");
			Assert.Equal(life - 75, Human.currentLifePoints);
			Assert.False(Active("pen_Outline"));
			s.NoErrors();
		}

		[Fact]
		public void WinAndCollectedCoinsAchievementsAreSent()
		{
			// CollectedCoins=150000 passes all three coin thresholds as soon as the fight starts.
			var s = Session.Fight(1, 3, "CollectedCoins=150000");
			Assert.True(Achieved("Collect100000Doller") && Achieved("Collect10000Doller") && Achieved("Collect1000Doller"));
			Win(s);
			// Level 1 ends in beating the manager, which must not count as beating the GM.
			Assert.True(Achieved("WinManager") && !Achieved("WinGM"));
			s.NoErrors();
		}
	}
}
