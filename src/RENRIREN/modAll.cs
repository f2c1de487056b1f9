/*
 * Shared helpers and application-wide state for the main form: status and progress output,
 * enabling and disabling whole groups of controls, and the connected and disconnected form
 * layouts. It also decodes big-endian integers from byte buffers, probes whether a file is locked
 * and produces timestamps. Status text goes to the form's connection textbox and, once mConnLog is
 * assigned, to the connection log file with the same time prefix. SetConnectedState reads the base
 * station type and software ID already shown on the form and needs mInfra to be set.
 * SetDisconnectedState clears those fields together with every transceiver selection.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.WindowsAPICodePack.Taskbar;

namespace RENRIREN
{
    internal static class Common
    {

    /// <summary>
    /// Current activity of the application, held in mStatus, which starts as BUSY.
    /// </summary>
    public enum App_Status
        {
            BUSY,
            FORCE_DISCONNECT,
            FAT_RUNNING,    //FAT False ack test
            IRLT_RUNNING,   //IR Link Test
            TRXLEDTOGGLE_RUNNING,
            TRXCALIBRATION_RUNNING,
            FAT_AUTOCALIBRATION_RUNNING,
            IRLT_AUTOCALIBRATION_RUNNING,
            READY
        }

        /// <summary>
        /// Outcome values for a test run.
        /// </summary>
        public enum Test_Status
        {
            OK,
            FAILED,
            CANCELLED,
            EXCEPTION,
            NOT_STARTED
        }
        public static int mSelectedTrx;
        public static Infrastructure mInfra;
        public static IpReg mIpReg = null;
        /// <summary>
        /// While null, AppendStatus and AppendStatusDelimiter write only to the screen and skip the
        /// log file.
        /// </summary>
        public static ConnectionLog mConnLog = null;
        public static MacAddress mMacAddress = null;
        /// <summary>
        /// Lowest build numbers at which SetConnectedState enables the hostname menu. They are
        /// compared against the four digits it takes from the software ID text.
        /// </summary>
        public const int MinFwHostnameBSE3 = 29;
        public const int MinFwHostnameBSE32 = 161;
        public static Report mReport = null;
        public static App_Status mStatus = App_Status.BUSY;

        /// <summary>
        /// Append text to the connection status screen
        /// </summary>
        /// <param name="s">String to be written to screen</param>
        public static void AppendStatus(string s, bool showOnStatusBar = true)
        {
            string strTime; // Current time
            DateTime now = DateTime.Now;
            // Same format as GetTimeStamp: the long time string, a dot, then milliseconds padded
            // to three digits, so 7 ms gives ".007".
            strTime = now.ToLongTimeString() + "." + now.Millisecond.ToString("000");
            My.MyProject.Forms.frmMain.txtConnectionStatus.AppendText(strTime + "\t" + s + "\r\n");
            if ((mConnLog != null))
            {
                // The log line carries the same timestamp and tab as the screen line, so the file
                // and the textbox match line for line.
                mConnLog.AddOutput(strTime + "\t" + s + "\r\n");
            }
            // Pass false to log a line without replacing the status bar's current text.
            if (showOnStatusBar)
                My.MyProject.Forms.frmMain.StatusBar.Text = s;
            // Processes pending window messages so the new text is painted even when the caller
            // keeps the UI thread busy.
            Application.DoEvents();
        }

        /// <summary>
        /// Write delimiter to connection status screen
        /// </summary>
        /// <remarks>used to separate group of messages</remarks>
        public static void AppendStatusDelimiter()
        {
            // The separator goes to the textbox and the log, never to the status bar.
            My.MyProject.Forms.frmMain.txtConnectionStatus.AppendText("-----\r\n");
            if ((mConnLog != null))
            {
                mConnLog.AddOutput("-----\r\n");
            }
            Application.DoEvents();
        }


        /// <summary>
        /// Sets the form's progress bar and, where supported, the Windows taskbar progress. A
        /// current value of 0 hides both indicators.
        /// </summary>
        public static void SetProgressValue(int currentValue, int maximumValue = 100)
        {
            // Maximum is set before Value because a ProgressBar rejects a Value above its current
            // Maximum.
            My.MyProject.Forms.frmMain.ProgBar.Maximum = maximumValue;
            // Values above the maximum are clamped, so SetProgressValue(150) shows a full bar at
            // 100 of 100.
            if ((currentValue > maximumValue))
            {
                currentValue = maximumValue;
            }
            My.MyProject.Forms.frmMain.ProgBar.Value = currentValue;

            if (TaskbarManager.IsPlatformSupported)
            {
                TaskbarManager.Instance.SetProgressValue(currentValue, maximumValue);
                if ((currentValue == 0))
                {
                    // Zero clears the taskbar indicator completely rather than leaving an empty
                    // bar on the icon.
                    TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.NoProgress);
                }
            }
            if ((currentValue == 0))
            {
                My.MyProject.Forms.frmMain.ProgBar.Visible = false;
            }
            else
            {
                My.MyProject.Forms.frmMain.ProgBar.Visible = true;
            }
        }

        /// <summary>
        /// Disable controls
        /// </summary>
        public static void DisableControls()
        {
            // Acts on the same nine controls that EnableControls turns back on. Keep the two lists
            // matching so a disable followed by an enable restores the form.
            My.MyProject.Forms.frmMain.gbBaseStation.Enabled = false;
            My.MyProject.Forms.frmMain.gbSelectTrx.Enabled = false;
            My.MyProject.Forms.frmMain.gbFalseAckTest.Enabled = false;
            My.MyProject.Forms.frmMain.gbIrLinkTestInhouse.Enabled = false;
            My.MyProject.Forms.frmMain.gbIrLinkTestRelease.Enabled = false;
            My.MyProject.Forms.frmMain.btnCalibrate.Enabled = false;
            My.MyProject.Forms.frmMain.bntLEDtoggle.Enabled = false;
            My.MyProject.Forms.frmMain.btnTrxRefreshTable.Enabled = false;
            My.MyProject.Forms.frmMain.gbFwUpgrade.Enabled = false;
        }

        /// <summary>
        /// Enable controls
        /// </summary>
        public static void EnableControls()
        {
            // Mirror of DisableControls; any control added there needs adding here too.
            My.MyProject.Forms.frmMain.gbBaseStation.Enabled = true;
            My.MyProject.Forms.frmMain.gbSelectTrx.Enabled = true;
            My.MyProject.Forms.frmMain.gbFalseAckTest.Enabled = true;
            My.MyProject.Forms.frmMain.gbIrLinkTestInhouse.Enabled = true;
            My.MyProject.Forms.frmMain.gbIrLinkTestRelease.Enabled = true;
            My.MyProject.Forms.frmMain.btnCalibrate.Enabled = true;
            My.MyProject.Forms.frmMain.bntLEDtoggle.Enabled = true;
            My.MyProject.Forms.frmMain.btnTrxRefreshTable.Enabled = true;
            My.MyProject.Forms.frmMain.gbFwUpgrade.Enabled = true;
        }

        /// <summary>
        /// Switches the form to its connected layout. Test groups and menus are enabled, button
        /// captions are reset, and the hostname, TRX50 and firmware-target controls are gated on
        /// the base station type, its firmware build and whether any TRX50 is present.
        /// </summary>
        public static void SetConnectedState()
        {
            string swbuild = "0";

            // The editable connection combo box is swapped for a textbox holding the same text, so
            // the connection cannot be changed while connected.
            My.MyProject.Forms.frmMain.cbBsConnection.Visible = false;
            My.MyProject.Forms.frmMain.txtBsConnection.Text = My.MyProject.Forms.frmMain.cbBsConnection.Text;
            My.MyProject.Forms.frmMain.txtBsConnection.Visible = true;
            // SetDisconnectedState gives the name box the combo box's background again.
            My.MyProject.Forms.frmMain.txtBsName.BackColor = My.MyProject.Forms.frmMain.txtBsHwid.BackColor;
            My.MyProject.Forms.frmMain.btnBaseStationConnect.Enabled = true;
            My.MyProject.Forms.frmMain.btnBaseStationReboot.Enabled = true;
            My.MyProject.Forms.frmMain.btnBaseStationConnect.Text = "Disconnect";
            My.MyProject.Forms.frmMain.gbBaseStation.Enabled = true;
            My.MyProject.Forms.frmMain.gbSelectTrx.Enabled = true;
            My.MyProject.Forms.frmMain.btnCalibrate.Enabled = true;
            My.MyProject.Forms.frmMain.bntLEDtoggle.Enabled = true;
            My.MyProject.Forms.frmMain.gbFalseAckTest.Enabled = true;
            My.MyProject.Forms.frmMain.gbIrLinkTestInhouse.Enabled = true;
            My.MyProject.Forms.frmMain.gbIrLinkTestRelease.Enabled = true;
            My.MyProject.Forms.frmMain.btnIrLinkTest_Inh.Text = "Start test";
            My.MyProject.Forms.frmMain.btnIrLinkTest_Rel.Text = "Start test";
            My.MyProject.Forms.frmMain.btnFalseAckTest.Text = "Start test";
            My.MyProject.Forms.frmMain.bntLEDtoggle.Text = "Toggle transceiver LED";
            My.MyProject.Forms.frmMain.btnCalibrate.Text = "Calibrate transceivers";
            My.MyProject.Forms.frmMain.btnTrxRefreshTable.Enabled = true;
            My.MyProject.Forms.frmMain.ViewTestReportToolStripMenuItem.Enabled = true;
            My.MyProject.Forms.frmMain.BaseStationToolStripMenuItem.Enabled = true;
            // Hostname setting starts disabled with an explanatory tooltip. Only the type and
            // build checks below can enable it and clear the tooltip.
            My.MyProject.Forms.frmMain.SetHostnameToolStripMenuItem.Enabled = false;
            My.MyProject.Forms.frmMain.SetHostnameToolStripMenuItem.ToolTipText = "Only BSE3 with firmware version >= " + MinFwHostnameBSE3.ToString() + " and BSE32 with firmware version >= " + MinFwHostnameBSE32.ToString() + " can set hostname!";

            try
            {
                // Four characters from index 12 of the SWID text are read as the firmware number.
                // For the sample above this gives "0101", read as 101. On a text shorter than 16
                // characters the exception is swallowed and swbuild stays "0", below both minimums.
                swbuild = My.MyProject.Forms.frmMain.txtBsSwid.Text.Substring(12, 4); // stringtype BSSWID: BSE32-S20180101150
            }
            catch (Exception)
            {
            }

            // For BSE3 and BSE32 the build must reach that type's minimum, so for example 101
            // passes for BSE32 only if it is at least 161. Any other type leaves the menu
            // disabled.
            if ((My.MyProject.Forms.frmMain.txtBsType.Text == "BSE3"))
            {
                if ((int.Parse(swbuild) >= MinFwHostnameBSE3))
                {
                    My.MyProject.Forms.frmMain.SetHostnameToolStripMenuItem.Enabled = true;
                    My.MyProject.Forms.frmMain.SetHostnameToolStripMenuItem.ToolTipText = "";
                }
            }
            else if ((My.MyProject.Forms.frmMain.txtBsType.Text == "BSE32"))
            {
                if ((int.Parse(swbuild) >= MinFwHostnameBSE32))
                {
                    My.MyProject.Forms.frmMain.SetHostnameToolStripMenuItem.Enabled = true;
                    My.MyProject.Forms.frmMain.SetHostnameToolStripMenuItem.ToolTipText = "";
                }
            }
            else if ((My.MyProject.Forms.frmMain.txtBsType.Text == "BSE32L"))
            {
                // BSE32L gets hostname setting without any firmware check.
                My.MyProject.Forms.frmMain.SetHostnameToolStripMenuItem.Enabled = true;
                My.MyProject.Forms.frmMain.SetHostnameToolStripMenuItem.ToolTipText = "";
            }

            My.MyProject.Forms.frmMain.TRXToolStripMenuItem.Enabled = true;

            // With no TRX50 present these items are left unchanged here; SetDisconnectedState
            // leaves them disabled and hidden.
            if (mInfra.AnyTrx50Connected)
            {
                My.MyProject.Forms.frmMain.TRX50ToolStripMenuItem.Enabled = true;
                My.MyProject.Forms.frmMain.rbTRX50Params.Visible = true;
                My.MyProject.Forms.frmMain.TRX50ToolStripMenuItem.ToolTipText = "";
            }

            // Both firmware targets are unchecked and the select and start buttons disabled, so a
            // target must be chosen again after each connect.
            My.MyProject.Forms.frmMain.rbBS.Checked = false;
            My.MyProject.Forms.frmMain.rbTRX50.Checked = false;

            My.MyProject.Forms.frmMain.btnSelectFw.Enabled = false;
            My.MyProject.Forms.frmMain.btnStartFwUpgrade.Enabled = false;
            My.MyProject.Forms.frmMain.gbFwUpgrade.Enabled = true;
            My.MyProject.Forms.frmMain.btnStartFwUpgrade.Text = "Start firmware upgrade";

            My.MyProject.Forms.frmMain.gbSelectTarget.Enabled = true;
            // The base station target button takes the detected type as its caption. An unknown
            // type shows "BS" and cannot be chosen.
            if ((My.MyProject.Forms.frmMain.txtBsType.Text == "BSE3"))
            {
                My.MyProject.Forms.frmMain.rbBS.Text = "BSE3";
                My.MyProject.Forms.frmMain.rbBS.Enabled = true;
            }
            else if ((My.MyProject.Forms.frmMain.txtBsType.Text == "BSE32"))
            {
                My.MyProject.Forms.frmMain.rbBS.Text = "BSE32";
                My.MyProject.Forms.frmMain.rbBS.Enabled = true;
            }
            else if ((My.MyProject.Forms.frmMain.txtBsType.Text == "BSE32L"))
            {
                My.MyProject.Forms.frmMain.rbBS.Text = "BSE32L";
                My.MyProject.Forms.frmMain.rbBS.Enabled = true;
            }
            else
            {
                My.MyProject.Forms.frmMain.rbBS.Text = "BS";
                My.MyProject.Forms.frmMain.rbBS.Enabled = false;
            }

            if ((mInfra.AnyTrx50Connected))
            {
                My.MyProject.Forms.frmMain.rbTRX50.Enabled = true;
            }
            else
            {
                My.MyProject.Forms.frmMain.rbTRX50.Enabled = false;
            }

            My.MyProject.Forms.frmMain.PPM4ToolStripMenuItem.Enabled = true;
            My.MyProject.Forms.frmMain.PPM16ToolStripMenuItem.Enabled = true;
            My.MyProject.Forms.frmMain.MCMIToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// Switches the form back to its disconnected layout. Base station details are cleared,
        /// transceiver, group and test controls are disabled and unchecked, and the transceiver
        /// table is emptied. Firmware target selection stays available so an upgrade can be
        /// prepared without a connection.
        /// </summary>
        public static void SetDisconnectedState()
        {
            My.MyProject.Forms.frmMain.cbBsConnection.Visible = true;
            My.MyProject.Forms.frmMain.txtBsConnection.Visible = false;
            My.MyProject.Forms.frmMain.txtBsName.BackColor = My.MyProject.Forms.frmMain.cbBsConnection.BackColor;
            My.MyProject.Forms.frmMain.txtBsConnection.Text = "";
            My.MyProject.Forms.frmMain.txtBsHwid.Text = "";
            My.MyProject.Forms.frmMain.txtBsSwid.Text = "";
            My.MyProject.Forms.frmMain.txtBsHostname.Text = "";
            My.MyProject.Forms.frmMain.txtBsMacAddress.Text = "";
            My.MyProject.Forms.frmMain.txtBsType.Text = "";
            My.MyProject.Forms.frmMain.btnBaseStationReboot.Enabled = false;
            My.MyProject.Forms.frmMain.btnBaseStationConnect.Enabled = true;
            My.MyProject.Forms.frmMain.gbBaseStation.Enabled = true;
            My.MyProject.Forms.frmMain.btnBaseStationConnect.Text = "Connect";
            My.MyProject.Forms.frmMain.gbSelectTrx.Enabled = false;
            My.MyProject.Forms.frmMain.btnCalibrate.Enabled = false;
            My.MyProject.Forms.frmMain.btnCalibrate.Text = "Calibrate transceivers";
            My.MyProject.Forms.frmMain.bntLEDtoggle.Enabled = false;
            My.MyProject.Forms.frmMain.bntLEDtoggle.Text = "Toggle transceiver LED";

            // Resets all 32 transceiver checkboxes and labels, and clears the five mSubcell rows
            // for each transceiver.
            for (int i = 0; i <= 31; i++)
            {
                My.MyProject.Forms.frmMain.cbTrx[i].Enabled = false;
                My.MyProject.Forms.frmMain.cbTrx[i].Checked = false;
                My.MyProject.Forms.frmMain.lblTrx[i].Enabled = false;
                My.MyProject.Forms.frmMain.mSubcell[0, i] = false;
                My.MyProject.Forms.frmMain.mSubcell[1, i] = false;
                My.MyProject.Forms.frmMain.mSubcell[2, i] = false;
                My.MyProject.Forms.frmMain.mSubcell[3, i] = false;
                My.MyProject.Forms.frmMain.mSubcell[4, i] = false;
            }

            // The four transceiver groups are unchecked and disabled together with their group
            // boxes.
            for (int i = 0; i <= 3; i++)
            {
                My.MyProject.Forms.frmMain.cbTrxGroup[i].Checked = false;
                My.MyProject.Forms.frmMain.cbTrxGroup[i].Enabled = false;
                My.MyProject.Forms.frmMain.gbTrxGroup[i].Enabled = false;
            }

            My.MyProject.Forms.frmMain.gbFalseAckTest.Enabled = false;
            My.MyProject.Forms.frmMain.btnFalseAckTest.Text = "Start test";
            My.MyProject.Forms.frmMain.gbIrLinkTestInhouse.Enabled = false;
            My.MyProject.Forms.frmMain.gbIrLinkTestRelease.Enabled = false;
            My.MyProject.Forms.frmMain.btnIrLinkTest_Inh.Text = "Start test";
            My.MyProject.Forms.frmMain.btnIrLinkTest_Rel.Text = "Start test";
            My.MyProject.Forms.frmMain.dgvTrx.Rows.Clear();
            My.MyProject.Forms.frmMain.btnTrxRefreshTable.Enabled = false;
            My.MyProject.Forms.frmMain.ViewTestReportToolStripMenuItem.Enabled = false;
            My.MyProject.Forms.frmMain.BaseStationToolStripMenuItem.Enabled = false;
            My.MyProject.Forms.frmMain.TRXToolStripMenuItem.Enabled = false;

            My.MyProject.Forms.frmMain.TRX50ToolStripMenuItem.Enabled = false;
            My.MyProject.Forms.frmMain.TRX50ToolStripMenuItem.ToolTipText = "Only enabled when TRX50 is connected!";
            My.MyProject.Forms.frmMain.rbTRX50Params.Visible = false;

            My.MyProject.Forms.frmMain.gbFwUpgrade.Enabled = false;
            My.MyProject.Forms.frmMain.btnStartFwUpgrade.Text = "Start firmware upgrade";
            My.MyProject.Forms.frmMain.gbSelectTarget.Enabled = true;
            // Firmware selection stays possible while disconnected whenever either target is still
            // checked.
            if ((My.MyProject.Forms.frmMain.rbBS.Checked | My.MyProject.Forms.frmMain.rbTRX50.Checked))
            {
                My.MyProject.Forms.frmMain.btnSelectFw.Enabled = true;
            }
            else
            {
                My.MyProject.Forms.frmMain.btnSelectFw.Enabled = false;
            }


            // The start button depends only on a firmware file having been chosen, not on any
            // connection.
            if ((modFW.mFwFile != null))
            {
                My.MyProject.Forms.frmMain.btnStartFwUpgrade.Enabled = true;
            }
            else
            {
                My.MyProject.Forms.frmMain.btnStartFwUpgrade.Enabled = false;
            }

            // Each mode menu item is unchecked as well as disabled, so no mode appears active
            // after reconnecting.
            My.MyProject.Forms.frmMain.PPM4ToolStripMenuItem.Enabled = false;
            My.MyProject.Forms.frmMain.PPM4ToolStripMenuItem.Checked = false;
            My.MyProject.Forms.frmMain.PPM16ToolStripMenuItem.Enabled = false;
            My.MyProject.Forms.frmMain.PPM16ToolStripMenuItem.Checked = false;
            My.MyProject.Forms.frmMain.MCMIToolStripMenuItem.Enabled = false;
            My.MyProject.Forms.frmMain.MCMIToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// Reads two bytes as a big-endian value, the first byte high: bytes 0x12, 0x34 give 0x1234
        /// = 4660. The buffer needs at least start + 2 bytes.
        /// </summary>
        public static ushort ToUShort(byte[] buf, int start)
        {
          return (ushort)((buf[start] << 8) + buf[start + 1]);
        }

        /// <summary>
        /// Big-endian signed 16-bit read by two's complement. 0xFF 0xFE gives 0xFFFE; the sign bit
        /// is set, so inverting gives 1, adding one gives 2, and the result is -2. For 0x8000,
        /// inverting and adding one yields 32768, and its negation, -32768, still fits in a short.
        /// </summary>
        public static short ToShort(byte[] buf, int start)
        {
          ushort value = Common.ToUShort(buf, start);
          if ((value & 0x8000) == 0x8000)
          {
            value = (ushort)~value;
            value++;
            return checked((short)(-(int)value));
          }
          return checked((short)value);
        }

        /// <summary>
        /// Reads four bytes big-endian, the first byte highest; each byte is widened to uint before
        /// shifting, so bit 31 can be set without going negative.
        /// </summary>
        public static uint ToUInteger(byte[] buf, int start)
        {
          return ((uint)buf[start] << 24) + ((uint)buf[start + 1] << 16) + ((uint)buf[start + 2] << 8) + buf[start + 3];
        }

        /// <summary>
        /// Big-endian signed 32-bit read using the same two's complement steps as ToShort.
        /// 0x80000000 becomes 2147483648 after inverting and adding one. The negation is done in
        /// long so that -2147483648 converts back to int without overflowing.
        /// </summary>
        public static int ToInteger(byte[] buf, int start)
        {
          uint value = Common.ToUInteger(buf, start);
          if ((value & 0x80000000u) == 0x80000000u)
          {
            value = ~value;
            value++;
            return checked((int)(-(long)value));
          }
          return checked((int)value);
        }

        /// <summary>
        /// Returns true when the file exists but cannot be opened for exclusive read and write
        /// access, which is taken to mean it is open elsewhere. A missing file gives false. The
        /// attribute stops the JIT from inlining or optimizing the method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static bool FileInUse(string sFile)
        {
          if (File.Exists(sFile))
          {
            try
            {
              int fileNumber = FileSystem.FreeFile();
              // LockReadWrite asks for exclusive access, so any other open handle makes this call
              // throw. The handle is closed again at once when the open succeeds.
              FileSystem.FileOpen(fileNumber, sFile, OpenMode.Binary, OpenAccess.ReadWrite, OpenShare.LockReadWrite);
              FileSystem.FileClose(fileNumber);
            }
            catch (Exception)
            {
              return true;
            }
          }
          return false;
        }

        /// <summary>
        /// Produces the same time prefix that AppendStatus writes before each status line.
        /// </summary>
        public static string GetTimeStamp()
        {
            DateTime now = DateTime.Now;
            return now.ToLongTimeString() + "." + now.Millisecond.ToString("000");
        }
    }
}
