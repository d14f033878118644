using System;
using UnityEngine;

/// <summary>
/// Applied force class.
/// </summary>
[Serializable]
public class AppliedForce 
{
	/// <summary>
	/// Gets or sets the casting frame.
	/// </summary>
	/// <value>The casting frame.</value>
	public int castingFrame;

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="AppliedForce"/> resets the previous vertical speed.
	/// </summary>
	/// <value><c>true</c> if reset previous vertical; otherwise, <c>false</c>.</value>
	public bool resetPreviousVertical;

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="AppliedForce"/> resets the previous horizontal speed.
	/// </summary>
	/// <value><c>true</c> if reset previous horizontal; otherwise, <c>false</c>.</value>
	public bool resetPreviousHorizontal;
	
	
	/// <summary>
	/// Gets or sets the force.
	/// </summary>
	/// <value>The force.</value>
	public Vector2 force;

	/// <summary>
	/// Gets if the applied force was already applied.
	/// </summary>
	/// <value><c>true</c> if casted; otherwise, <c>false</c>.</value>
	[HideInInspector]
	public bool casted;
}
