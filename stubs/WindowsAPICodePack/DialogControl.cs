// Stand-in for DialogControl of the Windows API Code Pack (Microsoft.WindowsAPICodePack), the base
// of src/Microsoft/WindowsAPICodePack/Dialogs/TaskDialogControl.cs; no served package provides it.
namespace Microsoft.WindowsAPICodePack.Dialogs
{
	public abstract class DialogControl
	{
		protected DialogControl()
		{
		}

		protected DialogControl(string name)
		{
		}
	}
}
