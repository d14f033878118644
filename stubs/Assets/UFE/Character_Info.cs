// Stand-in for the fighting engine's character data: life, gauge, physics, head look, the model
// prefab and the moves (basic moves, attack moves, intro and outro).
using System;
using UnityEngine;

public class Character_Info : ScriptableObject
{
	public string characterName = "";
	/// <summary>The model: carries HitBoxesScript and an Animation (added if missing).</summary>
	public GameObject characterPrefab;
	public float lifePoints = 1000;
	public float currentLifePoints = 1000;
	public float maxGaugePoints = 100;
	public float currentGaugePoints;
	public float chargeTiming = 0.7f;
	public float blendingTime = 0.1f;
	public AnimationType animationType;
	public AnimationFlow animationFlow;
	public bool enableAlternativeColor;
	public Color alternativeColor = Color.white;
	public AudioClip deathSound;
	public HeadLook headLook = new HeadLook();
	public PhysicsData physics = new PhysicsData();
	public BasicMoves basicMoves = new BasicMoves();
	public MoveInfo[] moves = new MoveInfo[0];
	public MoveInfo intro, outro;
}

[Serializable]
public class HeadLook
{
	public bool enabled;
	public BendingSegment[] segments = new BendingSegment[0];
	public NonAffectedJoints[] nonAffectedJoints = new NonAffectedJoints[0];
	public BodyPart target = BodyPart.head;
	public float effect = 1;
	public bool overrideAnimation = true;
	public bool disableOnHit = true;
}

/// <summary>Speeds in units a second; weight x 0.1 is the fall in units a second squared.</summary>
[Serializable]
public class PhysicsData
{
	public float moveForwardSpeed = 4;
	public float moveBackSpeed = 3.5f;
	public float jumpForce = 12;
	public int jumpDelay = 6;
	public int multiJumps = 1;
	public float weight = 175;
	public float friction = 30;
	public float groundCollisionMass = 2;
}
