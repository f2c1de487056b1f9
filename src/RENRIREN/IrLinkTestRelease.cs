/*
 * Runs the release IR link test on a BackgroundWorker. It sends one frame per test label, or a
 * single broadcast frame when the E5 mode item was unchecked at construction, and sleeps
 * FrameDelay after each frame until Cancel is called. Run needs BS, TxMask and FrameDelay set
 * first. After each frame the worker stores the reply's strongest ACK and reports progress, so
 * ProgressChanged refreshes frmMain on the UI thread from the AckListener totals. When the worker
 * ends, RunWorkerCompleted stops listening and fills modIRLT.mIrltLog for the report.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using CommPackets;
using InfraStructureComponent;

namespace RENRIREN
{
	/// <summary>
	/// The release IR link test: sends IR frames to the test labels (E5 mode) or broadcast frames
	/// (default mode), FrameDelay apart, until it is stopped, and counts the ACKs per transceiver.
	/// </summary>
	public class IrLinkTestRelease : IrLinkTest
	{
		/// <summary>
		/// Backing field of mWorker; assign through the property so the three handlers follow the
		/// worker.
		/// </summary>
		private BackgroundWorker _mWorker;

		private BaseStation mBasestation;

		/// <summary>
		/// A set bit hides that 0-based port from the display and the report; ports 0 to 31 are
		/// read.
		/// </summary>
		private BitArray mTxMask;

		/// <summary>
		/// Milliseconds slept after each transmitted frame.
		/// </summary>
		private int mFrameDelay;

		private bool mShowAckStrength;

		private string[] mPLIDs;

		private int mPLCount;

		/// <summary>
		/// Null unless E5 mode was checked at construction; null selects the broadcast frame and
		/// skips the label rows.
		/// </summary>
		private List<TestLabelBase> mTestLabels;

		private GenericDisplayPacket mPadPacket;

		/// <summary>
		/// Made anew by each Run, so counts start at zero per run.
		/// </summary>
		private AckListener mAckListener;

		/// <summary>
		/// Incremented by the worker and read by the UI-thread handlers.
		/// </summary>
		private int mFramesSent;

		// Strongest ACK of each label's last frame, -1 for none
		private int[] mLabelAckStrength;

		/// <summary>
		/// Set when the send loop throws; RunWorkerCompleted picks the test result from it.
		/// </summary>
		private Exception mException;


		private BackgroundWorker mWorker
		{
			get
			{
				return _mWorker;
			}

			// Locks the instance while handlers move from the old worker to the new, so a second
			// Run leaves the old worker unwired.
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				DoWorkEventHandler v1 = mWorker_DoWork;
				RunWorkerCompletedEventHandler v2 = RunWorkerCompleted;
				ProgressChangedEventHandler v3 = ProgressChanged;

				if (_mWorker != null) {
					_mWorker.DoWork -= v1;
					_mWorker.RunWorkerCompleted -= v2;
					_mWorker.ProgressChanged -= v3;
				}
				_mWorker = value;

				if (_mWorker != null) {
					_mWorker.DoWork += v1;
					_mWorker.RunWorkerCompleted += v2;
					_mWorker.ProgressChanged += v3;
				}
			}
		}

		public IrLinkTestRelease(List<TestLabelBase> testLabels)
		{
			// The labels are those of the E5 mode; default mode sends broadcast frames
			if (My.MyProject.Forms.frmMain.IRLTE5ToolStripMenuItem.Checked) {
				mTestLabels = testLabels;
			}
			// The option can be set before the test exists
			mShowAckStrength = My.MyProject.Forms.frmMain.cbIrltAckStrenght.Checked;
		}

		public override BaseStation BS
		{
			get { return mBasestation; }
			set { mBasestation = value; }
		}

		public override BitArray TxMask
		{
			get { return mTxMask; }
			set { mTxMask = value; }
		}

		public override int FrameDelay
		{
			get { return mFrameDelay; }
			set { mFrameDelay = value; }
		}

		public override bool ShowAckStrength
		{
			get { return mShowAckStrength; }
			set { mShowAckStrength = value; }
		}

		public override bool IsBusy
		{
			get { return mWorker.IsBusy; }
		}

		public override string[] PLIDs
		{
			get { return mPLIDs; }
			set { mPLIDs = value; }
		}

		public override int PLCount
		{
			get { return mPLCount; }
			set { mPLCount = value; }
		}

		public override string TestStats
		{
			get { return "Frames sent: " + mFramesSent + "\r\n" + mAckListener.SummaryReport; }
		}

		/// <summary>
		/// DoWork reads mPadPacket, and the listener must be listening before the first frame, so
		/// both are set up before the worker starts.
		/// </summary>
		public override void Run()
		{
			// The padding packet wakes up sleeping labels, as in the false ACK test
			mPadPacket = new GenericDisplayPacket();
			mPadPacket.Protocol = 0x80;
			mPadPacket.PLCommand = 0x17;
			mPadPacket.PLLen = 0;

			mAckListener = new AckListener();
			mAckListener.ListeningTo = mBasestation;
			mAckListener.Listen = true;
			mFramesSent = 0;
			mException = null;

			// Assigning through the property wires DoWork and both UI-thread handlers before
			// RunWorkerAsync.
			mWorker = new BackgroundWorker();
			mWorker.WorkerReportsProgress = true;
			mWorker.WorkerSupportsCancellation = true;
			mWorker.RunWorkerAsync();
		}

		public override void Cancel()
		{
			// Only sets CancellationPending; the loop ends after its current frame and sleep, then
			// RunWorkerCompleted runs.
			mWorker.CancelAsync();
		}


		private void mWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			List<GenericDisplayPacket> frames = new List<GenericDisplayPacket>();
			if (mTestLabels == null) {
				// Broadcast ACK request
				GenericDisplayPacket broadcast = new GenericDisplayPacket();
				broadcast.Protocol = 0x80;
				broadcast.PLCommand = 0x97;
				broadcast.PLLen = 0;
				frames.Add(broadcast);
			} else {
				foreach (TestLabelBase label in mTestLabels) {
					frames.Add(label.IrFrame);
				}
			}
			// Indexed like frames and mTestLabels, so label i shows the result of frame i.
			mLabelAckStrength = new int[frames.Count];
			try {
				// Wake-up with the padding packet covers the whole send loop and is stopped after
				// it.
				mBasestation.Commands.IRWakeupStart(mPadPacket, 1000);
				while (!mWorker.CancellationPending) {
					// Checking cancellation here ends a pass early; the outer loop repeats full
					// passes.
					for (int i = 0; i < frames.Count && !mWorker.CancellationPending; i++) {
						BSResponseFrame rsp = null;
						mBasestation.Commands.IRTransmitSingle(frames[i], ref rsp);
						mFramesSent++;
						mLabelAckStrength[i] = StrongestAck(rsp);
						// The percentage is not read; this only triggers ProgressChanged on the UI
						// thread.
						mWorker.ReportProgress(0);
						Thread.Sleep(mFrameDelay);
					}
				}
				mBasestation.Commands.IRWakeupStop(mPadPacket);
			} catch (Exception ex) {
				mException = ex;
			}
		}

		// The strongest ACK in an IR reply of [flags, value] pairs (flags bit 7 = ACK), or -1
		private static int StrongestAck(BSResponseFrame rsp)
		{
			int strongest = -1;
			// The i + 1 test ignores an odd trailing byte. Example: for [0x80, 5, 0x00, 9, 0x81,
			// 7], the first pair gives 5. The second pair lacks bit 7 and is skipped. The third
			// pair has 0x81 with bit 7 set, and 7 is greater than 5, so the result is 7.
			for (int i = 0; i + 1 < rsp.Length; i += 2) {
				if ((rsp[i] & 0x80) == 0x80 && rsp[i + 1] > strongest) {
					strongest = rsp[i + 1];
				}
			}
			return strongest;
		}

		// ACKs of a 0-based port on all cables, and their mean strength
		private void PortStats(int port, out int acks, out double strength)
		{
			// The mean weights each strength 0-15 by its ACK count over four cables. Example: two
			// ACKs at 3 and one at 6 give sum 12 over 3 ACKs, a mean of 4.0.
			int sum = 0;
			acks = 0;
			for (int cable = 0; cable <= 3; cable++) {
				acks += mAckListener[port, cable];
				int[] strengths = mAckListener.NofAckStrengths(port, cable);
				for (int s = 0; s <= 15; s++) {
					sum += s * strengths[s];
				}
			}
			// Zero ACKs yield 0 rather than a division by zero.
			strength = acks == 0 ? 0 : (double)sum / acks;
		}

		private void ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			frmMain form = My.MyProject.Forms.frmMain;
			string ackCounts = "";
			// -1 means no port yet. A port wins only with ACKs and a strictly higher mean, so a
			// tie keeps the lower port.
			int strongest = -1;
			double strongestStrength = -1;
			for (int port = 0; port <= 31; port++) {
				if (mTxMask.Get(port) == false) {
					int acks;
					double strength;
					PortStats(port, out acks, out strength);
					// Ports are shown 1-based
					ackCounts = ackCounts + (port + 1) + ": " + acks + "  ";
					if (acks > 0 && strength > strongestStrength) {
						strongest = port;
						strongestStrength = strength;
					}
				}
			}
			form.txtIRLframesSent_Rel.Text = mFramesSent.ToString();
			form.txtIRLtrxAckCount_Rel.Text = ackCounts.Trim();
			// Example: 0-based port 4 is shown as 5.
			form.txtIRLtrxStrongest_Rel.Text = strongest < 0 ? "" : (strongest + 1).ToString();
			// Strengths are shown 1-16, as in the false ACK test
			form.txtIRLackStrength_Rel.Text = mShowAckStrength && strongest >= 0 ? (strongestStrength + 1).ToString("0.0") : "";
			if (mTestLabels != null) {
				// Bounded by both counts, so a list with fewer rows than labels is not overrun.
				for (int i = 0; i < mTestLabels.Count && i < form.lvTestLabels.Items.Count; i++) {
					string text = mTestLabels[i].Barcode;
					if (mShowAckStrength) {
						// Example: stored strength 11 is shown as 12; -1 is shown as no ACK.
						text = text + (mLabelAckStrength[i] < 0 ? "  no ACK" : "  ACK strength: " + (mLabelAckStrength[i] + 1));
					}
					form.lvTestLabels.Items[i].SubItems[1].Text = text;
				}
			}
		}

		private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Listening stops first so the totals below no longer change.
			mAckListener.Listen = false;

			// Results for the PDF report
			modIRLT.mIrltLog.FramesSent = mFramesSent;
			for (int port = 0; port <= 31; port++) {
				if (mTxMask.Get(port) == false) {
					int acks;
					double strength;
					PortStats(port, out acks, out strength);
					// The transceiver is made with the 0-based port.
					PDFReport.Transceiver trx = new PDFReport.Transceiver(port);
					trx.FramesSent = mFramesSent;
					trx.ReceivedACKS = acks;
					modIRLT.mIrltLog.Transceivers.Add(trx);
				}
			}
			if (mTestLabels != null) {
				foreach (TestLabelBase label in mTestLabels) {
					modIRLT.mIrltLog.TestLabels.Add(label.Barcode);
				}
			}

			// The test runs until it is stopped; only an exception interrupts it
			if (mException == null) {
				modIRLT.mIrltLog.Result = PDFReport.TestResult.OK;
				modIRLT.IrLinkTestCompleted(Common.Test_Status.OK);
			} else {
				modIRLT.mIrltLog.Result = PDFReport.TestResult.Interrupted;
				modIRLT.IrLinkTestCompleted(Common.Test_Status.EXCEPTION, mException.Message, true);
			}
		}
	}
}
