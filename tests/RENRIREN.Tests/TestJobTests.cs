using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using Xunit;

namespace RENRIREN.Tests
{
	/// <summary>
	/// Calibration, false-ACK test, IR link test, reports and firmware upgrade, driven through the
	/// main form's handlers against the stand-in (under Xvfb).
	/// </summary>
	[Collection("Program")]
	public class TestJobTests
	{
		// Holds what the program's workers post (progress, completion) until Until runs it on the
		// test thread.
		sealed class Posts : SynchronizationContext
		{
			readonly System.Collections.Concurrent.ConcurrentQueue<Action> mPosts = new System.Collections.Concurrent.ConcurrentQueue<Action>();

			public override void Post(SendOrPostCallback d, object state) => mPosts.Enqueue(() => d(state));

			public void Run()
			{
				for (Action a; mPosts.TryDequeue(out a);)
					a();
			}
		}

		static readonly Posts sPosts = new Posts();

		// Runs test on the main form (loaded once) with the workers' posts held for Until. Mono's
		// controls would otherwise put in a context of their own, bound to the first thread that
		// made one.
		static void Posted(Action<frmMain> test)
		{
			SynchronizationContext old = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext(sPosts);
			WindowsFormsSynchronizationContext.AutoInstall = false;
			try {
				frmMain f = My.MyProject.Forms.frmMain;
				if (f.cbTrx[0] == null) {
					typeof(Form).GetMethod("OnLoad", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { EventArgs.Empty });
					Common.mIpReg?.Cancel();
				}
				test(f);
			} finally {
				WindowsFormsSynchronizationContext.AutoInstall = true;
				SynchronizationContext.SetSynchronizationContext(old);
			}
		}

		// Connects the main form to the stand-in with the Connect button.
		static void Connect(frmMain f, StandIn s)
		{
			f.txtBsName.Text = "BS1";
			f.cbBsConnection.Text = s.Address;
			Click(f.btnBaseStationConnect);
			Assert.True(Common.mInfra != null, Log(f));
		}

		// Runs test on the main form connected to a stand-in started with options, then disconnects.
		static void Connected(string options, Action<frmMain, StandIn> test)
		{
			Posted(f => {
				using (var s = new StandIn(options)) {
					Connect(f, s);
					try {
						test(f, s);
					} finally {
						Disconnect(f);
					}
				}
			});
		}

		static void Disconnect(frmMain f)
		{
			if (Common.mInfra != null)
				Click(f.btnBaseStationConnect);
		}

		// A click on a control the test does not show.
		static void Click(Control c)
		{
			typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
		}

		// Runs the workers' posts and pumps the window messages until done.
		static void Until(Func<bool> done, int seconds = 60)
		{
			for (DateTime end = DateTime.Now.AddSeconds(seconds); !done(); Thread.Sleep(20)) {
				Assert.True(DateTime.Now < end, "timed out");
				sPosts.Run();
				Application.DoEvents();
			}
		}

		// Runs action; each modal dialog it opens is answered by dialog, or closed.
		static void WithDialogs(Action action, Action<Form> dialog = null)
		{
			using (var timer = new System.Windows.Forms.Timer { Interval = 200 }) {
				timer.Tick += (o, e) => {
					foreach (Form d in Application.OpenForms.Cast<Form>().Where(d => d.Modal).ToList())
						(dialog ?? (x => x.Close()))(d);
				};
				timer.Start();
				action();
			}
		}

		static string Log(frmMain f) => f.txtConnectionStatus.Text;

		static void Tick(frmMain f, params int[] ports)
		{
			for (int i = 0; i < 32; i++)
				f.cbTrx[i].Checked = ports.Contains(i);
		}

