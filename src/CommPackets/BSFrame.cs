/*
 * Abstract base for base-station frame types, adding nothing to CommFrame itself.
 */
namespace CommPackets
{
	public abstract class BSFrame : CommFrame
	{
		protected BSFrame()
		{
		}
	}
}
