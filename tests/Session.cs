// A run of the start program in a fresh data folder, its output kept for the test to read.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public sealed class Session
	{
		public readonly string Data;
		readonly StringWriter output = new StringWriter();
		public Game Game { get; private set; }

		public Session(string data = null, string screen = "1024x768", string platform = "IPhonePlayer", int seed = 1)
		{
			SingletonClass.Instance = null; // a new start of the program is a new process
			Data = data ?? Path.Combine(Path.GetTempPath(), "egocrush-test-" + Guid.NewGuid().ToString("N"));
			Game = new Game(Options.Parse(new[] { "--data", Data, "--screen", screen, "--platform", platform, "--seed", seed.ToString() }), output);
		}

		/// <summary>Runs the commands; returns what they printed.</summary>
		public string Do(params string[] commands)
		{
			int start = output.GetStringBuilder().Length;
			foreach (string c in commands) Game.Do(c);
			return output.ToString().Substring(start);
		}

		public string Output { get { return output.ToString(); } }

		/// <summary>Quits and starts the program again on the same data folder.</summary>
		public Session Restart(string screen = "1024x768", string platform = "IPhonePlayer")
		{
			Game.Do("quit");
			return new Session(Data, screen, platform);
		}

		/// <summary>A new player signs in as a guest and takes the day's cheque: home is open.</summary>
		public static Session SignedIn(string name)
		{
			var s = new Session();
			s.Do("wait 3", "type UserNameInput " + name, "tap GuestLoginButton", "wait 3", "tap ContinueButton", "wait 1");
			return s;
		}

		/// <summary>A fresh start, saved data changed ("level1/round2=true"), the level and round as the round picker sets them, the fight up to "Go".</summary>
		public static Session Fight(int level = 1, int round = 1, params string[] data)
		{
			var s = new Session();
			foreach (string d in data) Saved(d.Split('=')[0], d.Split('=')[1]);
			SingletonClass game = SingletonClass.GetInstance();
			game.levelNumber = game.currentlevel = level;
			game.roundNumber = game.currentround = (level - 1) * 3 + round;
			game.username = "Ann";
			s.Do("load TrainingRoom", "wait 7");
			return s;
		}

		/// <summary>The saved progress (PlayerPrefs "ECDatabase") at a path such as "level1/round2"; a value given is saved there first.</summary>
		public static string Saved(string path, string value = null)
		{
			var root = (IDictionary)MiniJSONEgoCrush.Json.Deserialize(PlayerPrefs.GetString("ECDatabase", Resources.Load<TextAsset>("GameDetails/EgoCrushDatabase").text));
			string[] keys = ("EgoCrushData/" + path).Split('/');
			IDictionary node = root;
			foreach (string k in keys.Take(keys.Length - 1)) node = (IDictionary)node[k];
			if (value != null) node[keys.Last()] = value;
			PlayerPrefs.SetString("ECDatabase", MiniJSONEgoCrush.Json.Serialize(root));
			return (string)node[keys.Last()];
		}

		/// <summary>No script threw.</summary>
		public void NoErrors()
		{
			Assert.True(Engine.Errors.Count == 0, "script errors: " + string.Join("\n", Engine.Errors));
		}
	}
}
