namespace LowLevelComm.My
{
	[global::Microsoft.VisualBasic.HideModuleName()]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal static partial class MySettingsProperty
	{

		[global::System.ComponentModel.Design.HelpKeywordAttribute("My.Settings")]
		internal static global::LowLevelComm.Settings Settings
		{
			get
			{
				return global::LowLevelComm.Settings.Default;
			}
		}
	}
}
