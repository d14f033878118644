using UnityEngine;

/// <summary>
/// Facebook profile image get size
/// </summary>
public enum FacebookProfileImageSize {
	/// <summary>
	/// Names are lower case, and ToString returns them exactly as written here.
	/// </summary>
	large,
	normal,
	small,
	square
}
