/*
 * Holds a fixed revision string as a compile-time constant for callers.
 */
namespace RENRIREN
{
	public static class SVNRevision
	{
		public const string Revision = "9141";
	}
}
