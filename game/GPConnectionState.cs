using UnityEngine;

/// <summary>
/// Google play connection state and codes
/// </summary>
public enum GPConnectionState
{
    /// <summary>
    /// States the unconfigured.
    /// </summary>
    STATE_UNCONFIGURED = 0,

    /// <summary>
    /// States the disconnected.
    /// </summary>
    STATE_DISCONNECTED = 1,

    /// <summary>
    /// States the connecting.
    /// </summary>
    STATE_CONNECTING = 2,

    /// <summary>
    /// States the connected.
    /// </summary>
    STATE_CONNECTED = 3
}
