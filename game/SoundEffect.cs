using System;
using UnityEngine;

/// <summary>
/// Sound effect class.
/// </summary>
[Serializable]
public class SoundEffect
{
	/// <summary>
	/// Gets or sets the casting frame.
	/// </summary>
	/// <value>The casting frame.</value>
	public int castingFrame;
	
	/// <summary>
	/// Gets or sets the sound.
	/// </summary>
	/// <value>The sound.</value>
	public AudioClip sound;

    /// <summary>
    /// Gets if the sound effect has been casted
    /// </summary>
	[HideInInspector]
	public bool casted;
}
