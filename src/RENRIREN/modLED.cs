/*
 * Starts, cancels and finishes LED toggling on the selected TRXs. StartLEDtoggleTRX checks that 1
 * to 12 TRX boxes are checked. It then passes the 32-entry selection array straight to
 * Common.mInfra.RunTrxLedToggle and starts the test timeout timer. TrxLedToggleCompleted stops
 * that timer, logs the outcome and returns to connected and READY, or disconnects first when an
 * exception comes with disconnect set.
 */
using System;
using System.Linq;
using Microsoft.VisualBasic;

namespace RENRIREN
{
	static class modLED
	{
        public static void StartLEDtoggleTRX()
        {
            // TRX LED toggle start
            
            bool lGo = true;
            var lT_id = new bool[32];
            try
            {
            	Common.SetProgressValue(0, 100);
            	Common.DisableControls();
            	
            	// The LED toggle button stays usable after DisableControls.
            	My.MyProject.Forms.frmMain.bntLEDtoggle.Enabled = true;
            	
            	// Get TRX numbers from GUI
            	int lTrxCount = 0;
            	for (int i = 0; i <= 31; i++)
            	{
            		// Unlike the FAT and IRLT, no bit mask is built; the bool array, true for each
            		// checked TRX, is passed as is.
            		lT_id[i] = My.MyProject.Forms.frmMain.cbTrx[i].Checked;
            		if (My.MyProject.Forms.frmMain.cbTrx[i].Checked)
            		{
            			lTrxCount = checked(lTrxCount + 1);
            		}
            	}
            	
            	Common.AppendStatusDelimiter();
            	
            	// Parameter check
            	if (lTrxCount == 0)
            	{
            		// For example, 13 checked boxes throw below. Failures go to
            		// TrxLedToggleCompleted without disconnect, so the app returns to connected
            		// and READY with no dialog.
            		throw new System.Exception("No TRX selected.");
            	}
            	else if (lTrxCount > 12)
            	{
            		throw new System.Exception("Max. 12 TRX\'s can be selected.");
            	}
            	
            	Common.mInfra.RunTrxLedToggle(lT_id);
            	// The timer starts only after RunTrxLedToggle returns without throwing.
            	My.MyProject.Forms.frmMain.testTimeoutTimer.Enabled = true;
            }
            catch (System.Exception ex)
            {
            	TrxLedToggleCompleted(Common.Test_Status.EXCEPTION, ex.Message);
            	Common.AppendStatus("TRX LED toggle failed...", false);
            }
        }
        public static void StopLEDtoggleTRX()
        {
        	try
        	{
        		Common.mInfra.CancelTrxLedToggle();
        	}
        	catch (System.Exception ex)
        	{
        		Common.AppendStatus("TRX LED toggle exception: " + ex.Message, true);
        	}
        }
        public static void TrxLedToggleCompleted(Common.Test_Status reason, string ex = "", bool disconnect = false)
        {
        	System.DateTime lTimeNow = DateTime.Now;
        	My.MyProject.Forms.frmMain.testTimeoutTimer.Enabled = false;
            
            string LED_time= lTimeNow.ToLongTimeString() + "." + lTimeNow.Millisecond.ToString("000");
            
            if (reason == Common.Test_Status.EXCEPTION)
            {
            	// With disconnect set, mInfra is dropped and the method returns without
            	// SetConnectedState. The dialog is skipped during FORCE_DISCONNECT.
            	if (disconnect)
            	{
            		if (Common.mInfra != null)
            		{
            			Common.mInfra.Disconnect();
            			Common.mInfra = null;
            			Common.AppendStatus("TRX LED toggle thread stopped with exception: " + ex, true);
            			Common.SetDisconnectedState();
            		}
            		if (Common.mStatus != Common.App_Status.FORCE_DISCONNECT)
            		{
            			Interaction.MsgBox("TRX LED toggle thread stopped with exception: " + ex, MsgBoxStyle.Critical, null);
            		}
            		Common.mStatus = Common.App_Status.READY;
            		return;
            	}
            	
            	Common.AppendStatus("TRX LED toggle thread stopped with exception: " + ex, true);
            }
            else
            {
            	string LED_status = "TRX LED toggle stopped...";
            	Common.AppendStatus(LED_status, true);
            }
            
            Common.SetConnectedState();
            Common.mStatus = Common.App_Status.READY;
        }
	}
}
