// The player's side: starts the engine on the first scene and carries out the typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Owns the engine for one session: the constructor starts it, and each Do echoes a command,
	/// runs it and flushes the output.
	/// </summary>
	public class Game
	{
		readonly TextWriter output;

		/// <summary>
		/// The engine is reset before its log is set and the scenes are registered before the first
		/// load. One frame then runs so the first scene's scripts wake before any command.
		/// </summary>
		public Game(Options options, TextWriter output)
		{
			this.output = output;
			Engine.Reset(options.Data, options.Width, options.Height, options.Platform, options.Seed);
			Engine.Log = output;
			Scenes.Register();
			Engine.LoadScene(Scenes.First);
			Engine.Frame();
		}

		/// <summary>
		/// Invariant culture, so "0.5" parses the same way in every locale.
		/// </summary>
		static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>Carries out one command; false once the program should end.</summary>
		public bool Do(string line)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are skipped without an echo, and reading
			// carries on.
			if (words.Length == 0 || words[0].StartsWith("#")) return true;
			output.WriteLine("> " + line.Trim());
			try
			{
				switch (words[0])
				{
					case "tap":
						tk2dUIItem item = Item<tk2dUIItem>(words[1]);
						// An item with no collider still takes the tap; only a collider that is
						// present but disabled refuses it.
						if (item.collider != null && !item.collider.enabled) throw new ArgumentException(words[1] + " takes no touch: its collider is off");
						item.SimulateClick();
						break;
					case "type":
						// The text is what follows the one space after NAME, as typed.
						string typed = line.TrimStart().TrimEnd('\r', '\n');
						// The search starts at index 5, just past "type ". For "type Name Ann
						// Lee", end is 9 and rest is "Ann Lee". For "type Name", end equals the
						// length and rest is "".
						int end = typed.IndexOf(words[1], 5) + words[1].Length;
						string rest = end < typed.Length ? typed.Substring(end + 1) : "";
						// A scrollbar takes the text as a number; otherwise the name must be an
						// active text input.
						if (Find<tk2dUIScrollbar>(words[1]) is tk2dUIScrollbar bar) bar.Value = Number(rest);
						else Item<tk2dUITextInput>(words[1]).Text = rest;
						break;
					case "swipe":
						// The finger lands on the point given (by default the middle of the screen) for a frame, then swipes.
						Input.Click(words.Length > 3 ? Number(words[2]) : Screen.width / 2f, words.Length > 3 ? Number(words[3]) : Screen.height / 2f);
						Engine.Frame();
						EasyTouch.RaiseSwipe(words[1] == "left" ? EasyTouch.SwipeType.Left : EasyTouch.SwipeType.Right); break;
					case "press": Controls.Press(words[1]); break;
					case "hold": Controls.Hold(words[1], Number(words[2])); break;
					case "click": Input.Click(Number(words[1]), Number(words[2])); Engine.Frame(); break;
					case "wait": Engine.Run(Number(words[1])); break;
					case "show": output.Write(Show()); break;
					case "prefs":
						foreach (string key in words.Skip(1))
							output.WriteLine(key + " = " + (PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key, PlayerPrefs.GetFloat(key, PlayerPrefs.GetInt(key, 0)).ToString(CultureInfo.InvariantCulture)) : "(not set)"));
						break;
					case "load": Engine.LoadScene(words[1]); Engine.Frame(); break;
					case "send":
						// Only the message that the OS plug-in sends by itself: a purchase's answer comes from the store stand-ins alone.
						if (words.Length == 3 && words[1] == "MemoryManager" && words[2] == "didReceiveMemoryWarningDelegate") Engine.UnitySendMessage(words[1], words[2], "");
						else output.WriteLine("send refused: the program sends only MemoryManager didReceiveMemoryWarningDelegate");
						break;
					case "pause": Engine.Pause(true); break;
					case "resume": Engine.Pause(false); break;
					// Returning false is the only way Do ends the program.
					case "quit": Engine.Quit(); output.Flush(); return false;
					default: output.WriteLine("unknown command: " + words[0]); break;
				}
			}
			catch (Exception ex) when (ex is ArgumentException || ex is IndexOutOfRangeException || ex is FormatException)
			{
				// Only these errors are printed and skipped, such as a missing word raising
				// IndexOutOfRangeException. Any other exception leaves Do.
				output.WriteLine(ex.Message);
			}
			output.Flush();
			return true;
		}

		static T Find<T>(string name) where T : Component
		{
			// Matches active objects by exact name or by a path ending in "/name". The first match
			// in FindObjectsOfType order wins.
			return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy && (c.name == name || Path(c.transform).EndsWith("/" + name)));
		}

		static T Item<T>(string name) where T : Component
		{
			// The ArgumentException thrown here is printed by Do's catch.
			return Find<T>(name) ?? throw new ArgumentException("no active " + typeof(T).Name + " named " + name);
		}

		/// <summary>
		/// Builds "root/child/name" by recursing up to the root.
		/// </summary>
		static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

		/// <summary>The active screens with their texts, bars and buttons; other scripted objects with their positions.</summary>
		public static string Show()
		{
			var text = new StringBuilder("scene " + Application.loadedLevelName + "\n");
			// Destroyed screens drop out through the s && test. Several screen scripts on one
			// object give a single entry.
			foreach (MonoBehaviour screen in SceneBuilder.Screens.Where(s => s && s.gameObject.activeInHierarchy).GroupBy(s => s.gameObject).Select(g => g.First()))
			{
				// Lists the type names of every screen script on that object.
				text.Append("screen " + screen.name + " (" + string.Join(", ", SceneBuilder.Screens.Where(s => s && s.gameObject == screen.gameObject).Select(s => s.GetType().Name)) + ")\n");
				foreach (Transform t in screen.GetComponentsInChildren<Transform>())
				{
					// Children that belong to a nested screen are skipped here and appear under
					// that screen instead.
					if (Owner(t) != screen) continue;
					string value = Shown(t.gameObject);
					if (value != null) text.Append("  " + t.name + ": " + value + "\n");
				}
				string buttons = string.Join(", ", screen.GetComponentsInChildren<tk2dUIItem>().Where(b => Owner(b.transform) == screen).Select(b => b.name));
				if (buttons != "") text.Append("  buttons: " + buttons + "\n");
			}
			// Objects outside every screen; they print only when they carry scripts or show a
			// value.
			foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.activeInHierarchy && Owner(g.transform) == null))
			{
				// Scripts from the host's own assembly and the buttons are left out of the list.
				var scripts = go.GetComponents<MonoBehaviour>().Where(m => m.GetType().Assembly != typeof(Game).Assembly && !(m is tk2dUIItem)).Select(m => m.GetType().Name).ToList();
				string value = Shown(go);
				if (scripts.Count > 0 || value != null)
					text.Append("object " + go.name + (scripts.Count > 0 ? " (" + string.Join(", ", scripts) + ")" : "") + " at " + go.transform.position + (value != null ? ": " + value : "") + "\n");
			}
			foreach (string gui in Engine.GuiTexts) text.Append("gui " + gui + "\n");
			return text.ToString();
		}

		static MonoBehaviour Owner(Transform t)
		{
			// Walks from t up to the root and returns the first registered screen on the nearest
			// owning object, matching the entry chosen in Show.
			for (; t != null; t = t.parent)
				foreach (MonoBehaviour m in t.GetComponents<MonoBehaviour>()) if (SceneBuilder.Screens.Contains(m)) return SceneBuilder.Screens.First(s => s.gameObject == m.gameObject);
			return null;
		}

		/// <summary>What an object shows; a turned sprite says how far after that.</summary>
		static string Shown(GameObject go)
		{
			// Only a sprite with a nonzero z angle counts as turned, so 45.3 degrees prints
			// "turned 45".
			string value = Value(go), turned = go.GetComponent<SpriteRenderer>() != null && go.transform.localEulerAngles.z != 0 ? "turned " + go.transform.localEulerAngles.z.ToString("0", CultureInfo.InvariantCulture) : null;
			return turned == null ? value : value == null ? turned : value + ", " + turned;
		}

		static string Value(GameObject go)
		{
			// The effects: a GUI panel's size, the clip an animation plays, a sprite blinked off.
			if (go.GetComponent<GUITexture>() is GUITexture panel) return "panel " + panel.pixelInset.width.ToString("0") + "x" + panel.pixelInset.height.ToString("0");
			// The first check that matches wins, so a GUI panel hides every other value and an
			// animation counts only while it plays.
			if (go.GetComponent<Animation>() is Animation a && a.isPlaying) return "playing " + a.Cast<AnimationState>().First(c => a.IsPlaying(c.name)).name;
			if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite && !sprite.enabled) return "hidden";
			if (go.GetComponent<EasyFontTextMesh>() is EasyFontTextMesh e) return "\"" + e.Text + "\"";
			if (go.GetComponent<tk2dTextMesh>() is tk2dTextMesh k) return "\"" + k.text + "\"";
			if (go.GetComponent<TextMesh>() is TextMesh m) return "\"" + m.text + "\"";
			if (go.GetComponent<GUIText>() is GUIText g && g.enabled) return "\"" + g.text + "\"";
			if (go.GetComponent<tk2dUIProgressBar>() is tk2dUIProgressBar p) return p.Value.ToString("0.00", CultureInfo.InvariantCulture);
			if (go.GetComponent<Renderer>() is Renderer r && r.material.mainTexture is Texture2D t)
				return "texture " + t.width + "x" + t.height + ", top " + Hex(t.GetPixel(0, t.height - 1)) + ", middle " + Hex(t.GetPixel(0, t.height / 2)) + ", bottom " + Hex(t.GetPixel(0, 0));
			return null;
		}

		/// <summary>
		/// Alpha is dropped and channels round to the nearest byte, so (1, 0.5, 0) gives "#FF8000".
		/// </summary>
		static string Hex(Color c) { return "#" + string.Concat(new[] { c.r, c.g, c.b }.Select(v => ((int)Math.Round(v * 255)).ToString("X2"))); }
	}
}
