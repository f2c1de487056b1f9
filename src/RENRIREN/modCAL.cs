/*
 * Runs TRX calibration from the main form and handles its result. CalibrateTRX reads the 32 TRX
 * check boxes and disables the GUI, except for the one control that matches the current
 * Common.mStatus. It then hands the selection to Common.mInfra.CalibrateTrx.
 * TrxCalibrationCompleted takes the OK, CANCELLED or EXCEPTION result. On success it reads
 * parameters back from each checked TRX. If mStatus shows a FAT or IRLT auto-calibration, it moves
 * mStatus to that test's running state and starts the test. StopTrxCalibration only asks mInfra to
 * cancel.
 */
using System;
using Microsoft.VisualBasic;
using System.Windows.Forms;

namespace RENRIREN
{
	static class modCAL
	{
        #region "Cablibration of TRX\'s"
        public static void CalibrateTRX()
        {
            // Cablibration of TRX's

            	bool lGo = false;
            	// Index i matches check box cbTrx[i]; only indices 0–31 are read.
            	var lT_id = new bool[32];
            try
            {
            	for (int i = 0; i <= 31; i++)
            	{
            		lT_id[i] = My.MyProject.Forms.frmMain.cbTrx[i].Checked;
            		if (lT_id[i])
            		{
            			lGo = true;
            		}
            	}
            	
            	// Controls are disabled before the selection is checked, so an empty selection
            	// still reaches TrxCalibrationCompleted, which restores the connected state.
            	Common.DisableControls();
            	// Which control stays enabled depends on what started the calibration: the FAT
            	// group, the release IRLT group, or the plain Calibrate button.
            	if (Common.mStatus == Common.App_Status.FAT_AUTOCALIBRATION_RUNNING)
            	{
            		My.MyProject.Forms.frmMain.gbFalseAckTest.Enabled = true;
            	}
            	else if (Common.mStatus == Common.App_Status.IRLT_AUTOCALIBRATION_RUNNING)
            	{
            		My.MyProject.Forms.frmMain.gbIrLinkTestRelease.Enabled = true;
            	}
            	else
            	{
            		My.MyProject.Forms.frmMain.btnCalibrate.Enabled = true;
            	}
            	Common.AppendStatusDelimiter();
            	if (lGo)
            	{
            		Common.mInfra.CalibrateTrx(lT_id);
            	}
            	else
            	{
            		// The catch runs the EXCEPTION completion without disconnect, which only logs.
            		// It then returns to connected and READY, because mStatus is neither
            		// FAT_RUNNING nor IRLT_RUNNING at that point.
            		throw new System.Exception("No TRX selected.");
            	}
            }
            catch (System.Exception ex)
            {
            	TrxCalibrationCompleted(Common.Test_Status.EXCEPTION, ex.Message);
            	Interaction.MsgBox(ex.Message, MsgBoxStyle.Exclamation);
            	Common.AppendStatus("TRX Calibration failed...", false);
            }
        }
        public static void StopTrxCalibration()
        {
            // Stop TRX calibration

            	try
            	{
            		// Only requests cancellation; an exception here is logged to the status text,
            		// not shown in a dialog.
            		Common.mInfra.CancelTrxCalibration();
            	}
            	catch (System.Exception ex)
            	{
            		Common.AppendStatus("TRX calibration exception: " + ex.Message, true);
            	}
            	
        }
        #endregion


        #region "TRx calibration methods"
        // TRx calibration methods
        public static void TrxCalibrationCompleted(Common.Test_Status reason, string ex = "", bool disconnect = false)
        {
        	System.DateTime lTimeNow = DateTime.Now;
            // With an IRLT auto-calibration and the IRLTE5 option checked, test labels are rebuilt
            // from the batch first, whatever the reason.
            if (Common.mStatus == Common.App_Status.IRLT_AUTOCALIBRATION_RUNNING && My.MyProject.Forms.frmMain.IRLTE5ToolStripMenuItem.Checked)
            {
                modIRLT.AddIRLTUbarcodes();
            }
            
            if (reason == Common.Test_Status.EXCEPTION)
            {
            	// With disconnect set, Common.mInfra is dropped and the method returns early, so
            	// the app stays disconnected but READY. The dialog is skipped when mStatus is
            	// FORCE_DISCONNECT.
            	if (disconnect)
            	{
            		if (Common.mInfra != null)
            		{
            			Common.mInfra.Disconnect();
            			Common.mInfra = null;
            			Common.AppendStatus("TRX calibration thread stopped with exception: " + ex, true);
            			Common.SetDisconnectedState();
            		}
            		if (Common.mStatus != Common.App_Status.FORCE_DISCONNECT)
            		{
            			Interaction.MsgBox("TRX calibration thread stopped with exception: " + ex, MsgBoxStyle.Critical, null);
            		}
            		Common.mStatus = Common.App_Status.READY;
            		return;
            	}
            	
            	Common.AppendStatus("TRX calibration thread stopped with exception: " + ex, true);
            }
            else if (reason == Common.Test_Status.CANCELLED)
            {
            	Common.AppendStatus("Calibration cancelled...", true);
            }
            else
            {
            	My.MyProject.Forms.frmMain.StatusBar.Text =  "Reading transceiver parameters...";
            	// The check boxes are read again here, so a box changed during calibration changes
            	// which TRXs get their parameters read.
            	for (int i = 0; i <= 31; i++)
            	{
            		if (My.MyProject.Forms.frmMain.cbTrx[i].Checked)
            		{
            			Common.mInfra.ReadTRXparams(0, i);
            		}
            	}
            	
            	Common.AppendStatusDelimiter();
            	Common.AppendStatus("Calibration completed...", true);
            	
            	// If the TRX calibration was initiated by a FAT or IRLT test
            	// update the indicator status and start the actual test task
            	if (Common.mStatus == Common.App_Status.FAT_AUTOCALIBRATION_RUNNING)
            	{
                    My.MyProject.Forms.frmMain.btnFalseAckTest.Text = "Cancel test";
                    // mStatus becomes FAT_RUNNING before StartFalseAckTest, so the final check
                    // below leaves the state alone.
                    Common.mStatus = Common.App_Status.FAT_RUNNING;
                    modFAT.StartFalseAckTest();
                }
                else if (Common.mStatus == Common.App_Status.IRLT_AUTOCALIBRATION_RUNNING)
                {
                    My.MyProject.Forms.frmMain.btnIrLinkTest_Rel.Text = "Stop test";
                    Common.mStatus = Common.App_Status.IRLT_RUNNING;
                    modIRLT.StartIrLinkTest(My.MyProject.Forms.frmMain.mBatch.Batch, My.MyProject.Forms.frmMain.mBatch.BatchSize);
            	}
            }
            
            //If the TRX calibration was initiated as
            //a command in a FAT or IRLT test, do not
            //reset the state.
            if (Common.mStatus != Common.App_Status.FAT_RUNNING & Common.mStatus != Common.App_Status.IRLT_RUNNING)
            {
            	// For example, after a plain calibration mStatus is not a running state, so the
            	// form returns to connected and READY. After a successful FAT auto-calibration it
            	// is FAT_RUNNING here and is kept.
            	Common.SetConnectedState();
            	Common.mStatus = Common.App_Status.READY;
            }
        }
        #endregion
    }
}
