using UnityEngine;

/// <summary>
/// GAD banner size
/// </summary>
public enum GADBannerSize {
	/// <summary>
	/// Values start at 1, so the default value 0 names no size.
	/// </summary>
	BANNER = 1,
	SMART_BANNER = 2,
	FULL_BANNER = 3,
	LEADERBOARD = 4,
	MEDIUM_RECTANGLE = 5
}
