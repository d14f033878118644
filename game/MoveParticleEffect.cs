using System;
using UnityEngine;

/// <summary>
/// Particle effects through a move class.
/// </summary>
[Serializable]
public class MoveParticleEffect
{
	/// <summary>
	/// Gets or sets the casting frame.
	/// </summary>
	/// <value>The casting frame.</value>
	public int castingFrame;
	
	/// <summary>
	/// Gets or sets the particle effect.
	/// </summary>
	/// <value>The particle effect.</value>
    public ParticleInfo particleEffect;

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="MoveParticleEffect"/> is casted.
    /// </summary>
    /// <value><c>true</c> if casted; otherwise, <c>false</c>.</value>
	[HideInInspector]
	public bool casted;
}
