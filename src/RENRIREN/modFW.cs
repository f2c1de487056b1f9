/*
 * Starts, cancels and finishes a firmware upgrade through Common.mInfra. StartFwUpgrade picks the
 * upgrade target from the main form's radio buttons and passes it, with mFwFile, to
 * mInfra.StartFwUpgrade. Any failure there goes to FwUpgradeCompleted as EXCEPTION.
 * FwUpgradeCompleted logs each outcome as a time-stamped row in the firmware list view. On success
 * it also reboots through the main form and logs a second row. Every path ends with mStatus READY;
 * only an exception with disconnect set leaves the app disconnected.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;

namespace RENRIREN
{
    static class modFW
    {
        #region "FW upgrade subfunctions"
        // FW upgrade subfunctions
        public static string mFwFile;
        public static void StartFwUpgrade()
        {
            try
            {
                Common.SetProgressValue(0, 100);
                Common.AppendStatusDelimiter();
                Common.AppendStatus("Firmware upgrade started...", true);
                Common.DisableControls();

                // The upgrade group stays usable after DisableControls.
                My.MyProject.Forms.frmMain.gbFwUpgrade.Enabled = true;

                FwUpgrade.eTarget etarget;
                if (My.MyProject.Forms.frmMain.rbBS.Checked)
                {
                    // The radio button's text is compared ordinally and case-sensitively. "BSE3"
                    // and "BSE32" map to their own targets, and any other text falls to BSE32L.
                    if (Operators.CompareString(My.MyProject.Forms.frmMain.rbBS.Text, "BSE3", false) == 0)
                    {
                        etarget = FwUpgrade.eTarget.BSE3;
                    }
                    else if (Operators.CompareString(My.MyProject.Forms.frmMain.rbBS.Text, "BSE32", false) == 0)
                    {
                        etarget = FwUpgrade.eTarget.BSE32;
                    }
                    else
                    {
                        etarget = FwUpgrade.eTarget.BSE32L;
                    }
                }
                else
                {
                    // With rbBS unchecked the target is TRX50, whatever the other buttons show.
                    etarget = FwUpgrade.eTarget.TRX50;
                }

                // mFwFile is passed on unchanged, with whatever it holds at this moment.
                Common.mInfra.StartFwUpgrade(etarget, mFwFile);
            }
            catch (System.Exception ex)
            {
                // Called without disconnect, so a failed start only logs a row and returns to
                // connected and READY; no dialog is shown.
                FwUpgradeCompleted(Common.Test_Status.EXCEPTION, ex.Message);
                Common.AppendStatus("FW upgrade failed...", false);
            }
        }
        public static void StopFwUpgrade()
        {
            try
            {
                // Only requests cancellation; an exception is logged, not shown.
                Common.mInfra.CancelFwUpgrade();
            }
            catch (System.Exception ex)
            {
                // Error handler
                Common.AppendStatus("FW upgrade exception: " + ex.Message, true);
            }
        }
        public static void FwUpgradeCompleted(Common.Test_Status reason, string ex = "", bool disconnect = false)
        {
            System.DateTime lTimeNow = DateTime.Now;

            string FW_time = lTimeNow.ToLongTimeString() + "." + lTimeNow.Millisecond.ToString("000");
            string FW_status;
            ListViewItem lvi;
            if (reason == Common.Test_Status.EXCEPTION)
            {
                FW_status = "Firmware upgrade stopped with exception: " + ex;

                // Write the data to statuslist
                lvi = new ListViewItem(FW_time);
                lvi.SubItems.Add(FW_status);
                My.MyProject.Forms.frmMain.lvFwUpgrade.Items.Add(lvi);
                Common.AppendStatus(FW_status, true);
                // Disconnects and drops mInfra, then returns early. SetConnectedState is skipped,
                // so the app stays disconnected.
                if (disconnect)
                {
                    Common.mInfra.Disconnect();
                    Common.mInfra = null;
                    Common.SetDisconnectedState();
                    Common.mStatus = Common.App_Status.READY;
                    return;
                }

            }
            else if (reason == Common.Test_Status.CANCELLED)
            {
                FW_status = "Firmware upgrade cancelled...";

                // Write the data to statuslist
                lvi = new ListViewItem(FW_time);
                lvi.SubItems.Add(FW_status);
                My.MyProject.Forms.frmMain.lvFwUpgrade.Items.Add(lvi);
                Common.AppendStatus(FW_status, true);

            }
            else
            {
                // Only the success path scrolls the list view to its last row.
                FW_status = "Firmware upgrade completed, rebooting...";
                Common.AppendStatus(FW_status, true);

                // Insert lginfo to list
                lvi = new ListViewItem(FW_time);
                lvi.SubItems.Add(FW_status);
                My.MyProject.Forms.frmMain.lvFwUpgrade.Items.Add(lvi);
                // Update / scroll down the display
                My.MyProject.Forms.frmMain.lvFwUpgrade.EnsureVisible(checked(My.MyProject.Forms.frmMain.lvFwUpgrade.Items.Count - 1));
                My.MyProject.Forms.frmMain.lvFwUpgrade.Update();

                // REBOOT BS
                if (My.MyProject.Forms.frmMain.rbTRX50.Checked)
                {
                    // TRX50 upgrades call Reboot with 6000 and true; other targets call it with
                    // 1000.
                    My.MyProject.Forms.frmMain.Reboot(6000, true);
                }
                else
                {
                    My.MyProject.Forms.frmMain.Reboot(1000);
                }

                // The timestamp is taken again after Reboot returns, so the two rows bracket the
                // reboot.
                lTimeNow = DateTime.Now;
                FW_time = lTimeNow.ToLongTimeString() + "." + lTimeNow.Millisecond.ToString("000");
                FW_status = "Reboot completed...";

                // Insert lginfo to list
                lvi = new ListViewItem(FW_time);
                lvi.SubItems.Add(FW_status);
                My.MyProject.Forms.frmMain.lvFwUpgrade.Items.Add(lvi);

            }

            Common.mStatus = Common.App_Status.READY;
            Common.SetConnectedState();
        }
        #endregion
    }
}
