// The namespace Common.Constants that two scripts name; nothing is read from it.
namespace Common.Constants
{
	internal static class CommonConstantsNamespace { }
}
