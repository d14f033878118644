// Stand-in for the Boo runtime that Unity ships for converted UnityScript: string concatenation only.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
	}
}

// Unity's scene-management namespace: the scripts name it but use nothing from it.
namespace UnityEngine.SceneManagement
{
	internal static class SceneManagementNamespace { }
}
