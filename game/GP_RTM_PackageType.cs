/// <summary>
/// Holds the same two delivery kinds as GP_RTM_MessageType, but with 0 and 1 set explicitly.
/// </summary>
public enum GP_RTM_PackageType
{
	RELIABLE = 0,
	UNRELIABLE = 1
}
