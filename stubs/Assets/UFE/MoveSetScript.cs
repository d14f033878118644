// Stand-in for the fighting engine's move set: hands out the character's moves, plays its basic
// moves and keeps the animation bookkeeping (names, lengths, speeds) on the model's Animation.
using UnityEngine;

public class MoveSetScript : MonoBehaviour
{
	public BasicMoves basicMoves;
	public int totalAirMoves;
	public bool animationPaused;
	public float overrideNextBlendingValue = -1;

	public MoveInfo GetMove(ButtonPress[] buttonPresses, float charge, MoveInfo currentMove, bool inputUp = false, bool forceExecution = false) { return null; }
	public MoveInfo GetNextMove(MoveInfo currentMove) { return null; }
	public MoveInfo GetIntro() { return null; }
	public MoveInfo GetOutro() { return null; }
	public bool CompareBlockButtons(ButtonPress button) { return false; }
	public bool CompareParryButtons(ButtonPress button) { return false; }
	public bool IsAnimationPlaying(string animationName) { return false; }
	public bool AnimationExists(string animationName) { return false; }
	public void PlayAnimation(string animationName, float blendingTime) { }
	public void PlayAnimation(string animationName, float blendingTime, float normalizedTime) { }
	public void PlayBasicMove(BasicMoveInfo basicMove) { }
	public void PlayBasicMove(BasicMoveInfo basicMove, bool overrideBlending) { }
	public void PlayBasicMove(BasicMoveInfo basicMove, string clipName) { }
	public void PlayBasicMove(BasicMoveInfo basicMove, string clipName, bool replay) { }
	public void PlayBasicMove(BasicMoveInfo basicMove, string clipName, float blendingTime) { }
	public void SetAnimationSpeed(float speed) { }
	public void SetAnimationSpeed(string animationName, float speed) { }
	public float GetAnimationSpeed(string animationName) { return 1; }
	public void RestoreAnimationSpeed() { }
	public float GetAnimationLengh(string animationName) { return 1; }
	public string GetAnimationString(BasicMoveInfo basicMove, int clipNumber) { return basicMove.name; }
	public float GetAnimationNormalizedTime(int frame, MoveInfo move) { return 0; }
	public void SetAnimationPosition(string animationName, float normalizedTime) { }
	public void SetMecanimMirror(bool mirror) { }
}
