/*
 * Runs infrared calibration of selected transceivers on a base station on a BackgroundWorker so
 * the WinForms UI keeps updating. Run creates the worker, and its DoWork walks 32 port selections,
 * groups the selected ports into batches of up to 12, and for each batch sends a transmit mask and
 * then holds a continuous tone for about ten seconds. Progress goes out as a one-element string
 * array, which ProgressChanged turns into progress-bar, status and list-view updates. Cancel and
 * worker exceptions are kept in fields that RunWorkerCompleted reads to report EXCEPTION,
 * CANCELLED or OK to modCAL.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.VisualBasic;
using System.Windows.Forms; 
using RENRIREN.My;

namespace RENRIREN
{
    public class Calibrate
    {
        private BackgroundWorker _mWorker;
        private InfraStructureComponent.BaseStation mBasestation;
        /// <summary>
        /// One flag per port, read at indexes 0 to 31 by DoWork, so the array passed in must hold
        /// at least 32 entries; true means the port is calibrated.
        /// </summary>
        private bool[] mSelectedTrx;
        /// <summary>
        /// Last mask sent by SetTxMask; CalibrateTrx reads it afterwards to list the ports of the
        /// current batch.
        /// </summary>
        private InfraStructureCmdRsp.BSIrTxMask mTxMask;
        /// <summary>
        /// Set by Cancel on the caller's thread and read in RunWorkerCompleted to tell a cancelled
        /// run from a finished one.
        /// </summary>
        private bool mCancelled;
        /// <summary>
        /// Written by the worker thread when a step throws; RunWorkerCompleted checks it before
        /// mCancelled, so an error wins over a cancel.
        /// </summary>
        private Exception mException;
        public Calibrate(ref InfraStructureComponent.BaseStation bs, ref InfraStructureCmdRsp.BSIrTxMask mask, bool[] selected)
        {
            this.mBasestation = bs;
            this.mSelectedTrx = selected;
            mCancelled = false;
        }
        private BackgroundWorker mWorker
        {
            get
            {
                return _mWorker;
            }

            // The setter locks on this instance, so two assignments cannot interleave their
            // handler wiring.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Removing these new delegates from the old worker still detaches the earlier
                // ones, because delegates compare equal by target and method.
                DoWorkEventHandler DoWorkEventHandler = new DoWorkEventHandler(mWorker_DoWork);
                RunWorkerCompletedEventHandler RunWorkerCompletedEventHandler = new RunWorkerCompletedEventHandler(RunWorkerCompleted);
                ProgressChangedEventHandler ProgressChangedEventHandler = new ProgressChangedEventHandler(ProgressChanged);
                if (_mWorker != null)
                {
                    _mWorker.DoWork -= DoWorkEventHandler;
                    _mWorker.RunWorkerCompleted -= RunWorkerCompletedEventHandler;
                    _mWorker.ProgressChanged -= ProgressChangedEventHandler;
                }
                // Assigning a worker unhooks the three handlers from the previous worker and hooks
                // them to the new one, so each Run wires a fresh worker.
                _mWorker = value;
                if (_mWorker != null)
                {
                    _mWorker.DoWork += DoWorkEventHandler;
                    _mWorker.RunWorkerCompleted += RunWorkerCompletedEventHandler;
                    _mWorker.ProgressChanged += ProgressChangedEventHandler;
                }
            }
        }

        public bool IsBusy
        {
            get
            {
                // Reads the worker created by Run.
                return mWorker.IsBusy;
            }
        }

        #region "Public functions"
        // Run the calibration on the TRXs in a separate thread
        public void Run()
        {
            // A failure while starting is rethrown as a plain Exception carrying only the message
            // text.
            try
            {
                //Initialize progress bar
                Common.SetProgressValue(0, 100);
                // Kick off calibration thread
                mWorker = new BackgroundWorker();
                mWorker.WorkerReportsProgress = true;
                mWorker.WorkerSupportsCancellation = true;
                mWorker.RunWorkerAsync();
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
        }

        // Calibrate completed
        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Precedence is exception, then cancel, then success; only the exception case passes
            // true as the last argument.
            if (mException != null)
            {
                modCAL.TrxCalibrationCompleted(Common.Test_Status.EXCEPTION, mException.Message, true);
            }
            else if (mCancelled)
            {
                modCAL.TrxCalibrationCompleted(Common.Test_Status.CANCELLED, "", false);
            }
            else
            {
                modCAL.TrxCalibrationCompleted(Common.Test_Status.OK, "", false);
            }
        }

        // Cancel the calibration
        public void Cancel()
        {
            mCancelled = true;
            // The worker sees this through CancellationPending, checked after each port in DoWork
            // and after each 100 ms step in CalibrateTrx, so a cancel takes effect within about
            // one step.
            mWorker.CancelAsync();
        }

        #endregion

        #region "Private functions"

        #region "Thread functions"
        // Do the work in a thread
        private void mWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CommPackets.GenericDisplayPacket PLPacket = new CommPackets.GenericDisplayPacket();
            // Set default mask to unselected
            BitArray _mask = new BitArray(128, true);
            try
            {
                // Prepare protocol monitor packet
                PLPacket.Protocol = (byte)InfraStructureComponent.BaseStation.PACKETTYPE.PP;
                PLPacket.IDData = new byte[] { 238, 172, 212, 49 };                             // As default ID
                PLPacket.PLCommand = (byte)InfraStructureComponent.BaseStation.CALIBRATE.CAL;
                PLPacket.PLLen = (byte)InfraStructureComponent.BaseStation.CommandSetNumber.TEST;
                PLPacket.set_PLXfield((byte)InfraStructureCmdRsp.IrCalibrate.IrCalSubCommands.IrTxMask, 0);            // NOT REACHABLE TX MASK
                PLPacket.set_PLXfield((byte)InfraStructureCmdRsp.IrCalibrate.IrCalSubCommands.IrCalSubMask, 0);         // NOT REACHABLE IR SUB MASK 
                int trxnum = 0;  // Number of TRXs per mask
                for (byte i = 0; i <= 31; i++)
                {
                    // Batching example: with 30 ports selected, a batch is sent when the 12th and
                    // the 24th selected ports are reached, and the remaining 6 are sent after the
                    // loop.
                    if (mSelectedTrx[i])
                    {
                        _mask[i] = false;
                        trxnum += 1;
                    }
                    if (trxnum == 12)
                    {
                        // Set up TRX mask
                        SetTxMask(_mask);
                        // Calibrate the TRXs
                        CalibrateTrx();
                        trxnum = 0;
                        // A fresh all-true mask starts the next batch, so ports from the previous
                        // batch are not sent again.
                        _mask = null;
                        _mask = new BitArray(128, true);
                    }
                    if (mWorker.CancellationPending)
                    {
                        break;
                    }
                }
                // Sends the last partial batch unless a cancel is pending; & evaluates both sides
                // here, but both are plain reads.
                if ((trxnum > 0 & mWorker.CancellationPending == false))
                {
                    // Set up TRX mask
                    SetTxMask(_mask);
                    // Calibrate the TRXs
                    CalibrateTrx();
                }
            }
            catch (Exception exc)
            {
                // Reset cancellation if exception happens
                mException = exc;
                // Marking the worker cancelled stops no further work here; the stored exception is
                // what RunWorkerCompleted reports.
                mWorker.CancelAsync();
            }
        }
        // Set up TRX mask
        private void SetTxMask(BitArray _mask)
        {
            // A new mask object is built for each batch and kept in mTxMask for CalibrateTrx.
            mTxMask = new InfraStructureCmdRsp.BSIrTxMask();
            mTxMask.Enable = _mask;
            CommPackets.BSResponseFrame reply = mBasestation.SendCommand(mTxMask);
            // The 100 ms pause runs before the reply is checked, so it is taken on success and on
            // error alike.
            System.Threading.Thread.Sleep(100);
            // A nonzero exception code in the reply aborts the whole run through the catch in
            // DoWork.
            if (reply.Exception != 0)
            {
                // Exception in calibration
                throw new Exception("TRX calibrate thread exception: " + reply.Exception);
            }
        }
        // Calibrate the TRXs
        private void CalibrateTrx()
        {
            //Get BaseStation parameters
            InfraStructureComponent.PpmProtValueBS bsPpmProtValue = InfraStructureComponent.BaseStationParameters.DefaultD1Protocol;
            InfraStructureComponent.PpmProtValueTRX trxPpmProtValue = InfraStructureComponent.TrxParameters.DefaultD1Protocol;
            //Backup scTx2Tx
            byte bsScTx2Tx = bsPpmProtValue.plPar.scTx2Tx;
            byte trxScTx2Tx = trxPpmProtValue.plPar.scTx2Tx;
            //Prepare packet
            CommPackets.GenericDisplayPacket PLPacket = new CommPackets.GenericDisplayPacket();
            PLPacket.Protocol = (byte)InfraStructureComponent.BaseStation.PACKETTYPE.PP;
            PLPacket.IDData = new byte[] { 238, 172, 212, 49 };                             // As default ID
            PLPacket.PLCommand = (byte)InfraStructureComponent.BaseStation.CALIBRATE.CAL;
            PLPacket.PLLen = (byte)InfraStructureComponent.BaseStation.CommandSetNumber.TEST;
            PLPacket.set_PLXfield((byte)InfraStructureCmdRsp.IrCalibrate.IrCalSubCommands.IrTxMask, 0);            // NOT REACHABLE TX MASK
            PLPacket.set_PLXfield((byte)InfraStructureCmdRsp.IrCalibrate.IrCalSubCommands.IrCalSubMask, 0);         // NOT REACHABLE IR SUB MASK 
            //Display message
            string s = "";
            int portCount = 0;
            for (byte i = 0; i <= 31; i++)
            {
                // A cleared bit marks a selected port. Port numbers are shown 1-based, so indexes
                // 0 and 2 give "1, 3, ".
                if (!mTxMask[i])
                {
                    s += i + 1 + ", ";
                    portCount += 1;
                }
            }
            // Drops the trailing ", ". This relies on at least one cleared bit, which holds
            // because DoWork calls this only after selecting a port.
            s = s.Substring(0, s.Length - 2);
            string msg;
            if (portCount == 1)
            {
                msg = "Calibrating TRX on port: " + s;
            }
            else
            {
                msg = "Calibrating TRX on ports: " + s;
            }
            mWorker.ReportProgress(0, new string[] { msg });
            //Set default values
            bsPpmProtValue.plPar.scTx2Tx = 91;
            trxPpmProtValue.plPar.scTx2Tx = 91;
            //Load protocol for base station and TRX
            mBasestation.Parameters.PpmProt = bsPpmProtValue;
            mBasestation.Transceivers.Commands.SetParam(InfraStructureCmdRsp.TRX_PARAM_ID.TRXPAR_PROT, trxPpmProtValue.AsByteBuffer);
            //Let the TRX calibrate
            mBasestation.Transceivers.Commands.SetParam(InfraStructureCmdRsp.TRX_PARAM_ID.TRXPAR_EXTRA_CONFIG_LEVEL, new byte[] { (byte)InfraStructureComponent.TrxParameters.eTRX_CNFG.CNFG_CONTINUOUS_TONE_TX });
            //Start transmission of IR
            mBasestation.Commands.IRWakeupStart(PLPacket, -1);
            //Wait for 10 seconds to let the TRX calibrate
            for (int i = 1; i <= 99; i++)
            {
                //100ms update
                mWorker.ReportProgress(i, new string[] { "" });
                System.Threading.Thread.Sleep(100);
                if (mWorker.CancellationPending)
                {
                    break;
                }
            }
            //Stop transmission
            mBasestation.Commands.IRWakeupStop(PLPacket);
            //Set scTx2Tx back to original values
            bsPpmProtValue.plPar.scTx2Tx = bsScTx2Tx;
            trxPpmProtValue.plPar.scTx2Tx = trxScTx2Tx;
            //Load protocol for base station and TRX
            mBasestation.Parameters.PpmProt = bsPpmProtValue;
            // These three base-station types also get their separate BsE32 protocol set to the
            // PP16 default.
            if ((mBasestation.Type == InfraStructureComponent.eBSTYPE.BSE32 | mBasestation.Type == InfraStructureComponent.eBSTYPE.BSE3 | mBasestation.Type == InfraStructureComponent.eBSTYPE.BSE32L))
            {
                mBasestation.Parameters.PpmProtBsE32 = InfraStructureComponent.BaseStationParameters.DefaultPP16Protocol;
            }
            // Reloads the TRX protocol with scTx2Tx restored, matching the base-station reload
            // above.
            mBasestation.Transceivers.Commands.SetParam(InfraStructureCmdRsp.TRX_PARAM_ID.TRXPAR_PROT, trxPpmProtValue.AsByteBuffer);
            //Show 100%
            mWorker.ReportProgress(100, new string[] { "" });
            //Let the dialog display 100%
            Application.DoEvents();
            System.Threading.Thread.Sleep(100);
            Application.DoEvents(); // Yes, we need two times for refreshing
            //Clear cursor
            mWorker.ReportProgress(0, new string[] { "" });
        }

        // Update progress
        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Update progress bar
            Common.SetProgressValue(e.ProgressPercentage, 100);
            // Update status
            if (((string[])e.UserState)[0] != "")
            {
                Common.AppendStatus(((string[])e.UserState)[0], true);
                if (Common.mStatus == Common.App_Status.FAT_AUTOCALIBRATION_RUNNING)
                {
                    // Update status list
                    DateTime tmp = DateAndTime.Now;
                    // Timestamp is the long time string plus milliseconds padded to three digits,
                    // so 45 ms appears as ".045".
                    ListViewItem lvItem = new ListViewItem(tmp.ToLongTimeString() + "." + tmp.Millisecond.ToString("000"), 0);
                    lvItem.SubItems.Add(((string[])e.UserState)[0]);
                    MyProject.Forms.frmMain.lvFAT.Items.Add(lvItem);
                }
            }
            // Pumps pending window messages on the thread that runs this handler so the progress
            // bar and status panel repaint.
            Application.DoEvents(); // Doing this is necessery to be able to update status panel and progress bar while background thread is working
        }
        #endregion

        #endregion
    }
}
