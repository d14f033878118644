/// <summary>
/// Request kinds start at 1, so 0 is not a defined member.
/// </summary>
public enum GPGameRequestType
{
    TYPE_GIFT = 1,
    TYPE_WISH = 2
}
