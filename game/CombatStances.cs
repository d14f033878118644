using UnityEngine;

/// <summary>
/// Combat stances.
/// </summary>
public enum CombatStances {
	/// <summary>
	/// Stance1 has value 0; each StanceN holds N minus one.
	/// </summary>
	Stance1,
	Stance2,
	Stance3,
	Stance4,
	Stance5,
	Stance6,
	Stance7,
	Stance8,
	Stance9,
	Stance10
}
