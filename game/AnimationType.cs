using UnityEngine;

/// <summary>
/// Animation type
/// </summary>
public enum AnimationType {
	/// <summary>
	/// Legacy is 0, so unset fields default to it; keep the order fixed.
	/// </summary>
	Legacy,
	Mecanim
}
