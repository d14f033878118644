// Stand-in for the fighting engine's move set: hands out copies of the character's moves, plays its
// basic moves and keeps the animation bookkeeping (names, lengths, speeds) on the model's Animation.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class MoveSetScript : MonoBehaviour
{
	public BasicMoves basicMoves;
	public int totalAirMoves;
	public bool animationPaused;
	public float overrideNextBlendingValue = -1;

	ControlsScript controls;
	Animation anim;
	MoveInfo intro, outro;

	// ControlsScript adds it to the model once the model is under the player and myInfo is set.
	void Awake()
	{
		controls = transform.parent.GetComponent<ControlsScript>();
		basicMoves = controls.myInfo.basicMoves;
		anim = GetComponent<Animation>();
		if (anim == null) anim = gameObject.AddComponent<Animation>();
		foreach (FieldInfo f in BasicMoves.All)
		{
			var move = (BasicMoveInfo)f.GetValue(basicMoves);
			AnimationClip[] clips = { move.clip1 ?? new AnimationClip(), move.clip2, move.clip3, move.clip4, move.clip5, move.clip6 };
			for (int i = 0; i < clips.Length; i++) if (clips[i] != null) anim.AddClip(clips[i], GetAnimationString(move, i + 1));
		}
		Character_Info info = controls.myInfo;
		foreach (MoveInfo move in info.moves.Concat(new[] { info.intro, info.outro }).Where(m => m != null))
			anim.AddClip(new AnimationClip { length = Mathf.Max(1, move.totalFrames) / UFE.config.fps }, move.name);
		intro = Copy(info.intro);
		outro = Copy(info.outro);
	}

	// A move is mutated while it runs (frames, hits landed), so each use gets its own copy.
	MoveInfo Copy(MoveInfo move)
	{
		if (move == null) return null;
		MoveInfo copy = Instantiate(move);
		copy.name = move.name;
		HitBox[] boxes = GetComponent<HitBoxesScript>().hitBoxes;
		foreach (InvincibleBodyParts parts in copy.invincibleBodyParts)
			parts.hitBoxes = boxes.Where(b => Array.IndexOf(parts.bodyParts, b.bodyPart) >= 0).ToArray();
		return copy;
	}

	/// <summary>
	/// The move whose buttons are the first pressed ones, in order (the longest first), that starts on
	/// press or on release as asked, in the fighter's state and within its gauge; null if none.
	/// Slots after the move's buttons are not looked at (the computer fills them with defaults).
	/// </summary>
	public MoveInfo GetMove(ButtonPress[] buttonPresses, float charge, MoveInfo currentMove, bool inputUp = false, bool forceExecution = false)
	{
		SingletonClass game = SingletonClass.GetInstance();
		// The computer's attack throws the blinking prop when checkForNewState chose it: the throw is Button10, as Player2's.
		if (controls.name == "Player1" && game.shouldAIThrowProp)
		{
			game.shouldAIThrowProp = false;
			buttonPresses = new[] { ButtonPress.Button10 };
		}
		Character_Info info = controls.myInfo;
		foreach (MoveInfo move in info.moves.OrderByDescending(m => m.buttonExecution.Length))
			if (move.buttonExecution.Length > 0 && buttonPresses.Take(move.buttonExecution.Length).SequenceEqual(move.buttonExecution)
				&& move.onReleaseExecution == inputUp && info.currentGaugePoints >= move.gaugeUsage
				&& (move.possibleStates.Length == 0 || Array.IndexOf(move.possibleStates, controls.currentState) >= 0))
				return Copy(move);
		return null;
	}

	/// <summary>No move follows another by itself in this stand-in's data.</summary>
	public MoveInfo GetNextMove(MoveInfo currentMove) { return null; }
	/// <summary>The same copy each time (ControlsScript knows the intro by reference); null = none.</summary>
	public MoveInfo GetIntro() { return intro; }
	public MoveInfo GetOutro() { return outro; }

	/// <summary>Whether the button is the one the block type holds (HoldButton1 holds Button1, ...).</summary>
	public bool CompareBlockButtons(ButtonPress button)
	{
		BlockType type = UFE.config.blockOptions.blockType;
		return type >= BlockType.HoldButton1 && button == ButtonPress.Button1 + (type - BlockType.HoldButton1);
	}
	/// <summary>No parry type is held on a button.</summary>
	public bool CompareParryButtons(ButtonPress button) { return false; }

	public bool IsAnimationPlaying(string animationName) { return anim.IsPlaying(animationName); }
	public bool AnimationExists(string animationName) { return anim[animationName] != null; }
	public void PlayAnimation(string animationName, float blendingTime) { PlayAnimation(animationName, blendingTime, 0); }
	public void PlayAnimation(string animationName, float blendingTime, float normalizedTime)
	{
		if (anim.Play(animationName)) anim[animationName].normalizedTime = normalizedTime;
	}

	public void PlayBasicMove(BasicMoveInfo basicMove) { PlayBasicMove(basicMove, basicMove.name, true); }
	public void PlayBasicMove(BasicMoveInfo basicMove, bool replay) { PlayBasicMove(basicMove, basicMove.name, replay); }
	public void PlayBasicMove(BasicMoveInfo basicMove, string clipName) { PlayBasicMove(basicMove, clipName, true); }
	public void PlayBasicMove(BasicMoveInfo basicMove, string clipName, float blendingTime) { PlayBasicMove(basicMove, clipName, true); }
	/// <summary>Plays the clip at the move's speed; without replay a clip already playing goes on.</summary>
	public void PlayBasicMove(BasicMoveInfo basicMove, string clipName, bool replay)
	{
		if (!replay && IsAnimationPlaying(clipName)) return;
		PlayAnimation(clipName, 0);
		SetAnimationSpeed(clipName, basicMove.animationSpeed);
	}

	/// <summary>The whole model's speed: 0 pauses it, and with it the frames of the running move.</summary>
	public void SetAnimationSpeed(float speed) { animationPaused = speed == 0; }
	public void RestoreAnimationSpeed() { animationPaused = false; }
	public void SetAnimationSpeed(string animationName, float speed) { if (anim[animationName] != null) anim[animationName].speed = speed; }
	public float GetAnimationSpeed(string animationName) { return anim[animationName] != null ? anim[animationName].speed : 0; }
	/// <summary>The clip's length in seconds (a move's: its frames at the config's fps); 0 if there is none.</summary>
	public float GetAnimationLengh(string animationName) { return anim[animationName] != null ? anim[animationName].length : 0; }
	public string GetAnimationString(BasicMoveInfo basicMove, int clipNumber) { return clipNumber <= 1 ? basicMove.name : basicMove.name + "_" + clipNumber; }
	public float GetAnimationNormalizedTime(int frame, MoveInfo move) { return move.totalFrames > 0 ? Mathf.Clamp01((float)frame / move.totalFrames) : 0; }
	public void SetAnimationPosition(string animationName, float normalizedTime) { if (anim[animationName] != null) anim[animationName].normalizedTime = normalizedTime; }
	/// <summary>Mecanim's mirroring; the legacy model here turns with its transform instead.</summary>
	public void SetMecanimMirror(bool mirror) { }
}
