using UnityEngine;

/// <summary>
/// In app billing response enums
/// </summary>
public enum GADInAppResolution {
    /// <summary>
    /// SUCCESS is 0, so a zero-initialised result reads as success.
    /// </summary>
    RESOLUTION_SUCCESS,
    RESOLUTION_FAILURE,
    RESOLUTION_INVALID_PRODUCT,
    RESOLUTION_CANCELLED
}
