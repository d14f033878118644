using System;
using UnityEngine;

/// <summary>
/// Armor options class.
/// </summary>
[Serializable]
public class ArmorOptions
{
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
	/// Gets or sets the non affected body parts by the armor.
	/// </summary>
	/// <value>The non affected body parts.</value>
	public BodyPart[] nonAffectedBodyParts = new BodyPart[0];
	
	//hit sound
	public bool overrideHitSound;

	/// <summary>
	/// Gets or sets the hit sound.
	/// </summary>
	/// <value>The hit sound.</value>
	public AudioClip hitSound;

	/// <summary>
	/// Gets or sets a value indicating whether to use the armor effect instead of the normal hit effect.
	/// </summary>
	/// <value><c>true</c> if override hit effect; otherwise, <c>false</c>.</value>
	public bool overrideHitEffect;

	/// <summary>
	/// Gets or sets the hit effect.
	/// </summary>
	/// <value>The hit effect.</value>
	public GameObject hitEffect;

	/// <summary>
	/// Gets or sets the duration of the effect.
	/// </summary>
	/// <value>The duration of the effect.</value>
	public float effectDuration;

	/// <summary>
	/// Gets or sets the hit absorption.
	/// </summary>
	/// <value>The hit absorption.</value>
	public int hitAbsorption;

	/// <summary>
	/// Gets or sets the damage absorption.
	/// </summary>
	/// <value>The damage absorption.</value>
	public int damageAbsorption;


	
	
}
