// Stand-in for the fighting engine's static hub (UFE): the config, the round timer, volume and
// the screens it starts.
using UnityEngine;

public class UFE : MonoBehaviour
{
	public static GlobalInfo config = new GlobalInfo();
	static float timer;

	public static float GetTimer() { return timer; }
	public static void SetTimer(float seconds) { timer = seconds; }
	public static void SetVolume(float volume) { AudioListener.volume = volume; }
	public static void StartIntro(float fadeTime) { }
	public static void StartCharacterSelect(float fadeTime) { }
}

public class GlobalInfo : ScriptableObject
{
	public CameraOptions cameraOptions = new CameraOptions();
	public Character_Info player1Character;
	public Character_Info player2Character;
	public RoundOptions roundOptions = new RoundOptions();
}

[System.Serializable]
public class RoundOptions
{
	public float timer = 99;
}

public class Character_Info : ScriptableObject
{
	public string characterName;
	public float lifePoints = 1000;
	public float currentLifePoints;
}

public enum Sizes { None, VerySmall, Small, Medium, High, VeryHigh }
public enum InputManagerType { UnityInputManager, cInput, ControlFreak, Custom }
public enum FontId { Font1, Font2, Font3, Font4, Font5, Font6, Font7, Font8, Font9, Font10 }

[System.Serializable]
public class HitBox
{
	public BodyPart bodyPart;
}

[System.Serializable]
public class ParticleInfo
{
	public GameObject prefab;
	public float duration = 1;
}
