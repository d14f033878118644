// Stand-in for the fighting engine's physics: walking within the stage, jumps, pushes, gravity
// and the freeze of a hit pause, on the player object's x-y position.
using UnityEngine;

public class PhysicsScript : MonoBehaviour
{
	public bool freeze, isTakingOff, isBouncing;
	public int updateCurrentAirJumps;
	public float airTime;

	public bool IsGrounded() { return true; }
	public bool IsJumping() { return false; }
	public bool IsMoving() { return false; }
	public void Move(int mirror, float axis) { }
	public void Jump() { }
	public void ResetForces(bool resetX, bool resetY) { }
	public void AddForce(Vector2 force, int direction) { }
	public void ApplyForces(MoveInfo move) { }
	public void ApplyNewWeight(float weight) { }
	public void ResetWeight() { }
	public float GetAirTime(float verticalForce) { return 0; }
}
