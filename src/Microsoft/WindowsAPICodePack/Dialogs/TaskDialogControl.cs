/*
 * Abstract base for task dialog controls; both constructors only forward to DialogControl, with or
 * without a name.
 */
using Microsoft.WindowsAPICodePack.Resources;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    abstract class TaskDialogControl : DialogControl
    {
        protected TaskDialogControl()
            :
            base()
        { }

        protected TaskDialogControl(string name):
            base(name)
        {            
        }
    }
}
