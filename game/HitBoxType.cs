using UnityEngine;

/// <summary>
/// Hit box type.
/// </summary>
public enum HitBoxType {
	/// <summary>
	/// high is 0 and the default for unset fields.
	/// </summary>
	high,
	low
}