		[Fact]
		public void CalibrationSendsMaskProtocolAndToneRereadsTheTableAndCancels()
		{
			Connected("--type BSE32L --trx 0:TRX50,1:TRX45,2:TRX50", (f, s) => {
				Tick(f, 0, 1);
				Click(f.btnCalibrate);
				Until(() => Common.mStatus == Common.App_Status.READY);
				Assert.Contains("Calibration completed...", Log(f));
				foreach (string line in new[] { "TD_IRTXMASK ports 1,2", "set PROT", "set EXTRA_CONFIG_LEVEL", "WAKEUP PP4", "WAKEUP_TERM PP4", "TRX port 2 GETPARAM: get HWID =" })
					Assert.True(s.Printed(line), line);

				Tick(f, 0, 1, 2);
				Click(f.btnCalibrate);
				Until(() => s.Printed("TD_IRTXMASK ports 1,2,3"));
				Click(f.btnCalibrate);
				Until(() => Common.mStatus == Common.App_Status.READY, 5);
				Assert.Contains("Calibration cancelled...", Log(f));
			});
		}

		// 11 false ACKs in 2000 frames, 6 on port 1 and 5 on port 2: at most 0.25 % passes.
		[Fact]
		public void FalseAckTestFailsAbove025PercentFalseAcks()
		{
			Connected("--type BSE32L --trx 0:TRX50,1:TRX45 --false-ack 0.00551", (f, s) => {
				Tick(f, 0, 1);
				f.txtFATframesToSend.Text = "2000";
				Click(f.btnFalseAckTest);
				Until(() => Common.mStatus == Common.App_Status.READY);
				Assert.Equal("2000", f.txtFATframesSent.Text);
				Assert.Equal("11", f.txtFATacksRec.Text);
				Assert.Equal(11, f.lvFAT.Items.Cast<ListViewItem>().Count(i => i.SubItems[1].Text.StartsWith("False ACK on port")));
				Assert.Equal(new[] { 6, 5 }, modFAT.mFatLog.Transceivers.Select(t => t.ReceivedACKS));
				Assert.Equal(new[] { PDFReport.TestResult.Fail, PDFReport.TestResult.OK }, modFAT.mFatLog.Transceivers.Select(t => t.Result).ToArray());

				// The same test run again counts its own false ACKs only: the next 11 start on port 2.
				var fat = (FalseAckTest)typeof(Infrastructure).GetField("mFAT", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Common.mInfra);
				modFAT.mFatLog = new PDFReport.FAT.ISTT_FATLog();
				Common.mStatus = Common.App_Status.FAT_RUNNING;
				fat.Run(2000);
				Until(() => Common.mStatus == Common.App_Status.READY);
				Assert.Equal(new[] { 5, 6 }, modFAT.mFatLog.Transceivers.Select(t => t.ReceivedACKS));
			});
		}

		// Refused: no transceiver, and frames to send outside 100 - 1000000; fewer than 2000
		// responses (a cancelled test) are not enough.
		[Fact]
		public void FalseAckTestRefusalsAndTooFewResponses()
		{
			Connected("--type BSE32L --trx 0:TRX50", (f, s) => {
				Tick(f);
				WithDialogs(() => Click(f.btnFalseAckTest));
				Assert.Contains("exception: No TRX selected.", Log(f));
				Assert.Equal("Start test", f.btnFalseAckTest.Text);

				Tick(f, 0);
				f.txtFATframesToSend.Text = "50";
				WithDialogs(modFAT.StartFalseAckTest);
				Assert.Contains("No. of IR frames to send must be a numeric value. Valid range 100 - 1000000.", Log(f));
				Assert.False(s.Printed("TD_TRIRPL"));

				f.txtFATframesToSend.Text = "2000";
				Common.mStatus = Common.App_Status.FAT_RUNNING;
				modFAT.StartFalseAckTest();
				Until(() => s.Printed("no label"));
				modFAT.StopFalseAckTest();
				Until(() => Common.mStatus == Common.App_Status.READY);
				Assert.Equal(PDFReport.TestResult.NotEnoughFrames, modFAT.mFatLog.Transceivers.Single().Result);
			});
		}

