/*
 * Runs the IR link test (IRLT) for a batch of IDs and manages its test labels. StartIrLinkTest
 * resets the result boxes, builds a TRX mask from the 32 check boxes and sets the protocol send
 * mode. It then creates a new mIrltLog and starts Common.mInfra.RunIRLT along with the test
 * timeout timer. IrLinkTestCompleted stops that timer, adds mIrltLog to the report when it is set,
 * may rebuild the labels, and returns to READY. AddIRLTUbarcodes replaces mTestLabels and the
 * label list from frmMain.mBatch, enabling the release test button only for a non-empty batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;

namespace RENRIREN
{
    static class modIRLT
    {
        #region "IR Link Test subfunctions"
        // IR Link Test subfunctions
        public static PDFReport.IRLT.ISTT_IRLTLog mIrltLog;
        /// <summary>
        /// Rebuilt from scratch by each AddIRLTUbarcodes call, with one TestLabel_1536 per batch
        /// entry in batch order.
        /// </summary>
        public static List<TestLabelBase> mTestLabels;
        /// <summary>
        /// plIds and plCount go unchanged to RunIRLT; the calibration path passes
        /// frmMain.mBatch.Batch and BatchSize.
        /// </summary>
        public static void StartIrLinkTest(string[] plIds, int plCount)
        {
            // IR LINK test
            
            bool lGo = true;
            var lT_id = new bool[32];
            int lTrxCount = 0;
            var lTRXmask = new BitArray(128, true);
            try
            {
            	Common.SetProgressValue(0, 100);
            	
            	// get TRX nro from form
            	for (int i = 0; i <= 31; i++)
            	{
            		lT_id[i] = My.MyProject.Forms.frmMain.cbTrx[i].Checked;
            	}
            	
            	// Update GUI
            	Common.DisableControls();
            	
            	My.MyProject.Forms.frmMain.gbIrLinkTestInhouse.Enabled = true;
            	My.MyProject.Forms.frmMain.gbIrLinkTestRelease.Enabled = true;
            	My.MyProject.Forms.frmMain.btnEditTestLabels.Enabled = false;
            	// Both release and in-house result boxes are reset: counts to "0", strength and
            	// strongest-TRX fields cleared.
            	My.MyProject.Forms.frmMain.txtIRLframesSent_Rel.Text = "0";
            	My.MyProject.Forms.frmMain.txtIRLackStrength_Rel.Text = "";
            	My.MyProject.Forms.frmMain.txtIRLtrxStrongest_Rel.Text = "";
            	My.MyProject.Forms.frmMain.txtIRLtrxAckCount_Rel.Text = "0";
            	My.MyProject.Forms.frmMain.txtIRLframesSent_Inh.Text = "0";
            	My.MyProject.Forms.frmMain.txtIRLackStrength_Inh.Text = "";
            	My.MyProject.Forms.frmMain.txtIRLtrxStrongest_Inh.Text = "";
            	My.MyProject.Forms.frmMain.txtIRLtrxAckCount_Inh.Text = "0";
            	
            	
            	// get lIR_TrxMask and lTrxCount
            	for (int i = 0; i <= 31; i++)
            	{
            		// This is the same mask as the FAT uses: selected indices 0–31 become false in
            		// a 128-bit all-true array. For example, TRX 2 alone gives bit 2 false and
            		// lTrxCount 1.
            		if (lT_id[i])
            		{
            			lTRXmask[i] = false; // mask TRX
            			lTrxCount = checked(lTrxCount + 1);
            		}
            	}
            	
            	// 1–12 TRXs are allowed. A throw goes to the catch, which runs IrLinkTestCompleted
            	// before showing the dialog.
            	if (lTrxCount == 0)
            	{
            		throw new System.Exception("No TRX selected.");
            	}
            	else if (lTrxCount > 12)
            	{
            		throw new System.Exception("Max. 12 TRX\'s can be selected.");
            	}
            	
            	
            	// Select the protocol mode for IR Link test
            	if (My.MyProject.Forms.frmMain.PPM4ToolStripMenuItem.Checked)
            	{
            		// Use PP4.
            	    Common.AppendStatus("IR Link test running in PP4 mode...", true);
            		Common.mInfra.mBasestation.Commands.ProtocolSendMode = InfraStructureCmdRsp.PROTOCOL_SEND_MODE.PP4;
            	}
            	else if (My.MyProject.Forms.frmMain.PPM16ToolStripMenuItem.Checked)
            	{
            		// Use PP16.
            	    Common.AppendStatus("IR Link test running in PP16 mode...", true);
            		Common.mInfra.mBasestation.Commands.ProtocolSendMode = InfraStructureCmdRsp.PROTOCOL_SEND_MODE.PP16;
            	}
            	else if (My.MyProject.Forms.frmMain.MCMIToolStripMenuItem.Checked)
            	{
            		// Use MCMI.
            	    Common.AppendStatus("IR Link test running in MCMI mode...", true);
            		// Unlike the FAT, MCMI is accepted here. With no item checked,
            		// ProtocolSendMode keeps its earlier value.
            		Common.mInfra.mBasestation.Commands.ProtocolSendMode = InfraStructureCmdRsp.PROTOCOL_SEND_MODE.MCMI;
            	}
            	
            	if (mIrltLog != null)
            	{
            		mIrltLog = null;
            	}
            	// A new log is made for each run; the catch sets it back to null when the start
            	// fails.
            	mIrltLog = new PDFReport.IRLT.ISTT_IRLTLog();
            	// Subcell is SelectedIndex plus 1, so with nothing selected it is 0.
            	mIrltLog.Subcell = checked(My.MyProject.Forms.frmMain.ComboBoxSubcell.SelectedIndex + 1);
            	Common.mInfra.RunIRLT(lTRXmask, My.MyProject.Forms.frmMain.trackBarIRLTspeed.Value, plIds, plCount);
            	// The timer is enabled only after RunIRLT returns without throwing;
            	// IrLinkTestCompleted turns it off for every reason.
            	My.MyProject.Forms.frmMain.testTimeoutTimer.Enabled = true;
            }
            catch (System.Exception ex)
            {
            	// The test did not start, so the completion handler, which runs before the
            	// dialog, adds no log to the report.
            	mIrltLog = null;
            	IrLinkTestCompleted(Common.Test_Status.EXCEPTION, ex.Message);
            	Interaction.MsgBox(ex.Message, MsgBoxStyle.Exclamation, null);
            	Common.AppendStatus("IR linkt test failed...", false);
            }
        }
        public static void StopIrLinkTest()
        {
        	try
        	{
        		Common.mInfra.CancelIRLT();
        	}
        	catch (System.Exception ex)
        	{
        		Common.AppendStatus("IR link test exception: " + ex.Message, true);
        	}
        }
        public static void IrLinkTestCompleted(Common.Test_Status reason, string ex = "", bool disconnect = false)
        {
        	System.DateTime lTimeNow = DateTime.Now;
            My.MyProject.Forms.frmMain.testTimeoutTimer.Enabled = false;
            
            // Save the completed IRLT to log file
            if (mIrltLog != null)
            {
                Common.mReport.AddIRLTreport(mIrltLog);
            }
            
            string IRLT_time= lTimeNow.ToLongTimeString() + "." + lTimeNow.Millisecond.ToString("000");
            string IRLT_status;
            
            // With the IRLTE5 option checked, labels are rebuilt from the batch on each
            // completion, whatever the reason.
            if (My.MyProject.Forms.frmMain.IRLTE5ToolStripMenuItem.Checked)
            {
                modIRLT.AddIRLTUbarcodes();
            }
            
            // Reasons other than FAILED and EXCEPTION, such as OK and CANCELLED, are logged as
            // "stopped".
            if (reason == Common.Test_Status.FAILED)
            {
                IRLT_status = "IR link test failed...";
                Common.AppendStatus(IRLT_status, true);
            }
            else if (reason == Common.Test_Status.EXCEPTION)
            {
            	// With disconnect set, mInfra is dropped and the method returns without
            	// SetConnectedState. The dialog is skipped during FORCE_DISCONNECT.
            	if (disconnect)
            	{
            		if (Common.mInfra != null)
            		{
            			Common.mInfra.Disconnect();
            			Common.mInfra = null;
            			Common.AppendStatus("IR link test thread stopped with exception: " + ex, true);
            			Common.SetDisconnectedState();
            		}
            		if (Common.mStatus != Common.App_Status.FORCE_DISCONNECT)
            		{
            			Interaction.MsgBox("IR link test thread stopped with exception: " + ex, MsgBoxStyle.Critical, null);
            		}
            		Common.mStatus = Common.App_Status.READY;
            		return;
            	}
            	
            	Common.AppendStatus("IR link test thread stopped with exception: " + ex, true);
            }
            else
            {
            	IRLT_status = "IR link test stopped...";
            	Common.AppendStatus(IRLT_status, true);
            }
            Common.SetConnectedState();
            Common.mStatus = Common.App_Status.READY;
        }
        // Populate the test label with given data
        public static void AddIRLTUbarcodes()
        {
            // Populate the test label with given data
            
            	try
            	{
            		// Re-enabled here because StartIrLinkTest disables it.
            		My.MyProject.Forms.frmMain.btnEditTestLabels.Enabled = true;
            		// Create the test label collection
            		mTestLabels = new List<TestLabelBase>();
            		// Empty old label data
            		foreach (ListViewItem Item in My.MyProject.Forms.frmMain.lvTestLabels.Items.Cast<ListViewItem>().ToList())
            		{
            			// The items were copied with ToList, so removing them does not change the
            			// collection being enumerated.
            			Item.Remove();
            		}
            		if (My.MyProject.Forms.frmMain.mBatch.BatchSize > 0)
            		{
            			// For example, BatchSize 3 gives rows numbered "1", "2", "3" holding
            			// Batch[0] to Batch[2]. If Batch has fewer entries than BatchSize, the
            			// index throws and the catch empties the list.
            			for (int i = 0; i < My.MyProject.Forms.frmMain.mBatch.BatchSize; i++)
            			{
            				mTestLabels.Add(new TestLabel_1536(My.MyProject.Forms.frmMain.mBatch.Batch[i]));
            				My.MyProject.Forms.frmMain.lvTestLabels.Items.Add(checked(new ListViewItem(new string[] 
            			    {
                                (i + 1).ToString(),
                                My.MyProject.Forms.frmMain.mBatch.Batch[i]
                            })));
            			}
            			My.MyProject.Forms.frmMain.btnIrLinkTest_Rel.Enabled = true;
            		}
            		else
            		{
            			// An empty batch leaves the release test button disabled.
            			My.MyProject.Forms.frmMain.btnIrLinkTest_Rel.Enabled = false;
            		}
            	}
            	catch (System.Exception ex)
            	{
            		// mTestLabels keeps any labels added before the failure, while the list view
            		// is emptied.
            		Interaction.MsgBox(ex.Message, MsgBoxStyle.OkOnly);
            		foreach (ListViewItem Item in My.MyProject.Forms.frmMain.lvTestLabels.Items.Cast<ListViewItem>().ToList())
            		{
            			Item.Remove();
            		}
            		My.MyProject.Forms.frmMain.btnIrLinkTest_Rel.Enabled = false;
            	}
            	
        }
        #endregion
    }
}
