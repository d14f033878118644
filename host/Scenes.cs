// The scenes of the build, each made by its builder when it loads.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public const string First = "Ego_Crush_Mainscreen";

		public static void Register()
		{
			Engine.RegisterScene("Ego_Crush_Mainscreen", MainScene);
			Engine.RegisterScene("LoadLevelScreen", LoadingScene);
			Engine.RegisterScene("TrainingRoom", FightScene);
			FightPrefabs();
		}
	}
}
