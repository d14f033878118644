// Issue: the remaining behaviours — credits, debug and helper scripts, effects — in the scenes where their code places them.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each fact drives a Session with text commands such as tap, wait, hold, press, click, swipe
	/// and show, then checks the live scene objects, the saved prefs and the printed output; every
	/// fact ends with NoErrors.
	/// </summary>
	public class ExtrasTests
	{
		/// <summary>A returning player (today's bonus taken): home opens at the start.</summary>
		static Session LoggedIn(string screen = "1024x768", string wait = "wait 1")
		{
			// A new GUID gives every session its own directory, so prefs saved by one fact cannot
			// reach another; the prefs are written and saved after Engine.Reset and before the
			// Session is created on the same directory.
			string dir = Path.Combine(Path.GetTempPath(), "egocrush-test-" + Guid.NewGuid().ToString("N"));
			Engine.Reset(dir);
			PlayerPrefs.SetString("Isloggedin", "true");
			PlayerPrefs.SetString("UserName", "Ann");
			// The invariant culture keeps the stored date text in one format whatever culture the
			// machine or a fact has set.
			PlayerPrefs.SetString("LastPlayedDate", DateTime.Now.ToString(CultureInfo.InvariantCulture));
			PlayerPrefs.Save();
			var s = new Session(dir, screen);
			// A caller can pass "show" instead of a wait so the very first frame's state ends up
			// in s.Output, as the loading-bar fact needs.
			s.Do(wait);
			return s;
		}

		/// <summary>
		/// Walks forward for 0.3 s, then presses Button2; the returned output lets callers look for
		/// sounds such as the kick whoosh.
		/// </summary>
		static string Kick(Session s) { return s.Do("hold forward 0.3", "wait 0.3", "press Button2", "wait 0.2"); }
		/// <summary>
		/// The computer is player 1; the human fights as player 2, whose object is Player2.
		/// </summary>
		static Character_Info Computer { get { return UFE.config.player1Character; } }

		static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
		static float Turn(string path) { return Find<Transform>(path).localEulerAngles.z; }
		/// <summary>
		/// Wraps any angle into 0 up to 360 to match localEulerAngles, for example -175 gives (-175
		/// + 360) % 360 = 185 and 370 gives 10.
		/// </summary>
		static float Angle(float degrees) { return (degrees % 360 + 360) % 360; }

		[Fact]
		public void CreditsScaleToTheScreenAndTheirBackButtonReturnsToTheFirstScreen()
		{
			var s = LoggedIn("1920x1080");
			string shown = s.Do("tap InfoButton", "wait 1", "show");
			Assert.Contains("screen Credits (CreditsScript)\n  Credits: panel 1920x1080", shown);
			// The back button's rect is 240 wide at x 840, so it is centred on 960, half of 1920.
			Assert.Contains("gui [] at (x:840, y:930, width:240, height:90)", shown);
			// A click at 100,100 falls outside the back button, so Credits must stay open.
			s.Do("click 100 100", "wait 1");
			Assert.True(GameObject.Find("Credits") != null);
			// InfoScreen is taken before the back click so that afterwards it can be checked as
			// destroyed, which a UnityEngine.Object reports by comparing equal to null.
			GameObject info = GameObject.Find("InfoScreen");
			// Mouse y counts from the bottom while GUI rects count from the top: 1080 - 120 = 960,
			// which lies inside the button's 930 to 1020.
			s.Do("click 960 120", "wait 1");
			Assert.True(info == null && GameObject.Find("Credits") == null && GameObject.Find("HomeScreen") != null);
			Assert.Equal("Ego_Crush_Mainscreen", Application.loadedLevelName);
			s.NoErrors();
		}

		[Fact]
		public void LeakOverlayListsTheLoadedTypesMostNumerousFirst()
		{
			var s = LoggedIn();
			// No overlay lines exist until the Info screen is opened.
			Assert.DoesNotContain("gui UnityEngine.GameObject", s.Do("show"));
			// Each overlay line has the form "gui TypeName: count" and becomes one dictionary
			// entry.
			var counts = Regex.Matches(s.Do("tap InfoButton", "wait 1", "show"), @"^gui (\S+): (\d+)$", RegexOptions.Multiline).ToDictionary(m => m.Groups[1].Value, m => int.Parse(m.Groups[2].Value));
			// The listed counts must equal the same counts sorted from high to low.
			Assert.Equal(counts.Values.OrderByDescending(n => n), counts.Values);
			Assert.Equal(UnityEngine.Object.FindObjectsOfType<GameObject>().Length, counts["UnityEngine.GameObject"]);
			Assert.Equal((1, 1), (counts["DetectLeaks"], counts["UILoginManager"]));
			s.NoErrors();
		}

		[Fact]
		public void ScoreTextShowsTheSavedScoreThenSavesTenAndListsTheItems()
		{
			var s = new Session();
			Assert.Equal("Life", Find<tk2dTextMesh>("ScoreText").text);
			// Used as a regular expression, this string has no special characters besides
			// newlines, so it matches that exact text anywhere in the output.
			Assert.Matches("Sword\n4\nSword\nHammer\nGold\nLife\nHammer\nwe found the sword\n0 Sword\n1 Hammer\n2 Gold\n3 Life\n", s.Output);
			// The restarted run reads the score saved by the first run, which is why the text
			// changes to Score 10.
			s = s.Restart();
			Engine.LoadScene(Scenes.First);
			Assert.Equal("Score 10", Find<tk2dTextMesh>("ScoreText").text);
			s.NoErrors();
		}

		[Fact]
		public void ATouchOnTheCharactersLetsTheWardrobeSwipeAndATouchElsewhereStopsIt()
		{
			var s = LoggedIn();
			// 512,384 is the centre of the 1024x768 screen, where the characters stand.
			s.Do("tap WardrobeButton", "wait 1", "click 512 384");
			Assert.True(SingletonClass.GetInstance().isscrollactive);
			// A click at 40,40 is off the characters, so it stops the scroll and the following
			// swipe prints nothing.
			Assert.DoesNotContain("swiped", s.Do("click 40 40", "swipe right 40 40"));
			Assert.False(SingletonClass.GetInstance().isscrollactive);
			s.Do("click 512 384");
			Assert.True(SingletonClass.GetInstance().isscrollactive);
			s.NoErrors();
		}

		[Fact]
		public void HeroinePlaysRandomIdleClipsOneAfterAnotherWithHerChair()
		{
			var s = LoggedIn();
			s.Do("tap WardrobeButton");
			var played = new System.Collections.Generic.HashSet<string>();
			for (int i = 0; i < 40; i++)
			{
				s.Do("wait 0.5");
				Animation heroine = Find<Animation>("Character1"), chair = heroine.transform.Find("Chair").animation;
				// Single also asserts that exactly one clip is playing at each sample.
				string clip = heroine.Cast<AnimationState>().Single(c => heroine.IsPlaying(c.name)).name;
				// The clip name's last digit picks the chair clip, for example a name ending in
				// '1' expects chair_stretch.
				Assert.True(heroine.isPlaying && chair.IsPlaying("chair_" + new[] { "look", "stretch", "phone" }[clip[^1] - '0']));
				played.Add(clip);
			}
			// Forty samples half a second apart must between them have seen all three idle clips.
			Assert.Equal(3, played.Count);
			s.NoErrors();
		}

		[Fact]
		public void BackdropPiecesSpinEachAtItsOwnRate()
		{
			var s = LoggedIn();
			s.Do("tap WardrobeButton", "wait 1");
			var pieces = new[] { 1, 2, 3 }.Select(i => Find<SlowRotate>("BackdropPiece" + i)).ToArray();
			float[] before = pieces.Select(p => p.transform.localEulerAngles.z).ToArray();
			s.Do("wait 1");
			// After one second each piece has turned by its rotateSpeed in degrees; Angle wraps
			// the expected value, compared to one decimal place.
			for (int i = 0; i < 3; i++) Assert.Equal(Angle(before[i] + pieces[i].rotateSpeed), pieces[i].transform.localEulerAngles.z, 1);
			Assert.True(pieces.All(p => Math.Abs(p.rotateSpeed) <= 60) && pieces.Select(p => p.rotateSpeed).Distinct().Count() == 3);
			s.NoErrors();
		}

		[Fact]
		public void PurchaseSpinnerTurnsWhileTheStoreAnswers()
		{
			var s = LoggedIn();
			s.Do("tap PlayButton", "wait 1", "tap SelectButton", "wait 1", "tap UnlockedLevel2", "wait 1", "tap MDPackButton", "wait 0.1");
			float before = Turn("PurchaseSpinner");
			// Expects the angle shown after 0.5 s to be 175 degrees below the earlier one, wrapped
			// and rounded, for example 10 before gives Angle(-165) = 195.
			Assert.Contains("PurchaseSpinner: \"please wait\", turned " + Mathf.Round(Angle(before - 175)), s.Do("wait 0.5", "show"));
			s.NoErrors();
		}

		[Fact]
		public void HomeLoadingBarFillsThenShowsHomeAndGoes()
		{
			// Passing "show" as the wait captures the bar on the very first frame.
			var s = LoggedIn(wait: "show");
			Assert.Contains("HomeLoadingBar: 0.00", s.Output);
			Assert.Contains("HomeLoadingBar: 0.50", s.Do("wait 0.08", "show"));
			s.Do("wait 0.1");
			Assert.True(GameObject.Find("HomeLoading") == null && GameObject.Find("HomeScreen") != null);
			s.NoErrors();
		}

		[Fact]
		public void WardrobeHeroineWearsHerMaskMergedOverHerBody()
		{
			var s = LoggedIn();
			s.Do("tap WardrobeButton", "wait 1");
			Texture2D merged = (Texture2D)Find<Renderer>("Heroine_Model_body").material.mainTexture, body = Resources.Load<Texture2D>("Textures/heroine_african_diff"), mask = Resources.Load<Texture2D>("Textures/super_heroine_mask_1");
			Assert.NotSame(body, merged);
			// For rows 0 to 7 of column 3, the merged pixel is the mask's wherever the mask is not
			// fully transparent and the body's elsewhere.
			for (int y = 0; y < 8; y++) Assert.Equal(mask.GetPixel(3, y).a > 0 ? mask.GetPixel(3, y) : body.GetPixel(3, y), merged.GetPixel(3, y));
			Assert.NotEqual(body.GetPixel(3, 7), merged.GetPixel(3, 7));
			s.NoErrors();
		}

		[Fact]
		public void LitPropOutlineBlinksEveryHalfSecond()
		{
			var s = Session.Fight(2);
			while (GameObject.Find("pen_Outline") == null) s.Do("wait 0.1");
			var outline = Find<SpriteRenderer>("pen_Outline");
			var toggles = new System.Collections.Generic.List<int>();
			// Samples 190 frames, 0.02 s apart, and records each frame where enabled flips; last
			// starts at -1, so the first frame is recorded only if the outline is already on.
			for (int frame = 0, last = -1; frame < 190; frame++, s.Do("wait 0.02"))
				if (outline.enabled != (last == 1)) { toggles.Add(frame); last = outline.enabled ? 1 : 0; }
			// The first recorded flip may fall partway through a phase, so the gaps are measured
			// only from the second flip onward.
			Assert.True(toggles.Count >= 6 && toggles.Skip(2).Zip(toggles.Skip(1), (b, a) => b - a).All(gap => gap == 30 || gap == 31), string.Join(",", toggles));
			s.NoErrors();
		}

		[Fact]
		public void HitMessagesRiseTenUnitsASecond()
		{
			var s = Session.Fight(1);
			while (GameObject.Find("CashText(Clone)") == null) Kick(s);
			Transform message = GameObject.Find("MessageText(Clone)").transform, cash = GameObject.Find("CashText(Clone)").transform;
			float y1 = message.position.y, y2 = cash.position.y;
			s.Do("wait 0.3");
			// Rising 10 units a second for 0.3 s gives +3, checked to two decimals.
			Assert.Equal(y1 + 3, message.position.y, 2);
			Assert.Equal(y2 + 3, cash.position.y, 2);
			s.NoErrors();
		}

		[Fact]
		public void WinFireworksGoOneSecondAfterEachAppears()
		{
			var s = Session.Fight(1);
			// At most 60 kicks, and at most 10 s of waiting below, keep the fact from running
			// forever if the win never comes.
			for (int i = 0; i < 60 && Computer.currentLifePoints > 0; i++) Kick(s);
			for (int i = 0; i < 100 && UnityEngine.Object.FindObjectsOfType<DestroyScript>().Length == 0; i++) s.Do("wait 0.1");
			var fireworks = UnityEngine.Object.FindObjectsOfType<DestroyScript>().ToList();
			Assert.NotEmpty(fireworks);
			// At 0.85 s at least one firework still exists and by 1.05 s all are destroyed, which
			// brackets a one-second lifetime.
			s.Do("wait 0.85");
			Assert.Contains(fireworks, f => f != null);
			s.Do("wait 0.2");
			Assert.All(fireworks, f => Assert.True(f == null));
			s.NoErrors();
		}

		[Fact]
		public void KickRaisesDustAtTheFootAndWhooshes()
		{
			var s = Session.Fight(1);
			Assert.Contains("sound kick_whoosh", Kick(s));
			GameObject dust = GameObject.Find("KickDust(Clone)");
			// The dust must appear exactly at the human fighter's rightFoot bone.
			Assert.Equal(GameObject.Find("Player2").GetComponentsInChildren<Transform>().First(t => t.name == "rightFoot").position, dust.transform.position);
			s.Do("wait 0.5");
			Assert.True(dust == null);
			s.NoErrors();
		}
	}
}
