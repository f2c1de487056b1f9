/*
 * Fills the about box on Load: the title and labels take the application's product name and
 * version, and the revision comes from SVNRevision.
 */
using System;

namespace RENRIREN
{
	/// <summary>
	/// Product name, version and the build's revision number.
	/// </summary>
	public partial class frmAboutBox : System.Windows.Forms.Form
	{
		public frmAboutBox()
		{
			Load += frmAboutBox_Load;
			InitializeComponent();
		}

		private void frmAboutBox_Load(object sender, EventArgs e)
		{
			Text = "About " + My.MyProject.Application.Info.ProductName;
			lblProductName.Text = My.MyProject.Application.Info.ProductName;
			lblVersion.Text = "Version " + My.MyProject.Application.Info.Version.ToString();
			lblRevision.Text = "Revision " + SVNRevision.Revision;
		}
	}
}
