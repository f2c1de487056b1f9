/*
 * Drives one base station over a comm link. A connect method opens the interface, puts a
 * SerCommFrameParser and a CommQueue on it, and hands the queue to the BSCommands object that
 * every send method here goes through. Replies from the queue become BSResponseFrame objects
 * raised as FrameReceived. When that conversion fails, the raw bytes are raised as
 * CorruptFrameReceived instead. The scans probe ports with a status query and fill Transceivers
 * with those that answer with exception code 0, and Boot downloads an S-record image into RAM and
 * starts it. A connect must come first, because scanning and booting set the timeout on the queue
 * directly.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO.Ports;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using CommPackets;
using LowLevelComm;
using InfraStructureCmdRsp;
using InfraStructureUtility;

namespace InfraStructureComponent
{
	public class BaseStation : IsSubDevice
	{
		/// <summary>
		/// Raised once for each queued frame that converts to a base station response.
		/// </summary>
		public delegate void FrameReceivedEventHandler(BSResponseFrame frame);
		public event FrameReceivedEventHandler FrameReceived;

		/// <summary>
		/// Raised with the raw frame bytes when CreateBSResponse throws.
		/// </summary>
		public delegate void CorruptFrameReceivedEventHandler(byte[] frameBytes);
		public event CorruptFrameReceivedEventHandler CorruptFrameReceived;

		/// <summary>
		/// Carries a human-readable found or not-found line for each probed port.
		/// </summary>
		public delegate void ScanForTRXReceivedEventHandler(string mess);
		public event ScanForTRXReceivedEventHandler ScanForTRXReceived;

		public const int MAX_NOF_PORTS = 32;
		public const int MAX_NOF_CABLEINDEX = 4;

		// Header bytes of the IR calibration packet: protocol, command and length.
		public enum PACKETTYPE { PP = 0x84 }
		public enum CALIBRATE { CAL = 0 }
		public enum CommandSetNumber { TEST = 0 }

		/// <summary>
		/// Created once in the constructor and kept for the object's life; each connect only swaps
		/// the queue it sends through.
		/// </summary>
		private BSCommands moBSCommands;
		private CommInterface _moInterface;
		private CommQueue _moQueue;
		private FrameParser moParser;
		private bool mblnConnected;
		private BaseStationParameters moParameters;
		private eBSGENERATION moGeneration;
		private eBSTYPE moType;
		private TransceiverCollection moTransceivers;

		private CommInterface moInterface {
			get {
				return _moInterface;
			}
			// Synchronized locks on this instance, so two threads replacing the interface can't
			// leave a handler hooked to both the old and new one.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				// Unhooking before the swap stops bytes from a replaced interface reaching this
				// object; assigning the same interface again unhooks and rehooks, leaving one
				// subscription.
				if (_moInterface != null) {
					_moInterface.BytesReceived -= moInterface_BytesReceived;
				}
				_moInterface = value;
				if (_moInterface != null) {
					_moInterface.BytesReceived += moInterface_BytesReceived;
				}
			}
		}

		private CommQueue moQueue {
			get {
				return _moQueue;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				// Both handlers move with the queue, so a closed queue stops raising frames or
				// exceptions here.
				if (_moQueue != null) {
					_moQueue.FrameReceived -= moQueue_FrameReceived;
					_moQueue.Exception -= moQueue_Exception;
				}
				_moQueue = value;
				if (_moQueue != null) {
					_moQueue.FrameReceived += moQueue_FrameReceived;
					_moQueue.Exception += moQueue_Exception;
				}
			}
		}

		/// <summary>
		/// Opens the link only if it is not already open, then builds a fresh parser and queue on
		/// it. The queue of an earlier connect, and an earlier interface other than comm, are
		/// closed first; the queue timeout is left at the queue's own default.
		/// </summary>
		public void ConnectTo(CommInterface comm)
		{
			if (moQueue != null) {
				moQueue.Close();
			}
			// When comm is the interface already in use it is kept open and reused rather than
			// closed and reopened.
			if (moInterface != null && moInterface != comm) {
				moInterface.Close();
			}
			if (!comm.IsOpen) {
				comm.Open();
			}

			moInterface = comm;
			moParser = new SerCommFrameParser();
			moQueue = new CommQueue(moInterface, moParser);
			moQueue.CommandDepth = 1;
			mblnConnected = true;

			// Without this, BSCommands would keep sending through the queue closed above.
			moBSCommands.CommandQueue = moQueue;
		}

		public void ConnectToSerial(string PortName, int BaudRate, int DataBits, StopBits StopBits, Parity Parity)
		{
			SerialCommInterface comm;

			// Closes any earlier queue and interface, so a reconnect starts from a clean link.
			this.Disconnect();

			// Create comm port interface
			comm = new SerialCommInterface();

			// Tell it which com-port to use
			comm.PortName = PortName;
			comm.BaudRate = BaudRate;
			comm.DataBits = DataBits;
			comm.StopBits = StopBits;
			comm.Parity = Parity;

			comm.Open();

			this.moInterface = comm;

			this.moParser = new SerCommFrameParser();

			this.moQueue = new CommQueue(this.moInterface, this.moParser);
			moQueue.CommandDepth = 1;
			// Unlike ConnectTo, this sets the 5000 timeout that the scan and boot methods also
			// restore when they finish.
			moQueue.Timeout = 5000;
			this.mblnConnected = true;

			moBSCommands.CommandQueue = moQueue;
		}

		public void Disconnect()
		{
			// The queue is closed before the interface it reads from, and flushed before closing.
			// Setting each property to null also unhooks its event handlers through the setters.
			if (moQueue != null) {
				moQueue.Flush();
				moQueue.Close();
				moQueue = null;
			}

			if (moParser != null) {
				moParser = null;
			}

			if (moInterface != null) {
				moInterface.Flush();
				moInterface.Close();
				moInterface = null;
			}

			mblnConnected = false;
		}

		public bool Connected {
			get {
				// Recomputed from the interface on every read, so it goes false once the port has
				// been closed elsewhere, even though the field was set true at connect.
				if (moInterface != null) {
					if (moInterface.IsOpen) {
						mblnConnected = true;
					} else {
						mblnConnected = false;
					}
				} else {
					mblnConnected = false;
				}
				return mblnConnected;
			}
		}

		public eBSGENERATION Generation {
			get {
				return moGeneration;
			}
			set {
				moGeneration = value;
			}
		}

		public string TypeStr {
			get {
				// Any type not listed here, including UNKNOWN, yields "Unknown"; NTRX is spelled
				// with a lower-case n.
				if (this.Type == eBSTYPE.BS) {
					return "BS";
				} else if (this.Type == eBSTYPE.BSE32) {
					return "BSE32";
				} else if (this.Type == eBSTYPE.MBS) {
					return "MBS";
				} else if (this.Type == eBSTYPE.UBS) {
					return "UBS";
				} else if (this.Type == eBSTYPE.NTRX) {
					return "nTRX";
				} else if (this.Type == eBSTYPE.BSE3) {
					return "BSE3";
				} else if (this.Type == eBSTYPE.BSE32L) {
					return "BSE32L";
				} else {
					return "Unknown";
				}
			}
		}

		public eBSTYPE Type {
			get {
				return moType;
			}
			set {
				moType = value;
			}
		}

		public BaseStationParameters Parameters {
			get {
				return moParameters;
			}
			set {
				moParameters = value;
			}
		}

		public BSCommands Commands {
			get {
				return moBSCommands;
			}
		}

		public CommQueue CommandQueue {
			get {
				return moQueue;
			}
			private set {
				moQueue = value;
			}
		}

		public CommInterface CommunicationInterface {
			get {
				return moInterface;
			}
		}

		public BaseStation()
		{
			moTransceivers = new TransceiverCollection();
			moBSCommands = new BSCommands();

			// The collection-level commands are built with true and -1, while each added
			// transceiver gets its own TRXCommands built with false and its address.
			moTransceivers.Commands = new TRXCommands(moBSCommands, true, -1);
			moParameters = new BaseStationParameters();
			// Gives the parameters object a reference back to this station.
			moParameters.BaseStation = this;

			Generation = eBSGENERATION.IS3;

			// Every instance starts as IS3 with PP4 send mode and an UNKNOWN type until the caller
			// sets them.
			Commands.ProtocolSendMode = PROTOCOL_SEND_MODE.PP4;
			Type = eBSTYPE.UNKNOWN;
		}

		public TransceiverCollection Transceivers {
			get {
				return moTransceivers;
			}
		}

		private void moInterface_BytesReceived(ref byte[] dataBytes)
		{
		}

		private void moQueue_Exception(long value, string descripton)
		{
			MyTrace.TraceEvent(TraceEventType.Error, 1, "Got exception from command queue, description:" + descripton);
		}

		private void moQueue_FrameReceived(CommFrame aFrame)
		{
			BSResponseFrame BasecmdResult;
			MyTrace.TraceEvent(TraceEventType.Information, 1, "Got a comm packet from the queue");
			// The cast expects every queued frame to be a SerCommFrame; any other type throws
			// InvalidCastException outside the try below.
			SerCommFrame CommFrame = (SerCommFrame)aFrame;

			try {
				BasecmdResult = CommFrame.CreateBSResponse();
			} catch (Exception) {
				byte[] inFrameBytes = CommFrame.AsByteBuffer();
				// The received input frame is corrupt
				// Fire an event containing the raw input frame
				CorruptFrameReceivedEventHandler corruptHandler = CorruptFrameReceived;
				if (corruptHandler != null) {
					corruptHandler(inFrameBytes);
				}
				// A corrupt frame raises only CorruptFrameReceived, never FrameReceived.
				return;
			}

			FrameReceivedEventHandler handler = FrameReceived;
			if (handler != null) {
				handler(BasecmdResult);
			}
		}

		public void AddTransceiver(byte port, byte address)
		{
			Transceiver oTransceiver = new Transceiver();

			oTransceiver.Address = address;
			// The port argument is not stored; the transceiver is identified only by address.
			oTransceiver.Commmands = new TRXCommands(moBSCommands, false, address);
			moTransceivers.Add(oTransceiver);
		}

		public void AddTransceiver45(byte port, byte address)
		{
			Transceiver45 oTransceiver45 = new Transceiver45();

			oTransceiver45.Address = address;
			oTransceiver45.Commmands = new TRXCommands(moBSCommands, false, address);
			moTransceivers.Add(oTransceiver45);
		}

		public void AddTransceiver50(byte port, byte address)
		{
			Transceiver50 oTransceiver50 = new Transceiver50();

			oTransceiver50.Address = address;
			oTransceiver50.Commmands = new TRXCommands(moBSCommands, false, address);
			moTransceivers.Add(oTransceiver50);
		}

		public void ScanForTransceivers()
		{
			// Earlier scan results are dropped, so Transceivers afterwards holds only what this
			// scan found.
			moTransceivers.Clear();
			moQueue.Timeout = 4000;
			int i = 0;

			// Probes addresses 0 through 7, so a failed or timed-out port is logged and the loop
			// moves on.
			do {
				TRXGetParam trxGetParam = new TRXGetParam();
				trxGetParam.ParamID = TRX_PARAM_ID.TRXPAR_STATUS;
				trxGetParam.Broadcast = false;
				trxGetParam.Address = checked((byte)i);

				try {
					MyTrace.TraceEvent(TraceEventType.Information, 1, "Scanning for TRX on port:" + Conversion.Str(i));
					if (!mblnConnected) {
						// Leaves the loop; the 5000 timeout is still restored after it.
						break;
					}

					BSResponseFrame cmdResult;

					// IS2 stations are asked through TrxGetPar; other generations route the same
					// query to the port through LocalTrxCmd2.
					if (Generation == eBSGENERATION.IS2) {
						cmdResult = this.SendTrxCommand(trxGetParam);
					} else {
						cmdResult = this.SendTrxCommand(trxGetParam, i);
					}
					string mess;
					if (cmdResult.Exception == 0) {
						mess = "TRX found on port:" + Conversion.Str(i);
						MyTrace.TraceEvent(TraceEventType.Information, 1, "Scan for TRX: Found on port:" + Conversion.Str(i));
						// Found transceivers are added as Transceiver45, with port and address
						// both equal to i.
						this.AddTransceiver45(checked((byte)i), checked((byte)i));
					} else {
						mess = "No TRX found on port:" + Conversion.Str(i);
						MyTrace.TraceEvent(TraceEventType.Warning, 1, "Scan for TRX: Not found on port:" + Conversion.Str(i) + " (response=" + Conversion.Str(cmdResult.Exception) + ")");
					}
					ScanForTRXReceivedEventHandler handler = ScanForTRXReceived;
					if (handler != null) {
						handler(mess);
					}
				} catch (Exception) {
					// Nothing to do. No TRX found
					MyTrace.TraceEvent(TraceEventType.Information, 1, "Scan for TRX: Not found on port:" + Conversion.Str(i) + " (exception)");
				}

				i = i + 1;
			} while (i <= 7);

			moQueue.Timeout = 5000;
		}

		/// <summary>
		/// Expects quickScan to have at least maxPorts entries. Ports whose flag is false are
		/// skipped and raise no event.
		/// </summary>
		public void ScanForTransceiversParameterized(int maxPorts, bool[] quickScan)
		{
			moTransceivers.Clear();
			moQueue.Timeout = 4000;
			for (int port = 0; port <= maxPorts - 1; port++) {
				if (quickScan[port]) {

					TRXGetParam trxGetParam = new TRXGetParam();
					trxGetParam.ParamID = TRX_PARAM_ID.TRXPAR_STATUS;
					trxGetParam.Broadcast = false;
					// This checked conversion sits outside the try, so a port above 255 throws
					// OverflowException out of the method and the timeout stays at 4000.
					trxGetParam.Address = checked((byte)port);

					try {
						MyTrace.TraceEvent(TraceEventType.Information, 1, "Scanning for TRX on port:" + Conversion.Str(port));
						if (!mblnConnected) {
							break;
						}

						BSResponseFrame cmdResult;

						cmdResult = this.SendTrxCommand(trxGetParam);

						string mess;
						if (cmdResult.Exception == 0) {
							// Messages number ports from 1 while the address sent stays 0-based:
							// port 2 is reported as port 3.
							mess = "TRX found on port:" + Conversion.Str(port + 1);
							MyTrace.TraceEvent(TraceEventType.Information, 1, "Scan for TRX: Found on port:" + Conversion.Str(port + 1));
							this.AddTransceiver50(checked((byte)port), checked((byte)port));
							// Here the event fires only for found transceivers, which are added as
							// Transceiver50.
							ScanForTRXReceivedEventHandler handler = ScanForTRXReceived;
							if (handler != null) {
								handler(mess);
							}
						} else {
							mess = "No TRX found on port:" + Conversion.Str(port + 1);
							MyTrace.TraceEvent(TraceEventType.Warning, 1, "Scan for TRX: Not found on port:" + Conversion.Str(port + 1) + " (response=" + Conversion.Str(cmdResult.Exception) + ")");
						}

					} catch (Exception) {
						// Nothing to do. No TRX found
						MyTrace.TraceEvent(TraceEventType.Information, 1, "Scan for TRX: Not found on port:" + Conversion.Str(port + 1) + " (exception)");
					}
				}
			}
			moQueue.Timeout = 5000;
		}

		/// <summary>
		/// Probes all 32 ports (0 to 31) and adds the found ones as plain Transceiver objects. It
		/// returns false in every case.
		/// </summary>
		public bool ScanForTransceiversReportProgress(BackgroundWorker worker, DoWorkEventArgs e)
		{
			moTransceivers.Clear();
			moQueue.Timeout = 4000;
			int i = 0;

			do {
				TRXGetParam trxGetParam = new TRXGetParam();
				trxGetParam.ParamID = TRX_PARAM_ID.TRXPAR_STATUS;
				trxGetParam.Broadcast = false;
				trxGetParam.Address = checked((byte)i);

				try {
					MyTrace.TraceEvent(TraceEventType.Information, 1, "Scanning for TRX on port:" + Conversion.Str(i));

					BSResponseFrame cmdResult;

					cmdResult = this.SendTrxCommand(trxGetParam, i);

					if (cmdResult.Exception == 0) {
						MyTrace.TraceEvent(TraceEventType.Information, 1, "Scan for TRX: Found on port:" + Conversion.Str(i));
						this.AddTransceiver(checked((byte)i), checked((byte)i));
					} else {
						MyTrace.TraceEvent(TraceEventType.Warning, 1, "Scan for TRX: Not found on port:" + Conversion.Str(i) + " (response=" + Conversion.Str(cmdResult.Exception) + ")");
					}
					if (worker != null) {
						// Progress is (i + 1) / 32 as a percentage: port 0 gives round(3.125) = 3,
						// and port 31 gives 100.
						worker.ReportProgress((int)Math.Round(((i + 1) / (double)MAX_NOF_PORTS) * 100), "Scanning");
					}
				} catch (QueueTimeoutException) {
					// Nothing to do. No TRX found
					MyTrace.TraceEvent(TraceEventType.Information, 1, "Scan for TRX: Not found on port:" + Conversion.Str(i) + " (exception)");
				} catch (Exception) {
					// Nothing to do. No TRX found
					MyTrace.TraceEvent(TraceEventType.Information, 1, "Scan for TRX: Not found on port:" + Conversion.Str(i) + " (exception)");
				}

				i = i + 1;
			} while (i <= MAX_NOF_PORTS - 1);

			moQueue.Timeout = 5000;
			return false;
		}

		public BSResponseFrame SendCommand(BSCommand cmd)
		{
			byte boSuccess = 0; // Don't trust the return value!
			return this.moBSCommands.SendCommand(cmd, ref boSuccess);
		}

		public BSResponseFrame SendTrxCommand(TRXCommand cmd, int port)
		{
			return this.moBSCommands.LocalTrxCmd2(cmd, port);
		}

		public BSResponseFrame SendTrxCommand(TRXCommand cmd)
		{
			return this.moBSCommands.LocalTrxCmd(cmd);
		}

		public BSResponseFrame SendTrxCommand(TRXGetParam trxParam)
		{
			return this.moBSCommands.TrxGetPar(trxParam);
		}

		public BSResponseFrame SendCommand(BSRequestFrame reqFrame)
		{
			byte boSuccess = 0; // Don't trust the return value!
			return this.moBSCommands.SendCommand(reqFrame, ref boSuccess);
		}

		public bool Boot(string fileName, bool waitForInfrastructure)
		{
			return BootReportProgress(fileName, waitForInfrastructure, null, null);
		}

		public bool BootReportProgress(string fileName, bool waitForInfrastructure, BackgroundWorker worker, DoWorkEventArgs e)
		{
			int loadAddress = 0;
			SourceLevels originalLevel = MyTrace.Trace.Switch.Level;
			try {
				// Read S-record file:
				ArrayList applicationCodeLines = InfraStructureUtility.Utility.ReadHexFile(fileName, ref loadAddress);
				moQueue.Timeout = 4000;
				if (worker != null) {
					worker.ReportProgress(0, "Testing RAM");
				}
				// First test RAM
				moBSCommands.RamTest(0x4000, 0xFD7F);

				System.Threading.Thread.Sleep(500);

				if (worker != null) {
					worker.ReportProgress(0, "Erase RAM contents");
				}
				// Fill RAM with zero
				moBSCommands.FillMem(0x4000, 0xFD7F, 0);
				// wait 500 ms after fill/erase
				System.Threading.Thread.Sleep(500);
				moQueue.Timeout = 5000;

				// Turn off trace to increase speed
				MyTrace.TraceEvent(TraceEventType.Warning, 1, "Minimizing trace output during TRXD boot");
				MyTrace.Trace.Flush(); // Make sure nothing is on the queue
				// Tracing is lowered to Error during the download and restored after the loop, on
				// cancelling and on an exception.
				MyTrace.Trace.Switch.Level = SourceLevels.Error;

				double totLines = applicationCodeLines.Count;
				double lines = 0;
				int charsWritten = 0;
				foreach (ArrayList loLine in applicationCodeLines) {
					// Each line holds the address at index 0 followed by data bytes: a 17-entry
					// line writes 16 bytes at that address.
					byte[] buffer = new byte[loLine.Count - 1];
					for (int i = 0; i <= (loLine.Count - 2); i++) {
						buffer[i] = Conversions.ToByte(loLine[1 + i]);
					}

					int address = Conversions.ToInteger(loLine[0]);
					moBSCommands.WriteMem(BS_MEMTYPE.MEM_RAM, address, loLine.Count - 1, buffer);

					lines = lines + 1;
					charsWritten = charsWritten + (loLine.Count - 1);

					if (worker != null) {
						worker.ReportProgress((int)Math.Round((lines / totLines) * 100), "Downloading Application:" + Strings.Format(charsWritten, "00000") + " bytes written");
						if (worker.CancellationPending) {
							MyTrace.Trace.Switch.Level = originalLevel;
							// Cancellation is checked only after a whole line is written, and only
							// when a worker is given.
							e.Cancel = true;
							return false;
						}
					}
				}

				MyTrace.Trace.Switch.Level = originalLevel;
				moQueue.Timeout = 4000;
				// The checksum command covers 0x4000 to 0xBFFF, a smaller range than the test and
				// fill above.
				moBSCommands.CalcSum(0x4000, 0xBFFF);
				moQueue.Timeout = 5000;

				// Start the TRXD application
				moBSCommands.Go(loadAddress);
				if (waitForInfrastructure) {
					// Waits 100 × 400 ms, about 40 s, when waiting for the infrastructure.
					// Otherwise it waits 100 × 20 ms, about 2 s, reporting i as percent.
					for (int i = 1; i <= 100; i++) {
						if (worker != null) {
							worker.ReportProgress(i, "Waiting for infrastructure...");
						}
						System.Threading.Thread.Sleep(400);
					}
				} else {
					for (int i = 1; i <= 100; i++) {
						if (worker != null) {
							worker.ReportProgress(i, "Waiting for Base Station...");
						}
						System.Threading.Thread.Sleep(20);
					}
				}

			} catch (Exception ex) {
				// Restores the trace level so a failed boot does not leave tracing at Error only.
				MyTrace.Trace.Switch.Level = originalLevel;
				MyTrace.TraceEvent(TraceEventType.Error, 1, "Boot failed, exception=" + ex.Message);
				throw ex;
			}

			return true;
		}

		public bool Reset()
		{
			return false;
		}
	}
}
