using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.Devices;

namespace RENRIREN.My
{
	/// <summary>
	/// The VB My objects: the computer, the application and one default instance per form.
	/// </summary>
	[HideModuleName]
	internal static class MyProject
	{
		internal static readonly Computer Computer = new Computer();
		internal static readonly MyApplication Application = new MyApplication();
		internal static readonly MyForms Forms = new MyForms();

		internal sealed class MyForms
		{
			private frmMain m_frmMain;
			private frmAboutBox m_frmAboutBox;
			private frmBsCmd m_frmBsCmd;
			private frmLocalTrxCmd m_frmLocalTrxCmd;
			private frmSetHostname m_frmSetHostname;
			private frmTRX50dumpEeprom m_frmTRX50dumpEeprom;

			// frmMain is the form the message loop runs (MyApplication.Main), so the modules and
			// workers that write to My.MyProject.Forms.frmMain update the visible window.
			public frmMain frmMain { get { return Create(ref m_frmMain); } }
			public frmAboutBox frmAboutBox { get { return Create(ref m_frmAboutBox); } }
			public frmBsCmd frmBsCmd { get { return Create(ref m_frmBsCmd); } }
			public frmLocalTrxCmd frmLocalTrxCmd { get { return Create(ref m_frmLocalTrxCmd); } }
			public frmSetHostname frmSetHostname { get { return Create(ref m_frmSetHostname); } }
			public frmTRX50dumpEeprom frmTRX50dumpEeprom { get { return Create(ref m_frmTRX50dumpEeprom); } }

			// A default instance is made on first use and made again once it is disposed.
			private static T Create<T>(ref T instance) where T : Form, new()
			{
				if (instance == null || instance.IsDisposed)
				{
					instance = new T();
				}
				return instance;
			}
		}
	}
}
