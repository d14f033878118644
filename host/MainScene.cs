// "Ego_Crush_Mainscreen": the menus.
using UnityEngine;
using static Host.SceneBuilder;

namespace Host
{
	public static partial class Scenes
	{
		static void MainScene()
		{
			GameObject camera = Obj("Main Camera", (Transform)null, true, "MainCamera", typeof(Camera), typeof(AudioSource));
			camera.transform.position = new Vector3(0, 1, -10);
			Obj("DeviceResolutionCheck", (Transform)null, true, null, typeof(DeviceResolutionCheck));
			Obj("MemoryManager", (Transform)null, true, null, typeof(MemoryManager));
			Obj("DifficultyManager", (Transform)null, true, null, typeof(DifficultyManager));
			Obj("BordLeft", (Transform)null, true, null, typeof(bord)).GetComponent<bord>().type = 1;
			Obj("BordRight", (Transform)null, true, null, typeof(bord)).GetComponent<bord>().type = 2;
			FillScreens();
		}
	}
}
