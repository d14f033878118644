using UnityEngine;

/// <summary>
/// Damage type.
/// </summary>
public enum DamageType
{
    /// <summary>
    /// Percentage is 0, the default for any unassigned field.
    /// </summary>
    Percentage,
    Points
}
