using System.ComponentModel;

using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.CompilerServices;

namespace InfraStructureComponent.My
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[System.CodeDom.Compiler.GeneratedCode("MyTemplate", "10.0.0.0")]
	internal class MyApplication : ApplicationBase
	{
	}
}
