using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using Xunit;

namespace RENRIREN.Tests
{
	/// <summary>
	/// IpReg binds the first network card and broadcasts its replies, so these tests run only
	/// inside the network namespace of stubs/netns, where that card is 10.99.0.1.
	/// </summary>
	public sealed class InNamespaceFactAttribute : FactAttribute
	{
		public InNamespaceFactAttribute()
		{
			if (!NetworkInterface.GetAllNetworkInterfaces().Any(n => n.GetIPProperties().UnicastAddresses.Any(a => a.Address.ToString() == "10.99.0.1")))
				Skip = "runs only inside stubs/netns (no 10.99.0.1 card)";
		}
	}

	[Collection("Program")]
	public class IpRegTests
	{
		static frmMain Form => My.MyProject.Forms.frmMain;

		// Stands in for the UI thread's message loop: what IpReg's worker posts (its progress and
		// completion) runs on the test thread when Wait pumps.
		sealed class Loop : SynchronizationContext
		{
			readonly Queue<Action> mPosted = new Queue<Action>();

			public override void Post(SendOrPostCallback d, object state)
			{
				lock (mPosted)
					mPosted.Enqueue(() => d(state));
			}

			public void Pump()
			{
				while (true) {
					Action posted;
					lock (mPosted) {
						if (mPosted.Count == 0)
							return;
						posted = mPosted.Dequeue();
					}
					posted();
				}
			}
		}

		static Loop sLoop;

		// Starts IpReg on the namespace card with the stand-in announcing itself to it, waits for
		// its row, runs the test and stops IpReg.
		static void WithStation(Action<StandIn> test)
		{
			using (var s = new StandIn("--dhcp 10.99.0.1")) {
				// The form and the card menu first: making a control installs the WinForms context,
				// which Loop then replaces.
				Form.dgvIpReg.Rows.Clear();
				Form.ActiveNetworkInterfaceToolStripMenuItem1.DropDown.CreateControl();
				SynchronizationContext old = SynchronizationContext.Current;
				SynchronizationContext.SetSynchronizationContext(sLoop = new Loop());
				// Only this IpReg listens: one started by an earlier Load would share port 67.
				Common.mIpReg?.Cancel();
				Common.mIpReg = new IpReg();
				try {
					Wait(() => Form.dgvIpReg.RowCount == 1);
					test(s);
				} finally {
					Common.mIpReg.Cancel();
					SynchronizationContext.SetSynchronizationContext(old);
				}
			}
		}

		// The station asks every 5 s and the machine may be slow: up to 30 s, pumping the loop.
		static void Wait(Func<bool> done)
		{
			for (DateTime end = DateTime.Now.AddSeconds(30); !done() && DateTime.Now < end; Thread.Sleep(50))
				sLoop.Pump();
			Assert.True(done());
		}

		// What the grid does when the user edits a cell of the first row.
		static void Edit(int column, object value)
		{
			Form.dgvIpReg.CurrentCell = Form.dgvIpReg[column, 0];
			Common.mIpReg.CellBeginEdit();
			Form.dgvIpReg[column, 0].Value = value;
			Common.mIpReg.CellEndEdit();
		}

		// The station's row shows what its INFORM says; an edit applied goes out as the reply to its
		// next INFORM, and the station takes it.
		[InNamespaceFact]
		public void StationInGridGetsAppliedSettingsOnItsNextInform()
		{
			WithStation(s => {
				Assert.Equal(new object[] { "standin-bs", s.Address, "255.255.255.0", "0.0.0.0", "02:99:00:00:00:02", 1, false },
					Enumerable.Range(2, 7).Select(c => Form.dgvIpReg[c, 0].Value));

				Edit(8, true);
				Edit(4, "255.255.0.0");
				Edit(7, 7);
				var card = Form.ActiveNetworkInterfaceToolStripMenuItem1.DropDownItems[0];
				Common.mIpReg.SaveSettings();
				Assert.StartsWith("Time left before settings are saved in base station:", Form.labIpRegTimeLeft.Text);
				Wait(() => Form.labIpRegTimeLeft.Text == "Settings saved in base station!");
				// The reply is built on the worker, which leaves the card menu alone.
				Assert.Same(card, Form.ActiveNetworkInterfaceToolStripMenuItem1.DropDownItems[0]);
				Wait(() => s.Printed("DHCP ACK from 10.99.0.1:67 applied: ip " + s.Address + " mask 255.255.0.0 gateway 0.0.0.0 interval 7 min static True"));
			});
		}

		[InNamespaceFact]
		public void RowEditedWhileCommittedIsNotSentUntilAppliedAgain()
		{
			WithStation(s => {
				Edit(7, 7);
				Common.mIpReg.SaveSettings();
				Assert.False(Form.btnIpRegApply.Enabled);

				Edit(7, 9);
				Assert.True(Form.btnIpRegApply.Enabled);
				Func<int> informs = () => { lock (s.Lines) return s.Lines.Count(l => l.Contains("DHCP INFORM")); };
				int before = informs();
				Wait(() => informs() > before);
				Thread.Sleep(500);
				sLoop.Pump();
				Assert.False(s.Printed("DHCP ACK"));
			});
		}
	}
}
