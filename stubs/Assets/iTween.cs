// Stand-in for iTween: moves and shakes over game time, then sends oncomplete (DontRequireReceiver)
// to oncompletetarget, by default the tweened object. Every ease runs as linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, Shake }
	Kind kind;
	Hashtable args;
	float duration, delay, elapsed;
	bool isLocal, loop, begun, relative;
	Vector3 from, to, amount;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, false); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, true); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.Shake, args, false); }

	/// <summary>Stops every tween of the object where it stands.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) { t.args = null; Destroy(t); }
	}

	static void Launch(GameObject target, Kind kind, Hashtable args, bool relative)
	{
		foreach (iTween old in target.GetComponents<iTween>()) if (old.kind == kind) { old.args = null; Destroy(old); }
		iTween t = target.AddComponent<iTween>();
		t.kind = kind; t.args = args; t.relative = relative;
		// A "speed" argument is ignored here, as are the onstart and onupdate callbacks, unlike
		// iTween, which can derive the time from speed and sends those callbacks.
		t.duration = Number(args, "time", 1f);
		t.delay = Number(args, "delay", 0f);
		t.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		// Only the string "loop" repeats here; "pingPong" or a LoopType value plays once, unlike
		// iTween, which accepts either form and bounces back and forth for pingPong.
		t.loop = "loop".Equals(args["looptype"] as string);
		t.amount = args["amount"] is Vector3 a ? a : new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
	}

	static float Number(Hashtable args, string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

	Vector3 Position
	{
		get { return isLocal ? transform.localPosition : transform.position; }
		set { if (isLocal) transform.localPosition = value; else transform.position = value; }
	}

	void Begin()
	{
		begun = true;
		from = Position;
		if (kind == Kind.Move)
			to = relative ? from + amount : new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
	}

	void Update()
	{
		if (args == null) return;
		elapsed += args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"] ? Time.unscaledDeltaTime : Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) Begin();
		float p = duration <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / duration);
		if (kind == Kind.Move) Position = Vector3.Lerp(from, to, p);
		else Position = p >= 1 ? from : from + Vector3.Scale(amount, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))) * (1 - p);
		if (p < 1) return;
		if (loop) { elapsed = delay; return; }
		Hashtable done = args;
		args = null;
		Destroy(this);
		if (done["oncomplete"] is string method)
		{
			GameObject target = done["oncompletetarget"] as GameObject ?? gameObject;
			target.SendMessage(method, done["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}
}
