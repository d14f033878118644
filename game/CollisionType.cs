using UnityEngine;

/// <summary>
/// Collision type.
/// </summary>
public enum CollisionType
{
    /// <summary>
    /// bodyCollider is 0, so a default value means body, not noCollider.
    /// </summary>
    bodyCollider,
    hitCollider,
    noCollider
}
