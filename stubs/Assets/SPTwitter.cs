// Stand-in for the Twitter plug-in (SPTwitter) and its CEvent: AuthenticateUser signs in at once,
// PostWithAuthCheck prints the post.
using UnityEngine;

public class CEvent { }

public class SPTwitter
{
	static SPTwitter shared;
	public static SPTwitter instance { get { return shared ?? (shared = new SPTwitter()); } }
	public bool IsAuthed { get; private set; }
	/// <summary>Signs out (tests start from a signed-out app this way).</summary>
	public static void SignOut() { shared = null; }

	public void Init() { }
	public void AuthenticateUser() { IsAuthed = true; Debug.Log("Twitter: user authenticated"); }
	/// <summary>Authenticates first where the user is not yet, then posts.</summary>
	public void PostWithAuthCheck(string status, Texture2D texture)
	{
		if (!IsAuthed) AuthenticateUser();
		Debug.Log("Twitter: posted \"" + status + "\"" + (texture != null ? " with a " + texture.width + "x" + texture.height + " picture" : ""));
	}
}
