// Stand-in for the Facebook SDK. FB.Login signs in the account named by the environment variables
// FB_NAME and FB_EMAIL; with none set, the login is cancelled. FB.API("me?fields=...") answers that
// account's fields as JSON.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET }
}

namespace IFacebook
{
	internal static class IFacebookNamespace { }
}

public class FBResult
{
	public FBResult(string text, string error) { Text = text; Error = error; }
	public string Error { get; private set; }
	public string Text { get; private set; }
}

public static class FbDebug
{
	public static void Log(string message) { Debug.Log(message); }
}

public static class FB
{
	static Dictionary<string, object> account;
	public static bool IsLoggedIn { get { return account != null; } }
	public static string UserId { get { return account == null ? "" : (string)account["id"]; } }

	public static void Init(Action onInitComplete, Action<bool> onHideUnity)
	{
		onInitComplete?.Invoke();
	}

	public static void Login(string scope, Action<FBResult> callback)
	{
		string name = Environment.GetEnvironmentVariable("FB_NAME"), email = Environment.GetEnvironmentVariable("FB_EMAIL");
		if (string.IsNullOrEmpty(name))
		{
			callback(new FBResult("{\"cancelled\":true}", null));
			return;
		}
		account = new Dictionary<string, object>
		{
			["id"] = Id(name + email),
			["name"] = name,
			["email"] = email ?? "",
			["gender"] = Environment.GetEnvironmentVariable("FB_GENDER") ?? "",
		};
		callback(new FBResult(MiniJSON.Json.Serialize(new Dictionary<string, object> { ["user_id"] = account["id"], ["access_token"] = "stand-in" }), null));
	}

	/// <summary>Signs out (tests start from a signed-out app this way).</summary>
	public static void Logout() { account = null; }

	// The same account gets the same id on every run.
	static string Id(string key)
	{
		uint h = 2166136261;
		foreach (char c in key) h = (h ^ c) * 16777619;
		return h.ToString();
	}

	public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback)
	{
		if (account == null) { callback(new FBResult("", "An active access token must be used to query information about the current user.")); return; }
		string[] parts = query.Split('?');
		if (parts[0] != "me") { callback(new FBResult("", "Unsupported get request.")); return; }
		string fields = parts.Length > 1 ? parts[1].Split('&').Where(p => p.StartsWith("fields=")).Select(p => p.Substring(7)).FirstOrDefault() : null;
		var answer = new Dictionary<string, object>();
		foreach (string field in (fields ?? "id,name").Split(','))
			if (account.TryGetValue(field, out object value) && (string)value != "") answer[field] = value;
		answer["id"] = account["id"];
		callback(new FBResult(MiniJSON.Json.Serialize(answer), null));
	}
}
