// A run of the start program in a fresh data folder, its output kept for the test to read.
using System;
using System.IO;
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

		/// <summary>No script threw.</summary>
		public void NoErrors()
		{
			Assert.True(Engine.Errors.Count == 0, "script errors: " + string.Join("\n", Engine.Errors));
		}
	}
}