		[Fact]
		public void IrLinkTestE5CountsAcksShowsStrengthTakesSpeedAndStops()
		{
			string[] barcodes = { "AB00001000020ABCD", "AB00001000030ABCD", "ABC001000000500000000000000" };
			Connected("--type BSE32L --trx 0:TRX50,1:TRX45,2:TRX50", (f, s) => {
				f.IRLTE5ToolStripMenuItem.PerformClick();
				WithDialogs(() => Click(f.btnEditTestLabels), d => {
					foreach (string b in barcodes) {
						f.mBatch.txtBarcode.Text = b;
						Click(f.mBatch.btnAdd);
					}
					Click(f.mBatch.btnOK);
				});
				Tick(f, 0, 1, 2);
				Click(f.btnIrLinkTest_Rel);
				Until(() => f.btnIrLinkTest_Rel.Text == "Stop test");
				Until(() => int.Parse(f.txtIRLframesSent_Rel.Text) >= 6);
				Assert.True(s.Printed("frame 80 02 00 01 00 97") && s.Printed("frame 80 05 00 80 00 97"));
				Assert.Equal("1", f.txtIRLtrxStrongest_Rel.Text);
				Assert.Equal("16.0", f.txtIRLackStrength_Rel.Text);
				Assert.All(f.lvTestLabels.Items.Cast<ListViewItem>(), i => Assert.Contains("ACK strength: ", i.SubItems[1].Text));

				f.ShowACKStrengthToolStripMenuItem.PerformClick();
				f.trackBarIRLTspeed.Value = 3;
				Assert.Equal(250, Common.mInfra.mIRLT.FrameDelay);
				Until(() => f.txtIRLackStrength_Rel.Text == "");
				f.ShowACKStrengthToolStripMenuItem.PerformClick();

				Click(f.btnIrLinkTest_Rel);
				Until(() => f.btnIrLinkTest_Rel.Text == "Start test");
				Assert.Contains("IR link test stopped...", Log(f));
				Assert.Equal(barcodes, f.lvTestLabels.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
			});
		}

		// Set reports root directory: the next connection's report goes to
		// <root>\<store>\<date>_<time>_BS_<name>.pdf; after a false-ACK test (two false ACKs) and an
		// IR link test (default mode) it holds both results, and View test report writes it again.
		[Fact]
		public void ReportUnderTheReportsRootHoldsInstallationFatAndIrltResults()
		{
			string root = Path.Combine(Path.GetTempPath(), "renriren-reports-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(root);
			My.MySettings.Default.ReportRootDir = root + "\\";
			try {
				Connected("--type BSE32L --trx 0:TRX50 --false-ack 0.025", (f, s) => {
					Tick(f, 0);
					f.txtFATframesToSend.Text = "100";
					Common.mStatus = Common.App_Status.FAT_RUNNING;
					modFAT.StartFalseAckTest();
					Until(() => Common.mStatus == Common.App_Status.READY);
					f.IRLTDefaultToolStripMenuItem.PerformClick();
					Common.mStatus = Common.App_Status.IRLT_RUNNING;
					modIRLT.StartIrLinkTest(f.mBatch.Batch, f.mBatch.BatchSize);
					Until(() => s.Printed("frame 80 00 00 00 00 97"));
					modIRLT.StopIrLinkTest();
					Until(() => Common.mStatus == Common.App_Status.READY);

					string pdf = Directory.GetFiles(root, "*.pdf", SearchOption.AllDirectories).Single();
					Assert.Matches(@"\d{8}_\d{6}_BS_BS1\.pdf$", pdf);
					File.Delete(pdf);
					WithDialogs(Common.mReport.ViewTestReport);
					string text = string.Join("|", PdfStrings(pdf));
					foreach (string t in new[] { "Installation record", "Base station: BS1", "|1|TRX50-01000-5060-A1|TRX50|", "False ACK test, subcell 1",
					                             "|1|TRX50-01000-5060-A1|TRX50|100|2|Fail|", "|Test started|1|", "|False ACK|1|16|", "IR link test, subcell 1", "Result: OK", "none (default mode)" })
						Assert.Contains(t, text);
				});
			} finally {
				My.MySettings.Default.ReportRootDir = "";
				My.MySettings.Default.Save();
				Directory.Delete(root, true);
			}
		}

		// 97 bytes go out as three 32-byte packets and the last byte alone; then the reboot.
		[Fact]
		public void Trx50FirmwareUpgradeSendsEveryByteAndReconnects()
		{
			byte[] image = Enumerable.Range(0, 97).Select(i => (byte)(i * 7 + 3)).ToArray();
			string file = HexFile(image);
			Connected("--type BSE32L --trx 0:TRX50", (f, s) => {
				f.rbTRX50.Checked = true;
				modFW.mFwFile = file;
				Click(f.btnStartFwUpgrade);
				Until(() => f.lvFwUpgrade.Items.Cast<ListViewItem>().Any(i => i.SubItems[1].Text == "Reboot completed..."));
				Assert.True(s.Printed($"firmware image of 97 bytes installed (sum {image.Sum(b => b) & 0xFFFF:X4})"));
				Assert.Equal("Disconnect", f.btnBaseStationConnect.Text);
			});
			File.Delete(file);
		}

		// A write that fails (the station is gone) ends the download without "Download complete".
		[Fact]
		public void FirmwareWriteFailureIsNotReportedComplete()
		{
			string file = HexFile(new byte[200]);
			Posted(f => {
				var s = new StandIn("--type BSE32L --trx 0:TRX50");
				Connect(f, s);
				s.Dispose();
				try {
					f.rbBS.Checked = true;
					modFW.mFwFile = file;
					WithDialogs(() => Click(f.btnStartFwUpgrade));
					Until(() => Common.mStatus == Common.App_Status.READY);
					string[] log = f.lvFwUpgrade.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
					Assert.Contains(log, l => l.StartsWith("Firmware upgrade stopped with exception"));
					Assert.DoesNotContain("Download complete", log);
				} finally {
					Disconnect(f);
					File.Delete(file);
				}
			});
		}

		// A BSE32 zip needs M501K, M501R and one more entry (the SWID).
		[Fact]
		public void Bse32ZipNeedsKernelRamdiskAndSwid()
		{
			Assert.Equal("Invalid BSE32 FW-file! Kernel file is missing!", ZipRefusal("M501R", "BSE32-S1"));
			Assert.Equal("Invalid BSE32 FW-file! Ramdisk file is missing!", ZipRefusal("M501K", "BSE32-S1"));
			Assert.Equal("Invalid BSE32 FW-file! SWID file is missing!", ZipRefusal("M501K", "M501R"));
		}

		static string ZipRefusal(params string[] entries)
		{
			string file = Path.GetTempFileName();
			try {
				using (var zip = new ZipFile()) {
					foreach (string e in entries)
						zip.AddEntry(e, new byte[10]);
					zip.Save(file);
				}
				InfraStructureComponent.BaseStation bs = null;
				return Assert.Throws<Exception>(() => new FwUpgrade(ref bs, FwUpgrade.eTarget.BSE32, file).Run()).Message;
			} finally {
				File.Delete(file);
			}
		}

		// The strings of the PDF's content streams, in drawing order.
		static List<string> PdfStrings(string file)
		{
			var strings = new List<string>();
			foreach (var page in PdfReader.Open(file, PdfDocumentOpenMode.Import).Pages)
				Collect(ContentReader.ReadContent(page), strings);
			return strings;
		}

		static void Collect(CObject obj, List<string> strings)
		{
			if (obj is CString s)
				strings.Add(s.Value);
			else if (obj is COperator op)
				Collect(op.Operands, strings);
			else if (obj is CSequence seq)
				foreach (var o in seq)
					Collect(o, strings);
		}

		// An Intel HEX file of the image at 0x8000, 16 bytes a record.
		static string HexFile(byte[] image)
		{
			string file = Path.GetTempFileName();
			File.WriteAllLines(file, Enumerable.Range(0, (image.Length + 15) / 16).Select(r => {
				byte[] rec = new byte[] { (byte)Math.Min(16, image.Length - 16 * r), 0x80, (byte)(16 * r), 0 }.Concat(image.Skip(16 * r).Take(16)).ToArray();
				return ":" + BitConverter.ToString(rec).Replace("-", "") + ((byte)-rec.Sum(b => b)).ToString("X2");
			}).Concat(new[] { ":00000001FF" }));
			return file;
		}
	}
}
