using System;
using UnityEngine;

/// <summary>
/// Camera movement class.
/// </summary>
[Serializable]
public class CameraMovement
{
	/// <summary>
	/// Gets or sets the position.
	/// </summary>
	/// <value>The position.</value>
	public Vector3 position;
	
	/// <summary>
	/// Gets or sets the rotation.
	/// </summary>
	/// <value>The rotation.</value>
	public Vector3 rotation;
	
	/// <summary>
	/// Gets or sets the casting frame.
	/// </summary>
	/// <value>The casting frame.</value>
	public int castingFrame;

	/// <summary>
	/// Gets or sets the duration.
	/// </summary>
	/// <value>The duration.</value>
    public float duration;

	
	/// <summary>
	/// Gets or sets the field of view.
	/// </summary>
	/// <value>The field of view.</value>
	public float fieldOfView;
	
	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="CameraMovement"/> freeze game.
	/// </summary>
	/// <value><c>true</c> if freeze game; otherwise, <c>false</c>.</value>
	public bool freezeGame;

	
	/// <summary>
	/// Gets or sets the animation speed.
	/// </summary>
	/// <value>The animation speed.</value>
	public float animationSpeed;

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="CameraMovement"/> preview toggles.
	/// </summary>
	/// <value><c>true</c> if preview toggle; otherwise, <c>false</c>.</value>
	public bool previewToggle;
	
	
	/// <summary>
	/// Gets if the camera movement was casted
	/// </summary>
	/// <value><c>true</c> if casted; otherwise, <c>false</c>.</value>
	[HideInInspector]
	public bool casted;

	/// <summary>
	/// Gets or sets the time.
	/// </summary>
	/// <value>The time.</value>
	[HideInInspector]
	public float time;


	/// <summary>
	/// Gets or sets the start time.
	/// </summary>
	/// <value>The start time.</value>
	public float startTime;


	/// <summary>
	/// Camera speed delay
	/// </summary>
	public float camSpeed = 2;
}
