/*
 * Serializable option containers with no behaviour, grouped by subsystem: camera, rotation,
 * combos, bounces, knockdowns, hit types, input, stages, combo announcer, counter hits, GUI bars
 * and fonts, and body bending. [Serializable] lets Unity save each one as a nested block inside
 * the component or asset that holds it. The field initializers give the values a newly created
 * instance starts with.
 */
using UnityEngine;
using System;

#region Camera Scripts

[Serializable]
public class CameraOptions {
	/// <summary>
	/// initialDistance and initialRotation have no initializer, so they start as Vector3.zero, and
	/// initialFieldOfView starts at 0.
	/// </summary>
	public Vector3 initialDistance;
	public Vector3 initialRotation;
	public float initialFieldOfView;
	public float smooth = 20;
	/// <summary>
	/// The default zoom range runs from 38 to 54, a width of 16.
	/// </summary>
	public float minZoom = 38;
	public float maxZoom = 54;
	public float maxDistance = 22;
	public bool followJumpingCharacter;
}

#endregion

#region Character Scripts

[Serializable]
public class CharacterRotationOptions {
	public bool rotateWhileJumping;
	public bool rotateOnMoveOnly;
	/// <summary>
	/// Of these flags, autoMirror, fixRotationWhenStunned and fixRotationWhenBlocking start true,
	/// while rotateWhileJumping and rotateOnMoveOnly start false.
	/// </summary>
	public bool autoMirror = true;
	public bool fixRotationWhenStunned = true;
	public bool fixRotationWhenBlocking = true;
	public float rotationSpeed = 10;
	public float mirrorBlending = 0.1f;
}

#endregion

#region Combo Scripts

[Serializable]
public class ComboOptions {
	public float minHitStun = 1;
	public float minDamage = 5;
	public float minPushForce = 5;
	public Sizes hitStunDeterioration;
	public Sizes damageDeterioration;
	public Sizes airJuggleDeterioration;
	public AirJuggleDeteriorationType airJuggleDeteriorationType;
	public bool resetFallingForceOnHit = true;
	public int maxCombo = 99;
	public bool cornerCounterForce = true;
	public bool neverAirRecover = false;
	public bool fixJuggleWeight = true;
	public float juggleWeight = 200;
	public float knockBackMinForce = 0;
}

#endregion

#region BounceScripts

[Serializable]
public class BounceOptions {
	public Sizes bounceForce;
	public GameObject bouncePrefab;
	public float bounceKillTime = 2;
	public float minimumBounceForce;
	/// <summary>
	/// maximumBounces and minimumBounceForce have no initializer, so both start at zero.
	/// </summary>
	public float maximumBounces;
	public bool bounceHitBoxes = false;
	public AudioClip bounceSound;
	public bool shakeCamOnBounce = true;
	public float shakeDensity = 0.6f;
}

#endregion

#region Knockdown Scripts

[Serializable]
public class SubKnockdownOptions {
	public float knockedOutTime = 2;
	public float standUpTime = 0.6f;
	public bool standUpHitBoxes;
	/// <summary>
	/// hideHitBoxesOnFrame is an int frame count with a default of 10, unlike the float times above
	/// it.
	/// </summary>
	public int hideHitBoxesOnFrame = 10;
	public bool editorToggle;
	public bool hasQuickStand;
	public Vector2 predefinedPushForce;
	public float minQuickStandTime;
	/// <summary>
	/// Both button arrays start empty rather than null, so a fresh instance can be looped over with
	/// zero entries.
	/// </summary>
	public ButtonPress[] quickStandButtons = new ButtonPress[0];
	public bool hasDelayedStand;
	public float maxDelayedStandTime;
	public ButtonPress[] delayedStandButtons = new ButtonPress[0];
}

#endregion

#region HitType Scripts

[Serializable]
public class HitTypeOptions {
    public GameObject hitParticle;
	public float killTime;
	public AudioClip hitSound;
	public float freezingTime;
	public bool editorToggle;
	public bool shakeCharacterOnHit = true;
	public bool shakeCameraOnHit = true;
	public float shakeDensity = 0.8f;
}

#endregion

#region Input Scripts

[Serializable]
public class InputOptions {
	public InputManagerType inputManagerType;
	public float cInputGravity = 3;
    public float cInputSensitivity = 3;
    public float cInputDeadZone = 0.001f;
	public bool cInputAllowDuplicates;
	public GUISkin cInputSkin;
	public GameObject controlFreakPrefab;
	public float controlFreakDeadZone = 0.5f;
}

#endregion

#region Stage Scripts

[Serializable]
public class StageOptions {
	public string stageName;
    public Texture2D screenshot;
	public GameObject prefab;
	public AudioClip music;
	public float groundFriction = 100;
	/// <summary>
	/// The default boundaries are symmetric about zero, from -38 to 38, a span of 76 units.
	/// </summary>
	public float leftBoundary = -38;
	public float rightBoundary = 38;
}

#endregion

#region Combo Counter Scripts

[Serializable]
public class ComboAnnouncer {
	/// <summary>
	/// Pairs a clip with a hit count, and both start unset as null and 0.
	/// </summary>
	public AudioClip audio;
	public int hits;
}


#endregion

#region Countr Hit Scripts

[Serializable]
public class CounterHitOptions {
	public float damageIncrease = 10;
	/// <summary>
	/// damageIncrease and hitStunIncrease default to 10 and 50, and of the three frame flags only
	/// startUpFrames starts true.
	/// </summary>
	public float hitStunIncrease = 50;
	public bool startUpFrames = true;
	public bool activeFrames;
	public bool recoveryFrames = false;
	public AudioClip sound;
}
#endregion

#region GUI Scripts

[Serializable]
public class GUIBarOptions {
	public bool editorToggle;
	public bool previewToggle;
	public bool flip;
	public Texture2D backgroundImage;
	public Color backgroundColor;
	public Texture2D fillImage;
	public Color fillColor;
	public Rect backgroundRect;
	public Rect fillRect;
	public GameObject bgPreview;
	public GameObject fillPreview;
}

[Serializable]
public class FontOptions {
    public FontId fontId;
    public GameObject fontPrefab;
}

#endregion

#region Head Rotation Scripts

[Serializable]
public class BendingSegment {
	/// <summary>
	/// The body part defaults to BodyPart.head, while the angle limits default to 30 and 80
	/// degrees.
	/// </summary>
	public BodyPart bodyPart = BodyPart.head;
	public Transform firstTransform;
	public Transform lastTransform;
	public float bendingMultiplier = 0.7f;
	public float maxAngleDifference = 30;
	public float maxBendingAngle = 80;
	public float responsiveness = 4;
	public float thresholdAngleDifference;
	
	// internal variables
	internal float angleH;
	/// <summary>
	/// Unity does not serialize these internal fields, because it saves only public or
	/// [SerializeField] fields. They therefore start at default values on every load rather than
	/// coming from saved data.
	/// </summary>
	internal float angleV;
	internal Vector3 dirUp;
	internal Vector3 referenceLookDir;
	internal Vector3 referenceUpDir;
	internal int chainLength;
	/// <summary>
	/// origRotations stays null until assigned, and chainLength starts at zero.
	/// </summary>
	internal Quaternion[] origRotations;
}

[Serializable]
public class NonAffectedJoints {
	public Transform joint;
	public BodyPart bodyPart;
	public float effect;
}
#endregion
