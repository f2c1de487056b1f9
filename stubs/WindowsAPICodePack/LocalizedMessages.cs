// Stand-in for the Resources namespace of the Windows API Code Pack (Microsoft.WindowsAPICodePack),
// which TaskDialogControl.cs imports; it holds the pack's message texts, none of which are used here.
namespace Microsoft.WindowsAPICodePack.Resources
{
	internal static class LocalizedMessages
	{
	}
}
