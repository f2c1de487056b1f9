/*
 * Handles the main form's test, connection and firmware tab: it starts and cancels transceiver
 * tests, builds and tears down the base-station connection, picks grid column presets and runs the
 * IP registration countdown. The shared state is the static Common.mInfra connection object and
 * the Common.mStatus value. Every test or upgrade action first calls CheckConnection. Each start
 * button's own text acts as its state: the handler reads the text to choose between start, cancel
 * calibration and stop, then rewrites it. Connect, Disconnect and Reboot replace or null
 * Common.mInfra, and Reboot chains a reset, a timed wait and Connect(false), which keeps the
 * existing log and report.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace RENRIREN
{
	public partial class frmMain : Form
	{

		/// <summary>
		/// Toggles on its own text: "Toggle transceiver LED" starts toggling and relabels the
		/// button, and any other text stops the running toggle.
		/// </summary>
		private void bntLEDtoggle_Click(System.Object sender, EventArgs e)
		{
			// CheckConnection returns false and switches the UI to its disconnected state when
			// mInfra is missing or reports itself disconnected, so nothing below runs.
			if (CheckConnection()) {
				if (string.Compare(bntLEDtoggle.Text, "Toggle transceiver LED") == 0) {
					bntLEDtoggle.Text = "Stop LED toggle";
					// The status is set before the toggle starts so that testTimeoutTimer_Tick and
					// Disconnect(string) can tell that an LED toggle is the running job.
					Common.mStatus = Common.App_Status.TRXLEDTOGGLE_RUNNING;
					modLED.StartLEDtoggleTRX();
				} else {
					Common.AppendStatus("Stopping LED toggle...", true);
					modLED.StopLEDtoggleTRX();
				}
			}
		}

		/// <summary>
		/// Three-way on the button text: "Start test" starts a calibration that leads into the
		/// false ACK test, "Cancel calibration" aborts that calibration, and any other text means
		/// the test itself is running and is stopped.
		/// </summary>
		private void btnFalseAckTest_Click(System.Object sender, EventArgs e)
		{
			if (CheckConnection()) {
				if (string.Compare(btnFalseAckTest.Text, "Start test") == 0) {
					// Results from an earlier run are cleared only on a fresh start, not on
					// cancel.
					lvFAT.Items.Clear();
					// This status marks the calibration as the first phase of a false ACK test, as
					// opposed to the IR link test's calibration status.
					Common.mStatus = Common.App_Status.FAT_AUTOCALIBRATION_RUNNING;
					btnFalseAckTest.Text = "Cancel calibration";
					modCAL.CalibrateTRX();
				//Pausing before continuation of test is done in CalibrateTRX
				} else if (string.Compare(btnFalseAckTest.Text, "Cancel calibration") == 0) {
					Common.AppendStatus("Cancelling false ACK test...", true);
					modCAL.StopTrxCalibration();
				} else {
					Common.AppendStatus("Cancelling false ACK test...", true);
					modFAT.StopFalseAckTest();
				}
			}
		}
		/// <summary>
		/// Uses the same text-driven three-way scheme as the false ACK button, with the IR link
		/// test in place of the false ACK test.
		/// </summary>
		private void btnIrLinkTest_Rel_Click(System.Object sender, EventArgs e)
		{
			if (CheckConnection()) {
				if (string.Compare(btnIrLinkTest_Rel.Text, "Start test") == 0) {
					//Disable edit labels button while test is running if i-ring link is E5
					if (IRLTE5ToolStripMenuItem.Checked) {
						btnEditTestLabels.Enabled = false;
					}
					Common.mStatus = Common.App_Status.IRLT_AUTOCALIBRATION_RUNNING;
					btnIrLinkTest_Rel.Text = "Cancel calibration";
					modCAL.CalibrateTRX();
				//Pausing before contunuation of test is done in CalibrateTRX
				} else if (string.Compare(btnIrLinkTest_Rel.Text, "Cancel calibration") == 0) {
					Common.AppendStatus("Cancelling IR link test...", true);
					modCAL.StopTrxCalibration();
				} else {
					Common.AppendStatus("Stopping IR link test...", true);
					modIRLT.StopIrLinkTest();
				}
			}
		}

		/// <summary>
		/// Resyncs the UI on tab change. The log tab scrolls to its end, the progress and status
		/// bar reset when idle, and the IP registration tab may show a grid IP in the connection
		/// box until the user leaves it.
		/// </summary>
		private void tabTrxAndConn_SelectedIndexChanged(System.Object sender, EventArgs e)
		{
			if (tabTrxAndConn.SelectedIndex == (int)TABS.LOG && txtConnectionStatus.Text.Length > 0) {
				// A zero-length selection at the last character moves the caret there so
				// ScrollToCaret shows the newest line; the Length check avoids an index of -1 on
				// an empty log.
				txtConnectionStatus.Select(txtConnectionStatus.Text.Length - 1, 0);
				txtConnectionStatus.ScrollToCaret();
			}
			if (Common.mStatus == Common.App_Status.READY) {
				Common.SetProgressValue(0, 100);
				StatusBar.Text = "";
			}
			if (tabTrxAndConn.SelectedIndex == (int)TABS.IPREG) {
				// Remembers the typed connection before an IP from the grid may overwrite it, so
				// that leaving the tab can put it back.
				mCurrentConnection = cbBsConnection.Text;
				if (!(dgvIpReg.CurrentCell == null)) {
					if (dgvIpReg.CurrentCell.ColumnIndex == (int)IpReg.COL.IPADDR) {
						CopyIpRegIpToBsConn();
					} else {
						cbBsConnection.Text = mCurrentConnection;
					}
				}
			} else {
				cbBsConnection.Text = mCurrentConnection;
				dgvIpReg.ClearSelection();
			}
		}
		private void dgvTrx_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			try {
				//Display details for selected TRX (just once per TRX)
				if (Common.mStatus == Common.App_Status.READY && e.ColumnIndex == dgvTrx.Columns.Count - 1) {
					if (!(mTrxDetails == null)) {
						mTrxDetails = null;
					}
					// A new details dialog is created for every click.
					mTrxDetails = new frmTrxDetails();
					// The first cell holds the 1-based transceiver number, while mSelectedTrx is
					// 0-based. For example, a row showing 5 selects index 4. A non-numeric cell
					// throws and is logged by the catch below.
					Common.mSelectedTrx = Convert.ToInt32(dgvTrx.Rows[e.RowIndex].Cells[0].Value) - 1;
					// ShowDialog is modal, so the status bar is cleared only after the details
					// window closes.
					mTrxDetails.ShowDialog(this);
					StatusBar.Text = "";
				}
			} catch (Exception ex) {
				Common.AppendStatus("TRX details exception: " + ex.Message, true);
			}
		}
		/// <summary>
		/// Each preset handler unchecks the other three radio buttons by hand and sets every grid
		/// column's visibility by fixed index, so reordering the grid's columns changes what each
		/// preset shows.
		/// </summary>
		private void rbGeneral_CheckedChanged(object sender, EventArgs e)
		{
			if (rbGeneral.Checked) {
				// Unchecking the other buttons fires their handlers, but each handler acts only
				// when its own button is checked.
				rbThresholds.Checked = false;
				rbTRX50Params.Checked = false;
				rbAll.Checked = false;
				dgvTrx.Columns[0].Visible = true;
				//TRX
				dgvTrx.Columns[1].Visible = true;
				//Connected
				dgvTrx.Columns[2].Visible = true;
				//Ver
				dgvTrx.Columns[3].Visible = true;
				//Ampl
				dgvTrx.Columns[4].Visible = true;
				//State
				dgvTrx.Columns[5].Visible = false;
				//SyncTh
				dgvTrx.Columns[6].Visible = false;
				//FSKth
				dgvTrx.Columns[7].Visible = false;
				//UARTth
				dgvTrx.Columns[8].Visible = false;
				//Tctrl
				dgvTrx.Columns[9].Visible = false;
				//Tmod
				dgvTrx.Columns[10].Visible = false;
				//Tpwr
				dgvTrx.Columns[11].Visible = false;
				//Tambient
				dgvTrx.Columns[12].Visible = false;
				//Vin
				dgvTrx.Columns[13].Visible = false;
				//GPO
				dgvTrx.Columns[14].Visible = true;
				//Serial
				dgvTrx.Columns[15].Visible = true;
			}
		}
		/// <summary>
		/// The thresholds preset keeps the first two columns and the last two, and shows columns 5
		/// to 7.
		/// </summary>
		private void rbThresholds_CheckedChanged(object sender, EventArgs e)
		{
			if (rbThresholds.Checked) {
				rbGeneral.Checked = false;
				rbTRX50Params.Checked = false;
				rbAll.Checked = false;
				dgvTrx.Columns[0].Visible = true;
				//TRX
				dgvTrx.Columns[1].Visible = true;
				//Connected
				dgvTrx.Columns[2].Visible = false;
				//Ver
				dgvTrx.Columns[3].Visible = false;
				//Ampl
				dgvTrx.Columns[4].Visible = false;
				//State
				dgvTrx.Columns[5].Visible = true;
				//SyncTh
				dgvTrx.Columns[6].Visible = true;
				//FSKth
				dgvTrx.Columns[7].Visible = true;
				//UARTth
				dgvTrx.Columns[8].Visible = false;
				//Tctrl
				dgvTrx.Columns[9].Visible = false;
				//Tmod
				dgvTrx.Columns[10].Visible = false;
				//Tpwr
				dgvTrx.Columns[11].Visible = false;
				//Tambient
				dgvTrx.Columns[12].Visible = false;
				//Vin
				dgvTrx.Columns[13].Visible = false;
				//GPO
				dgvTrx.Columns[14].Visible = true;
				//Serial
				dgvTrx.Columns[15].Visible = true;
			}
		}
		/// <summary>
		/// The parameters preset keeps the first two columns and the last two, and shows columns 8
		/// to 11.
		/// </summary>
		private void rbTRX50Params_CheckedChanged(object sender, EventArgs e)
		{
			if (rbTRX50Params.Checked) {
				rbGeneral.Checked = false;
				rbThresholds.Checked = false;
				rbAll.Checked = false;
				dgvTrx.Columns[0].Visible = true;
				//TRX
				dgvTrx.Columns[1].Visible = true;
				//Connected
				dgvTrx.Columns[2].Visible = false;
				//Ver
				dgvTrx.Columns[3].Visible = false;
				//Ampl
				dgvTrx.Columns[4].Visible = false;
				//State
				dgvTrx.Columns[5].Visible = false;
				//SyncTh
				dgvTrx.Columns[6].Visible = false;
				//FSKth
				dgvTrx.Columns[7].Visible = false;
				//UARTth
				dgvTrx.Columns[8].Visible = true;
				//Tctrl
				dgvTrx.Columns[9].Visible = true;
				//Tmod
				dgvTrx.Columns[10].Visible = true;
				//Tpwr
				dgvTrx.Columns[11].Visible = true;
				//Tambient
				dgvTrx.Columns[12].Visible = false;
				//Vin
				dgvTrx.Columns[13].Visible = false;
				//GPO
				dgvTrx.Columns[14].Visible = true;
				//Serial
				dgvTrx.Columns[15].Visible = true;
			}
		}
		private void rbAll_CheckedChanged(object sender, EventArgs e)
		{
			if (rbAll.Checked) {
				rbGeneral.Checked = false;
				rbThresholds.Checked = false;
				rbTRX50Params.Checked = false;
				// Starts at index 1, so column 0 keeps whatever visibility it had; every other
				// preset sets it visible.
				for (int I = 1; I <= dgvTrx.Columns.Count - 1; I++) {
					dgvTrx.Columns[I].Visible = true;
				}
			}
		}
		/// <summary>
		/// Fires at most once per arming because it disables itself first. It then asks mInfra to
		/// cancel whichever test mStatus names; any other status only stops the timer.
		/// </summary>
		private void testTimeoutTimer_Tick(System.Object sender, EventArgs e)
		{
			testTimeoutTimer.Enabled = false;
			if (Common.mStatus == Common.App_Status.IRLT_RUNNING) {
				Common.mInfra.CancelIRLT();
			} else if (Common.mStatus == Common.App_Status.FAT_RUNNING) {
				Common.mInfra.CancelFAT();
			} else if (Common.mStatus == Common.App_Status.TRXLEDTOGGLE_RUNNING) {
				Common.mInfra.CancelTrxLedToggle();
			}
		}
		private void exitTimer_Tick(System.Object sender, EventArgs e)
		{
			// The timer-driven exit and the exit button both close the form the same way.
			Close();
		}
		private void bntExit_Click(System.Object sender, EventArgs e)
		{
			Close();
		}
		private void trackBarIRLTspeed_ValueChanged(System.Object sender, EventArgs e)
		{
			// Without a connection the slider value is not sent. The raw trackbar value goes
			// straight to the IR link test frame delay.
			if (!(Common.mInfra == null)) {
				Common.mInfra.SetIRLTFrameDelay(trackBarIRLTspeed.Value);
			}
		}
		private void ShowACKStrengthToolStripMenuItem_Click(System.Object sender, EventArgs e)
		{
			if (!(Common.mInfra == null)) {
				// Both the menu item and the checkbox feed the same show-ACK setting, and neither
				// handler updates the other control.
				Common.mInfra.ChangeIRLTShowAck(ShowACKStrengthToolStripMenuItem.Checked);
			}
		}
		private void cbIrltAckStrenght_CheckedChanged(System.Object sender, EventArgs e)
		{
			if (!(Common.mInfra == null)) {
				Common.mInfra.ChangeIRLTShowAck(cbIrltAckStrenght.Checked);
			}
		}

		/// <summary>
		/// Sets up the base-station connection from the connection box, either a serial port name
		/// starting with "COM" or an IP address. clear=false is used by Reboot to reconnect without
		/// wiping the false ACK results, the log or the report.
		/// </summary>
		private void Connect(bool clear = true)
		{
			// Holds the index of the last enabled transceiver checkbox, so a single transceiver
			// can be pre-checked after the scan.
			int selectedTrxAddr = 0;
			try {
				Common.DisableControls();
				if (clear) {
					txtFATacksRec.Text = "0";
					txtFATframesSent.Text = "0";
					lvFAT.Items.Clear();
					Common.SetProgressValue(0, 100);
				}
				mCurrentConnection = cbBsConnection.Text;
				string Port = cbBsConnection.Text;
				// Text shorter than four characters cannot be a "COMn" name, and is rejected by an
				// exception that ends in the catch below.
				if (Port.Length < 4) {
					throw new Exception("Invalid IP address.");
				}
				if (string.Compare(Port.Substring(0, 3), "COM") != 0) {
					// A trailing ":950" port suffix is stripped along with its colon (four
					// characters), and the box is updated to show the stripped address.
					if (Port.EndsWith(":950")) {
						Port = Port.Substring(0, Port.Length - 4);
						cbBsConnection.Text = Port;
					}
					// Used only as validation: an unparsable address throws a FormatException,
					// which lands in the catch, and the parsed value is discarded.
					IPAddress.Parse(Port);
					My.MySettingsProperty.Settings.IPAddress = Port;
				}
				// The entered port or address is saved before any connection attempt, so it is
				// remembered even when connecting fails.
				My.MySettingsProperty.Settings.DefaultCom = Port;
				My.MySettingsProperty.Settings.Save();
				//Log and Report
				if (clear) {
					txtConnectionStatus.Clear();
					// A fresh connection log and report are created only on a clearing connect; a
					// reconnect after Reboot keeps adding to the old ones.
					Common.mConnLog = null;
					Common.mConnLog = new ConnectionLog();
					if (!(Common.mReport == null)) {
						Common.mReport = null;
					}
					Common.mReport = new Report(DateTime.Now);
				}
				//Scan infrastructure and read hardware and software version, serial number, board type etc
				Common.mInfra = new Infrastructure();
				// Connect(port) returning false and an exception both drop the new infrastructure
				// object and put the UI in its disconnected state.
				if (Common.mInfra.Connect(Port)) {
					Common.AppendStatusDelimiter();
					Common.AppendStatus("Infrastructure scan completed...", true);
					Common.SetConnectedState();
					PPM4ToolStripMenuItem.Checked = true;
					//Display settings
					int trxUsed = 0;
					// The port list is "All" followed by the 1-based numbers of the enabled
					// transceiver checkboxes among indices 0 to 31. For example, enabled indices 2
					// and 7 give "All", 3 and 8.
					cbTrxPort.Items.Add("All");
					for (int cnt = 0; cnt <= 31; cnt++) {
						if (cbTrx[cnt].Enabled) {
							cbTrxPort.Items.Add(cnt + 1);
							trxUsed += 1;
							selectedTrxAddr = cnt;
						}
					}
					cbTrxPort.SelectedIndex = 0;
					// With exactly one transceiver present it is pre-checked, so SetTxMask has a
					// selection without user action.
					if (trxUsed == 1) {
						cbTrx[selectedTrxAddr].Checked = true;
					}
				} else {
					if (!(Common.mInfra == null)) {
						Common.mInfra.Disconnect();
						Common.mInfra = null;
					}
					Common.SetDisconnectedState();
				}
			} catch (Exception ex) {
				if (!(Common.mInfra == null)) {
					Common.mInfra.Disconnect();
					Common.mInfra = null;
				}
				Common.AppendStatus("Connect exception: " + ex.Message, true);
				Common.SetDisconnectedState();
			}
		}

		/// <summary>
		/// Disconnect requested by the user or by Reboot: disables the test groups, releases mInfra
		/// and returns the connect button to "Connect".
		/// </summary>
		private void Disconnect()
		{
			try {
				gbBaseStation.Enabled = false;
				gbSelectTrx.Enabled = false;
				btnCalibrate.Enabled = false;
				gbFalseAckTest.Enabled = false;
				gbIrLinkTestInhouse.Enabled = false;
				gbIrLinkTestRelease.Enabled = false;
				bntLEDtoggle.Enabled = false;
				Common.SetProgressValue(0, 100);
				if (!(Common.mInfra == null)) {
					Common.mInfra.Disconnect();
					Common.mInfra = null;
				}
				btnBaseStationConnect.Text = "Connect";
				Common.SetDisconnectedState();
				Common.AppendStatusDelimiter();
				Common.AppendStatus("Disconnected...", true);
			} catch (Exception ex) {
				Common.AppendStatus("Disconnect exception: " + ex.Message, true);
			}
		}

		/// <summary>
		/// Forced disconnect with a message. It first stops whichever job mStatus names, then shows
		/// the message and waits for background work before releasing mInfra.
		/// </summary>
		public void Disconnect(string mess)
		{
			try {
				Common.DisableControls();
				Common.SetProgressValue(0, 100);
				if (Common.mStatus == Common.App_Status.FAT_RUNNING) {
					//Cancel running FAT
					modFAT.StopFalseAckTest();
				} else if (Common.mStatus == Common.App_Status.IRLT_RUNNING) {
					//Cancel running IRLT
					modIRLT.StopIrLinkTest();
				} else if (Common.mStatus == Common.App_Status.TRXLEDTOGGLE_RUNNING) {
					//Stop LED-toggle
					modLED.StopLEDtoggleTRX();
				} else if (Common.mStatus == Common.App_Status.TRXCALIBRATION_RUNNING) {
					//Stop Autocalibration
					modCAL.StopTrxCalibration();
				} else if (Common.mStatus == Common.App_Status.BUSY) {
					//Special case: FW upgrade --> Connection lost during SwitchTrisnsceiver, when SetTransmitPower is executed
					Common.mStatus = Common.App_Status.READY;
				}
				// The message box is modal, so the wait loop starts only after the user dismisses
				// it.
				Interaction.MsgBox(mess, MsgBoxStyle.Critical, null);
				//wait for threads to finish
				Common.AppendStatus("Waiting for running threads to finish...", true);
				// Ends only when mStatus reads READY at the check. Each pass writes
				// FORCE_DISCONNECT, so the exit depends on other code setting READY within the 10
				// ms sleep. DoEvents keeps the form's messages flowing meanwhile.
				while (!(Common.mStatus == Common.App_Status.READY)) {
					Common.mStatus = Common.App_Status.FORCE_DISCONNECT;
					Thread.Sleep(10);
					Application.DoEvents();
				}
				if (!(Common.mInfra == null)) {
					Common.mInfra.Disconnect();
					Common.mInfra = null;
				}
				btnBaseStationConnect.Text = "Connect";
				Common.SetDisconnectedState();
				Common.AppendStatusDelimiter();
				Common.AppendStatus("Disconnected...", true);
			} catch (Exception ex) {
				Common.AppendStatus("Disconnect exception: " + ex.Message, true);
			}
		}

		/// <summary>
		/// Resets the transceivers and, unless trxOnly stays true, the base station, then waits and
		/// reconnects with Connect(false). trxRebootTime is in milliseconds and blocks the UI
		/// thread in a single sleep.
		/// </summary>
		public void Reboot(int trxRebootTime = 0, bool trxOnly = false)
		{
			try {
				Common.DisableControls();
				InfraStructureComponent.eBSTYPE bsType = Common.mInfra.mBasestation.Type;
				// Only BSE3 and BSE32L base stations honour trxOnly; every other type is forced to
				// a full base-station reset.
				if (!(bsType == InfraStructureComponent.eBSTYPE.BSE3 | bsType == InfraStructureComponent.eBSTYPE.BSE32L)) {
					//PPM3 and PPM2: Reset of TRX or reset of base station + TRXs work fine
					// However, tehe following problems occur with PPM4:
					// - Reset of TRX(s): No problems in communicating with TRXs, but TRXs have same network ID it was before reset  
					//                             and connected state is not displayed correctly for TRXs 8-31 by default (30s reset time required?) (TRX03 in DL25 reset fine)
					// - Reset of base station: communication with base station is lost after pcm reset
					trxOnly = false;
				}
				Common.AppendStatusDelimiter();
				//Trigger TRX enumeration in BSE3 (if fields not already set by Connect() ) by sending reset command
				InfraStructureCmdRsp.BSSetTrxPar bsSetTrxPar = new InfraStructureCmdRsp.BSSetTrxPar();
				bsSetTrxPar.TrxAddress = 0xff;
				// BC = broadcast
				bsSetTrxPar.TrxParamId = InfraStructureCmdRsp.TRX_PARAM_ID.TRXPAR_CMD;
				bsSetTrxPar.ParamData = new byte[] {
					7,
					190,
					239
				};
				// 0x07beef
				byte reqID = 0;
				// Send failures are swallowed, so the reboot continues whatever the base station
				// answers.
				try {
					Common.AppendStatus("Resetting transceivers...", true);
					reqID = 0;
					Common.mInfra.mBasestation.Commands.SendCommand(bsSetTrxPar, ref reqID);
				} catch (Exception ex) {
					//Just trigger enumeration without caring for errors, since TRXs will be reset and NACK is probably received   
				}
				//Wait for TRXs to startup, TRX3 needs 19s at end of TRX reset (because of LED-toggles?!!??)
				Thread.Sleep(trxRebootTime);
				if (trxOnly) {
					//Trigger TRX enumeration again after TRX startup
					try {
						Common.AppendStatus("Trigger TRX enumeration in BSE3...", true);
						reqID = 0;
						Common.mInfra.mBasestation.Commands.SendCommand(bsSetTrxPar, ref reqID);
					} catch (Exception ex) {
						//Do nothing, just trigger without caring for errors
					}
				} else {
					//Force reset of base station
					try {
						Common.AppendStatus("Resetting base station...", true);
						// Writing 0 to TrxdReset is the base-station reset request; its errors are
						// ignored like those of the transceiver command.
						Common.mInfra.mBasestation.Parameters.TrxdReset = 0;
					} catch (Exception ex) {
						//Do nothing, just reset without caring for errors      
					}
				}
				//Disconnect
				Disconnect();
				// Controls are disabled again after Disconnect so nothing can be clicked during
				// the wait and the reconnect.
				Common.DisableControls();
				if (!trxOnly) {
					Common.AppendStatus("Base station restarting...", true);
					Common.SetProgressValue(0, 100);
					// Wait time in seconds by base-station type: BSE32 50, NTRX 0, BSE3 and BSE32L
					// 30, and any other type 10.
					int waitTime;
					if (bsType == InfraStructureComponent.eBSTYPE.BSE32) {
						//Bse32 delay between resetTRX commands and disconnect
						waitTime = 50;
					} else if (bsType == InfraStructureComponent.eBSTYPE.NTRX) {
						//nTRX responds to command almost immediately, even though TRX need a few extra seconds to finish up
						waitTime = 0;
					} else if (bsType == InfraStructureComponent.eBSTYPE.BSE3 | bsType == InfraStructureComponent.eBSTYPE.BSE32L) {
						//PPM4 will is not able to communicate with TRXs if base station is reset while they power up
						waitTime = 30;
					} else {
						//Default is to wait 10s
						waitTime = 10;
					}
					DateTime tt0 = DateTime.Now;
					DateTime t1 = DateTime.Now;
					//Current time
					TimeSpan dt = t1.Subtract(tt0);
					// Polls every 100 ms and shows progress in rounded seconds. For example, 14.6
					// s into a 30 s wait shows 15 of 30. An exit request returns at once, skipping
					// the reconnect, but the finally block still runs.
					while (dt.TotalMilliseconds < waitTime * 1000) {
						Common.SetProgressValue(Convert.ToInt32(Math.Round(dt.TotalSeconds)), waitTime);
						Thread.Sleep(100);
						if (exitReq) {
							return;
						}
						Application.DoEvents();
						t1 = DateTime.Now;
						dt = t1.Subtract(tt0);
					}
					Console.WriteLine("Delayed for " + dt.TotalMilliseconds.ToString() + " ms");
					Common.SetProgressValue(0, 100);
				}
				//Reconnect
				Common.AppendStatusDelimiter();
				// clear=false keeps the log, report and false ACK results from before the reboot.
				Connect(false);
			} catch (Exception ex) {
				//Disconnect
				Disconnect();
			} finally {
				//Enable controls again
				gbBaseStation.Enabled = true;
			}
		}

		/// <summary>
		/// Builds a 128-bit mask where true means excluded: each checked transceiver clears its
		/// bit. For example, checking TRX 1 and 3 clears bits 0 and 2, and bits 32 to 127 stay set.
		/// From 1 to 12 selections are accepted; zero or more than 12 throw.
		/// </summary>
		private void SetTxMask()
		{
			BitArray txMask = new BitArray(128, true);
			int activeTrx = 0;
			for (int cnt = 0; cnt <= 31; cnt++) {
				if (cbTrx[cnt].Checked) {
					txMask[cnt] = false;
					activeTrx += 1;
				}
			}
			if (activeTrx > 0) {
				if (activeTrx <= 12) {
					Common.mInfra.SetTxMask(txMask);
				} else {
					throw new Exception("Exception: Max. 12 TRX can be selected.");
				}
			} else {
				throw new Exception("Exception: No TRX selected.");
			}
		}

		/// <summary>
		/// Returns true only when mInfra exists and reports Connected. Both failing cases switch
		/// the UI to its disconnected state, and only a lost connection is written to the log.
		/// </summary>
		public bool CheckConnection()
		{
			if (Common.mInfra == null) {
				Common.SetDisconnectedState();
				return false;
			} else if (Common.mInfra.Connected) {
				return true;
			} else {
				Common.AppendStatusDelimiter();
				Common.AppendStatus("Lost connection with base station...", true);
				Common.SetDisconnectedState();
				return false;
			}
		}

		private void CopyIpRegIpToBsConn()
		{
			try {
				// Copies the IP column of the current row only when idle, with the connection box
				// visible, the IP registration tab shown and at least one cell selected.
				if (Common.mStatus == Common.App_Status.READY & cbBsConnection.Visible & tabTrxAndConn.SelectedIndex == (int)TABS.IPREG & dgvIpReg.SelectedCells.Count > 0) {
					cbBsConnection.Text = Convert.ToString(dgvIpReg[(int)IpReg.COL.IPADDR, dgvIpReg.CurrentRow.Index].Value);
				}
			} catch (Exception ex) {
				Common.AppendStatus("IP reg exception: " + ex.Message, true);
			}
		}

		/// <summary>
		/// Reads the parameters of each transceiver that mInfra marks as connected. The completion
		/// line and the re-enabling of controls run in finally, so after a failure the failure
		/// lines are followed by the completion line.
		/// </summary>
		private void RefreshTrxParameters()
		{
			Common.DisableControls();
			try {
				Common.AppendStatusDelimiter();
				Common.AppendStatus("Refreshing transceiver parameters...", true);
				for (int I = 0; I <= Common.mInfra.ConnectedTrx.Length - 1; I++) {
					if (Common.mInfra.ConnectedTrx[I]) {
						Common.mInfra.ReadTRXparams(0, I, null, 0, null);
					}
				}
			} catch (Exception ex) {
				Common.AppendStatus("Exception: " + ex.Message, true);
				Common.AppendStatus("Refreshing transceiver parameters failed...", false);
			} finally {
				Common.EnableControls();
				Common.AppendStatus("Refreshing transceiver parameters completed...", true);
			}
		}

		private void btnTrxRefreshTable_Click(object sender, EventArgs e)
		{
			RefreshTrxParameters();
		}

		public void RestartIpRegThread()
		{
			// The old registration object is cancelled and given 100 ms before it is dropped and
			// its grid rows cleared.
			Common.mIpReg.Cancel();
			Thread.Sleep(100);
			Common.mIpReg = null;
			dgvIpReg.Rows.Clear();
			try {
				//Display normally, blinking is activated when TRX settings are not saved in base station
				tlpIpReg.BackColor = System.Drawing.SystemColors.Control;
				// If the new registration object cannot be created, a message is shown and the
				// form closes, and the restart line below is still logged.
				Common.mIpReg = new IpReg();
			} catch (Exception ex) {
				Interaction.MsgBox(ex.Message, MsgBoxStyle.Critical, null);
				Close();
			}
			Common.AppendStatus("IP reg thread restarted.", true);
		}

		/// <summary>
		/// Counts timer ticks since the IP registration progress bar became full; it is reset to 0
		/// on every tick while the bar is still filling.
		/// </summary>
		int delay;

		/// <summary>
		/// Each tick advances the bar by one and shows the remaining count as seconds. For example,
		/// a maximum of 60 and a value of 45 shows 15 s. Once the bar is full, from the tenth tick
		/// on the panel alternates between the default colour and orange every tick.
		/// </summary>
		private void IpRegTimer_Tick(object sender, EventArgs e)
		{
			if (ProgBarIpReg.Value < ProgBarIpReg.Maximum) {
				delay = 0;
				ProgBarIpReg.Value += 1;
				labIpRegTimeLeft.Text = "Time left before settings are saved in base station: " + Convert.ToString(ProgBarIpReg.Maximum - ProgBarIpReg.Value) + " s";
			} else {
				delay += 1;
				if (delay >= 10) {
					//Blink orange with warning text after 10s if TRXs are not saved in base station
					labIpRegTimeLeft.Text = "Warning! Settings are not saved in base station.";
					if (tlpIpReg.BackColor == System.Drawing.SystemColors.Control) {
						tlpIpReg.BackColor = System.Drawing.Color.Orange;
					} else {
						tlpIpReg.BackColor = System.Drawing.SystemColors.Control;
					}
				}
			}
		}

		private void butTrx50Path_Click(object sender, EventArgs e)
		{
			// The dialog result is not checked, so on cancel the label shows whatever SelectedPath
			// already held.
			Trx50PathDialog.ShowDialog();
			labTrx50Path.Text = "Path: " + Trx50PathDialog.SelectedPath + "\\";
		}

		/// <summary>
		/// Choosing a target clears the chosen firmware file and disables the start button until a
		/// new file is picked. The file filter follows the radio button's text: "BSE32" expects
		/// zip, anything else Intel hex.
		/// </summary>
		private void rbBS_CheckedChanged(object sender, EventArgs e)
		{
			if (rbBS.Checked) {
				rbTRX50.Checked = false;
				btnSelectFw.Enabled = true;
				btnStartFwUpgrade.Enabled = false;
				modFW.mFwFile = null;
				//Default file for BSE32 is zip file
				if (string.Compare(rbBS.Text, "BSE32") == 0) {
					OpenFwFileDialog.DefaultExt = "*.zip";
					OpenFwFileDialog.FileName = "*.zip";
					OpenFwFileDialog.Filter = "BSE32 firmware files|*.zip";
				} else {
					OpenFwFileDialog.DefaultExt = "*.hex";
					OpenFwFileDialog.FileName = "*.hex";
					OpenFwFileDialog.Filter = "INTEL HEX files|*.hex";
				}
			}
		}

		private void rbTRX50_CheckedChanged(object sender, EventArgs e)
		{
			if (rbTRX50.Checked) {
				rbBS.Checked = false;
				btnSelectFw.Enabled = true;
				btnStartFwUpgrade.Enabled = false;
				// The transceiver target always expects an Intel hex file.
				modFW.mFwFile = null;
				//Default file for TRX50 is intel hex file
				OpenFwFileDialog.DefaultExt = "*.hex";
				OpenFwFileDialog.FileName = "*.hex";
				OpenFwFileDialog.Filter = "INTEL HEX files|*.hex";
			}
		}

		private void btnSelectFw_Click(object sender, EventArgs e)
		{
			DateTime t = DateTime.Now;
			try {
				//Select file
				string ts = t.ToLongTimeString() + "." + t.Millisecond.ToString("000");
				// An empty start folder falls back to the user's Documents folder; after a pick,
				// that file's folder is used next time.
				if (string.Compare(OpenFwFileDialog.InitialDirectory, "") == 0) {
					OpenFwFileDialog.InitialDirectory = My.MyProject.Computer.FileSystem.SpecialDirectories.MyDocuments;
				}
				if (OpenFwFileDialog.ShowDialog() == DialogResult.OK) {
					modFW.mFwFile = OpenFwFileDialog.FileName;
					btnStartFwUpgrade.Enabled = true;
					string itemText = "Selected file: " + modFW.mFwFile;
					ListViewItem lvi = new ListViewItem(ts);
					lvi.SubItems.Add(itemText);
					lvFwUpgrade.Items.Clear();
					lvFwUpgrade.Items.Add(lvi);
					// The chosen file's folder is stored as the next starting directory.
					OpenFwFileDialog.InitialDirectory = Path.GetDirectoryName(OpenFwFileDialog.FileName);
				} else {
					// Cancelling the file dialog disables the start button even if a file was
					// chosen earlier, while mFwFile keeps its old value.
					btnStartFwUpgrade.Enabled = false;
				}
			} catch (Exception ex) {
				// Any failure is rethrown with a prefix, so it reaches the caller of this click
				// handler.
				throw new Exception("DefineBatch.LoadBatchFromFile: " + ex.Message);
			}

		}

		private void btnStartFwUpgrade_Click(object sender, EventArgs e)
		{
			if (CheckConnection()) {
				// Start or cancel by button text. Starting sets BUSY, which Disconnect(string)
				// treats as a firmware upgrade case and resets to READY.
				if (string.Compare(btnStartFwUpgrade.Text, "Start firmware upgrade") == 0) {
					btnStartFwUpgrade.Text = "Cancel firmware upgrade";
					btnSelectFw.Enabled = false;
					gbSelectTarget.Enabled = false;
					Common.mStatus = Common.App_Status.BUSY;
					modFW.StartFwUpgrade();
				} else {
					Common.AppendStatus("Cancelling firmware upgrade...", true);
					// The button is disabled on cancel so a second cancel cannot be sent.
					btnStartFwUpgrade.Enabled = false;
					modFW.StopFwUpgrade();
				}
			}
		}

		private void TRXLocalCommandToolStripMenuItem_Click(System.Object sender, EventArgs e)
		{
			// The tool dialogs in these three handlers are modal and owned by the main form.
			My.MyProject.Forms.frmLocalTrxCmd.ShowDialog(this);
		}

		private void TRX50DumpEEPROMToolStripMenuItem_Click(System.Object sender, EventArgs e)
		{
			My.MyProject.Forms.frmTRX50dumpEeprom.ShowDialog(this);
		}

		private void BSCommandToolStripMenuItem_Click(System.Object sender, EventArgs e)
		{
			My.MyProject.Forms.frmBsCmd.ShowDialog(this);
		}
		private void ShowAdditionalTRX50SettingsToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			bool newState = ShowAdditionalTRX50SettingsToolStripMenuItem.Checked;
			if (newState) {
				gbIRLTtrx50.Visible = true;
			} else {
				gbIRLTtrx50.Visible = false;
				// Hiding the extra settings also unchecks dump enable, so it cannot stay active
				// while its controls are hidden.
				cbTrxDumpEnable.Checked = false;
			}
		}

		/// <summary>
		/// The two IR link test mode items act as a pair: each one unchecks the other. Default mode
		/// hides the label controls, shows the ACK strength checkbox and re-enables the test start
		/// button.
		/// </summary>
		private void IRLTDefaultToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			IRLTE5ToolStripMenuItem.Checked = false;
			IRLTDefaultToolStripMenuItem.Checked = true;
			btnEditTestLabels.Visible = false;
			lvTestLabels.Visible = false;
			cbIrltAckStrenght.Visible = true;
			btnIrLinkTest_Rel.Enabled = true;
		}

		private void IRLTE5ToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			IRLTDefaultToolStripMenuItem.Checked = false;
			IRLTE5ToolStripMenuItem.Checked = true;
			// E5 mode loads the barcode labels, then forces ACK strength display on and hides the
			// checkbox, so the user cannot turn it off while this mode is active.
			modIRLT.AddIRLTUbarcodes();
			btnEditTestLabels.Visible = true;
			lvTestLabels.Visible = true;
			cbIrltAckStrenght.Checked = true;
			cbIrltAckStrenght.Visible = false;
		}
	}
}
