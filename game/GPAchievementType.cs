/// <summary>
/// Achievement kinds with fixed values: standard is 0 and incremental is 1.
/// </summary>
public enum GPAchievementType
{
    TYPE_STANDARD = 0,
    TYPE_INCREMENTAL = 1
}
