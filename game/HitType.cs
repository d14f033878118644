using UnityEngine;

/// <summary>
/// Hit type.
/// </summary>
public enum HitType {
    /// <summary>
    /// High and Low hits block performed blocking left
    /// </summary>
	HighLow,

    /// <summary>
    /// Low hit block performed blocking left
    /// </summary>
	Low,

    /// <summary>
    /// Low hit block (medium height) performed blocking left
    /// </summary>
	Overhead,

    /// <summary>
    /// Launcher hit block performed blocking left
    /// </summary>
	Launcher,

    /// <summary>
    /// Hits resulting in Crumple, after the Crumple the defender is blown back to normal standing fall back
    /// </summary>
	HighKnockdown,

    /// <summary>
    /// Hits resulting in Crumple, after the Crumple the defender is blown back to normal standing fall back
    /// </summary>
	HighLowKnockdown,

    /// <summary>
    /// Hits resulting in Knockback, after the Crumple the defender is launched back to Blowback state
    /// use this to use spline effect in which strt position is crumple position
    /// </summary>
	KnockBack,

    /// <summary>
    /// Sweep hit cause normal fall back without hit reaction, 
    /// haven't guaranted that it will produce Sweep hit reaction before fall
    /// </summary>
	Sweep
}
