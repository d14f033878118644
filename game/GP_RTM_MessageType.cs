/// <summary>
/// Reliable or unreliable message kind, with implicit values 0 and 1 by order.
/// </summary>
public enum GP_RTM_MessageType
{
    Reliable,
    Unreliable
}
