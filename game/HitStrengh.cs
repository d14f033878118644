using UnityEngine;

/// <summary>
/// Hit strengh.
/// </summary>
public enum HitStrengh
{
	/// <summary>
	/// Weak is 0, and the custom strengths follow at 4 to 6.
	/// </summary>
	Weak,
	Medium,
	Heavy,
	Crumple,
	Custom1,
	Custom2,
	Custom3
}
