/*
 * Runs a false-ACK test on a base station and records the results for the log and the main form.
 * Run builds a broadcast wakeup packet and one addressed packet, logs the ports whose bit in the
 * transmit mask is clear, resets the counters and starts a BackgroundWorker. On the worker,
 * mWorker_DoWork wakes the tags, sends the frames in a pipeline and then restores the station's
 * settings. While the frames are sent, FrameCounter handles each received frame, counting ACKs per
 * port and reporting progress to ProgressChanged, which updates the form. RunWorkerCompleted then
 * grades each tested port and notifies modFAT; Cancel sets a flag that this grading reads.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using InfraStructureCmdRsp;
using CommPackets;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using InfraStructureComponent;

namespace RENRIREN
{

public class FalseAckTest
{
	private BackgroundWorker _mWorker;
	
	private BaseStation mBasestation;
	
	private BitArray mTxMask;
	
	private GenericDisplayPacket mPadPacket;
	
	private GenericDisplayPacket mSinglePacket;

	private int mFrameCount;
	/// <summary>
	/// This is compared against a percentage (acks / frames * 100), so it means a quarter of one
	/// percent: 5 ACKs in 2000 frames gives 0.25 and passes, while 6 gives 0.3 and fails, because
	/// the test is a strict greater-than.
	/// </summary>
	private const double MAX_FALSE_ACKS_PERCENT = 0.25;
	/// <summary>
	/// A port that has not failed but has fewer responses than this is graded NotEnoughFrames
	/// instead of OK.
	/// </summary>
	private const int MIN_FRAMES_TO_SEND = 2000;
	private int miTotalResponses;
	private int miAckResponses;
	/// <summary>
	/// Indexed by the port number 0-31 taken from the low five bits of each response entry; Run
	/// replaces it with a new array so each run starts at zero.
	/// </summary>
	private int[] miFalseAcks = new int[32];
	
	/// <summary>
	/// Set only by Cancel and cleared at the end of RunWorkerCompleted; when set it takes
	/// precedence over mException in the final status.
	/// </summary>
	private bool mCancelled;
	
	private Exception mException;
	
	
	/// <summary>
	/// The setter detaches the three handlers from the old worker before attaching them to the new
	/// one, so when Run creates a new worker the previous instance no longer raises these handlers.
	/// </summary>
	private BackgroundWorker mWorker
	{
		get
		{
			return _mWorker;
		}
		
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
	/// <summary>
	/// A clear bit in txm marks a port to test; bs is taken by ref, but only the reference is
	/// stored.
	/// </summary>
	public FalseAckTest(ref BaseStation bs, BitArray txm)
	{
		mBasestation = bs;
		mTxMask = txm;
		
		mCancelled = false;
	}
	
	public bool IsBusy
	{
		get
		{
			return mWorker.IsBusy;
		}
	}
	
	public void Run(int count)
	{
		ListViewItem lvi;
		string port_list;
		int port_item_count;
		int i;
		
		mFrameCount = count;
		try
		{
			// Create the padding packet (used to wake up sleeping tags)
			mPadPacket = new GenericDisplayPacket();
			mPadPacket.Protocol = 0x80;
			mPadPacket.IDData = new byte[] {0, 0, 0, 0};  // Broadcast
			mPadPacket.PLCommand = 0x17;
			mPadPacket.PLLen = 0;
			mPadPacket.set_PLXfield(0, 0);
			mPadPacket.set_PLXfield(1, 0);
			
			// Create the single ACK request packet
			mSinglePacket = new GenericDisplayPacket();
			mSinglePacket.Protocol = 0x80;
			mSinglePacket.IDData = new byte[] {238, 172, 212, 49};
			mSinglePacket.PLCommand = 0x97;
			mSinglePacket.PLLen = 0;
			mSinglePacket.set_PLXfield(0, 0);
			mSinglePacket.set_PLXfield(1, 0);
			
			modFAT.mFatLog.FATLogItems.Add(new PDFReport.FATLogItem(PDFReport.FATLogItemType.TestStarted, DateAndTime.Now));
			port_list = "";
			port_item_count = 0;
			// Bit i maps to port i + 1; each clear bit adds the port to the message and to the
			// PortList of the TestStarted item just added.
			for (i = 0; i <= 31; ++i)
			{
				if (mTxMask.Get(i) == false)
				{
					port_list = port_list + (i + 1) + ", ";
					++port_item_count;
					modFAT.mFatLog.FATLogItems[modFAT.mFatLog.FATLogItems.Count - 1].PortList.Add(i + 1);
				}
			}
			// Removes the trailing ", ". With no clear bit the string is empty, so Substring
			// throws and the catch below rethrows it.
			port_list = port_list.Substring(0, port_list.Length - 2);
			string et = port_item_count == 1 ? $"False ACK test started on port: {port_list}" : $"False ACK test started on ports: {port_list}";
			lvi = new ListViewItem($"{System.DateTime.Now.ToLongTimeString()}.{System.DateTime.Now.Millisecond:000}", 0);
			lvi.SubItems.Add(et);
			RENRIREN.My.MyProject.Forms.frmMain.lvFAT.Items.Add(lvi);
			miTotalResponses = 0;
			miAckResponses = 0;
			miFalseAcks = new int[32];
			mException = null;
			
			Common.SetProgressValue(0, 100);
			
			mWorker = new BackgroundWorker();
			mWorker.WorkerReportsProgress = true;
			mWorker.WorkerSupportsCancellation = true;
			mWorker.RunWorkerAsync();
		}
		catch (Exception e)
		{
			// Only the message is kept; the original exception type and stack trace are lost.
			throw new Exception(e.Message);
		}
	}
	
	
	private void mWorker_DoWork(object sender, DoWorkEventArgs e)
	{
		bool oldWaitForResponse;
		int oldCommandDepth;
		int i;
		oldWaitForResponse = mBasestation.Commands.WaitForResponse;
		oldCommandDepth = mBasestation.CommandQueue.CommandDepth;
		i = 0;
		try
		{
			// Wake up all tags
			mWorker.ReportProgress(1, new string[] {"False ACK test running...", "" + 0, "" + 0});
			mBasestation.Commands.IRWakeupStart(mPadPacket, 1000);
			mBasestation.CommandQueue.WaitForAllPendingOperations();
			
			// Waiting for responses is turned off and the queue depth is raised so frames can be
			// pipelined. Both values are saved (also at the start, for a failing wakeup) and
			// restored on the normal path and the error path.
			oldWaitForResponse = mBasestation.Commands.WaitForResponse;
			mBasestation.Commands.WaitForResponse = false;
			oldCommandDepth = mBasestation.CommandQueue.CommandDepth;
			// Pipeline depth by station type: BSE32 uses 10, BSE3, BSE32L and NTRX use 5, and all
			// others use 2.
			if (mBasestation.Type == eBSTYPE.BSE32)
			{
				mBasestation.CommandQueue.CommandDepth = 10;
			}
			else if ((mBasestation.Type == eBSTYPE.BSE3) || (mBasestation.Type == eBSTYPE.BSE32L))
			{
				mBasestation.CommandQueue.CommandDepth = 5;
			}
			else if (mBasestation.Type == eBSTYPE.NTRX)
			{
				mBasestation.CommandQueue.CommandDepth = 5;
			}
			else
			{
				mBasestation.CommandQueue.CommandDepth = 2;
			}
			// Send the single frames to all tags
			mBasestation.FrameReceived += FrameCounter;
			// Cancellation is checked only after each tenth frame, once the queue has drained, so
			// up to nine more frames may be sent after Cancel; with fewer than ten frames it is
			// never checked.
			for (i = 1; i <= mFrameCount; ++i)
			{
				byte flags = 0;
				mBasestation.Commands.IRTransmitSingle(mSinglePacket, ref flags);
				
				// Every 10 frames...
				if ((i % 10) == 0)
				{
					// ...wait for the queue to empty...
					mBasestation.CommandQueue.WaitForPendingQueue();
					
					// ...and check if the user is cancelling the test
					if (((mWorker != null)) && (mWorker.CancellationPending))
					{
						break;
					}
				}
			}
			// Drains the queue before restoring the settings and unsubscribing FrameCounter, so
			// responses to the last frames can still be counted.
			mBasestation.CommandQueue.WaitForAllPendingOperations();
			mBasestation.Commands.WaitForResponse = oldWaitForResponse;
			mBasestation.CommandQueue.CommandDepth = oldCommandDepth;
			
			mBasestation.FrameReceived -= FrameCounter;
			
			// Wake all tags up, so that they remain awake
			// when we go out of False ACK Test mode
			mBasestation.Commands.IRWakeupStop(mPadPacket);
		}
		catch (Exception se)
		{
			// Failures during cleanup are ignored, and any error in the main path is reported as a
			// lost connection. CancelAsync does not make the run complete as cancelled;
			// RunWorkerCompleted reads mException to choose EXCEPTION.
			try
			{
				mBasestation.CommandQueue.WaitForAllPendingOperations();
				mBasestation.Commands.WaitForResponse = oldWaitForResponse;
				mBasestation.CommandQueue.CommandDepth = oldCommandDepth;
				
				mBasestation.FrameReceived -= FrameCounter;
				
				mBasestation.Commands.IRWakeupStop(mPadPacket);
			}
			catch (Exception ex2)
			{
			}
			finally
			{
				mException = new Exception("Lost connection with base station.");
				mWorker.CancelAsync();
			}
		}
		
		return;
	}
	
	
	/// <summary>
	/// Reads the frame as byte pairs: bit 7 of the first byte flags an ACK, its low five bits give
	/// the port index, and the second byte is the strength, which is shown plus one. For example,
	/// the pair 0x83, 0x04 is reported as port 4 with strength 5. Each ACK adds an entry ending in
	/// "|".
	/// </summary>
	private void FrameCounter(BSResponseFrame frame)
	{
		string details_list;
		int i;
		byte ack;
		byte id;
		
		details_list = null;
		string timestamp = System.DateTime.Now.ToLongTimeString() + "." + System.DateTime.Now.Millisecond.ToString("000");
		for (i = 0; i <= frame.Length - 1; i += 2)
		{
			ack  =  frame[i];
			id = (byte) (frame[i] & 0x1F);
			// If this tag responded with an ACK...
			if ((ack & 0x80) == 0x80)
			{
				// ...add it to the details list
				details_list = details_list + $"False ACK on port: {id + 1}. ACK strength: {frame[i + 1] + 1}|";
				// ...and add it to the PDF log
				modFAT.mFatLog.FATLogItems.Add(new PDFReport.FATLogItem(PDFReport.FATLogItemType.FalseAck, DateAndTime.Now, id + 1, frame[i + 1] + 1));
				++miAckResponses;
				++miFalseAcks[id];
			}
		}
		
		// Incremented once per frame, not once per pair, so the frames-sent count in the report is
		// the number of frames received.
		++miTotalResponses;
		if (mWorker != null)
		{
			// ...if there were no new ACKs reported, update progress and move on
			if (details_list == null)
			{
				// Progress is frames received over frames requested; for example, 500 of 2000
				// frames gives 25.
				mWorker.ReportProgress((int) System.Math.Round(((double) miTotalResponses / mFrameCount * 100)), new string[] {"False ACK test running...", "" + miTotalResponses, "" + miAckResponses});
			}
			// ...otherwise, update progress and details simultaneously
			else
			{
				mWorker.ReportProgress((int) System.Math.Round(((double) miTotalResponses / mFrameCount * 100)), new string[] {"False ACK test running...", "" + miTotalResponses, "" + miAckResponses, timestamp, details_list});
			}
		}
	}
	
	
	/// <summary>
	/// UserState holds either three items (status, frames, ACKs) or five items (adding a timestamp
	/// and the details string), so the UBound checks select which fields to update.
	/// </summary>
	private void ProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		ListViewItem lvi;
		Common.SetProgressValue(e.ProgressPercentage, 100);
		if (Information.IsArray(e.UserState))
		{
			RENRIREN.My.MyProject.Forms.frmMain.StatusBar.Text = Conversions.ToString(((object[]) e.UserState)[0]);
			
			
			// Update Display
			if (Information.UBound((Array) e.UserState, 1) >= 1)
			{
				RENRIREN.My.MyProject.Forms.frmMain.txtFATframesSent.Text = Conversions.ToString(((object[]) e.UserState)[1]);
			}
			if (Information.UBound((Array) e.UserState, 1) >= 2)
			{
				RENRIREN.My.MyProject.Forms.frmMain.txtFATacksRec.Text = Conversions.ToString(((object[]) e.UserState)[2]);
			}
			if (Information.UBound((Array) e.UserState, 1) >= 4)
			{
				string timestamp;
				timestamp = Conversions.ToString(((object[]) e.UserState)[3]);
				string[] details_items = Conversions.ToString(((object[]) e.UserState)[4]).Split('|');
				int idi;
				// The loop stops one item short because the details string ends with "|": "A|B|"
				// splits into A, B and an empty item, and only A and B are added.
				for (idi = 0; idi <= (details_items.Length - 1) - 1; ++idi)
				{
					lvi = new ListViewItem(timestamp, 0);
					lvi.SubItems.Add(details_items[idi]);
					RENRIREN.My.MyProject.Forms.frmMain.lvFAT.Items.Add(lvi);
					RENRIREN.My.MyProject.Forms.frmMain.lvFAT.EnsureVisible(RENRIREN.My.MyProject.Forms.frmMain.lvFAT.Items.Count - 1);
					RENRIREN.My.MyProject.Forms.frmMain.lvFAT.Update();
				}
			}
		}
	}
	
	
	private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
	{

		modFAT.mFatLog.FATLogItems.Add(new PDFReport.FATLogItem(PDFReport.FATLogItemType.TestEnded, DateAndTime.Now));
		
		// Create the status pass variable
		Common.Test_Status status_pass;
		if (mCancelled)
		{
			// Test cancelled
			status_pass = Common.Test_Status.CANCELLED;
		}
		else if (mException != null)
		{
			// This means we lost connection with base station
			status_pass = Common.Test_Status.EXCEPTION;
		}
		else
		{
			// Test finished completely
			status_pass = Common.Test_Status.OK;
		}
		
		int i;
		for (i = 0; i <= 31; ++i)
		{
			if (mTxMask.Get(i) == false)
			{
				int ti;
				// The first parameter entry whose Port equals the zero-based index is used. A
				// tested port with no matching entry gets no transceiver item in the log.
				for (ti = 0; ti <= Common.mInfra.mTrxParams.Length - 1; ++ti)
				{
					if (Common.mInfra.mTrxParams[ti].Port == i)
					{
						// Draw the log item
						PDFReport.Transceiver tmp_trx = new PDFReport.Transceiver(i);
						tmp_trx.HW_ID = Common.mInfra.mTrxParams[ti].Hwid;
						tmp_trx.Type = Common.mInfra.mTrxParams[ti].Type;
						tmp_trx.FramesSent = miTotalResponses;
						tmp_trx.ReceivedACKS = miFalseAcks[i];
						// Fail is checked first, so it overrides too few frames and interruption.
						// With zero responses, 0/0 gives NaN, the comparison is false, and the
						// port falls through to NotEnoughFrames.
						if ((((double) miFalseAcks[i] / miTotalResponses) * 100) > MAX_FALSE_ACKS_PERCENT)
						{
							tmp_trx.Result = PDFReport.TestResult.Fail;
						}
						else
						{
							if (tmp_trx.FramesSent < MIN_FRAMES_TO_SEND)
							{
								tmp_trx.Result = PDFReport.TestResult.NotEnoughFrames;
							}
							else
							{
								if (status_pass == Common.Test_Status.EXCEPTION)
								{
									tmp_trx.Result = PDFReport.TestResult.Interrupted;
								}
								else
								{
									tmp_trx.Result = PDFReport.TestResult.OK;
								}
							}
						}
						modFAT.mFatLog.Transceivers.Add(tmp_trx);
						break;
					}
				}
			}
		}
		
		// Fire event to alert the main UI that the test is completed
		if (mException == null)
		{
			// When there is no exception, the message passed is an empty string.
			modFAT.FalseAckTestCompleted(status_pass, "");
		}
		else
		{
			modFAT.FalseAckTestCompleted(status_pass, mException.Message);
		}
		// Cleared here so that the next run is not graded as cancelled.
		mCancelled = false;
		
	}
	
	public void Cancel()
	{
		mCancelled = true;
		// mCancelled is set before CancelAsync, so a cancelled run is reported as CANCELLED even
		// if an exception also occurs.
		mWorker.CancelAsync();
	}
}
}
