// Stand-in for the Unity player loop: the host drives it. It keeps the scene's objects, calls the
// scripts' messages in Unity's order, runs coroutines and Invoke on game time (frames of 1/60 s),
// destroys objects at the end of the frame and loads the scenes that the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Unity's frames take as long as the real work does; here each frame adds exactly this
		/// much game time, whatever the wall clock does.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		static readonly List<WeakReference<Object>> tracked = new List<WeakReference<Object>>();
		static readonly List<GameObject> sceneObjects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float time, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();
		static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool building;
		internal static bool buildingAsset;
		static string pendingLevel;
		internal static AsyncOperation pendingAsync;

		/// <summary>Every exception a script threw (Unity logs them and goes on); tests look here.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		/// <summary>Where Debug.Log writes; standard output unless the host says otherwise.</summary>
		public static TextWriter Log = Console.Out;
		/// <summary>The folder of PlayerPrefs and Application.persistentDataPath.</summary>
		public static string DataPath { get; private set; }
		/// <summary>The texts drawn by OnGUI in the last frame.</summary>
		public static readonly List<string> GuiTexts = new List<string>();
		public static event Action<string> SceneLoaded;

		/// <summary>Starts afresh: no objects, time 0, the PlayerPrefs of the data folder.</summary>
		public static void Reset(string dataPath, int width = 1024, int height = 768, RuntimePlatform platform = RuntimePlatform.IPhonePlayer, int? seed = null)
		{
			DestroyAll();
			sceneObjects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); tracked.Clear();
			scenes.Clear(); prefabs.Clear(); Errors.Clear(); GuiTexts.Clear();
			pendingLevel = null; pendingAsync = null; building = false; buildingAsset = false;
			Directory.CreateDirectory(dataPath);
			DataPath = Path.GetFullPath(dataPath);
			Screen.width = width; Screen.height = height;
			Application.platform = platform;
			Application.loadedLevelName = "";
			Time.Reset();
			Input.Reset();
			Resources.Clear();
			if (seed.HasValue) Random.InitState(seed.Value);
			PlayerPrefs.Load();
			ConnectPlugins();
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Builds a prefab for Resources.Load: its objects are assets, never awake, never found.</summary>
		public static GameObject RegisterPrefab(string path, Func<GameObject> build)
		{
			buildingAsset = true;
			try { return prefabs[path] = build(); }
			finally { buildingAsset = false; }
		}

		/// <summary>Loads a scene now: destroys what is not kept, builds the new one, then wakes it.</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			foreach (GameObject go in sceneObjects.Where(g => g.transform.parent == null && !g.transform.root.gameObject.keepOnLoad).ToList())
				DestroyNow(go);
			destroys.RemoveAll(d => !d.obj);
			Application.loadedLevelName = name;
			int first = sceneObjects.Count;
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (GameObject go in sceneObjects.Skip(first).ToList()) Wake(go);
			SceneLoaded?.Invoke(name);
		}

		/// <summary>One frame of 1/60 s of game time, in Unity's order.</summary>
		public static void Frame()
		{
			Time.Advance(FrameTime);
			foreach (MonoBehaviour mb in Running().Where(b => !b.started).ToList())
				if (mb.isActiveAndEnabled && !mb.started) { mb.started = true; Call(mb, "Start"); }
			// Only scripts started by now get this frame's messages; each is checked again before its call.
			List<MonoBehaviour> running = Running().Where(b => b.started).ToList();
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-6f && Time.timeScale > 0)
			{
				Time.BeginFixed();
				foreach (MonoBehaviour mb in running) if (mb.isActiveAndEnabled) Call(mb, "FixedUpdate");
				Resume(c => c.waitingFor is WaitForFixedUpdate);
				Time.EndFixed();
			}
			foreach (MonoBehaviour mb in running) if (mb.isActiveAndEnabled) Call(mb, "Update");
			RunInvokes();
			Resume(c => c.waitingFor == null || c.waitingFor is Coroutine inner && inner.done
				|| c.waitingFor is WaitForSeconds && Time.time >= c.resumeTime
				|| c.waitingFor is WWW www && www.Wait() || c.waitingFor is AsyncOperation op && op.isDone
				|| !(c.waitingFor is YieldInstruction || c.waitingFor is WWW || c.waitingFor is AsyncOperation));
			foreach (MonoBehaviour mb in running) if (mb.isActiveAndEnabled) Call(mb, "LateUpdate");
			GuiTexts.Clear();
			GUI.BeginFrame();
			foreach (MonoBehaviour mb in running) if (mb.isActiveAndEnabled) Call(mb, "OnGUI");
			GUI.EndFrame();
			Resume(c => c.waitingFor is WaitForEndOfFrame);
			foreach (var d in destroys.Where(d => d.time <= Time.time).ToList()) { destroys.Remove(d); if (d.obj) DestroyNow(d.obj); }
			Input.EndFrame();
			if (pendingAsync != null && pendingAsync.Step()) { string level = pendingAsync.level; pendingAsync.Finish(); pendingAsync = null; LoadScene(level); }
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadScene(level); }
		}

		/// <summary>Runs frames for that many seconds of game time (unscaled).</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>What the player does when the app goes to the background or comes back.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Running().ToList()) CallWith(mb, "OnApplicationPause", paused);
			if (paused) PlayerPrefs.Save();
		}

		/// <summary>What the player does at quit: OnApplicationQuit, then PlayerPrefs are written.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in Running().ToList()) Call(mb, "OnApplicationQuit");
			DestroyAll();
			PlayerPrefs.Save();
		}

		// At quit every object goes, with OnDisable and OnDestroy.
		static void DestroyAll()
		{
			foreach (GameObject go in sceneObjects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }

		// Unity hands its native plug-ins UnitySendMessage: the plug-in library beside the program
		// (lib__Internal.so, where the build made it) gets it through its UnitySetSendMessage.
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		delegate void NativeSendMessage([MarshalAs(UnmanagedType.LPUTF8Str)] string objectName, [MarshalAs(UnmanagedType.LPUTF8Str)] string method, [MarshalAs(UnmanagedType.LPUTF8Str)] string message);
		delegate void SetSendMessage(NativeSendMessage send);
		static readonly NativeSendMessage nativeSend = UnitySendMessage;
		static void ConnectPlugins()
		{
			if (NativeLibrary.TryLoad("__Internal", typeof(Engine).Assembly, DllImportSearchPath.AssemblyDirectory, out IntPtr lib) && NativeLibrary.TryGetExport(lib, "UnitySetSendMessage", out IntPtr set))
				Marshal.GetDelegateForFunctionPointer<SetSendMessage>(set)(nativeSend);
		}

		/// <summary>What a native plug-in's UnitySendMessage does: the message, with its text, to the named object.</summary>
		public static void UnitySendMessage(string objectName, string method, string message)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null) Debug.Log("SendMessage: object " + objectName + " not found!");
			else go.SendMessage(method, message, SendMessageOptions.DontRequireReceiver);
		}

		// ---- objects ----
		internal static void Track(Object o)
		{
			tracked.Add(new WeakReference<Object>(o));
			if (tracked.Count % 4096 == 0) tracked.RemoveAll(w => !w.TryGetTarget(out Object x) || x.destroyed);
		}
		internal static IEnumerable<Object> LiveObjects()
		{
			foreach (var w in tracked.ToList())
				if (w.TryGetTarget(out Object o) && !o.destroyed && !(o is GameObject g && g.isAsset) && !(o is Component c && (c.gameObject == null || c.gameObject.isAsset)))
					yield return o;
		}
		internal static IEnumerable<GameObject> SceneObjects() { return sceneObjects.Where(g => !g.destroyed); }
		internal static IEnumerable<MonoBehaviour> Running()
		{
			return sceneObjects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => !m.destroyed);
		}

		internal static void Created(GameObject go) { if (!go.isAsset) sceneObjects.Add(go); }

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb && !building && !c.gameObject.isAsset && c.gameObject.activeInHierarchy) Awake(mb);
		}

		static void Awake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Call(mb, "OnEnable");
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform t in go.transform.children.ToList()) foreach (GameObject c in Tree(t.gameObject)) yield return c;
		}

		/// <summary>Wakes a newly made object tree: Awake and OnEnable where it is active.</summary>
		internal static void Spawned(GameObject root) { if (!building) Wake(root); }
		static void Wake(GameObject root)
		{
			foreach (GameObject go in Tree(root).ToList())
				if (go.activeInHierarchy && !go.awoken)
				{
					go.awoken = true;
					foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) if (!mb.destroyed && !mb.awoken) Awake(mb);
				}
		}

		internal static void Activated(GameObject root)
		{
			if (building || root.isAsset) return;
			foreach (GameObject go in Tree(root).ToList())
			{
				if (!go.activeInHierarchy) continue;
				go.awoken = true;
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) if (!mb.destroyed) Awake(mb);
			}
		}

		internal static void Deactivated(GameObject root)
		{
			if (!building && !root.isAsset) Disable(root);
		}
		// OnDisable where the object was active: the subtrees switched off on their own stay out.
		static void Disable(GameObject go)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (mb.awoken && mb.enabled && !mb.destroyed) Call(mb, "OnDisable");
				StopCoroutines(mb, c => true);
			}
			foreach (Transform t in go.transform.children.ToList()) if (t.gameObject.activeSelf) Disable(t.gameObject);
		}

		internal static void ScheduleDestroy(Object obj, float t) { destroys.Add((obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			// A Transform passed on its own is skipped silently further down, whereas Unity
			// refuses to destroy a transform component and logs an error.
			if (obj is GameObject go)
			{
				foreach (GameObject g in Tree(go).Reverse().ToList())
				{
					if (g.activeInHierarchy)
						foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>()) if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
					foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>()) if (mb.awoken) Call(mb, "OnDestroy");
				}
				foreach (GameObject g in Tree(go).ToList()) { g.destroyed = true; g.OnDestroyed(); sceneObjects.Remove(g); }
				go.transform.parent?.children.Remove(go.transform);
			}
			else if (obj is Transform) return;
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb && mb.awoken)
				{
					if (mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
					Call(mb, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
			coroutines.RemoveAll(r => r.owner.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
				if (t != null) return t;
			}
			throw new ArgumentException("Can't add component because class '" + name + "' doesn't exist!");
		}

		// ---- messages ----
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			var key = (type, name, args);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				var all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && !m.IsGenericMethod).ToList();
				found = all.FirstOrDefault(m => m.GetParameters().Length == args) ?? all.FirstOrDefault(m => m.GetParameters().Length <= 1);
			}
			return methods[key] = found;
		}

		internal static bool Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m == null || m.GetParameters().Length != 0) return false;
			Invoke(mb, m, new object[0]);
			return true;
		}

		static void CallWith(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 1);
			if (m != null) Invoke(mb, m, m.GetParameters().Length == 0 ? new object[0] : new[] { arg });
		}

		static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(mb, args);
				if (result is IEnumerator e && m.ReturnType == typeof(IEnumerator)) StartCoroutine(mb, e, m.Name);
				return result;
			}
			catch (TargetInvocationException ex) { Fail(ex.InnerException); }
			catch (ArgumentException ex) { Fail(ex); }
			return null;
		}

		internal static void Fail(Exception ex)
		{
			Errors.Add(ex);
			Log.WriteLine(ex.GetType().Name + ": " + ex.Message);
			// Unity logs the whole stack trace; here only the first line that does not contain
			// "System." is written, and an empty line when the exception has no trace.
			string at = ex.StackTrace?.Split('\n').FirstOrDefault(l => !l.Contains("System.")) ?? "";
			Log.WriteLine("  " + at.Trim());
		}

		internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			bool received = false;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (mb.destroyed) continue;
				MethodInfo m = FindMethod(mb.GetType(), name, value == null ? 0 : 1);
				if (m == null) continue;
				received = true;
				ParameterInfo[] ps = m.GetParameters();
				object arg = value;
				if (ps.Length == 1 && arg == null && ps[0].ParameterType.IsValueType) arg = Activator.CreateInstance(ps[0].ParameterType);
				Invoke(mb, m, ps.Length == 0 ? new object[0] : new[] { arg });
			}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---- coroutines and Invoke ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, methodName = name };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; coroutines.Remove(c); return; }
			}
			catch (Exception ex) { c.done = true; coroutines.Remove(c); Fail(ex); return; }
			c.waitingFor = c.routine.Current;
			c.yieldedFrame = Time.frameCount;
			if (c.waitingFor is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
		}

		static void Resume(Func<Coroutine, bool> ready)
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done || !coroutines.Contains(c)) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				if (c.yieldedFrame == Time.frameCount && !(c.waitingFor is WaitForEndOfFrame || c.waitingFor is WaitForFixedUpdate)) continue;
				if (ready(c)) Step(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add((owner, method, Time.time + Math.Max(time, 0f), repeat));
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method) { invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method)); }
		internal static bool IsInvoking(MonoBehaviour owner, string method) { return invokes.Any(i => i.owner == (object)owner && i.method == method); }

		static void RunInvokes()
		{
			foreach (var inv in invokes.Where(i => i.time <= Time.time + 1e-6f).OrderBy(i => i.time).ToList())
			{
				if (!invokes.Remove(inv) || inv.owner.destroyed) continue;
				if (inv.repeat > 0) invokes.Add((inv.owner, inv.method, inv.time + inv.repeat, inv.repeat));
				if (!Call(inv.owner, inv.method)) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
			}
		}
	}
}
