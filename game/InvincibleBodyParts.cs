using System;
using UnityEngine;

/// <summary>
/// Invincible options class.
/// </summary>
[Serializable]
public class InvincibleBodyParts 
{
	/// <summary>
	/// Gets or sets the body parts.
	/// </summary>
	/// <value>The body parts.</value>
	public BodyPart[] bodyParts = new BodyPart[0]; 
	
	/// <summary>
	/// Gets or sets a value indicating whether this instance is completely invincible, that is, hit boxes do not apply.
	/// </summary>
	/// <value><c>true</c> if this instance is completely invincible; otherwise, <c>false</c>.</value>
	public bool completelyInvincible = true;
	
	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="InvincibleBodyParts"/> ignore body colliders.
	/// </summary>
	/// <value><c>true</c> if ignore body colliders; otherwise, <c>false</c>.</value>
	public bool ignoreBodyColliders;

	/// <summary>
	/// Gets or sets the active frames begin.
	/// </summary>
	/// <value>The active frames begin.</value>
	public int activeFramesBegin;

	/// <summary>
	/// Gets or sets the active frames ends.
	/// </summary>
	/// <value>The active frames ends.</value>
	public int activeFramesEnds;

	/// <summary>
	/// Hit boxes affected
	/// </summary>
	[HideInInspector]
	public HitBox[] hitBoxes;
}
