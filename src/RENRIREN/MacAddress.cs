using System;
using System.Windows.Forms;

namespace RENRIREN
{
	/// <summary>
	/// Fills txtBsMacAddress with the MAC address that IP registration knows for the connected
	/// base station (same IP and hostname). Its timer runs on the UI thread until Cancel.
	/// </summary>
	public class MacAddress
	{
		private Timer mTimer;

		public MacAddress()
		{
			mTimer = new Timer();
			mTimer.Interval = 1000;
			mTimer.Tick += Tick;
			mTimer.Start();
		}

		private void Tick(object sender, EventArgs e)
		{
			string mac = null;
			frmMain form = My.MyProject.Forms.frmMain;
			if (Common.mIpReg != null && form.txtBsConnection.Text != "" && Common.mIpReg.GetMacAddress(form.txtBsConnection.Text, form.txtBsHostname.Text, ref mac)) {
				form.txtBsMacAddress.Text = mac;
			}
		}

		public void Cancel()
		{
			mTimer.Stop();
		}
	}
}
