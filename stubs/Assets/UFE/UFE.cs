// Stand-in for the fighting engine's static hub (UFE): the config, the round timer (game time),
// the players' input controllers, sounds, volume, the events of a bout and the screens it starts.
using System;
using UnityEngine;

public class UFE : MonoBehaviour
{
	public static GlobalInfo config = new GlobalInfo();
	public static GUIText debugger1, debugger2;
	public static bool freeCamera;
	/// <summary>Raised by FireGameEnds: the winner, then the loser.</summary>
	public static event Action<Character_Info, Character_Info> OnGameEnds;

	static readonly AbstractInputController p1Controller = new AbstractInputController(), p2Controller = new AbstractInputController();
	static float timer = config.roundOptions.timer, timerStart, volume = 1;
	static bool timerRunning;

	public static AbstractInputController GetPlayer1Controller() { return p1Controller; }
	public static AbstractInputController GetPlayer2Controller() { return p2Controller; }

	/// <summary>The seconds left in the round: counts down in game time while played, never below 0.</summary>
	public static float GetTimer() { return timerRunning ? Mathf.Max(0, timer - (Time.time - timerStart)) : timer; }
	public static void SetTimer(float seconds) { timer = seconds; timerStart = Time.time; }
	public static void PlayTimer() { if (config.roundOptions.hasTimer && !timerRunning) { timerStart = Time.time; timerRunning = true; } }
	public static void PauseTimer() { timer = GetTimer(); timerRunning = false; }
	public static void ResetTimer() { timerRunning = false; timer = config.roundOptions.timer; }

	/// <summary>Plays the clip on the main camera; the stand-in prints it.</summary>
	public static void PlaySound(AudioClip clip)
	{
		Camera cam = Camera.main;
		if (clip != null && cam != null && cam.audio != null) { cam.audio.PlayOneShot(clip, volume); Debug.Log("sound " + clip.name); }
	}
	/// <summary>The volume of the sound effects (music is the game's own AudioSource).</summary>
	public static void SetVolume(float value) { volume = value; }
	/// <summary>The life bars read the characters, so this only records the value.</summary>
	public static void SetLifePoints(float lifePoints, Character_Info player) { player.currentLifePoints = lifePoints; }

	/// <summary>A new bout: round 1, full life, inputs locked and let go, the timer full and stopped.</summary>
	public static void FireGameBegins()
	{
		config.currentRound = 1;
		config.lockInputs = true;
		p1Controller.Release();
		p2Controller.Release();
		foreach (Character_Info c in new[] { config.player1Character, config.player2Character })
			if (c != null) { c.currentLifePoints = c.lifePoints; c.currentGaugePoints = 0; }
		ResetTimer();
	}
	public static void FireRoundBegins(int round) { }
	/// <summary>The engine shows alerts on screen; the stand-in prints them.</summary>
	public static void FireAlert(string message, Character_Info player) { Debug.Log(message); }
	public static void FireHit(HitBox strokeHitBox, MoveInfo move, Character_Info hitter) { }
	public static void FireRoundEnds(Character_Info winner, Character_Info loser) { }
	public static void FireGameEnds(Character_Info winner, Character_Info loser) { OnGameEnds?.Invoke(winner, loser); }

	// The intro and the character select are the engine's own screens; the game starts from its first screen instead.
	public static void StartIntro(float fadeTime) { Application.LoadLevel("Ego_Crush_Mainscreen"); }
	public static void StartCharacterSelect(float fadeTime) { Application.LoadLevel("Ego_Crush_Mainscreen"); }
}

