// "LoadLevelScreen": the loading screen between the menus and the fight. UILoadingScene loads the
// scene named in Ego_crushSingleton.Instance.levelname and shows the progress on its bar.
using UnityEngine;
using static Host.SceneBuilder;

namespace Host
{
	public static partial class Scenes
	{
		static void LoadingScene()
		{
			Obj("Main Camera", (Transform)null, true, "MainCamera", typeof(Camera), typeof(AudioSource));
			UILoadingScene loading = Panel<UILoadingScene>("LoadingScreen", null, true);
			Set(loading, new { progressBar = Bar(loading, "ProgressBar") });
			FillScreens();
		}
	}
}
