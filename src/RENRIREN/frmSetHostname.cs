using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace RENRIREN
{
	/// <summary>
	/// Writes a new hostname into the connected base station and shows it in the main window.
	/// </summary>
	public partial class frmSetHostname : System.Windows.Forms.Form
	{
		public frmSetHostname()
		{
			VisibleChanged += frmSetHostname_VisibleChanged;
			InitializeComponent();
		}

		/// <summary>
		/// The same dialog is shown again each time, so it starts from the hostname shown then.
		/// </summary>
		private void frmSetHostname_VisibleChanged(object sender, EventArgs e)
		{
			if (Visible)
			{
				txtHostname.Text = My.MyProject.Forms.frmMain.txtBsHostname.Text;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				Common.mInfra.mBasestation.Parameters.Hostname = txtHostname.Text;
				My.MyProject.Forms.frmMain.txtBsHostname.Text = txtHostname.Text;
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				Interaction.MsgBox("Set hostname exception: " + ex.Message, MsgBoxStyle.Critical, null);
			}
		}
	}
}
