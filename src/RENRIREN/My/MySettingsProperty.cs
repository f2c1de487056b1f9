/*
 * Exposes the settings object returned by MySettings.Default through a static, module-style
 * Settings property that reads it on each access.
 */
namespace RENRIREN.My {

	[Microsoft.VisualBasic.CompilerServices.StandardModule]
	[Microsoft.VisualBasic.HideModuleName]
	[System.Diagnostics.DebuggerNonUserCode]
	internal sealed class MySettingsProperty {

		[System.ComponentModel.Design.HelpKeywordAttribute("My.Settings")]
		internal static global::RENRIREN.My.MySettings Settings {
			get {
				return global::RENRIREN.My.MySettings.Default;
			}
		}
	}
}
