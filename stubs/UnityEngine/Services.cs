// Stand-in for Unity's static services: Time, Input, Screen, Application, Debug, PlayerPrefs,
// AsyncOperation, WWW (a real HTTP GET), Physics (ray against box colliders) and immediate-mode GUI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float fixedTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; private set; }
		static float scale = 1, frameDelta;
		public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }

		internal static void Reset() { time = deltaTime = realtimeSinceStartup = fixedTime = 0; frameCount = 0; scale = 1; fixedDeltaTime = 0.02f; }
		internal static void Advance(float dt)
		{
			frameCount++;
			// Real time grows by the simulated step, not by wall-clock time as in Unity.
			realtimeSinceStartup += dt;
			unscaledDeltaTime = dt;
			frameDelta = deltaTime = dt * scale;
			time += deltaTime;
		}
		internal static void BeginFixed() { fixedTime += fixedDeltaTime; deltaTime = fixedDeltaTime; }
		internal static void EndFixed() { deltaTime = frameDelta; }
	}

	public static class Input
	{
		static bool down;
		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Only the left button (0) can read as pressed; Unity reports every button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }

		/// <summary>A click at a screen point (origin bottom-left), seen in the next frame.</summary>
		public static void Click(float x, float y) { mousePosition = new Vector3(x, y, 0); down = true; }
		internal static void EndFrame() { down = false; }
		internal static void Reset() { down = false; mousePosition = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Platform and isPlaying are fixed values here, whereas Unity reports the platform
		/// actually running and false for isPlaying in the editor outside play mode.
		/// </summary>
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.IPhonePlayer;
		public static string persistentDataPath { get { return Engine.DataPath; } }
		public static bool isPlaying { get { return true; } }
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.pendingAsync = new AsyncOperation(name); }
		public static void Quit() { Engine.Quit(); }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal readonly string level;
		public bool isDone { get; private set; }
		public float progress { get; private set; }
		public bool allowSceneActivation { get; set; } = true;
		internal AsyncOperation(string level) { this.level = level; }
		// The scene loads over a few frames: the progress climbs to 0.9, then the scene is activated.
		internal bool Step() { progress = Math.Min(0.9f, progress + 0.3f); return progress >= 0.9f && allowSceneActivation; }
		internal void Finish() { progress = 1; isDone = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log.WriteLine(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Errors go to the same log as Log, with no error marking as in Unity's console; DrawLine
		/// below draws nothing.
		/// </summary>
		public static void LogError(object message) { Log(message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	/// <summary>Kept in PlayerPrefs.json in the data folder; written on Save() and at quit.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string File { get { return Path.Combine(Engine.DataPath, "PlayerPrefs.json"); } }

		internal static void Load()
		{
			values = new Dictionary<string, object>();
			if (!System.IO.File.Exists(File)) return;
			foreach (JsonProperty p in JsonDocument.Parse(System.IO.File.ReadAllText(File)).RootElement.EnumerateObject())
			{
				JsonElement v = p.Value.GetProperty("v");
				switch (p.Value.GetProperty("t").GetString())
				{
					case "int": values[p.Name] = v.GetInt32(); break;
					case "float": values[p.Name] = v.GetSingle(); break;
					default: values[p.Name] = v.GetString(); break;
				}
			}
		}
		public static void Save()
		{
			var doc = values.ToDictionary(p => p.Key, p => new Dictionary<string, object> { ["t"] = p.Value is int ? "int" : p.Value is float ? "float" : "string", ["v"] = p.Value });
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(doc, new JsonSerializerOptions { WriteIndented = true }));
		}
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
	}

	/// <summary>A real HTTP GET, through the proxy that http_proxy names (by default the web service stand-in's address on this machine); a coroutine that yields it waits until the answer is in.</summary>
	public sealed class WWW : IDisposable
	{
		/// <summary>Where `dotnet run --project stubs/server` listens: with no http_proxy set, no request leaves this machine.</summary>
		const string DefaultProxy = "http://127.0.0.1:8080";
		static HttpClient client;
		static string clientProxy;
		// HttpClient reads http_proxy once per process; this reads it for each request, so tests can change it.
		static HttpClient Client()
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			if (string.IsNullOrEmpty(proxy)) proxy = DefaultProxy;
			if (client != null && proxy == clientProxy) return client;
			clientProxy = proxy;
			var handler = new HttpClientHandler { Proxy = new WebProxy(proxy) };
			return client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
		}
		readonly Task task;
		byte[] body;
		public string url { get; }
		public string error { get; private set; }
		public WWW(string url)
		{
			this.url = url;
			task = Fetch();
		}
		async Task Fetch()
		{
			try
			{
				HttpResponseMessage r = await Client().GetAsync(url).ConfigureAwait(false);
				body = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception ex) { error = ex.InnerException?.Message ?? ex.Message; body = new byte[0]; }
		}
		internal bool Wait() { task.Wait(); return true; }
		public bool isDone { get { return task.IsCompleted; } }
		/// <summary>
		/// Progress jumps from 0 to 1, where Unity's climbs as the download goes.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
		public byte[] bytes { get { Wait(); return body; } }
		public string text { get { Wait(); return System.Text.Encoding.UTF8.GetString(body); } }
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
		/// <summary>
		/// Dispose does nothing here, while Unity's aborts a download that is still running.
		/// </summary>
		public void Dispose() { }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = default;
			float best = distance;
			// Only BoxColliders are tested, so other collider types are never hit.
			foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider)).Cast<BoxCollider>())
			{
				if (!box.enabled || !box.gameObject.activeInHierarchy || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
				if (box.Intersect(ray, out float d) && d <= best) { best = d; hit = new RaycastHit { collider = box, distance = d, point = ray.GetPoint(d) }; }
			}
			return hit.collider != null;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, ~0); }
		/// <summary>
		/// These overloads use mask ~0, which also hits the Ignore Raycast layer that Unity's
		/// default mask leaves out.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity, ~0); }
	}

	public class GUIStyleState { public Texture2D background; public Color textColor = Color.black; }
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState(), hover = new GUIStyleState();
		public int fontSize;
		public GUIStyle() { }
		/// <summary>
		/// The copy shares the source's normal state object and leaves active and hover new, where
		/// Unity copies every state.
		/// </summary>
		public GUIStyle(GUIStyle other) { normal = other.normal; fontSize = other.fontSize; }
	}
	public sealed class GUISkin : Object { public GUIStyle button = new GUIStyle(), label = new GUIStyle(), box = new GUIStyle(); }

	/// <summary>Immediate-mode GUI: OnGUI runs once a frame; a button is pressed when the frame's click falls in its rectangle.</summary>
	public static class GUI
	{
		static Vector2? click;
		public static GUISkin skin { get; set; } = new GUISkin();
		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }
		internal static void BeginFrame()
		{
			click = Input.GetMouseButtonDown(0) ? new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) : (Vector2?)null;
		}
		internal static void EndFrame() { click = null; }
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Engine.GuiTexts.Add("[" + text + "] at " + position);
			if (click.HasValue && position.Contains(click.Value)) { click = null; return true; }
			return false;
		}
		public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }
		public static void Label(Rect position, string text) { Engine.GuiTexts.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Engine.GuiTexts.Add(text); }
	}

	public static class GUILayout
	{
		public static string TextArea(string text) { Engine.GuiTexts.Add(text); return text; }
		public static void Label(string text) { Engine.GuiTexts.Add(text); }
	}
}
