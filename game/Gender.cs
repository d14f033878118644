using UnityEngine;

/// <summary>
/// Fb gender.
/// </summary>
public enum Gender {
	/// <summary>
	/// Unknown is 0 here but 2 in GoogleGenger, so don't cast between them.
	/// </summary>
	Unknown,
	Male,
	Female
}
