/// <summary>
/// Levels ordered VERBOSE 0 up to ERROR 3, so a larger value means a more severe level.
/// </summary>
public enum GPLogLevel
{
    VERBOSE = 0,
    INFO = 1,
    WARNING = 2,
    ERROR = 3
}
