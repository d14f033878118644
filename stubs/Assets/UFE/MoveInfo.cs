// Stand-in for the fighting engine's move data: a move (frames, hits, links, effects), its hits
// with their hurt boxes, the fighter's hit boxes, and the basic moves (idle, hit reactions...).
using System;
using System.Reflection;
using UnityEngine;

/// <summary>A move; its animation is named by the object's name. MoveSetScript hands out copies.</summary>
public class MoveInfo : ScriptableObject
{
	public string moveName = "";
	/// <summary>The buttons that start it, pressed together; onReleaseExecution: on release instead.</summary>
	public ButtonPress[] buttonExecution = new ButtonPress[0];
	public bool onReleaseExecution;
	/// <summary>The states it can start in; empty = any.</summary>
	public PossibleStates[] possibleStates = new PossibleStates[0];
	public int startUpFrames, activeFrames, recoveryFrames, totalFrames = 30;
	public float animationSpeed = 1;
	public bool overrideBlendingIn, overrideBlendingOut;
	public float blendingIn, blendingOut;
	public bool applyRootMotion;
	public bool autoCorrect = true;
	public bool disableHeadLook;
	public float gaugeUsage, gaugeGainOnMiss, gaugeGainOnHit, gaugeGainOnBlock, opGaugeGainOnHit, opGaugeGainOnBlock, opGaugeGainOnParry;
	public Hit[] hits = new Hit[0];
	public FrameLink[] frameLinks = new FrameLink[0];
	public BlockArea blockableArea = new BlockArea();
	public Projectile[] projectiles = new Projectile[0];
	public MoveParticleEffect[] particleEffects = new MoveParticleEffect[0];
	public AppliedForce[] appliedForces = new AppliedForce[0];
	public SoundEffect[] soundEffects = new SoundEffect[0];
	public CameraMovement[] cameraMovements = new CameraMovement[0];
	public InvincibleBodyParts[] invincibleBodyParts = new InvincibleBodyParts[0];
	public ArmorOptions armorOptions = new ArmorOptions();

	[HideInInspector] public int currentFrame, overrideStartupFrame;
	[HideInInspector] public float currentTick;
	[HideInInspector] public bool cancelable, hitConfirmOnStrike, hitConfirmOnBlock, hitConfirmOnParry;
}

[Serializable]
public class FrameLink
{
	public LinkType linkType;
	public int activeFramesBegins, activeFramesEnds;
	public bool onStrike, onBlock, onParry;
	public bool anyHitStrength = true, anyStrokeHitBox = true, anyHitType = true;
	public HitStrengh hitStrength;
	public HitBoxType hitBoxType;
	public HitType hitType;
	public bool disableHitImpact;
	public int nextMoveStartupFrame;
	public MoveInfo[] linkableMoves = new MoveInfo[0];
	[HideInInspector] public bool cancelable;
}

[Serializable]
public class Hit
{
	public int activeFramesBegin, activeFramesEnds;
	public HitType hitType;
	public HitStrengh hitStrength;
	public HitStunType hitStunType = HitStunType.Frames;
	public float hitStunOnHit = 20, hitStunOnBlock = 10;
	public int frameAdvantageOnHit, frameAdvantageOnBlock;
	public DamageType damageType = DamageType.Points;
	public float damageOnHit, damageOnBlock;
	public bool damageScaling;
	public bool groundHit = true, airHit = true, downHit;
	public bool continuousHit;
	public bool armorBreaker;
	public Sizes spaceBetweenHits;
	public Vector2 pushForce, appliedForce;
	public bool resetPreviousHorizontal, resetPreviousVertical, resetPreviousHorizontalPush, resetPreviousVerticalPush, resetPreviousHitStun;
	public PullIn pullEnemyIn = new PullIn(), pullSelfIn = new PullIn();
	public AudioClip hitSoundOverride;
	public HurtBox[] hurtBoxes = new HurtBox[0];
	[HideInInspector] public bool disabled, hasHit;
}

[Serializable]
public class PullIn
{
	public BodyPart characterBodyPart, enemyBodyPart;
	public int speed = 50;
}

public enum HitBoxShape { circle, rectangle }

/// <summary>
/// An attacking area at a body part (position: world, set each frame by ControlsScript). A circle of
/// radius, or the rectangle rect whose x, y are the corner's offset from the body part (x forward).
/// </summary>
[Serializable]
public class HurtBox
{
	public BodyPart bodyPart;
	public HitBoxShape shape;
	public float radius = 0.5f;
	public Rect rect;
	[HideInInspector] public Vector3 position;
}

/// <summary>The area in which the opponent starts to block this move.</summary>
[Serializable]
public class BlockArea : HurtBox
{
	public int activeFramesBegin, activeFramesEnds;
}

/// <summary>A fighter's vulnerable area at a body part's transform; same shapes as HurtBox.</summary>
[Serializable]
public class HitBox
{
	public BodyPart bodyPart;
	public HitBoxType type;
	public CollisionType collisionType;
	public Transform position;
	public HitBoxShape shape;
	public float radius = 0.5f;
	public Rect rect;
	[HideInInspector] public bool hide;
}

/// <summary>Thrown at castingFrame from the body part; flies at speed (units a second) for duration seconds; a circle of radius that lands hit.</summary>
[Serializable]
public class Projectile
{
	public int castingFrame;
	public BodyPart bodyPart;
	public GameObject projectilePrefab;
	public float directionAngle;
	public float speed = 20;
	public float duration = 2;
	public float radius = 0.5f;
	public Hit hit = new Hit();
	[HideInInspector] public bool casted;
}

[Serializable]
public class ParticleInfo
{
	public GameObject prefab;
	public float duration = 1;
	public BodyPart bodyPart;
	public bool stick;
}

/// <summary>
/// A basic move's animations: clip1 is played by the name itself, clipN (N > 1) by "name_N"
/// (MoveSetScript.GetAnimationString).
/// </summary>
[Serializable]
public class BasicMoveInfo
{
	public string name = "";
	public AnimationClip clip1, clip2, clip3, clip4, clip5, clip6;
	public float animationSpeed = 1;
	public bool invincible;
}

/// <summary>Every basic move starts named as its field ("idle", "standUp", ...), as ControlsScript names some of them.</summary>
[Serializable]
public class BasicMoves
{
	public BasicMoveInfo idle, takeOff, crouching, standUp, parryHigh,
		blockingHighPose, blockingCrouchingPose, blockingAirPose, blockingHighHit, blockingLowHit, blockingCrouchingHit,
		getHitHigh, getHitLow, getHitCrouching, getHitAir, getHitKnockBack, getHitCrumple, getHitHighKnockdown, getHitHighLowKnockdown, getHitSweep;

	public BasicMoves() { foreach (FieldInfo f in All) f.SetValue(this, new BasicMoveInfo { name = f.Name }); }
	internal static FieldInfo[] All { get { return typeof(BasicMoves).GetFields(); } }
}

public enum PossibleStates { Stand, Crouch, StraightJump, ForwardJump, BackJump, Down }
public enum LinkType { NormalMove, NoConditions, CounterMove }
