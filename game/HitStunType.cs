/// <summary>
/// Hit stun type.
/// </summary>
public enum HitStunType
{
    /// <summary>
    /// FrameAdvantage is 0, the default when nothing is set.
    /// </summary>
    FrameAdvantage,
    Frames,
    Seconds
}
