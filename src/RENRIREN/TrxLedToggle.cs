/*
 * Runs a repeating visual identification of selected transceiver ports on a base station until it
 * is cancelled or fails. Run reports the chosen ports and starts a BackgroundWorker. Its DoWork
 * loop flips LED states or cycles a port's digits on a segment display every 400 ms, depending on
 * each transceiver's type. Each pass raises a progress event that animates dots in the main form's
 * status bar. On cancel the loop blanks displays or clears LEDs, and completion reports OK or the
 * stored exception to modLED.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.VisualBasic.CompilerServices;
using RENRIREN.My;

namespace RENRIREN
{
	public class TrxLedToggle
	{
		// Background task
		[AccessedThroughProperty("mWorker")]
		private BackgroundWorker _mWorker;

		// Baseband board
		private InfraStructureComponent.BaseStation mBasestation;

		// Channel selection list
		private bool[] mSelectedTrx;
		private byte[] mTrxIndex;
		private TrxParams.eType[] mTrxType;
		/// <summary>
		/// Lookup indexed by a digit value from 0 to 9, giving the byte written to a TRX50 display.
		/// </summary>
		private byte[] mSegm = new byte[10] { 127, 13, 183, 159, 205, 219, 251, 15, 255, 223 };

		// Run time data
		private bool mCancelled;
		private Exception mException;
		private byte test;
		private byte portDigit;

		private BackgroundWorker mWorker
		{
			get { return _mWorker; }
			// Swapping the worker detaches the three handlers from the old instance before
			// attaching them to the new one, so a worker replaced by a later Run no longer calls
			// back here.
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				ProgressChangedEventHandler progressHandler = new ProgressChangedEventHandler(ProgressChanged);
				DoWorkEventHandler doWorkEventHandler = mWorker_DoWork;
				RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = RunWorkerCompleted;
				if (_mWorker != null)
				{
					_mWorker.ProgressChanged -= progressHandler;
					_mWorker.DoWork -= doWorkEventHandler;
					_mWorker.RunWorkerCompleted -= runWorkerCompletedEventHandler;
				}
				_mWorker = value;
				if (_mWorker != null)
				{
					_mWorker.ProgressChanged += progressHandler;
					_mWorker.DoWork += doWorkEventHandler;
					_mWorker.RunWorkerCompleted += runWorkerCompletedEventHandler;
				}
			}
		}

		// Constructor
		public TrxLedToggle(ref InfraStructureComponent.BaseStation bs, bool[] selected, byte[] index, TrxParams.eType[] type)
		{
			// Set parameters
			mBasestation = bs;
			mSelectedTrx = selected;
			mTrxIndex = index;
			mTrxType = type;

			// Setup running values
			mCancelled = false;
		}

		// Read-only property - retrieves the status of the background worker
		public bool IsBusy { get { return mWorker.IsBusy; } }

		// Run the assigned tests
		public void Run()
		{
			// Run must come before IsBusy or Cancel, because mWorker is only created here. The
			// three arrays are read at indexes 0 to 31, so each needs at least 32 entries.
			try
			{
				// Report status
				string port_list = "";
				int ports = 0;
				for (int i = 0; i <= 31; i++)
				{
					if (mSelectedTrx[i])
					{
						// Ports are listed 1-based, so index 0 appears as port 1.
						port_list += Conversions.ToString(i + 1) + ", ";
						ports++;
					}
				}
				// Drops the trailing ", ". With no port selected the length is negative, Substring
				// throws, and the catch rethrows only the message.
				port_list = port_list.Substring(0, port_list.Length - 2);
				string text;
				if (ports == 1)
				{
					text = "TRX LED toggle started on port: " + port_list;
				}
				else
				{
					text = "TRX LED toggle  started on ports: " + port_list;
				}
				Common.AppendStatus(text, true);
				MyProject.Forms.frmMain.StatusBar.Text = "TRX LED toggle running...";
				Common.SetProgressValue(0, 100);

				// Run task on separate thread
				mWorker = new BackgroundWorker();
				mWorker.WorkerReportsProgress = true;
				mWorker.WorkerSupportsCancellation = true;
				mWorker.RunWorkerAsync();
			}
			catch (Exception ex)
			{
				// Exception
				throw new Exception(ex.Message);
			}
		}

		// Background task 
		private void mWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// Protect thread from silent fail
			try
			{
				InfraStructureCmdRsp.TRXTest trxTest = new InfraStructureCmdRsp.TRXTest();
				byte ledState = 0;
				byte digitPhase = 0;
				if (mBasestation.Type == InfraStructureComponent.eBSTYPE.NTRX)
				{
					throw new Exception("Cannot toggle LED on nTRX!");
				}
				do
				{
					// The LED state flips every pass, starting at 1. The digit phase cycles 1, 2,
					// 0, 1 and so on.
					if (ledState == 0)
					{
						ledState = 1;
					}
					else
					{
						ledState = 0;
					}
					if (digitPhase >= 2)
					{
						digitPhase = 0;
					}
					else
					{
						digitPhase = checked((byte)(digitPhase + 1));
					}
					for (int i = 0; i <= 31; i++)
					{
						if (!mSelectedTrx[i])
						{
							continue;
						}
						int index = mTrxIndex[i];
						if (mTrxType[i] == TrxParams.eType.TRX45)
						{
							// Repeatedly change TRX45 LEDs
							trxTest.ParameterData = new byte[2] { 37, ledState };
							mBasestation.Transceivers[index].SendCommand(trxTest);
						}
						else if (mTrxType[i] == TrxParams.eType.TRX50)
						{
							// Toggle that port segment display
							InfraStructureComponent.Transceiver50 trx50 = (InfraStructureComponent.Transceiver50)mBasestation.Transceivers[index];
							// Phase 0 shows the tens digit, phase 1 the units digit, and phase 2 a
							// blank. For Port 11 the shown number is 12: phase 0 gives mSegm[12 /
							// 10] = mSegm[1], and phase 1 gives mSegm[12 % 10] = mSegm[2]. For
							// Port 4 the number is 5, so phase 0 gives mSegm[0] and phase 1 gives
							// mSegm[5].
							if (digitPhase == 0)
							{
								// If Port + 1 exceeds 255, the checked cast throws
								// OverflowException, which the catch stores.
								portDigit = checked((byte)(mBasestation.Transceivers[index].Port + 1));
								if (portDigit >= 10)
								{
									portDigit = (byte)(portDigit / 10);
									portDigit = mSegm[portDigit];
								}
								else
								{
									portDigit = mSegm[0];
								}
							}
							else if (digitPhase == 1)
							{
								portDigit = checked((byte)(mBasestation.Transceivers[index].Port + 1));
								if (portDigit >= 10)
								{
									portDigit = (byte)(portDigit % 10);
								}
								portDigit = mSegm[portDigit];
							}
							else
							{
								portDigit = 0;
							}
							trx50.Parameters.Display = portDigit;
						}
						else if (ledState == 0)
						{
							mBasestation.Transceivers[index].Parameters.Leds = 42;
						}
						else
						{
							mBasestation.Transceivers[index].Parameters.Leds = 22;
						}
						// When cancellation is pending, each transceiver just written is switched
						// off before the next one. A TRX50 display is blanked and other non-TRX45
						// types get LEDs set to 0, while a TRX45 keeps its last state.
						if (!mWorker.CancellationPending)
						{
							continue;
						}
						if (mTrxType[i] == TrxParams.eType.TRX50)
						{
							InfraStructureComponent.Transceiver50 trx50Off = (InfraStructureComponent.Transceiver50)mBasestation.Transceivers[index];
							trx50Off.Parameters.Display = 0;
						}
						else if (mTrxType[i] != TrxParams.eType.TRX45)
						{
							mBasestation.Transceivers[index].Parameters.Leds = 0;
						}
					}

					// Check for cancel
					if (mWorker.CancellationPending)
					{
						// Breaking here ends DoWork normally, so completion reports OK unless an
						// exception was stored.
						break;
					}

					// Short delay
					Thread.Sleep(400);
					// The progress value carries no percentage; it only ticks the status-bar
					// animation.
					mWorker.ReportProgress(0);
				}
				while (true);
			}
			catch (Exception ex)
			{
				// Store the failure
				mException = ex;
				// CancelAsync only sets the flag. DoWork returns anyway, and completion reads
				// mException to report the failure.
				mWorker.CancelAsync();
			}
		}

		// Runs as update when work progresses
		private void ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// Status display
			// Update the progress
			string text = MyProject.Forms.frmMain.StatusBar.Text;
			// Adds one dot per tick and strips ten once ten have built up. Starting from "TRX LED
			// toggle running...", seven ticks reach ten dots and the eighth leaves "TRX LED toggle
			// running".
			if (text.EndsWith(".........."))
				text = text.Substring(0, text.Length - 10);
			else
				text = text + ".";
			MyProject.Forms.frmMain.StatusBar.Text = text;
		}

		// Runs as update when work completes
		private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// All done now
			if (mException == null)
			{
				modLED.TrxLedToggleCompleted(Common.Test_Status.OK, "", false);
			}
			else
			{
				modLED.TrxLedToggleCompleted(Common.Test_Status.EXCEPTION, mException.Message, true);
			}
		}


		// Called to force test to stop
		public void Cancel()
		{
			// Only requests a stop. The current pass over the ports still finishes, clearing each
			// port as it goes, before the loop breaks.
			mWorker.CancelAsync();
		}
	}
}
