// Issue: outside services — the web service, Facebook login, purchases, ads and sharing.
using System;
using System.Collections;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using OnePF;
using Server;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The web service stand-in, started in-process; the game reaches it through http_proxy.</summary>
	public sealed class WebService : IDisposable
	{
		/// <summary>Nothing listens there: with no service started the game's own "no connection" paths run, and no test leaves this machine.</summary>
		const string Down = "http://127.0.0.1:1";
#pragma warning disable CA2255
		/// <summary>
		/// A module initializer runs once when the test assembly loads, before any test, so every
		/// test starts with http_proxy pointing at the unreachable address.
		/// </summary>
		[ModuleInitializer]
		internal static void NoNetwork() { Environment.SetEnvironmentVariable("http_proxy", Down); }
#pragma warning restore CA2255

		/// <summary>
		/// Port 0 lets the system choose a free port, and the server's log goes to TextWriter.Null.
		/// </summary>
		public readonly GameServer Server = GameServer.Start(0, System.IO.TextWriter.Null);
		public WebService() { Environment.SetEnvironmentVariable("http_proxy", Server.Url); }
		/// <summary>
		/// The proxy is pointed back at the unreachable address before the server stops, so
		/// requests made after the using block fail rather than reach a closed server.
		/// </summary>
		public void Dispose() { Environment.SetEnvironmentVariable("http_proxy", Down); Server.Dispose(); }
	}

	public class ServicesTests
	{
		/// <summary>The store plug-in stand-in answers paid only after this call (tests only).</summary>
		[DllImport("__Internal")] static extern void StoreSetPaid(int paid);

		/// <summary>
		/// Logging out first stops a login from another test from skipping the login screen. Three
		/// seconds let the logo pass and the login screen appear.
		/// </summary>
		static Session LoginScreen()
		{
			FB.Logout();
			var s = new Session();
			s.Do("wait 3");
			return s;
		}

		static UILoginManager Login { get { return UnityEngine.Object.FindObjectsOfType<UILoginManager>().First(); } }
		static SingletonClass Game { get { return SingletonClass.GetInstance(); } }
		static bool Active(string name) { return GameObject.Find(name) != null; }

		/// <summary>Kicks the computer down (a life when low), then waits for the cheque.</summary>
		static void Win(Session s)
		{
			// The loop runs while player 1 still has life and stops after at most 80 tries. The
			// last seven-second wait covers the end of the fight and the cheque.
			for (int i = 0; i < 80 && UFE.config.player1Character.currentLifePoints > 0; i++)
			{
				s.Do("hold forward 0.3", "wait 0.3", "press Button2", "wait 0.6");
				// The life button is tapped whenever player 2's life drops below 300.
				if (UFE.config.player2Character.currentLifePoints < 300) s.Do("tap LifeButton");
			}
			s.Do("wait 7");
		}

		[Fact]
		public void GuestIsSavedOnceEscapedAndTriedAgainWhileTheServiceIsDown()
		{
			var s = LoginScreen();
			// The name contains an "&", and the server must receive it unchanged, so the request
			// escapes it.
			string down = s.Do("type UserNameInput Ann&Co", "tap GuestLoginButton", "wait 0.5");
			Assert.Contains("WWW SaveUserInformation FAILED!", down);
			Assert.False(SingletonClass.GetInstance().isSavedUserDetails);
			using (var web = new WebService())
			{
				// Two taps with the service up still store a single user, since the first success
				// sets isSavedUserDetails.
				s.Do("tap GuestLoginButton", "wait 0.5", "tap GuestLoginButton", "wait 0.5");
				var user = Assert.Single(web.Server.Users);
				Assert.Equal("Ann&Co", user["name"]);
				Assert.Equal("", user["email"]);
				Assert.True(SingletonClass.GetInstance().isSavedUserDetails);
			}
			s.NoErrors();
		}

		[Fact]
		public void WithNoProxySetTheLoginReachesTheServiceStandInOnItsDefaultAddress()
		{
			var s = LoginScreen();
			using (GameServer server = GameServer.Start(8080, System.IO.TextWriter.Null))
			{
				// With no proxy variable the game uses its default address, which the server
				// started on port 8080 answers. The finally block restores the unreachable proxy
				// even if the check fails.
				Environment.SetEnvironmentVariable("http_proxy", null);
				try { Assert.Contains("WWW SaveUserInformation Ok!", s.Do("type UserNameInput Ann", "tap GuestLoginButton", "wait 0.5")); }
				finally { WebService.NoNetwork(); }
				Assert.Equal("Ann", Assert.Single(server.Users)["name"]);
			}
		}

		[Fact]
		public void FacebookLoginSignsInTheConfiguredAccount()
		{
			var s = LoginScreen();
			// FB_NAME and FB_EMAIL set the account the Facebook login signs in. The finally block
			// clears them so other tests find no account.
			Environment.SetEnvironmentVariable("FB_NAME", "Zoë Ray");
			Environment.SetEnvironmentVariable("FB_EMAIL", "zoe@example.com");
			try
			{
				using (var web = new WebService())
				{
					s.Do("tap FacebookLoginButton", "wait 3");
					Assert.Equal("zoe@example.com", Assert.Single(web.Server.Users)["email"]);
				}
				Assert.Equal("Zoë Ray", PlayerPrefs.GetString("UserName"));
				Assert.NotNull(GameObject.Find("HomeScreen"));
				// activator is the login's spinner; it must be hidden again once the login is
				// done.
				Assert.False(Login.activator.activeSelf);
			}
			finally { Environment.SetEnvironmentVariable("FB_NAME", null); Environment.SetEnvironmentVariable("FB_EMAIL", null); }
			s.NoErrors();
		}

		[Fact]
		public void FacebookLoginWithoutAccountOrConnectionHidesTheSpinner()
		{
			var s = LoginScreen();
			// With the service up but no account configured, the login fails and the spinner is
			// hidden.
			using (new WebService()) s.Do("tap FacebookLoginButton", "wait 3");
			Assert.False(Login.activator.activeSelf);
			Assert.False(FB.IsLoggedIn);
			Environment.SetEnvironmentVariable("FB_NAME", "Zoë Ray");
			// With an account but no service reachable, the login also fails and the spinner is
			// hidden.
			try { s.Do("tap FacebookLoginButton", "wait 3"); }
			finally { Environment.SetEnvironmentVariable("FB_NAME", null); }
			Assert.False(Login.activator.activeSelf);
			Assert.False(FB.IsLoggedIn);
			Assert.Null(GameObject.Find("HomeScreen"));
			s.NoErrors();
		}

		[Fact]
		public void PaidGemsAskTheStoreOnlyWhenTheCheckReachesTheNetwork()
		{
			var s = Session.SignedIn("Ann");
			s.Do("tap ShopButton", "wait 1");
			// Without a connection the check fails before the store is asked, so no spinner
			// appears.
			Assert.Contains("Message: \"Please Check Your\n Internet Connection!\"", s.Do("tap Jems_1Button", "wait 1", "show"));
			Assert.False(Active("ShopSpinner"));
			using (new WebService())
			{
				s.Do("tap ShopPopupOkButton", "wait 1", "tap Jems_2Button");
				// With the service up the spinner shows while the store is asked. Because
				// StoreSetPaid has not been called, the store answers not paid.
				Assert.True(Active("ShopSpinner"));
				Assert.Contains("YOUR TRANSACTION HAS BEEN FAILED", s.Do("wait 1"));
				Assert.False(Active("ShopSpinner"));
				Assert.Equal("0", Session.Saved("Gems"));
				// A direct InPurchaseDone message without a paid store answer is refused and adds
				// no gems.
				Assert.Contains("send refused", s.Do("send ShopScreen InPurchaseDone 2", "wait 1"));
				Assert.Equal("0", Session.Saved("Gems"));
				// The store answers paid only between StoreSetPaid(1) and the StoreSetPaid(0) in
				// finally, so other tests stay unpaid.
				StoreSetPaid(1);
				try { Assert.Contains("You have purchsed 500 in your account", s.Do("tap Jems_3Button", "wait 1")); }
				finally { StoreSetPaid(0); }
			}
			Assert.Equal("500", Session.Saved("Gems"));
			Assert.Contains("Gemsfont: \"$500\"", s.Do("show"));
			Assert.False(Active("ShopSpinner"));
			s.NoErrors();
		}

		[Fact]
		public void LevelPacksAreUnpaidUntilATestPaysThenOpenTheLevelsAndRemoveTheAds()
		{
			var s = Session.SignedIn("Ann");
			s.Do("tap PlayButton", "wait 1", "tap SelectButton", "wait 1", "tap UnlockedLevel3", "wait 1");
			// OpenIAB.Paid is false by default, so the pack purchase fails and mdpack stays
			// "false".
			Assert.Contains("purchaseFailedEvent: Purchase not paid", s.Do("tap MDPackButton", "wait 1"));
			Assert.Equal("false", Session.Saved("mdpack"));
			Assert.Contains("LevelPurchaseMessageText: \"Please Check Your\n Internet Connection!\"", s.Do("tap RestoreButton", "wait 1", "show"));
			// With the service up, restoring finds nothing paid, so the pack stays closed and the
			// banner stays up.
			using (new WebService()) s.Do("tap RestoreButton", "wait 1");
			Assert.False(Active("PurchaseSpinner"));
			Assert.Equal("false", Session.Saved("mdpack"));
			Assert.True(Game.bannerView.IsShown);
			OpenIAB.Paid = true;
			try { s.Do("tap MDPackButton", "wait 1"); }
			finally { OpenIAB.Paid = false; }
			// A paid mdpack also sets removeads, hides the banner and disables the camera's ad
			// script.
			Assert.Equal("true", Session.Saved("mdpack"));
			Assert.Equal("true", Session.Saved("removeads"));
			Assert.False(Game.bannerView.IsShown);
			Assert.False(GameObject.Find("tk2dCamera").GetComponent<GoogleMobileAdsDemoScript>().enabled);
			string shown = s.Do("tap PurchaseCancelButton", "wait 1", "show");
			Assert.True(Active("LevelSelectScreen") && !Active("LevelPurchaseScreen"));
			// mdpack opens levels up to 8, so level 8 has no padlock and level 9 still does.
			Assert.DoesNotContain("level 8 locked", shown);
			Assert.Contains("level 9 locked", shown);
			s.NoErrors();
		}

		[Fact]
		public void LevelPacksInTheFightCancelToTheChequeWithTheTimerAndAPaidPackHidesTheFullScreenAd()
		{
			// The fight starts at level 5, round 3, with levelnumber and LifePoint overridden to
			// 5.
			var s = Session.Fight(5, 3, "levelnumber=5", "LifePoint=5");
			Assert.NotNull(Game.fullScreenAdd);
			Win(s);
			// Past level 5 the next round needs a pack. Cancelling leads back to the game-over
			// screen with the unlock timer running.
			s.Do("tap NextRoundButton", "wait 0.5", "tap PurchaseCancelButton", "wait 0.5");
			Assert.True(Active("GameOverScreen") && !Active("LevelPurchaseScreen"));
			Assert.True(Active("TimerScreen") && Game.TimerStart);
			s.Do("tap NextRoundButton", "wait 0.5");
			OpenIAB.Paid = true;
			// Paying for the full game destroys the full-screen ad, and the next round then starts
			// level 6.
			try { Assert.Contains("Ad: full-screen ad destroyed", s.Do("tap FullGameButton", "wait 0.5")); }
			finally { OpenIAB.Paid = false; }
			Assert.Null(Game.fullScreenAdd);
			Assert.Equal("true", Session.Saved("fullgame"));
			s.Do("tap PurchaseCancelButton", "wait 0.5", "tap NextRoundButton", "wait 1");
			Assert.Equal(6, Game.levelNumber);
			Assert.True(Active("Player1") && !Active("GameOverScreen"));
			s.NoErrors();
		}

		[Fact]
		public void TheBannerAndTheFullScreenAdAfterALostRoundShowUnlessAdsAreRemoved()
		{
			var s = new Session();
			Assert.Contains("Ad: banner shown", s.Output);
			Assert.True(Game.bannerView.IsShown);
			// Eighty seconds in the fight with no input is enough to lose, and the lost round
			// shows the full-screen ad.
			Assert.Contains("Ad: full-screen ad shown", s.Do("load TrainingRoom", "wait 80"));
			Assert.True(Active("GameOverScreen") && !Game.isHeroWon);
			Session.Saved("removeads", "true");
			s = s.Restart();
			// With removeads saved before the restart, no banner is created and nothing prefixed
			// "Ad:" appears at start or after a lost round.
			Assert.Null(Game.bannerView);
			Assert.DoesNotContain("Ad:", s.Output + s.Do("load TrainingRoom", "wait 80"));
			Assert.True(Active("GameOverScreen") && !Game.isHeroWon);
			s.NoErrors();
		}

		[Fact]
		public void ShareFromTheChequeSignsInToTwitterThenPostsTheLossWithTheScreenshot()
		{
			// Signing out first makes the first Twitter tap authenticate rather than post.
			SPTwitter.SignOut();
			var s = Session.Fight(1, 1);
			// Seventy-three seconds with no input lose the level 1, round 1 fight, and the share
			// screen then opens from the cheque.
			s.Do("wait 73", "tap ShareButton", "wait 1");
			string first = s.Do("tap TwitterButton", "wait 1");
			Assert.Contains("Twitter: user authenticated", first);
			Assert.DoesNotContain("posted", first);
			// The second tap posts the loss message with a 1024x768 screenshot.
			Assert.Contains("Twitter: posted \"YOU ARE FIRED, U Lost With Manager In Round 1\" with a 1024x768 picture", s.Do("tap TwitterButton", "wait 1"));
			s.Do("tap ShareCloseButton", "wait 1");
			Assert.True(Active("GameOverScreen") && !Active("ShareScreen"));
			s.NoErrors();
		}
	}
}
