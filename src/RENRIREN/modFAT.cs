/*
 * Runs the False ACK test (FAT) on the selected TRXs and records its result. StartFalseAckTest
 * validates the frame count, protocol mode and TRX selection from the main form, creates a fresh
 * log in mFatLog and starts the run through Common.mInfra.RunFAT. FalseAckTestCompleted adds
 * mFatLog to Common.mReport and writes a time-stamped, colour-coded row to the FAT list view. It
 * then returns the app to READY, disconnecting first on EXCEPTION. mFATresult shows whether a
 * start failure came before or after the run was requested, which decides which cleanup runs.
 */
using System;
using System.Linq;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace RENRIREN
{
    static class modFAT
    {
        #region "False ACK Test subfunctions"
        // False ACK Test subfunctions
        private static Common.Test_Status mFATresult;

        private struct FATqueue
        {
            public BitArray TXmask;
        }

        public static PDFReport.FAT.ISTT_FATLog mFatLog;
        public static void StartFalseAckTest()
        {
            // False ACK Test
            
            int lTrxCount = 0;
            bool lGo = true;
            var lT_id = new bool[32];
            // 128 bits, all true; bits 0–31 are cleared below for selected TRXs, and bits 32–127
            // stay set.
            var lTRXmask = new BitArray(128, true);
            try
            {
            	// mFATresult stays NOT_STARTED until just before RunFAT; the catch reads it to
            	// choose its cleanup.
            	mFATresult = Common.Test_Status.NOT_STARTED;
            	Common.SetProgressValue(0, 100);
            	
            	
            	// Get TRX numbers from from GUI
            	for (int i = 0; i <= 31; i++)
            	{
            		lT_id[i] = My.MyProject.Forms.frmMain.cbTrx[i].Checked;
            	}
            	
            	// Update GUI
            	Common.DisableControls();
            	My.MyProject.Forms.frmMain.gbFalseAckTest.Enabled = true;
            	Common.AppendStatusDelimiter();
            	Common.AppendStatus("False ACK test started...", true);
            	
            	
            	// Read test parameters
            	int lFramesToSend;
            	if (Information.IsNumeric(My.MyProject.Forms.frmMain.txtFATframesToSend.Text))
            	{
            		// Val is followed by Math.Round, which rounds halves to even, so "250.5" gives
            		// 250. A value beyond int range makes the checked cast throw
            		// OverflowException, and the catch reports that exception's own message.
            		lFramesToSend = checked((int)Math.Round(Conversion.Val(My.MyProject.Forms.frmMain.txtFATframesToSend.Text)));
            		
            		// For example, 99 and 1000001 are rejected, while 100 and 1000000 are
            		// accepted.
            		if (lFramesToSend < 100 | lFramesToSend > 1000000)
            		{
            			throw new System.Exception("No. of IR frames to send must be a numeric value. Valid range 100 - 1000000.");
            		}
            	}
            	else
            	{
            		throw new System.Exception("No. of IR frames to send must be a numeric value. Valid range 100 - 1000000.");
            	}
            	
            	
            	
            	
            	// Select the protocol mode for FAT test
            	if (My.MyProject.Forms.frmMain.PPM4ToolStripMenuItem.Checked)
            	{
            		// Use PP4.

            	    Common.AppendStatus("False ACK test running in PP4 mode...", true);
            		
            		Common.mInfra.mBasestation.Commands.ProtocolSendMode = InfraStructureCmdRsp.PROTOCOL_SEND_MODE.PP4;
            	}
            	else if (My.MyProject.Forms.frmMain.PPM16ToolStripMenuItem.Checked)
            	{
            		// Use PP16.

            	    Common.AppendStatus("False ACK test running in PP16 mode...", true);
            	    
            		Common.mInfra.mBasestation.Commands.ProtocolSendMode = InfraStructureCmdRsp.PROTOCOL_SEND_MODE.PP16;
            	}
            	else if (My.MyProject.Forms.frmMain.MCMIToolStripMenuItem.Checked)
            	{
            		// MCMI is refused for this test. With no protocol item checked,
            		// ProtocolSendMode keeps whatever value it already had.
            		throw new System.Exception("False ACK test can not use MCMI protocol!");
            	}
            	
            	
            	// TRX mask for IR frames
            	for (int i = 0; i <= 31; i++)
            	{
            		// For example, checking TRX 0 and 5 makes bits 0 and 5 false, leaves all
            		// others true, and gives lTrxCount 2.
            		if (lT_id[i])
            		{
            			lTRXmask[i] = false; // mask TRX
            			lTrxCount = checked(lTrxCount + 1);
            		}
            	}
            	
            	// 1–12 TRXs are allowed. These throws happen while mFATresult is still
            	// NOT_STARTED.
            	if (lTrxCount == 0)
            	{
            		throw new System.Exception("No TRX selected.");
            	}
            	else if (lTrxCount > 12)
            	{
            		throw new System.Exception("Max. 12 TRX's can be selected.");
            	}
            	
            	
            	// Run False ACK test
            	if (mFatLog != null)
            	{
            		mFatLog = null;
            	}
            	// A new log is made for each run. Its Subcell is the 1-based combo index, so with
            	// nothing selected (index -1) it becomes 0.
            	mFatLog = new PDFReport.FAT.ISTT_FATLog();
            	mFatLog.Subcell = checked(My.MyProject.Forms.frmMain.ComboBoxSubcell.SelectedIndex + 1);
            	// Set to OK before RunFAT, so an exception from RunFAT itself goes to
            	// FalseAckTestCompleted, which saves the log and disconnects.
            	mFATresult = Common.Test_Status.OK;
            	Common.mInfra.RunFAT(lFramesToSend, lTRXmask);
            }
            catch (System.Exception ex)
            {
            	Common.AppendStatus("False ACK test exception: " + ex.Message, true);
            	Interaction.MsgBox(ex.Message, MsgBoxStyle.Exclamation);
            	Common.AppendStatus("False ACK test failed...", false);
            	// Before the run was requested, the connection is kept and only the state is
            	// reset; no row is added and no report is saved.
            	if (mFATresult == Common.Test_Status.NOT_STARTED)
            	{
            		Common.SetConnectedState();
            		Common.mStatus = Common.App_Status.READY;
            	}
            	else
            	{
            		FalseAckTestCompleted(Common.Test_Status.EXCEPTION);
            	}
            }
        }
        public static void StopFalseAckTest()
        {
        	
        	try
        	{
        		// Only requests cancellation; an exception is logged to the status text, with no
        		// dialog.
        		Common.mInfra.CancelFAT();
        	}
        	catch (System.Exception ex)
        	{
        		// Error handler
        		Common.AppendStatus("False ACK test exception: " + ex.Message, true);
        		Common.AppendStatus("False ACK test failed...", false);
        	}
        }
        /// <summary>
        /// The report gets mFatLog first, for every reason including CANCELLED and EXCEPTION.
        /// </summary>
        public static void FalseAckTestCompleted(Common.Test_Status reason, string ex = "")
        {
        	System.DateTime lTimeNow = DateTime.Now;
        	// Save the completed FAT to log file
        	Common.mReport.AddFATreport(mFatLog);
        	
        	// The timestamp is the culture's long time plus three-digit milliseconds, e.g.
        	// 14:03:07 and 45 ms give "14:03:07.045".
        	string FAT_time= lTimeNow.ToLongTimeString() + "." + lTimeNow.Millisecond.ToString("000");
        	string FAT_status = "";
        	if (reason == Common.Test_Status.OK)
        	{
        		FAT_status = "False ACK test finished...";
        	}
        	else if (reason == Common.Test_Status.FAILED)
        	{
        		// Only FAILED updates mFATresult; other reasons leave the value set at start.
        		mFATresult = Common.Test_Status.FAILED;
        		FAT_status = "False ACK test failed...";
        	}
        	else if (reason == Common.Test_Status.CANCELLED)
        	{
        		FAT_status = "False ACK test cancelled...";
        	}
        	else if (reason == Common.Test_Status.EXCEPTION)
        	{
        		FAT_status = "False ACK test stopped with exception: " + ex;
        	}
        	
        	// For EXCEPTION, the status text is appended only in the disconnect branch below, and
        	// only while mInfra is still set.
        	if (reason != Common.Test_Status.EXCEPTION)
        	{
        		Common.AppendStatus(FAT_status, true);
        	}
        	
        	// insert lginfo to list
        	var lvi = new ListViewItem(FAT_time, 0);
        	lvi.SubItems.Add(FAT_status);
        	// Row colours: FAILED is red, CANCELLED and EXCEPTION are orange, and OK keeps the
        	// default.
        	if (reason == Common.Test_Status.FAILED)
        	{
        		lvi.BackColor = Color.Red;
        	}
        	else if (reason == Common.Test_Status.CANCELLED)
        	{
        		lvi.BackColor = Color.Orange;
        	}
        	else if (reason == Common.Test_Status.EXCEPTION)
        	{
        		lvi.BackColor = Color.Orange;
        	}
        	My.MyProject.Forms.frmMain.lvFAT.Items.Add(lvi);
        	// Update / scroll down the display
        	My.MyProject.Forms.frmMain.lvFAT.EnsureVisible(checked(My.MyProject.Forms.frmMain.lvFAT.Items.Count - 1));
        	My.MyProject.Forms.frmMain.lvFAT.Update();
        	
        	
        	// EXCEPTION always disconnects here; this method has no disconnect parameter. The
        	// dialog is skipped during FORCE_DISCONNECT, and the return skips SetConnectedState.
        	if (reason == Common.Test_Status.EXCEPTION)
        	{
        		if (Common.mInfra != null)
        		{
        			Common.mInfra.Disconnect();
        			Common.mInfra = null;
        			Common.AppendStatus(FAT_status, true);
        			Common.SetDisconnectedState();
        		}
        		if (Common.mStatus != Common.App_Status.FORCE_DISCONNECT)
        		{
        			Interaction.MsgBox(FAT_status, MsgBoxStyle.Critical, null);
        		}
        		Common.mStatus = Common.App_Status.READY;
        		return;
        	}
        	Common.SetConnectedState();
        	Common.mStatus = Common.App_Status.READY;
        }
        #endregion
    }
}
