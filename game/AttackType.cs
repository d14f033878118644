using UnityEngine;

/// <summary>
/// Attack type.
/// </summary>
public enum AttackType {
	/// <summary>
	/// Values are implicit from 0; inserting a member shifts every stored value after it.
	/// </summary>
	Regular,
	Special,
	EX,
	Super
}
