using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace RENRIREN.Tests
{
	[Collection("Program")]
	public class StartTests
	{
		// Runs under Xvfb: the main form is the default instance, and its Load (wired in the
		// constructor) leaves the program disconnected with the saved IP first in the list.
		[Fact]
		public void MainFormLoadLeavesDisconnectedState()
		{
			frmMain form = My.MyProject.Forms.frmMain;
			try
			{
				typeof(Form).GetMethod("OnLoad", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { EventArgs.Empty });

				Assert.StartsWith("ISTT ", form.Text);
				Assert.Equal("Connect", form.btnBaseStationConnect.Text);
				Assert.Equal(32, form.cbTrx.Length);
				Assert.All(form.cbTrx, cb => Assert.False(cb.Enabled));
				Assert.False(form.gbSelectTrx.Enabled);
				Assert.Equal(My.MySettings.Default.IPAddress, form.cbBsConnection.Items[0]);

				// The login saves the settings before any connection (a fresh settings folder); the
				// next start still finds the default address.
				Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
				var login = new My.MySettings { User = "tester" };
				login.Save();
				var next = new My.MySettings();
				Assert.Equal("127.0.0.1", next.IPAddress);
				Assert.Equal("tester", next.User);
			}
			finally
			{
				Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
				Common.mIpReg?.Cancel();
			}
		}
	}
}
