using System;
using System.Windows.Forms;

namespace RENRIREN
{
	/// <summary>
	/// Login dialog shown when the main form opens. OK stores the user name and the store in the
	/// settings, where the test report and its folder take them from.
	/// </summary>
	public partial class frmUser : System.Windows.Forms.Form
	{
		public frmUser()
		{
			Load += frmUser_Load;
			InitializeComponent();
		}

		private void frmUser_Load(object sender, EventArgs e)
		{
			txtUser.Text = My.MySettings.Default.User;
			txtStore.Text = My.MySettings.Default.Store;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			My.MySettings.Default.User = txtUser.Text;
			My.MySettings.Default.Store = txtStore.Text;
			My.MySettings.Default.Save();
			DialogResult = DialogResult.OK;
		}
	}
}