public class GlobalInfo : ScriptableObject
{
	public float fps = 60;
	public float fixedUpdateRate = 1;
	public float gameSpeed = 1;
	public float storedExecutionDelay = 0.3f;
	public float plinkingDelay = 0.1f;
	public bool music = true;
	public bool trainingMode;
	public bool lockInputs;
	public bool lockMovements;
	public int currentRound = 1;
	public MoveQueueType moveStorageType = MoveQueueType.QueueAnyMove;
	public Character_Info player1Character;
	public Character_Info player2Character;
	public GameObject[] properties = new GameObject[0];
	public RoundOptions roundOptions = new RoundOptions();
	public CameraOptions cameraOptions = new CameraOptions();
	public CharacterRotationOptions characterRotationOptions = new CharacterRotationOptions();
	public StageOptions selectedStage = new StageOptions();
	public ComboOptions comboOptions = new ComboOptions();
	public BounceOptions bounceOptions = new BounceOptions();
	public CounterHitOptions counterHitOptions = new CounterHitOptions();
	public HitOptions hitOptions = new HitOptions();
	public KnockdownOptions knockDownOptions = new KnockdownOptions();
	public BlockOptions blockOptions = new BlockOptions();
	public AnnouncerOptions announcerOptions = new AnnouncerOptions();
	public LanguageOptions selectedLanguage = new LanguageOptions();
}

[Serializable]
public class RoundOptions
{
	public float timer = 99;
	/// <summary>The game plays one engine round a scene: its own rounds are loads of the fight scene.</summary>
	public int totalRounds = 1;
	public float p1XPosition = -5;
	public float p2XPosition = 5;
	public bool hasTimer = true;
	public bool allowMovement;
	public bool resetPositions = true;
	public bool resetLifePoints = true;
	public bool slowMotionKO;
	public bool freezeCamAfterOutro;
	public float delayBeforeEndGame = 3;
	public AudioClip victoryMusic;
}

[Serializable]
public class LanguageOptions
{
	public string round = "Round %round%";
	public string finalRound = "Final Round";
	public string timeOver = "Time Over";
	public string parry = "Parry!";
	public string counterHit = "Counter Hit!";
	public string firstHit = "First Hit!";
	public string victory = "%character% Wins!";
	public string combo = "%combo% Hits Combo!";
}

[Serializable]
public class AnnouncerOptions
{
	public AudioClip round1, round2, round3, otherRounds, finalRound, timeOver, perfect, parry, counterHit, firstHit, player1Wins, player2Wins;
	public ComboAnnouncer[] combos = new ComboAnnouncer[0];
}

[Serializable]
public class BlockOptions
{
	public BlockType blockType = BlockType.HoldBack;
	public bool allowAirBlock;
	public GameObject blockPrefab;
	public float blockKillTime = 1;
	public AudioClip blockSound;
	public ParryType parryType = ParryType.None;
	public float parryTiming = 0.2f;
	public ParryStunType parryStunType = ParryStunType.AbsoluteTime;
	public int parryStunFrames = 10;
	public bool allowAirParry;
	public bool ignoreAppliedForce;
	public Color parryColor = Color.white;
	public GameObject parryPrefab;
	public float parryKillTime = 1;
	public AudioClip parrySound;
}

[Serializable]
public class KnockdownOptions
{
	public SubKnockdownOptions air = new SubKnockdownOptions(), high = new SubKnockdownOptions(), highLow = new SubKnockdownOptions(),
		sweep = new SubKnockdownOptions(), crumple = new SubKnockdownOptions();
}

[Serializable]
public class HitOptions
{
	public HitTypeOptions weakHit = new HitTypeOptions(), mediumHit = new HitTypeOptions(), heavyHit = new HitTypeOptions(), crumpleHit = new HitTypeOptions(),
		customHit1 = new HitTypeOptions(), customHit2 = new HitTypeOptions(), customHit3 = new HitTypeOptions();
	public bool resetAnimationOnHit = true;
}

public enum Sizes { None, VerySmall, Small, Medium, High, VeryHigh }
public enum InputManagerType { UnityInputManager, cInput, ControlFreak, Custom }
public enum FontId { Font1, Font2, Font3, Font4, Font5, Font6, Font7, Font8, Font9, Font10 }
public enum MoveQueueType { NoQueue, QueueAnyMove, CancelMoves }
public enum ParryType { None, TapBack, TapForward }
/// <summary>AbsoluteTime: parryStunFrames frames; Percentage: that percent of the hit's block stun.</summary>
public enum ParryStunType { AbsoluteTime, Percentage }
