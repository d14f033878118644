// Issue: outside services — the web service, Facebook login, purchases, ads and sharing.
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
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
		[ModuleInitializer]
		internal static void NoNetwork() { Environment.SetEnvironmentVariable("http_proxy", Down); }
#pragma warning restore CA2255

		public readonly GameServer Server = GameServer.Start(0, System.IO.TextWriter.Null);
		public WebService() { Environment.SetEnvironmentVariable("http_proxy", Server.Url); }
		public void Dispose() { Environment.SetEnvironmentVariable("http_proxy", Down); Server.Dispose(); }
	}

	public class ServicesTests
	{
		/// <summary>The store plug-in stand-in answers paid only after this call (tests only).</summary>
		[DllImport("__Internal")] static extern void StoreSetPaid(int paid);

		static Session LoginScreen()
		{
			FB.Logout();
			var s = new Session();
			s.Do("wait 3");
			return s;
		}

		static UILoginManager Login { get { return UnityEngine.Object.FindObjectsOfType<UILoginManager>().First(); } }

		[Fact]
		public void GuestIsSavedOnceEscapedAndTriedAgainWhileTheServiceIsDown()
		{
			var s = LoginScreen();
			string down = s.Do("type UserNameInput Ann&Co", "tap GuestLoginButton", "wait 0.5");
			Assert.Contains("WWW SaveUserInformation FAILED!", down);
			Assert.False(SingletonClass.GetInstance().isSavedUserDetails);
			using (var web = new WebService())
			{
				s.Do("tap GuestLoginButton", "wait 0.5", "tap GuestLoginButton", "wait 0.5");
				var user = Assert.Single(web.Server.Users);
				Assert.Equal("Ann&Co", user["name"]);
				Assert.Equal("", user["email"]);
				Assert.True(SingletonClass.GetInstance().isSavedUserDetails);
			}
			s.NoErrors();
		}

		[Fact]
		public void FacebookLoginSignsInTheConfiguredAccount()
		{
			var s = LoginScreen();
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
				Assert.False(Login.activator.activeSelf);
			}
			finally { Environment.SetEnvironmentVariable("FB_NAME", null); Environment.SetEnvironmentVariable("FB_EMAIL", null); }
			s.NoErrors();
		}

		[Fact]
		public void FacebookLoginWithoutAccountOrConnectionHidesTheSpinner()
		{
			var s = LoginScreen();
			using (new WebService()) s.Do("tap FacebookLoginButton", "wait 3");
			Assert.False(Login.activator.activeSelf);
			Assert.False(FB.IsLoggedIn);
			Environment.SetEnvironmentVariable("FB_NAME", "Zoë Ray");
			try { s.Do("tap FacebookLoginButton", "wait 3"); }
			finally { Environment.SetEnvironmentVariable("FB_NAME", null); }
			Assert.False(Login.activator.activeSelf);
			Assert.False(FB.IsLoggedIn);
			Assert.Null(GameObject.Find("HomeScreen"));
			s.NoErrors();
		}
	}
}
