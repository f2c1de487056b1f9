namespace InfraStructureCmdRsp.My
{
	[Microsoft.VisualBasic.CompilerServices.StandardModule()]
	[System.Diagnostics.DebuggerNonUserCode()]
	[Microsoft.VisualBasic.HideModuleName()]
	internal sealed class MySettingsProperty
	{
		[System.ComponentModel.Design.HelpKeywordAttribute("My.Settings")]
		internal static InfraStructureCmdRsp.Settings Settings {
			get {
				return InfraStructureCmdRsp.Settings.Default;
			}
		}
	}
}
