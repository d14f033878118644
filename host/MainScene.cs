// "Ego_Crush_Mainscreen": the menus. The screens are made first (each group in its file), then
// wired to each other, then every field still empty gets a child object of its own.
using System.Collections.Generic;
using UnityEngine;
using static Host.SceneBuilder;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The screens of the scene being built, by name.</summary>
		static readonly Dictionary<string, GameObject> P = new Dictionary<string, GameObject>();

		static T Screen<T>(string name, GameObject parent, bool active = false) where T : MonoBehaviour
		{
			T script = Panel<T>(name, parent, active);
			P[name] = script.gameObject;
			return script;
		}

		static void MainScene()
		{
			P.Clear();
			GameObject camera = Obj("Main Camera", (Transform)null, true, "MainCamera", typeof(Camera), typeof(AudioSource));
			camera.transform.position = new Vector3(0, 1, -10);
			Obj("DeviceResolutionCheck", (Transform)null, true, null, typeof(DeviceResolutionCheck));
			Obj("MemoryManager", (Transform)null, true, null, typeof(MemoryManager));
			Obj("DifficultyManager", (Transform)null, true, null, typeof(DifficultyManager));
			Obj("BordLeft", (Transform)null, true, null, typeof(bord)).GetComponent<bord>().type = 1;
			Obj("BordRight", (Transform)null, true, null, typeof(bord)).GetComponent<bord>().type = 2;
			GameObject manager = Screen<UIGameMangerscript>("GameManager", null, true).gameObject;
			GameObject ui = Obj("tk2dCamera", (Transform)null, true, null, typeof(Camera), typeof(GoogleAdfullScreen), typeof(GoogleMobileAdsDemoScript));
			ui.GetComponent<Camera>().orthographic = true;
			MenusI(ui);
			MenusII(ui);
			LinkMenusI();
			LinkMenusII();
			ExtrasMain();
			FillScreens();
		}
	}
}
