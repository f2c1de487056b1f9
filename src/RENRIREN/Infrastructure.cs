/*
 * Connects to a base station over a serial port or Ethernet, brings it into its application state,
 * and finds and starts the transceivers (TRX) on its ports. Connect runs the sequence. ConnectBS
 * opens the link, retrying at a lower baud rate, and reads the operating state and inventory;
 * BootBS loads firmware when the station is still booting; the clock is then set, and ScanForTrx
 * probes each port and fills mTrxParams and the main form's grid through ReadTRXparams; BootTRXC
 * or trxcGo starts transceivers that are not yet running. The public Run and Start methods wrap
 * test and maintenance jobs built on the current BaseStation, each kept in a field so its Cancel
 * method can reach it. Progress goes to Common status calls and frmMain controls, and long loops
 * pump messages and stop once frmMain.exitReq is set.
 */
using RENRIREN.My;
using InfraStructureComponent;
using InfraStructureCmdRsp;
using CommPackets;
using System;
using System.Diagnostics;
using static System.Math;
using System.Windows.Forms;
using System.IO.Ports;
using InfraStructureUtility;
using System.Net;
using System.Collections;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace RENRIREN
{
	public class Infrastructure
	{
		/// <summary>
		/// Number of TRX ports ScanForTrx probes for each base station type; BS (32) is the
		/// fallback for any other type and equals the size of the 32-entry port arrays.
		/// </summary>
		private enum BsPorts
		{
			NTRX = 1,  // NTU
			UBS = 4,   // UBS Utotuk
			BSE3 = 3,  // BSE mini
			BS = 32    // BSE
		}

		/// <summary>
		/// Chosen in Connect from the address prefix and read by ConnectBS to pick the serial or
		/// Ethernet path.
		/// </summary>
		private enum eCOMMMODE
		{
			SERIAL = 0,
			ETHERNET = 1
		}

		/// <summary>
		/// Replaced with a new object on every ConnectBS attempt and set to null by Disconnect, so
		/// code holding an older reference may talk to a dropped link.
		/// </summary>
		private BaseStation _mBasestation;
		/// <summary>
		/// The setter is marked Synchronized, so assignments lock on this instance; the getter
		/// takes no lock.
		/// </summary>
		public virtual BaseStation mBasestation {
			get { return _mBasestation; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set { _mBasestation = value; }
		}
		/// <summary>
		/// Operating state last read in ConnectBS; Connect branches on it after each connect
		/// attempt.
		/// </summary>
		private OPERSTATE_ENUM mBsOperState;

		/// <summary>
		/// Port count set by ScanForTrx from BsPorts; TRXfound divides by it to scale progress.
		/// </summary>
		private int mTrxPortCount;

		private eCOMMMODE mComMode;
		private string mComPort;
		/// <summary>
		/// True only when SetBaudrate succeeded on the Ethernet path; it only adds " (MOXA)" to the
		/// TYPE status line.
		/// </summary>
		private bool mUsingMoxa;
		/// <summary>
		/// Reset to true at the start of every scan and cleared when any found TRX reports a
		/// software status other than 5.
		/// </summary>
		private bool mAllTrxBooted;
		/// <summary>
		/// Reset to false at the start of every scan and set when any found TRX is classed as
		/// TRX40; Connect then downloads firmware instead of only sending go.
		/// </summary>
		private bool mTrxBootNeeded;
		/// <summary>
		/// Indexed by port. Each scan writes only ports below mTrxPortCount, so higher entries keep
		/// whatever an earlier scan left.
		/// </summary>
		private bool[] mConnectedTrx = new bool[32];
		/// <summary>
		/// Closed and rebuilt on every Ethernet connect and set to null on the serial path.
		/// </summary>
		private LowLevelComm.MoxaCommInterface mEthernetBS;
		/// <summary>
		/// Created on the first SetTxMask call and reused afterwards; CalibrateTrx passes this same
		/// field by reference.
		/// </summary>
		private BSIrTxMask mTxMask;
		private FalseAckTest mFAT;
		public IrLinkTest mIRLT;
		private TrxLedToggle mTrxLedToggle;
		private Calibrate mTrxCalibrate;
		private BsSyslog mBsSyslog;
		private FwUpgrade mFwUpgrade;

		/// <summary>
		/// Indexed by a transceiver's position in mBasestation.Transceivers, not by port;
		/// ReadTRXparams replaces entries and nothing here clears them between scans.
		/// </summary>
		public TrxParams[] mTrxParams = new TrxParams[32];



		/// <summary>
		/// Creates a BaseStation up front so Connected and the other properties have an object
		/// before Connect runs.
		/// </summary>
		public Infrastructure()
		{
			mAllTrxBooted = true;
            mTrxBootNeeded = false;
			mBasestation = new BaseStation();
		}


		/// <summary>
		/// False once Disconnect has dropped the BaseStation.
		/// </summary>
		public bool Connected {
			get {
				if (mBasestation == null) {
					return false;
				}

				return mBasestation.Connected;
			}
		}
		/// <summary>
		/// Returns the field itself, so callers see later scans write into the same array; null
		/// after Disconnect.
		/// </summary>
		public bool[] ConnectedTrx {
			get {
				if (mBasestation == null) {
					return null;
				}
				return mConnectedTrx;
			}
		}

		/// <summary>
		/// Checks all 32 slots, skipping empty ones, and reports true on the first entry typed
		/// TRX50.
		/// </summary>
		public bool AnyTrx50Connected {
			get {
				if (mBasestation == null) {
					return false;
				}
				for (var i = 0; i <= mTrxParams.Length - 1; i++) {
					if (mTrxParams[i] != null && mTrxParams[i].TypeAsEnum == TrxParams.eType.TRX50) {
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// The syslog worker is cancelled before the link is closed; a second call finds
		/// mBasestation null and does nothing.
		/// </summary>
		public void Disconnect()
		{
			if (!(mBasestation == null)) {
				if (!(mBsSyslog == null)) {
					mBsSyslog.Cancel();
					mBsSyslog = null;
				}
				mBasestation.Disconnect();
				mBasestation = null;
			}
		}


		/// <summary>
		/// The address is serial only when it starts with "COM" (ordinal, so case-sensitive):
		/// "COM3" is serial, while "com3" or a host name takes the Ethernet path.
		/// </summary>
		public bool Connect(string addr)
		{
			mComPort = addr;
			if (string.CompareOrdinal(mComPort.Substring(0, 3), "COM") == 0) {
				mComMode = eCOMMMODE.SERIAL;
			} else {
				mComMode = eCOMMMODE.ETHERNET;
			}
			Common.AppendStatus("Trying to connect on " + mComPort + " ...");
			// A failed first connect ends here; mBsOperState is only meaningful after ConnectBS
			// has read it.
			if (ConnectBS() == false) {
				return false;
			}
			// Check if moxa in boot state
			if (mBsOperState == OPERSTATE_ENUM.OPER_BOOTSTATE) {
				// BootBS ends by disconnecting (on its non-BSE path), so ConnectBS is called again
				// to reopen the link and reread the operating state; whether that worked is judged
				// only by the APPLSTATE check below.
				if (BootBS() == false)
					return false;
				ConnectBS();
			}
			// BS in APPLSTATE
			if (mBsOperState == OPERSTATE_ENUM.OPER_APPLSTATE) {
				// Set time on BSE
				System.DateTime dt = DateTime.Now;
				// The seconds are counted from DateTime.Now, which is local time, so the value is
				// local wall-clock seconds since 1970.
				System.DateTime epoch = new System.DateTime(1970, 1, 1);
				System.TimeSpan x = dt.Subtract(epoch);
				// Rounded to the nearest whole second, then cast to uint.
				uint epocsec = (uint)Math.Round(x.TotalSeconds);
				byte[] timeByte = new byte[4];
				// Packed most significant byte first: a count of 0x12345678 becomes bytes 0x12,
				// 0x34, 0x56, 0x78.
				timeByte[0] = (byte)((epocsec >> 24) & 0xff);
				timeByte[1] = (byte)((epocsec >> 16) & 0xff);
				timeByte[2] = (byte)((epocsec >> 8) & 0xff);
				timeByte[3] = (byte)((epocsec >> 0) & 0xff);
				// Broadcast to address 255 so every transceiver gets the same time in one command.
				TRXSetParam tsetParam = new TRXSetParam();
				tsetParam.ParameterID = TRX_PARAM_ID.TRXPAR_TIME;
				tsetParam.Broadcast = true;
				tsetParam.Address = 255;
				tsetParam.ParameterData = timeByte;
				mBasestation.SendTrxCommand(tsetParam);
				// Commands to BS should now use PP4 protocol (Needs to be set for the BSE3)
				mBasestation.Commands.ProtocolSendMode = PROTOCOL_SEND_MODE.PP4;
				// This first scan sets mAllTrxBooted and mTrxBootNeeded, which decide the boot
				// step below.
				if (ScanForTrx() == false) {
					return false;
				}
				// Boot TRX's
				if (mAllTrxBooted == false) {
					// Boot TRX40
					if (mTrxBootNeeded == true) {
						// A TRX40 anywhere means a full firmware download (BootTRXC). Otherwise
						// only a go command is sent to start transceivers that already hold code.
						if (BootTRXC() == false) {
							return false;
						}
					} else {
						if (trxcGo() == false) {
							return false;
						}
					}
					// Scan to update TRX parameters
					if (ScanForTrx() == false) {
						return false;
					}
					// The rescan reset the flags; if any TRX still reports a status other than 5,
					// connecting fails.
					if (mAllTrxBooted == false) {
						Common.AppendStatusDelimiter();
						Common.AppendStatus("Unable to boot TRX...");
						return false;
					}
				}
				// Force PP4 and PP16 default protocol (BSE32)
				if (this.mBasestation.Type == eBSTYPE.BSE32 | this.mBasestation.Type == eBSTYPE.BSE3 | this.mBasestation.Type == eBSTYPE.BSE32L) {
					Common.AppendStatusDelimiter();
					Common.AppendStatus("Set default PP4 and PP16 protocol...", false);
					PpmProtValueBSE32 ppmProt = BaseStationParameters.DefaultPP16Protocol;
					mBasestation.Parameters.PpmProtBsE32 = ppmProt;
					Common.AppendStatus("Set default PP4 and PP16 protocol complete", false);
				}
			// BS Failed to boot
			} else {
				Common.AppendStatusDelimiter();
				Common.AppendStatus("Unable to boot base station...");
				return false;
			}
			// Everything OK...
			return true;
		}


		/// <summary>
		/// Opens the link and reads the operating state, then the inventory. Ethernet tries 19200
		/// baud and retries at 9600 on any exception; serial retries at 9600 only when the error
		/// message is exactly "Timeout". An unknown state or a failed retry returns false. On
		/// success it fills the form's base-station fields and, for Ethernet, starts the syslog
		/// worker.
		/// </summary>
		private bool ConnectBS()
		{
			// If CommPort starts with COM it is a serial connection
			if (mComMode == eCOMMMODE.ETHERNET) {
				try {
					// Try to disconect
					if (!(mBasestation == null)) {
						// Each attempt starts from a fresh BaseStation so nothing from the
						// previous link carries over.
						mBasestation.Disconnect();
						mBasestation = null;
					}

					// Re-Initiate BaseStation object
					mBasestation = new BaseStation();

					// Reset DiaryBuffer sequence numbers
					if (!(mEthernetBS == null)) {
						// Any previous Ethernet interface is closed before a new one is made for
						// the same address.
						mEthernetBS.Close();
					}

					mEthernetBS = null;
					mEthernetBS = new LowLevelComm.MoxaCommInterface();
					mEthernetBS.ServerName = mComPort;
					// Fixed server port used for every Ethernet connection.
					mEthernetBS.ServerPort = 950;

					// Connect (default wait before first send)
					// Set MoxaCommInterface BaudRate to 19200 baud (Default use PP16 protocol)
					try {
						// A failing SetBaudrate is not fatal: it only records that the interface
						// is not used this way, and the connect goes on. The 5 s pause runs only
						// after a successful call.
						mEthernetBS.SetBaudrate(19200, 2000);
						System.Threading.Thread.Sleep(5000);
						mUsingMoxa = true;
					} catch (Exception e) {
						mUsingMoxa = false;
					}
					// Set before ConnectTo so commands sent from here on wait for replies.
					mBasestation.Commands.WaitForResponse = true;
					mBasestation.ConnectTo(mEthernetBS);
					mBasestation.CommandQueue.Timeout = 5000;
					Common.AppendStatus("Connection established...");
					// Get BS information, PP4 protocol
					Common.AppendStatusDelimiter();
					Common.AppendStatus("Getting BS information on " + mEthernetBS.ServerName, false);
					// Reading OperState is the first command on the new link; if it throws, the
					// catch below retries at 9600 baud.
					mBsOperState = mBasestation.Parameters.OperState;
					if (mBsOperState == OPERSTATE_ENUM.OPER_APPLSTATE) {
						Common.AppendStatus("OPERSTATE = APP", false);
					} else if (mBsOperState == OPERSTATE_ENUM.OPER_BOOTSTATE) {
						Common.AppendStatus("OPERSTATE = BOOT", false);
					} else if (mBsOperState == OPERSTATE_ENUM.OPER_LOOPBACKSTATE) {
						Common.AppendStatus("OPERSTATE = LOOPBACK", false);
					} else {
						Common.AppendStatus("OPERSTATE = N/A", false);
						return false;
					}
				} catch (Exception err) {
					// The retry reuses the same BaseStation and interface objects, and
					// WaitForResponse is still true from the first attempt.
					Common.AppendStatus("Exception: " + err.Message, false);
					try {
						// Connect (default wait before first send)
						// Set MoxaCommInterface BaudRate to 9600 (Default use PP16, Fall 2008)
						try {
							mEthernetBS.SetBaudrate(9600, 2000);
							System.Threading.Thread.Sleep(5000);
							mUsingMoxa = true;
						} catch (Exception e) {
							mUsingMoxa = false;
						}
						mBasestation.ConnectTo(mEthernetBS);
						mBasestation.CommandQueue.Timeout = 5000;
						Common.AppendStatus("Connection established...");
						// Get BS information, PP4 protocol
						Common.AppendStatusDelimiter();
						Common.AppendStatus("Getting BS information on " + mEthernetBS.ServerName, false);
						mBsOperState = mBasestation.Parameters.OperState;
						if (mBsOperState == OPERSTATE_ENUM.OPER_APPLSTATE) {
							Common.AppendStatus("OPERSTATE = APP", false);
						} else if (mBsOperState == OPERSTATE_ENUM.OPER_BOOTSTATE) {
							Common.AppendStatus("OPERSTATE = BOOT", false);
						} else if (mBsOperState == OPERSTATE_ENUM.OPER_LOOPBACKSTATE) {
							Common.AppendStatus("OPERSTATE = LOOPBACK", false);
						} else {
							Common.AppendStatus("OPERSTATE = N/A", false);
							return false;
						}
					} catch (Exception err2) {
						// A second failure ends the Ethernet attempt.
						Common.AppendStatus("Exception: " + err2.Message, true);
						return false;
					}
				}
			} else if (mComMode == eCOMMMODE.SERIAL) {
				// Serial path: same teardown as Ethernet, except no Ethernet interface is made and
				// mEthernetBS stays null.
				try {
					// Try to disconnect
					if (!(mBasestation == null)) {
						mBasestation.Disconnect();
						mBasestation = null;
					}

					// Re-Initiate BaseStation object
					mBasestation = new BaseStation();
					// Reset DiaryBuffer sequence numbers
					if (!(mEthernetBS == null)) {
						mEthernetBS.Close();
					}

					mEthernetBS = null;

					mBasestation.Commands.WaitForResponse = true;
					// Connect (default wait before first send), Baudrate 19200
					mBasestation.ConnectToSerial(mComPort, 19200, 8, StopBits.One, Parity.None);
					mBasestation.CommandQueue.Timeout = 5000;
					Common.AppendStatus("Connection established...");
					// Get BS information, PP4 protocol
					Common.AppendStatusDelimiter();
					Common.AppendStatus("Getting BS information 19200 on " + mComPort, false);
					mBsOperState = mBasestation.Parameters.OperState;
					if (mBsOperState == OPERSTATE_ENUM.OPER_APPLSTATE) {
						Common.AppendStatus("OPERSTATE = APP", false);
					} else if (mBsOperState == OPERSTATE_ENUM.OPER_BOOTSTATE) {
						Common.AppendStatus("OPERSTATE = BOOT", false);
					} else if (mBsOperState == OPERSTATE_ENUM.OPER_LOOPBACKSTATE) {
						Common.AppendStatus("OPERSTATE = LOOPBACK", false);
					} else {
						Common.AppendStatus("OPERSTATE = N/A", false);
						return false;
					}
				} catch (Exception err) {
					// Only a message of exactly "Timeout" leads to the 9600 retry; any other error
					// returns false at once.
					if (string.CompareOrdinal(err.Message, "Timeout") == 0) {
						Common.AppendStatus("Exception: " + err.Message, false);
						try {
							// Connect (default wait before first send), Baudrate 9600
							mBasestation.ConnectToSerial(mComPort, 9600, 8, StopBits.One, Parity.None);
							// The retry reuses the BaseStation created above without a fresh
							// Disconnect.
							mBasestation.CommandQueue.Timeout = 5000;
							// Get BS information, PP4 protocol
							Common.AppendStatusDelimiter();
							Common.AppendStatus("Getting BS information 9600 on " + mComPort, false);
							mBsOperState = mBasestation.Parameters.OperState;
							if (mBsOperState == OPERSTATE_ENUM.OPER_APPLSTATE) {
								Common.AppendStatus("OPERSTATE = APP", false);
							} else if (mBsOperState == OPERSTATE_ENUM.OPER_BOOTSTATE) {
								Common.AppendStatus("OPERSTATE = BOOT", false);
							} else if (mBsOperState == OPERSTATE_ENUM.OPER_LOOPBACKSTATE) {
								Common.AppendStatus("OPERSTATE = LOOPBACK", false);
							} else {
								Common.AppendStatus("OPERSTATE = N/A", false);
								return false;
							}
						} catch (Exception e) {
							// A second timeout is reported as no base station on this port; other
							// errors are logged as they are.
							if (string.CompareOrdinal(e.Message, "Timeout") == 0) {
								Common.AppendStatus("Exception: " + e.Message, false);
								Common.AppendStatusDelimiter();
								Common.AppendStatus("No base station found on port '" + mComPort + "'...");
							} else {
								Common.AppendStatus("Exception: " + e.Message, true);
							}
							return false;
						}
					} else {
						Common.AppendStatus("Exception: " + err.Message, true);
						return false;
					}
				}
			}
			// Inventory
			try {
				// Any exception in this inventory block, including int.Parse on a non-numeric
				// software version, makes ConnectBS return false.
				string swVersion = "0";
				string hwid = mBasestation.Parameters.HwID;
				string swid = mBasestation.Parameters.SwID;
				string hostname;
				string type = mBasestation.TypeStr;

				try {
					// The software version is taken as characters 12 to 15 of SWID. If SWID is too
					// short it stays "0", so the hostname below is the trimmed HWID.
					swVersion = swid.Substring(12, 4);
				} catch (Exception e) {
				}
				// BSE3 and BSE32 read the hostname only when the firmware version reaches their
				// minimum: characters "0412" give 412, which is compared with
				// Common.MinFwHostnameBSE3. Otherwise the trimmed HWID is used.
				if (string.CompareOrdinal(type, "BSE3") == 0) {
					if (int.Parse(swVersion) >= Common.MinFwHostnameBSE3) {
						hostname = mBasestation.Parameters.Hostname;
						// set "ÿ"=Empty hostname that means hostname does not exist (should exist in BSW informtion)
						if (string.CompareOrdinal(hostname, "") == 0 | string.CompareOrdinal(hostname, "ÿ") == 0) {
							hostname = hwid.Trim();
						}
					} else {
						hostname = hwid.Trim();
					}
				} else if (string.CompareOrdinal(type, "BSE32") == 0) {
					if (int.Parse(swVersion) >= Common.MinFwHostnameBSE32) {
						hostname = mBasestation.Parameters.Hostname;
						if (string.CompareOrdinal(hostname, "") == 0 | string.CompareOrdinal(hostname, "ÿ") == 0)
							hostname = hwid.Trim();
					} else {
						hostname = hwid.Trim();
					}
				} else if (string.CompareOrdinal(type, "BSE32L") == 0) {
					// BSE32L always reads the hostname and falls back to the HWID only on an empty
					// string, not on "ÿ".
					hostname = mBasestation.Parameters.Hostname;
					if (string.CompareOrdinal(hostname, "") == 0)
						hostname = hwid.Trim();
				} else {
					// Other types report no hostname.
					hostname = "n/a";
				}
				Common.AppendStatusDelimiter();
				Common.AppendStatus("HWID = " + hwid, false);
				Common.AppendStatus("SWID = " + swid, false);
				Common.AppendStatus("HOSTNAME = " + hostname, false);
				Common.AppendStatus("TYPE = " + type + (mUsingMoxa ? " (MOXA)" : ""), false);



				// Writes the inventory into the main form's base-station text boxes.
				My.MyProject.Forms.frmMain.txtBsHwid.Text = hwid;
				My.MyProject.Forms.frmMain.txtBsSwid.Text = swid;
				My.MyProject.Forms.frmMain.txtBsHostname.Text = hostname;
				My.MyProject.Forms.frmMain.txtBsType.Text = type;

				// Start syslog thread
				if (!(mBsSyslog == null)) {
					// Any running syslog worker is cancelled and given 100 ms before the reference
					// is dropped.
					mBsSyslog.Cancel();
					System.Threading.Thread.Sleep(100);
					mBsSyslog = null;
				}

				// The syslog worker starts only for Ethernet links and only when Common.mIpReg has
				// a local address.
				if (mComMode == eCOMMMODE.ETHERNET) {
					// Only accept NIC that has been linked
					if (!(Common.mIpReg.IpAddr == null)) {
						// mComPort must parse as an IP address here; a host name makes
						// IPAddress.Parse throw, which the catch below turns into a false result.
						mBsSyslog = new BsSyslog(Common.mIpReg.IpAddr, IPAddress.Parse(mComPort));
					} else {
						Common.AppendStatusDelimiter();
						Common.AppendStatus("No active NIC found, syslog thread not started...", false);
					}
				}

			} catch (Exception err) {
				Common.AppendStatus("Exception: " + err.Message);
				return false;
			}
			// Good connection
			return true;
		}


		/// <summary>
		/// Reads trxd3_s.hex for its start address on every path. BSE types get only a go to that
		/// address and return after 1 s. Other types get a RAM test, a fill, a line-by-line
		/// download, a checksum and a go, then a disconnect and a wait of about 40 s for the
		/// application to start.
		/// </summary>
		private bool BootBS()
		{
			try {
				// The progress bar is reset only for non-BSE types.
				if (!(this.mBasestation.Type == eBSTYPE.BSE32 | this.mBasestation.Type == eBSTYPE.BSE3 | this.mBasestation.Type == eBSTYPE.BSE32L)) {
					Common.SetProgressValue(0);
				}
				var filePath = Application.StartupPath + "\\Resources\\HexFiles\\trxd3_s.hex";
				int startAddr = 0;
				Common.AppendStatusDelimiter();
				// Each entry is an ArrayList whose item 0 is the load address and whose remaining
				// items are data bytes; startAddr is filled in by reference.
				ArrayList hexFile = Utility.ReadHexFile(filePath, ref startAddr);

				if (this.mBasestation.Type == eBSTYPE.BSE32 | this.mBasestation.Type == eBSTYPE.BSE3 | this.mBasestation.Type == eBSTYPE.BSE32L) {
					Common.AppendStatus("Sending go command at address: 0x" + Utility.ToWHex(startAddr), false);
					mBasestation.Commands.Go(startAddr);
					System.Threading.Thread.Sleep(1000);
					return true;
				} else {
					// RAM Test
					Common.AppendStatus("RAM Test...", false);
					mBasestation.Commands.RamTest(0x4000, 0xFD7F);
					Common.AppendStatus("RAM Test complete", false);
					// Fill mem
					Common.AppendStatus("Fill mem...", false);
					mBasestation.Commands.FillMem(0x4000, 0xFD7F, 0);
					Common.AppendStatus("Fill mem complete", false);

					// Do not pollute the log file during the boot process.
					SourceLevels traceLevel = InfraStructureUtility.MyTrace.Trace.Switch.Level;
					// Tracing is turned off for the download and restored after the loop.
					InfraStructureUtility.MyTrace.Trace.Switch.Level = SourceLevels.Off;

					// Transfer hex file bytes
					byte[] bytes = new byte[33];
					// bytes is reused for every line, and WriteMem is given the line's own count
					// (Count - 1), so bytes left over from a longer earlier line are not sent.
					int cnt = 0;
					Common.AppendStatusDelimiter();
					Common.AppendStatus("Booting base station...");
					foreach (ArrayList line in hexFile) {
						for (int i = 0; i <= line.Count - 2; i++) {
							bytes[i] = Conversions.ToByte(line[1 + i]);
						}
						int addr = Conversions.ToInteger(line[0]);
						mBasestation.Commands.WriteMem(BS_MEMTYPE.MEM_RAM, addr, line.Count - 1, bytes);
						// Progress is set before cnt is incremented, so with 4 lines it shows 0,
						// 25, 50, 75.
						Common.SetProgressValue((int)Round((double)cnt / hexFile.Count * 100));
						cnt = cnt + 1;
						// Update Windows forms messages
						Application.DoEvents();
						// Checked after every line so a close request stops the download mid-way.
						if (My.MyProject.Forms.frmMain.exitReq) {
							return false;
						}
					}

					InfraStructureUtility.MyTrace.Trace.Switch.Level = traceLevel;
					Common.AppendStatus("Download complete", true);
					Common.AppendStatus("Calculating checksum...", false);
					// Checksum over a range that differs from the RAM test and fill range above.
					mBasestation.Commands.CalcSum(0x4000, 0xBFFF);
					Common.AppendStatus("Application start address: " + Utility.ToWHex(startAddr), false);
					mBasestation.Commands.Go(startAddr);
					System.Threading.Thread.Sleep(2000);
				}
				// Close connection aand wait for applicaton to start
				mBasestation.Disconnect();

				// The base station is given time to start its application before Connect
				// reconnects.
				Common.AppendStatusDelimiter();
				Common.AppendStatus("Base station initializing...");
				// Wait for base station applicatin
				for (int i = 0; i <= 100; i++) {
					// 101 steps of 4 × 100 ms come to about 40.4 s, with the progress bar moving
					// from 0 to 100.
					Common.SetProgressValue(i);
					for (int j = 1; j <= 4; j++) {
						System.Threading.Thread.Sleep(100);
						if (My.MyProject.Forms.frmMain.exitReq) {
							return false;
						}
						// Update Windows forms messages
						Application.DoEvents();
					}
				}
				Common.AppendStatus("Base station initializing complete...");
			} catch (ApplicationException err) {
				// Only ApplicationException is turned into a false result here; other exception
				// types leave the method.
				Common.AppendStatus("Exception: " + err.Message, false);
				Common.AppendStatus("Boot failed!");
				Common.SetProgressValue(0);
				return false;
			}
			Common.SetProgressValue(0);
			// Started BS
			return true;
		}


		/// <summary>
		/// Rebuilds mBasestation.Transceivers by probing every port up to mTrxPortCount. For each
		/// port that answers, it reads software status and HWID, decides the TRX40, TRX45 or TRX50
		/// type, adds the matching transceiver, fills mTrxParams and the grid through
		/// ReadTRXparams, and enables the port's controls. It returns true even when no TRX is
		/// found, and false on an exception or a close request.
		/// </summary>
		private bool ScanForTrx()
		{
			byte u8Item;
			bool trxPortDetected = false;
			// Display head line

			byte port = 0;

			try {
				// Both boot flags start optimistic for every scan and are changed only by the
				// transceivers found.
				mAllTrxBooted = true;
                mTrxBootNeeded = false;

				Common.AppendStatusDelimiter();
				Common.AppendStatus("Scanning for transceivers...");

				// connect to receive scan exception, once however often the station is scanned
				mBasestation.ScanForTRXReceived -= TRXfound;
				// Removing the handler before adding it keeps exactly one subscription however
				// often the scan runs.
				mBasestation.ScanForTRXReceived += TRXfound;

				// Set BS_TRXScan command max port, Max 32
				if (mBasestation.Type == eBSTYPE.NTRX) {
					// The port count decides how far the loop below goes.
					mTrxPortCount = (int)BsPorts.NTRX;
				} else if (mBasestation.Type == eBSTYPE.UBS) {
					mTrxPortCount = (int)BsPorts.UBS;
				} else if (mBasestation.Type == eBSTYPE.BSE3) {
					mTrxPortCount = (int)BsPorts.BSE3;
				} else {
					mTrxPortCount = (int)BsPorts.BS;
				}
				// The grid is sorted by port and disabled while rows are written; it is re-enabled
				// after the loop or in the catch.
				My.MyProject.Forms.frmMain.dgvTrx.Sort(My.MyProject.Forms.frmMain.dgvTrx.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
				My.MyProject.Forms.frmMain.dgvTrx.Enabled = false;

				// Calculate number of configured TRX
				byte all = 0;
				// Counts one per port, so all ends equal to mTrxPortCount; it is the progress
				// divisor below.
				for (port = 0; port <= mTrxPortCount - 1; port++) {
					all += 1;
				}

				// Clear TRX collection
				mBasestation.Transceivers.Clear();
				// Max port 31
				u8Item = 0;
				// Clearing first makes AddTransceiver append in port order, so a transceiver's
				// list position equals u8Item. A first status query goes to address 0, and an
				// exception code of 0x11 in its reply is answered by stopping IR wakeup.
				InfraStructureCmdRsp.TRXGetParam cmdStatus = new InfraStructureCmdRsp.TRXGetParam();
				cmdStatus.ParamID = InfraStructureCmdRsp.TRX_PARAM_ID.TRXPAR_STATUS;
				cmdStatus.Broadcast = false;
				cmdStatus.Address = 0;

				CommPackets.BSResponseFrame rsp = mBasestation.SendTrxCommand(cmdStatus);
				if (rsp.Exception == 0x11) {
					mBasestation.Commands.IRWakeupStop(new CommPackets.GenericDisplayPacket());
					Common.AppendStatus("IR transmission stopped!");
				}

				// Loop through all ports
				byte max = (byte)(mTrxPortCount - 1);
				// port is a byte, and max is at most 31.
				for (port = 0; port <= max; port++) {
					// Check if port is connected, try to ping
					InfraStructureCmdRsp.TRXGetParam getParam1 = new InfraStructureCmdRsp.TRXGetParam();
					getParam1.ParamID = InfraStructureCmdRsp.TRX_PARAM_ID.TRXPAR_STATUS;
					getParam1.Broadcast = false;
					getParam1.Address = port;

					InfraStructureCmdRsp.TRXGetParam getParam2 = new InfraStructureCmdRsp.TRXGetParam();
					getParam2.ParamID = InfraStructureCmdRsp.TRX_PARAM_ID.TRXPAR_TYPE;
					getParam2.Broadcast = false;
					getParam2.Address = 0xFF;
					// An exception code of 0 means the port answered; its first data byte is kept
					// as the software status.
					rsp = mBasestation.SendTrxCommand(getParam1);
					if (rsp.Exception == 0) {
						byte swStatus = rsp.DataBytes[0];

						// TRX Found...
						// Try to get parameter , if failed -> TRX4

						getParam1.ParamID = InfraStructureCmdRsp.TRX_PARAM_ID.TRXPAR_HWID_REAL;
						// HWID_REAL is tried first. An error or a reply shorter than 3 bytes falls
						// back to plain HWID, and a failure there aborts the whole scan.
						rsp = mBasestation.SendTrxCommand(getParam1);

						if (!(rsp.Exception == 0) | rsp.Length < 3) {
							if (mBasestation.Type == eBSTYPE.BSE32) {
								// 'clear possible error
								rsp = mBasestation.SendTrxCommand(getParam2);
							}
							getParam1.ParamID = InfraStructureCmdRsp.TRX_PARAM_ID.TRXPAR_HWID;
							rsp = mBasestation.SendTrxCommand(getParam1);

							if (rsp.Exception != 0)
								throw new Exception("Could not get parameter HWID.");
						}
						// "NO_HWID" means TRX50. Otherwise, for HWIDs of at least 17 characters,
						// Mid(…, 13, 4) takes the 1-based characters 13–16: a sub-number "5061"
						// gives TRX50, "5041" gives TRX45, and anything else stays TRX40.
						string trxHWID = Utility.ByteArrayToString(rsp.DataBytes, true);
						TrxParams.eType trxType = TrxParams.eType.TRX40;
						if (trxHWID.StartsWith("NO_HWID")) {
							trxType = TrxParams.eType.TRX50;
						} else {
							if (trxHWID.Length >= 17) {
								string trxSubPn1 = Strings.Mid(trxHWID, 13, 4);
								if (string.CompareOrdinal(trxSubPn1, "5041") == 0 | string.CompareOrdinal(trxSubPn1, "5042") == 0 | string.CompareOrdinal(trxSubPn1, "5043") == 0 | string.CompareOrdinal(trxSubPn1, "5042") == 0 | string.CompareOrdinal(trxSubPn1, "5051") == 0 | string.CompareOrdinal(trxSubPn1, "5052") == 0 | string.CompareOrdinal(trxSubPn1, "5053") == 0) {
									trxType = TrxParams.eType.TRX45;
								} else if (string.CompareOrdinal(trxSubPn1, "5060") == 0 | string.CompareOrdinal(trxSubPn1, "5061") == 0 | string.CompareOrdinal(trxSubPn1, "5062") == 0) {
									trxType = TrxParams.eType.TRX50;
								}
							}
						}

						byte trxDtt = 0;
						// The type byte is read only when the status is 5 or the type is already
						// TRX50. It reclassifies TRX40 only: 0x0e–0x11 becomes TRX45 and 0x12–0x13
						// becomes TRX50. A HWID-based TRX45 with a status other than 5 drops to
						// TRX40 in the else branch.
						if (swStatus == 5 | trxType == TrxParams.eType.TRX50) {
							getParam1.ParamID = InfraStructureCmdRsp.TRX_PARAM_ID.TRXPAR_TYPE;
							rsp = mBasestation.SendTrxCommand(getParam1);
							if (rsp.Exception != 0) {
								throw new Exception("Could not get parameter type.");
							}
							// TRX45 or TRX50
							trxDtt = rsp.DataBytes[0];
							if (trxType == TrxParams.eType.TRX40) {
								switch (trxDtt) {
									case 0x0e:
									case 0x0f:
									case 0x10:
									case 0x11:
										trxType = TrxParams.eType.TRX45;
										break;
									case 0x12:
									case 0x13:
										trxType = TrxParams.eType.TRX50;
										break;
									default:
										trxType = TrxParams.eType.TRX40;
										break;
								}
							}
						} else {
							// Cannot determine trx type
							trxType = TrxParams.eType.TRX40;
						}

						// The port is passed as both arguments of the add call matching the type.
						if (trxType == TrxParams.eType.TRX40) {
							mBasestation.AddTransceiver(port, port);
						} else if (trxType == TrxParams.eType.TRX45) {
							mBasestation.AddTransceiver45(port, port);
						} else if (trxType == TrxParams.eType.TRX50) {
							mBasestation.AddTransceiver50(port, port);
						}

						// Header
						if (!trxPortDetected) {
							// The delimiter goes before the first TRX of a run of consecutive
							// found ports; an empty port resets the run.
							trxPortDetected = true;
							Common.AppendStatusDelimiter();
						}
						Common.AppendStatus("TRX found on port:" + Conversion.Str(port + 1), false);
						// Passes the HWID, type byte and status already read, so ReadTRXparams
						// does not query them again.
						ReadTRXparams(u8Item, port, trxHWID, trxDtt, Conversions.ToString(swStatus));

						// mTrxParams[u8Item] is the entry ReadTRXparams just filled, because list
						// position and u8Item match.
						mConnectedTrx[port] = true;
						Common.AppendStatus("HWID = " + mTrxParams[u8Item].Hwid, false);
						Common.AppendStatus("SWID = " + mTrxParams[u8Item].Swid, false);
						Common.AppendStatus("TYPE = " + mTrxParams[u8Item].Type, false);
						Common.AppendStatus("SW STATUS = " + mTrxParams[u8Item].SwStatusAsString, false);
						Common.AppendStatusDelimiter();
						// One transceiver outside status 5 is enough for Connect to treat booting
						// as incomplete.
						if (mTrxParams[u8Item].SwStatus != 5) {
							mAllTrxBooted = false;
						}
						// set trx40 flag
						if (mTrxParams[u8Item].TypeAsEnum == TrxParams.eType.TRX40) {
							// One TRX40 is enough for Connect to choose the full download.
							mTrxBootNeeded = true;
						}
						// Add to collection
						u8Item += 1;
						// The port's checkbox and label are enabled and its checkbox is unchecked.
						My.MyProject.Forms.frmMain.cbTrx[port].Enabled = true;
						My.MyProject.Forms.frmMain.lblTrx[port].Enabled = true;
						// this overrides the calibrate trx checkbox state to unchecked
						My.MyProject.Forms.frmMain.cbTrx[port].Checked = false;

						// enable and uncheck the group checkbox
						if (port <= 7) {
							// Ports form groups of 8: port 10 falls into group 1, port 31 into
							// group 3.
							My.MyProject.Forms.frmMain.cbTrxGroup[0].Enabled = true;
							My.MyProject.Forms.frmMain.gbTrxGroup[0].Enabled = true;
							My.MyProject.Forms.frmMain.cbTrxGroup[0].Checked = false;
						} else if (port <= 15) {
							My.MyProject.Forms.frmMain.cbTrxGroup[1].Enabled = true;
							My.MyProject.Forms.frmMain.gbTrxGroup[1].Enabled = true;
							My.MyProject.Forms.frmMain.cbTrxGroup[1].Checked = false;
						} else if (port <= 23) {
							My.MyProject.Forms.frmMain.cbTrxGroup[2].Enabled = true;
							My.MyProject.Forms.frmMain.gbTrxGroup[2].Enabled = true;
							My.MyProject.Forms.frmMain.cbTrxGroup[2].Checked = false;
						} else if (port <= 31) {
							My.MyProject.Forms.frmMain.cbTrxGroup[3].Enabled = true;
							My.MyProject.Forms.frmMain.gbTrxGroup[3].Enabled = true;
							My.MyProject.Forms.frmMain.cbTrxGroup[3].Checked = false;
						}

					} else {
						// Port numbers in messages are 1-based.
						Common.AppendStatus("No TRX found on port:" + Conversion.Str(port + 1), false);
						mConnectedTrx[port] = false;
						trxPortDetected = false;
					}
					// Progress is (port + 1) / all: with 4 ports it shows 25, 50, 75, 100.
					Common.SetProgressValue((int)Round(((double)port + 1) / all * 100));
					My.MyProject.Forms.frmMain.StatusBar.Text = "Scanning for transceiver on port " + (port + 1).ToString() + "...";
                    if (My.MyProject.Forms.frmMain.exitReq) {
						return false;
					}
				}
				My.MyProject.Forms.frmMain.dgvTrx.Enabled = true;
				// Count number of connected trx
				if (mBasestation.Transceivers.Count <= 0) {
					// An empty base station is not a failure; the flags stay at their reset
					// values, so Connect skips booting.
					Common.AppendStatus("No TRX found...");
					return true;
				}
			} catch (Exception err) {
				// The grid is re-enabled, and the 1-based port where the error happened is
				// reported.
				My.MyProject.Forms.frmMain.dgvTrx.Enabled = true;
				Common.AppendStatus("Scan for TRX on port " + (port + 1).ToString() + ": " + err.Message);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Handler for ScanForTRXReceived. It expects the message to end in a two-digit port
		/// number: "...07" gives port 7, and progress 7 / (32 × 2) × 100 ≈ 10.9, shown as 11.
		/// </summary>
		private void TRXfound(string mess)
		{
			byte port = Conversions.ToByte(mess.Substring(mess.Length - 2));
			Common.SetProgressValue((int)Round(port / (mTrxPortCount * 2.0) * 100));
			Common.AppendStatus(mess, false);
			My.MyProject.Forms.frmMain.StatusBar.Text = "Scanning for transceiver on port " + port.ToString() + "...";
		}


		/// <summary>
		/// Downloads trxc3.hex to all transceivers through mBasestation.Transceivers.Commands,
		/// after a RAM test and fill over 0x8000–0xFB7F, then starts them with trxcGo. The start
		/// address read from the file is only shown in the status; trxcGo uses its own fixed
		/// address.
		/// </summary>
		private bool BootTRXC()
		{
			int startAddr = 0;
			Common.SetProgressValue(0);

			string filePath = Application.StartupPath + "\\Resources\\HexFiles\\trxc3.hex";

			try {
				Common.AppendStatusDelimiter();
				Common.AppendStatus("TRX RAM Test...");
				mBasestation.Transceivers.Commands.RamTest(0x8000, 0xFB7F);
				// increase timeout
				System.Threading.Thread.Sleep(1000);

				Common.AppendStatus("RAM Test complete", false);
				Common.AppendStatus("TRX fill mem...");
				mBasestation.Transceivers.Commands.FillMem(0x8000, 0xFB7F, 0);
				// increase timeout
				System.Threading.Thread.Sleep(1000);
				Common.AppendStatus("Fill mem complete", false);

				// One command in flight at a time during the download.
				mBasestation.CommandQueue.CommandDepth = 1;

				// Transfer hex file bytes
				int cnt = 0;
				Common.AppendStatusDelimiter();
				Common.AppendStatus("Booting transceivers...");
				ArrayList hexFile = Utility.ReadHexFile(filePath, ref startAddr);
				foreach (ArrayList line in hexFile) {
					// Sized to each line's data bytes, so no bytes from an earlier line remain.
					byte[] byteLine = new byte[line.Count - 1];
					for (int i = 0; i <= line.Count - 2; i++) {
						byteLine[i] = Conversions.ToByte(line[1 + i]);
					}
					int addr = Conversions.ToInteger(line[0]);
					try {
						// write to RAM
						mBasestation.Transceivers.Commands.WriteMem(TRX_MEM_TYPE.TRX_MEM_RAM, addr, byteLine);

						// set progress
						Common.SetProgressValue((int)Round(cnt / (double)hexFile.Count * 100));
						// Progress is taken before the increment, as in BootBS.
						cnt += 1;
						// Update Windows forms messages
						Application.DoEvents();
                        if (My.MyProject.Forms.frmMain.exitReq) {
                            return false;
                        }
					} catch (Exception err) {
						// A failing write on any line ends the boot at once with the progress bar
						// reset.
						Common.AppendStatus("Exception: " + err.Message, false);
						Common.AppendStatus("Boot failed!");
						Common.SetProgressValue(0);
						return false;
					}
				}
				mBasestation.CommandQueue.CommandDepth = 1;
				System.Threading.Thread.Sleep(1000);
				Common.AppendStatus("Download complete", true);
				Common.AppendStatus("Calculating checksum...", false);
				System.Threading.Thread.Sleep(1000);
				Common.AppendStatus("Application start address: " + Utility.ToWHex(startAddr), false);
				if (trxcGo() == false) {
					return false;
				}
				System.Threading.Thread.Sleep(2000);
			} catch (ApplicationException err) {
				// Only ApplicationException reaches this catch; the per-line writes have their
				// own.
				Common.AppendStatus("Exception: " + err.Message, false);
				Common.AppendStatus("Boot failed!");
				Common.SetProgressValue(0);
				return false;
			}
			Common.SetProgressValue(0);
			return true;
		}

		/// <summary>
		/// Broadcasts a go to address 0xFF with execution address 0x8000. The reply is not
		/// inspected, so only a thrown exception gives false.
		/// </summary>
		private bool trxcGo()
		{
			TRXGo trxGo = new TRXGo();
			try {
				trxGo.Address = 0xFF;
				trxGo.Broadcast = true;
				trxGo.ExecutionAddress = 0x8000;
				CommPackets.BSResponseFrame response = mBasestation.SendTrxCommand(trxGo);
				Common.AppendStatusDelimiter();
				Common.AppendStatus("Sending TRXC go command...", false);
			} catch (Exception err) {
				Common.AppendStatus("Exception: " + err.Message, false);
				return false;
			}
			return true;
		}

		/// <summary>
		/// The mask is stored in the shared mTxMask before sending, so it stays set even when the
		/// base station rejects it; a non-zero exception code throws with that code. There is a 100
		/// ms pause after every send.
		/// </summary>
		public void SetTxMask(BitArray _mask)
		{
			if (mTxMask == null) {
				mTxMask = new InfraStructureCmdRsp.BSIrTxMask();
			}
			mTxMask.Enable = _mask;
			CommPackets.BSResponseFrame rsp = mBasestation.SendCommand(mTxMask);
			System.Threading.Thread.Sleep(100);
			if (rsp.Exception != 0) {
				throw new System.Exception("Set TX mask exception: " + Conversions.ToString(rsp.Exception));
			}
		}


		/// <summary>
		/// Returns the mask from the last SetTxMask call, which must have run first.
		/// </summary>
		public BitArray GetTxMask()
		{
			return mTxMask.Enable;
		}

		public void CalibrateTrx(bool[] selected)
		{
			// mBasestation is a property and cannot be passed by ref, so a local copy is passed
			// and whatever the job leaves in it is stored back.
			BaseStation bs = mBasestation;
			Calibrate calibrate = new Calibrate(ref bs, ref mTxMask, selected);
			mBasestation = bs;
			mTrxCalibrate = calibrate;
			mTrxCalibrate.Run();
		}

		/// <summary>
		/// Requires CalibrateTrx to have run first.
		/// </summary>
		public void CancelTrxCalibration()
		{
			mTrxCalibrate.Cancel();
		}


		public void RunFAT(int cnt, BitArray mask)
		{
			// The mask is sent before the test is built, so a rejected mask throws before any test
			// starts.
			SetTxMask(mask);
			BaseStation bs = mBasestation;
			FalseAckTest fat = new FalseAckTest(ref bs, mask);
			mBasestation = bs;
			mFAT = fat;
			mFAT.Run(cnt);
		}

		public void CancelFAT()
		{
			mFAT.Cancel();
		}


		public void RunIRLT(BitArray mask, int delay, string[] plIds, int plCount)
		{
			SetTxMask(mask);
			// Do not use plIds at the moment
			mIRLT = new IrLinkTestRelease(modIRLT.mTestLabels);

			// The job works on the BaseStation current at this moment.
			mIRLT.BS = this.mBasestation;
			mIRLT.TxMask = mask;
			// index for combobox item ms 0,75,150,250,500,1000
			switch (delay) {
				// delay is a combobox index: 3 gives 250. Any index outside 0–5 throws after mIRLT
				// has already been replaced.
				case 0:
					mIRLT.FrameDelay = 0;
					break;
				case 1:
					mIRLT.FrameDelay = 75;
					break;
				case 2:
					mIRLT.FrameDelay = 150;
					break;
				case 3:
					mIRLT.FrameDelay = 250;
					break;
				case 4:
					mIRLT.FrameDelay = 500;
					break;
				case 5:
					mIRLT.FrameDelay = 1000;
					break;
				default:
					throw new Exception("Invalid IRLT delay!");
			}
			// Starts the newly built job; mIRLT keeps it so CancelIRLT and the setters below can
			// reach it.
			mIRLT.Run();
		}

		public void CancelIRLT()
		{
			mIRLT.Cancel();
		}

		public void StartFwUpgrade(FwUpgrade.eTarget target, string file)
		{
			// Same copy-and-store-back pattern as CalibrateTrx.
			BaseStation bs = mBasestation;
			FwUpgrade upgrade = new FwUpgrade(ref bs, target, file);
			mBasestation = bs;
			mFwUpgrade = upgrade;
			mFwUpgrade.Run();
		}

		public void CancelFwUpgrade()
		{
			mFwUpgrade.Cancel();
		}

		public void SetIRLTFrameDelay(int value)
		{
			// Ignored until an IRLT job exists; an invalid index throws only when one does.
			if (!(mIRLT == null)) {
				// index for combobox item ms 0,75,150,250,500,1000
				switch (value) {
					// Same index-to-delay table as RunIRLT.
					case 0:
						mIRLT.FrameDelay = 0;
						break;
					case 1:
						mIRLT.FrameDelay = 75;
						break;
					case 2:
						mIRLT.FrameDelay = 150;
						break;
					case 3:
						mIRLT.FrameDelay = 250;
						break;
					case 4:
						mIRLT.FrameDelay = 500;
						break;
					case 5:
						mIRLT.FrameDelay = 1000;
						break;
					default:
						throw new Exception("Invalid IRLT delay!");
				}
			}
		}

		/// <summary>
		/// Changed on the running IRLT job only; ignored when none exists.
		/// </summary>
		public void ChangeIRLTShowAck(bool value)
		{
			if (!(mIRLT == null)) {
				mIRLT.ShowAckStrength = value;
			}
		}

		/// <summary>
		/// For each selected port it finds the transceiver's list position, whose mTrxParams entry
		/// gives the type. Unselected ports get index 0 and TRX40. selected must have at least 32
		/// entries.
		/// </summary>
		public void RunTrxLedToggle(bool[] selected)
		{
			byte[] index = new byte[32];
			TrxParams.eType[] type = new TrxParams.eType[32];

			for (int i = 0; i <= 31; i++) {
				if (selected[i]) {
					// The lookup goes through Common.mInfra rather than this instance.
					for (int j = 0; j <= Common.mInfra.mBasestation.Transceivers.Count - 1; j++) {
						if (Common.mInfra.mBasestation.Transceivers[j].Port == i) {
							index[i] = (byte)j;
							break;
						}
					}
					type[i] = mTrxParams[index[i]].TypeAsEnum;
				} else {
					index[i] = 0;
					type[i] = TrxParams.eType.TRX40;
				}
			}

			// Same copy-and-store-back pattern as CalibrateTrx.
			BaseStation bs = mBasestation;
			TrxLedToggle ledToggle = new TrxLedToggle(ref bs, selected, index, type);
			mBasestation = bs;
			mTrxLedToggle = ledToggle;
			mTrxLedToggle.Run();
		}

		public void CancelTrxLedToggle()
		{
			mTrxLedToggle.Cancel();
		}


		/// <summary>
		/// Rebuilds mTrxParams[index] for one transceiver and shows it in the grid. When port is
		/// given, index is replaced by the list position whose Port matches; if none matches, the
		/// index passed in is kept. hwid and status, when supplied, are used instead of reading
		/// them from the device. Any exception is rethrown with its message only.
		/// </summary>
		public void ReadTRXparams(int index, int port = -1, string hwid = null, byte type = 0, string status = null)
		{
			try {
				// try to find where port == Port
				if (port != -1) {
					for (int i = 0; i <= Common.mInfra.mBasestation.Transceivers.Count - 1; i++) {
						if (Common.mInfra.mBasestation.Transceivers[i].Port == port) {
							index = i;
							break;
						}
					}
				}

				// The old entry is dropped and a fresh TrxParams built, so no value from a
				// previous read survives.
				if (mTrxParams[index] != null) {
					mTrxParams[index] = null;
				}

				InfraStructureComponent.Transceiver trx = mBasestation.Transceivers[index];
				mTrxParams[index] = new TrxParams(trx.Port);
				if (string.IsNullOrEmpty(hwid)) {
					Common.AppendStatus("Reading TRX parameters on port " + Conversions.ToString(mTrxParams[index].Port + 1) + "...");
					// Read from the device only when the caller did not supply a HWID.
					mTrxParams[index].Hwid = trx.Parameters.HwID;
				} else {
					mTrxParams[index].Hwid = hwid;
				}
				mTrxParams[index].Swid = trx.Parameters.SwID;
				// The type string is looked up through the Parameters indexer, keyed by the HWID.
				mTrxParams[index].Type = trx.Parameters[mTrxParams[index].Hwid];
				mTrxParams[index].HwStatus = trx.Parameters.HwStatus;
				if (string.IsNullOrEmpty(status)) {
					mTrxParams[index].SwStatus = trx.Parameters.Status;
				} else {
					mTrxParams[index].SwStatus = Conversions.ToByte(status);
				}

				// ir and wakeup cannot be read for trx that cannot be booted
				if (mTrxParams[index].SwStatus == 5) {
					// The full parameter set is read only for status 5. TRX50 also gets its extra
					// values, falling back to zero and false when those reads throw.
					mTrxParams[index].IrLedStatus = trx.Parameters.LedChain;
					mTrxParams[index].CableDelay = trx.Parameters.Delay;
					mTrxParams[index].Threshold = trx.Parameters.Thresh;
					mTrxParams[index].Multiplier = trx.Parameters.TrshMult;
					mTrxParams[index].IqOffset = trx.Parameters.IqOffset;
					if (mTrxParams[index].TypeAsEnum == TrxParams.eType.TRX50) {
						InfraStructureComponent.Transceiver50 Trx50 = (InfraStructureComponent.Transceiver50)trx;
						try {
							mTrxParams[index].Noise = Trx50.Parameters.Noise;
							mTrxParams[index].SNRMult = Trx50.Parameters.SNRMult;
							mTrxParams[index].C3Mode = Trx50.Parameters.C3Mode;
							mTrxParams[index].OldDmMode = Trx50.Parameters.OldDMMode;
						} catch (Exception e) {
							mTrxParams[index].Noise = 0;
							mTrxParams[index].SNRMult = 0;
							mTrxParams[index].C3Mode = false;
							mTrxParams[index].OldDmMode = false;
						}
					} else {
						mTrxParams[index].Noise = 0;
						mTrxParams[index].SNRMult = 0;
						mTrxParams[index].C3Mode = false;
						mTrxParams[index].OldDmMode = false;
					}
				} else {
					// For other statuses the device is not read: the IR LED status is set to 2 and
					// the numeric fields to 0, and IqOffsetNa is set in place of IqOffset.
					mTrxParams[index].IrLedStatus = 2;
					// unknown
					mTrxParams[index].CableDelay = 0;
					mTrxParams[index].Threshold = 0;
					mTrxParams[index].Multiplier = 0;
					mTrxParams[index].IqOffsetNa = 0;
					// unknown
				}

				// Add table row
				int port2 = mTrxParams[index].Port + 1;
				string hwidAsString = mTrxParams[index].Hwid;
				string swidAsString = mTrxParams[index].Swid;
				string irLedStatusAsString = mTrxParams[index].IrLedStatusAsString;
				object cableDelay = mTrxParams[index].CableDelay;
				string thresholdAsString = mTrxParams[index].ThresholdAsString;
				string multiplierAsString = mTrxParams[index].MultiplierAsString;
				string iqOffsetAsString = mTrxParams[index].IqOffsetAsString;
				string c3ModeAsString = mTrxParams[index].C3ModeAsString;
				string oldDmModeAsString = mTrxParams[index].OldDmModeAsString;
				string noiseAsString = mTrxParams[index].NoiseAsString;
				string SNRMultAsString = mTrxParams[index].SNRMultAsString;
				string hwStatusAsString = mTrxParams[index].HwStatusAsString;
				string SwStatusAsString = mTrxParams[index].SwStatusAsString;
				string typeAsString = mTrxParams[index].Type;
				string txtDetails = "Details";

				// 16 values in grid column order; the last column holds the fixed "Details" text.
				object[] row = {
					port2,
					hwidAsString,
					swidAsString,
					irLedStatusAsString,
					cableDelay,
					thresholdAsString,
					multiplierAsString,
					iqOffsetAsString,
					c3ModeAsString,
					oldDmModeAsString,
					noiseAsString,
					SNRMultAsString,
					hwStatusAsString,
					SwStatusAsString,
					typeAsString,
					txtDetails
				};

				int rowIndex = 0;
				bool enableSave;
				// The grid's enabled state is saved, the grid is disabled while cells are written,
				// and the state is restored at the end; during a scan it stays disabled.
				if (My.MyProject.Forms.frmMain.dgvTrx.Enabled == true) {
					My.MyProject.Forms.frmMain.dgvTrx.Enabled = false;
					enableSave = true;
				} else {
					enableSave = false;
				}

				// Update TrxParams
				if (My.MyProject.Forms.frmMain.dgvTrx.Rows.Count > index) {
					// Looks for the row whose column 0 equals port + 1. If none matches, rowIndex
					// stays 0. Only columns 0–14 are rewritten, so the Details cell keeps its
					// value.
					for (int i = 0; i <= My.MyProject.Forms.frmMain.dgvTrx.Rows.Count - 1; i++) {
						if (Operators.ConditionalCompareObjectEqual(My.MyProject.Forms.frmMain.dgvTrx.Rows[i].Cells[0].Value, port + 1, false)) {
							rowIndex = i;
							break;
						}
					}

					My.MyProject.Forms.frmMain.dgvTrx[0, rowIndex].Value = row[0];
					My.MyProject.Forms.frmMain.dgvTrx[1, rowIndex].Value = row[1];
					My.MyProject.Forms.frmMain.dgvTrx[2, rowIndex].Value = row[2];
					My.MyProject.Forms.frmMain.dgvTrx[3, rowIndex].Value = row[3];
					My.MyProject.Forms.frmMain.dgvTrx[4, rowIndex].Value = row[4];
					My.MyProject.Forms.frmMain.dgvTrx[5, rowIndex].Value = row[5];
					My.MyProject.Forms.frmMain.dgvTrx[6, rowIndex].Value = row[6];
					My.MyProject.Forms.frmMain.dgvTrx[7, rowIndex].Value = row[7];
					My.MyProject.Forms.frmMain.dgvTrx[8, rowIndex].Value = row[8];
					My.MyProject.Forms.frmMain.dgvTrx[9, rowIndex].Value = row[9];
					My.MyProject.Forms.frmMain.dgvTrx[10, rowIndex].Value = row[10];
					My.MyProject.Forms.frmMain.dgvTrx[11, rowIndex].Value = row[11];
					My.MyProject.Forms.frmMain.dgvTrx[12, rowIndex].Value = row[12];
					My.MyProject.Forms.frmMain.dgvTrx[13, rowIndex].Value = row[13];
					My.MyProject.Forms.frmMain.dgvTrx[14, rowIndex].Value = row[14];
				// Add new TrxParams
				} else {
					// A new row's index is the row count before Add.
					rowIndex = My.MyProject.Forms.frmMain.dgvTrx.RowCount;
					My.MyProject.Forms.frmMain.dgvTrx.Rows.Add(row);
				}

				// Assigning cell colors according to parameter state (remove #RS4)
				// HW-ID 
				if (mTrxParams[index].HwidState == TrxParams.eTRX_PARAM_STATE.WARNING) {
					// Each checked cell is colored orange for WARNING, red for FAULTY and the
					// window color otherwise; columns 5–11 are left uncolored.
					My.MyProject.Forms.frmMain.dgvTrx[1, rowIndex].Style.BackColor = System.Drawing.Color.Orange;
				} else if (mTrxParams[index].HwidState == TrxParams.eTRX_PARAM_STATE.FAULTY) {
					My.MyProject.Forms.frmMain.dgvTrx[1, rowIndex].Style.BackColor = System.Drawing.Color.Red;
				} else {
					My.MyProject.Forms.frmMain.dgvTrx[1, rowIndex].Style.BackColor = System.Drawing.SystemColors.Window;
				}

				// SW-ID
				if (mTrxParams[index].SwidState == TrxParams.eTRX_PARAM_STATE.WARNING) {
					My.MyProject.Forms.frmMain.dgvTrx[2, rowIndex].Style.BackColor = System.Drawing.Color.Orange;
				} else if (mTrxParams[index].SwidState == TrxParams.eTRX_PARAM_STATE.FAULTY) {
					My.MyProject.Forms.frmMain.dgvTrx[2, rowIndex].Style.BackColor = System.Drawing.Color.Red;
				} else {
					My.MyProject.Forms.frmMain.dgvTrx[2, rowIndex].Style.BackColor = System.Drawing.SystemColors.Window;
				}

				// IR Led Status
				if (mTrxParams[index].IrLedStatusState == TrxParams.eTRX_PARAM_STATE.WARNING) {
					My.MyProject.Forms.frmMain.dgvTrx[3, rowIndex].Style.BackColor = System.Drawing.Color.Orange;
				} else if (mTrxParams[index].IrLedStatusState == TrxParams.eTRX_PARAM_STATE.FAULTY) {
					My.MyProject.Forms.frmMain.dgvTrx[3, rowIndex].Style.BackColor = System.Drawing.Color.Red;
				} else {
					My.MyProject.Forms.frmMain.dgvTrx[3, rowIndex].Style.BackColor = System.Drawing.SystemColors.Window;
				}

				// Cabe Delay
				if (mTrxParams[index].CableDelayState == TrxParams.eTRX_PARAM_STATE.WARNING) {
					My.MyProject.Forms.frmMain.dgvTrx[4, rowIndex].Style.BackColor = System.Drawing.Color.Orange;
				} else if (mTrxParams[index].CableDelayState == TrxParams.eTRX_PARAM_STATE.FAULTY) {
					My.MyProject.Forms.frmMain.dgvTrx[4, rowIndex].Style.BackColor = System.Drawing.Color.Red;
				} else {
					My.MyProject.Forms.frmMain.dgvTrx[4, rowIndex].Style.BackColor = System.Drawing.SystemColors.Window;
				}

				// Hw Status
				if (mTrxParams[index].HwStatusState == TrxParams.eTRX_PARAM_STATE.WARNING) {
					My.MyProject.Forms.frmMain.dgvTrx[12, rowIndex].Style.BackColor = System.Drawing.Color.Orange;
				} else if (mTrxParams[index].HwStatusState == TrxParams.eTRX_PARAM_STATE.FAULTY) {
					My.MyProject.Forms.frmMain.dgvTrx[12, rowIndex].Style.BackColor = System.Drawing.Color.Red;
				} else {
					My.MyProject.Forms.frmMain.dgvTrx[12, rowIndex].Style.BackColor = System.Drawing.SystemColors.Window;
				}

				// Sw Status
				if (mTrxParams[index].SwStatusState == TrxParams.eTRX_PARAM_STATE.WARNING) {
					My.MyProject.Forms.frmMain.dgvTrx[13, rowIndex].Style.BackColor = System.Drawing.Color.Orange;
				} else if (mTrxParams[index].SwStatusState == TrxParams.eTRX_PARAM_STATE.FAULTY) {
					My.MyProject.Forms.frmMain.dgvTrx[13, rowIndex].Style.BackColor = System.Drawing.Color.Red;
				} else {
					My.MyProject.Forms.frmMain.dgvTrx[13, rowIndex].Style.BackColor = System.Drawing.SystemColors.Window;
				}

				// Type
				if (mTrxParams[index].TypeState == TrxParams.eTRX_PARAM_STATE.WARNING) {
					My.MyProject.Forms.frmMain.dgvTrx[14, rowIndex].Style.BackColor = System.Drawing.Color.Orange;
				} else if (mTrxParams[index].TypeState == TrxParams.eTRX_PARAM_STATE.FAULTY) {
					My.MyProject.Forms.frmMain.dgvTrx[14, rowIndex].Style.BackColor = System.Drawing.Color.Red;
				} else {
					My.MyProject.Forms.frmMain.dgvTrx[14, rowIndex].Style.BackColor = System.Drawing.SystemColors.Window;
				}

				// Port
				if (mTrxParams[index].TrxState == TrxParams.eTRX_PARAM_STATE.WARNING) {
					My.MyProject.Forms.frmMain.dgvTrx[0, rowIndex].Style.BackColor = System.Drawing.Color.Orange;
				} else if (mTrxParams[index].TrxState == TrxParams.eTRX_PARAM_STATE.FAULTY) {
					My.MyProject.Forms.frmMain.dgvTrx[0, rowIndex].Style.BackColor = System.Drawing.Color.Red;
				} else {
					My.MyProject.Forms.frmMain.dgvTrx[0, rowIndex].Style.BackColor = System.Drawing.SystemColors.Window;
				}

				// Set current cell so the new row shows up in the view
				My.MyProject.Forms.frmMain.dgvTrx.CurrentCell = My.MyProject.Forms.frmMain.dgvTrx.Rows[rowIndex].Cells[0];

				// Puts back the enabled state saved above.
				My.MyProject.Forms.frmMain.dgvTrx.Enabled = enableSave;
			} catch (Exception err) {
				// Callers such as ScanForTrx get a plain Exception with the original message; the
				// original type and stack trace are not kept.
				throw new Exception(err.Message);
			}
		}

	}
}
