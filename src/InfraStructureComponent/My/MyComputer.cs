using Microsoft.VisualBasic.Devices;
using Microsoft.VisualBasic.CompilerServices;
using System.Diagnostics;
using System.ComponentModel;

namespace InfraStructureComponent.My
{
	// Dieses Klasse ermöglicht Ereignisse für bestimmte Klassen im Computer, wie z.B Laufwerke und Netzwerk.

	[EditorBrowsable(EditorBrowsableState.Never)]
	[System.CodeDom.Compiler.GeneratedCode("MyTemplate", "10.0.0.0")]
	internal class MyComputer : Computer
	{
		[DebuggerHidden, EditorBrowsable(EditorBrowsableState.Never)]
		public MyComputer()
			: base()
		{
		}
	}
}
