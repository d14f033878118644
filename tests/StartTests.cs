// Issue: build, engine, start program — the jobs of the first scene's plain scripts.
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		/// <summary>
		/// Each case starts a fresh session with one screen size and platform, and expects that
		/// pair to pick the named stage.
		/// </summary>
		[Theory]
		[InlineData("2048x1536", "IPhonePlayer", "StageIpadRetina")]
		[InlineData("640x960", "IPhonePlayer", "StageIphone")]
		[InlineData("800x600", "IPhonePlayer", "StageIpad")]
		[InlineData("640x960", "Android", "AndroidTab")]
		public void ScreenCheckSavesTheStageAndTheScene(string screen, string platform, string stage)
		{
			var s = new Session(screen: screen, platform: platform);
			// The "prefs Stage" command prints the saved Stage value, so the check reads the pref
			// through the program's own output.
			Assert.Contains("Stage = " + stage, s.Do("prefs Stage"));
			Assert.Equal("Ego_Crush_Mainscreen", PlayerPrefs.GetString("PreviousScene"));
			s.NoErrors();
		}

		[Fact]
		public void CornerMarkersStandAtTheCamerasBottomCornersEightUnitsAhead()
		{
			// A 1000x500 screen has an aspect ratio of 2, so each marker's sideways offset is
			// twice its downward offset.
			var s = new Session(screen: "1000x500");
			Camera cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
			Vector3 left = GameObject.Find("BordLeft").transform.position, right = GameObject.Find("BordRight").transform.position;
			Vector3 c = cam.transform.position;
			// This is 8 times tan 30°, about 4.62: half the height of a 60-degree vertical view at
			// a distance of 8.
			float halfHeight = 8 * Mathf.Sin(30 * Mathf.Deg2Rad) / Mathf.Cos(30 * Mathf.Deg2Rad);
			Assert.Equal(new Vector3(c.x - 2 * halfHeight, c.y - halfHeight, c.z + 8), left);
			Assert.Equal(new Vector3(c.x + 2 * halfHeight, c.y - halfHeight, c.z + 8), right);
		}

		[Fact]
		public void MemoryWarningLogsAndUnloadsTheUnusedAssets()
		{
			var s = new Session();
			string output = s.Do("send MemoryManager didReceiveMemoryWarningDelegate");
			Assert.Contains("didReceiveMemoryWarningDelegate", output);
			// The count must start with a nonzero digit, so at least one asset has to be unloaded.
			Assert.Matches("Unloading [1-9][0-9]* unused Assets", output);
		}

		[Fact]
		public void DifficultyDataIsCopiedOnceThenReadFromTheSavedFile()
		{
			var s = new Session();
			string file = Path.Combine(s.Data, "LevelDetails.json");
			Assert.True(File.Exists(file));
			var round = (System.Collections.IDictionary)((System.Collections.IDictionary)SingletonClass.GetInstance().mainDifficultyManagerDict["Level1"])["Round1"];
			Assert.Equal("10", round["BlockingPercentage"]);
			// The copied file now holds a value that differs from the bundled 10.
			File.WriteAllText(file, "{\"Level1\":{\"Round1\":{\"BlockingPercentage\":\"77\"}}}");
			s = s.Restart();
			round = (System.Collections.IDictionary)((System.Collections.IDictionary)SingletonClass.GetInstance().mainDifficultyManagerDict["Level1"])["Round1"];
			// Reading 77 after the restart shows the program loaded the saved file rather than
			// copying the data again.
			Assert.Equal("77", round["BlockingPercentage"]);
			Assert.Equal("{\"Level1\":{\"Round1\":{\"BlockingPercentage\":\"77\"}}}", File.ReadAllText(file));
		}

		[Fact]
		public void PlayerPrefsOutliveAQuit()
		{
			var s = new Session(screen: "640x960");
			s.Do("quit");
			// The engine is reset on the same folder, so the Stage value checked next must have
			// outlived the quit.
			Engine.Reset(s.Data);
			Assert.Equal("StageIphone", PlayerPrefs.GetString("Stage"));
		}
	}
}
