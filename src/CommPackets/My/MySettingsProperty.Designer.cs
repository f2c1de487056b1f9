using System.Diagnostics;
using Microsoft.VisualBasic;
using System.ComponentModel.Design;
using Microsoft.VisualBasic.CompilerServices;

namespace CommPackets.My
{
    [HideModuleName]
    [DebuggerNonUserCode]
    [StandardModule]
    internal sealed class MySettingsProperty
    {
        // Fields
        [HelpKeyword("My.Settings")]
        internal static CommPackets.Settings Settings { get { return CommPackets.Settings.Default; } }
    }
}
