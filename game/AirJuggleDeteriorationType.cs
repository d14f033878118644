using UnityEngine;

/// <summary>
/// Air juggle deterioration type.
/// </summary>
public enum AirJuggleDeteriorationType
{
    /// <summary>
    /// Unity saves enum fields as integers, so reordering members changes saved settings.
    /// </summary>
    ComboHits,
    AirHits
}
