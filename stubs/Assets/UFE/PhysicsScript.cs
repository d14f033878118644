// Stand-in for the fighting engine's physics (on the player object): walking within the stage,
// jumps, pushes, gravity and the freeze of a hit pause, on the player's x-y position.
using UnityEngine;

public class PhysicsScript : MonoBehaviour
{
	public bool freeze, isTakingOff, isBouncing;
	public int updateCurrentAirJumps;
	public float airTime;

	ControlsScript controls;
	float horizontalForce, verticalForce, walkSpeed, juggleWeight;
	int movedFrame = -10;

	ControlsScript Controls { get { return controls ?? (controls = GetComponent<ControlsScript>()); } }
	PhysicsData Data { get { return Controls.myInfo.physics; } }
	/// <summary>The fall in units a second squared: a tenth of the weight.</summary>
	float Gravity { get { return (juggleWeight > 0 ? juggleWeight : Data.weight) * 0.1f; } }

	public bool IsGrounded() { return transform.position.y <= 0.01f && verticalForce <= 0; }
	public bool IsJumping() { return !IsGrounded(); }
	/// <summary>Walked this frame or the one before.</summary>
	public bool IsMoving() { return Time.frameCount - movedFrame <= 1; }

	/// <summary>A step on the ground toward the axis' side; mirror 1 walks at the forward speed, -1 at the back speed.</summary>
	public void Move(int mirror, float axis)
	{
		if (freeze || axis == 0 || !IsGrounded()) return;
		walkSpeed = Mathf.Sign(axis) * (mirror == 1 ? Data.moveForwardSpeed : Data.moveBackSpeed);
		movedFrame = Time.frameCount;
		transform.position = Within(transform.position + new Vector3(walkSpeed * Time.deltaTime, 0, 0));
	}

	/// <summary>Takes off (also an air jump while multiJumps allows), carrying the walk's speed.</summary>
	public void Jump()
	{
		isTakingOff = false;
		if (freeze || updateCurrentAirJumps >= Data.multiJumps) return;
		updateCurrentAirJumps++;
		verticalForce = Data.jumpForce;
		horizontalForce = IsMoving() ? walkSpeed : 0;
		Controls.currentState = horizontalForce == 0 ? PossibleStates.StraightJump
			: Mathf.Sign(horizontalForce) == -Controls.mirror ? PossibleStates.ForwardJump : PossibleStates.BackJump;
	}

	public void ResetForces(bool resetX, bool resetY)
	{
		if (resetX) horizontalForce = 0;
		if (resetY) verticalForce = 0;
	}
	/// <summary>direction 1 pushes toward +x.</summary>
	public void AddForce(Vector2 force, int direction)
	{
		horizontalForce += force.x * direction;
		verticalForce += force.y;
	}

	/// <summary>One fixed step: the forces move the player, gravity pulls it down, the ground's friction slows it.</summary>
	public void ApplyForces(MoveInfo move)
	{
		if (freeze) return;
		float dt = Time.deltaTime;
		Vector3 p = transform.position + new Vector3(horizontalForce * dt, 0, 0);
		if (IsGrounded()) horizontalForce = Mathf.MoveTowards(horizontalForce, 0, UFE.config.selectedStage.groundFriction * dt);
		else
		{
			p.y += verticalForce * dt;
			verticalForce -= Gravity * dt;
			airTime += dt;
			if (p.y <= 0 && verticalForce < 0) Land(ref p);
		}
		transform.position = Within(p);
	}

	void Land(ref Vector3 p)
	{
		p.y = 0;
		verticalForce = horizontalForce = airTime = 0;
		updateCurrentAirJumps = 0;
		PossibleStates s = Controls.currentState;
		if (s == PossibleStates.StraightJump || s == PossibleStates.ForwardJump || s == PossibleStates.BackJump) Controls.currentState = PossibleStates.Stand;
	}

	static Vector3 Within(Vector3 p)
	{
		p.x = Mathf.Clamp(p.x, UFE.config.selectedStage.leftBoundary, UFE.config.selectedStage.rightBoundary);
		return p;
	}

	public void ApplyNewWeight(float weight) { juggleWeight = weight; }
	public void ResetWeight() { juggleWeight = 0; }
	/// <summary>Seconds to the top of a jump or launch of that vertical force.</summary>
	public float GetAirTime(float verticalForce) { return verticalForce / Gravity; }
}
