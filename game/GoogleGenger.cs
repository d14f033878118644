using UnityEngine;

/// <summary>
/// Google gender.
/// </summary>
public enum GoogleGenger {
	/// <summary>
	/// Female is 0, so an unset field reads as Female, not Unknown.
	/// </summary>
	Unknown = 2,
	Male = 1,
	Female = 0
}
