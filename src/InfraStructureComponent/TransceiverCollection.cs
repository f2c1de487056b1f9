/*
 * Keeps the list of known transceivers and runs operations across them: sending one command either
 * as a single broadcast or to each transceiver in turn, downloading an application hex file into
 * RAM and starting it, and running IR recalibration in groups. Broadcast sends, booting and
 * recalibration all go through the shared Commands object, so it must be set before these are
 * used. Several steps wait with Thread.Sleep and change the command-queue timeout, so these
 * methods block the calling thread for seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using CommPackets;
using InfraStructureUtility;
using InfraStructureCmdRsp;
using System.ComponentModel;
using System.Linq;
using Microsoft.VisualBasic;

namespace InfraStructureComponent
{
    public class TransceiverCollection : CollectionBase
    {
        /// <summary>
        /// Set through the Commands property; it carries the broadcast and base-station commands
        /// used for the whole group.
        /// </summary>
        private TRXCommands moCommands;

        public TransceiverCollection()
            : base()
        { }

        //Methods:

        public Transceiver this[int index]
        {   // This is an Indexer, used to read from Items without a method call.

            get
            {
                // The stored object is cast to Transceiver, so an item of any other type throws
                // InvalidCastException here.
                return ((Transceiver)(List[index]));

            }
            protected set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Returns the index at which the transceiver was stored.
        /// </summary>
        internal int Add(Transceiver value)
        {
            return List.Add(value);
        }


        public int IndexOf(Transceiver value)
        {
            return List.IndexOf(value);
        }

        protected void Insert(int index, Transceiver value)
        {
            List.Insert(index, value);
        }

        protected void Remove(Transceiver value)
        {
            List.Remove(value);
        }

        public TRXCommands Commands
        {
            get { return moCommands; }
            set { moCommands = value; }
        }

        // Send commands to the TRXs, either broadcast or to all in the list
        public List<TRXResponse> SendCommand(TRXCommand cmd)
        {
            // The result has one entry for a broadcast, or one per transceiver in list order
            // otherwise; an empty collection with a non-broadcast command gives an empty list.
            BSResponseFrame bsR;
            TRXResponse trxR;
            List<TRXResponse> retList = new List<TRXResponse>();
          
            if (cmd.Broadcast)
            {
                bsR = moCommands.SendCommand(cmd);
                trxR = new TRXResponse();
                if (bsR != null)
                {
                    trxR.Exception = bsR.Exception;
                    trxR.DataBytes = bsR.DataBytes;
                }
                else  // No response, if TRX:s don't have ACK defined
                {
                    // A missing broadcast reply becomes a placeholder with exception code 0xFF and
                    // a single zero data byte, so the broadcast branch always returns one entry to
                    // inspect.
                    trxR.Exception = 0xFF;
                    trxR.DataBytes = new byte[] { 0 };
                }
                retList.Add(trxR);
            }
            else // All known TRX:s specifically, i.e. NOT broadcast!
            {
                foreach (Transceiver p in List)
                {
                    // This flag is set on the caller's cmd object itself, so the command is left
                    // with Broadcast false afterwards.
                    cmd.Broadcast = false;
                    trxR = p.SendCommand(cmd);
                    if (trxR != null)
                    {
                        retList.Add(trxR);
                    }
                    else  // No response, if TRX:s don't have ACK defined
                    {
                        // The same 0xFF placeholder stands in for a transceiver that gave no
                        // reply, keeping one entry per transceiver.
                        trxR = new TRXResponse();
                        trxR.Exception = 0xFF;
                        trxR.DataBytes = new byte[] { 0 };
                        retList.Add(trxR);
                    }
                }
            }
            return retList;
        }

        /// <summary>
        /// Runs the boot with no progress reporting and no cancellation; failure is reported as
        /// false, not as an exception.
        /// </summary>
        public bool Boot(string fileName)
        {

            return BootReportProgress(fileName, null, null);
        }

        /// <summary>
        /// Steps run in order: read the hex file, test and then zero-fill RAM under a 2000 ms
        /// timeout, write every segment under a 500 ms timeout with tracing cut to errors, and only
        /// then tell each transceiver to start at the go address from the file. worker and e may be
        /// null, in which case nothing is reported and cancellation is never checked. Cancellation
        /// sets e.Cancel and returns false; an exception is traced and returns false.
        /// </summary>
        public bool BootReportProgress(string fileName, BackgroundWorker worker, DoWorkEventArgs e)
        {
            int goAddress = 0;
            SourceLevels saveTraceLevel = MyTrace.Trace.Switch.Level;
            try
            {
                MyTrace.TraceEvent(TraceEventType.Information, (int)CommonTraceEvent.STARTUP, "Booting TRX:es");

                // Each element is an ArrayList whose first item is the load address and whose
                // remaining items are data bytes; goAddress is filled in by the same call.
                ArrayList fileHolder = Utility.ReadHexFile(fileName, ref goAddress);

                Commands.BSCommands.CommandQueue.Timeout = 2000;

                if (worker != null)
                {
                    worker.ReportProgress(0, "Testing RAM");
                }
                // The test and fill both cover 0x8000 to 0xFB7F, and the sleeps that follow give
                // the transceivers time to report ready.
                Commands.RamTest(0x8000, 0xFB7F);
                System.Threading.Thread.Sleep(500); // wait for trx to report ready after test
                
                if (worker != null)
                {
                    worker.ReportProgress(0, "Erase RAM contents");
                }

                Commands.FillMem(0x8000, 0xFB7F, 0);
                System.Threading.Thread.Sleep(500); // wait for trx to report ready
                Commands.BSCommands.CommandQueue.Timeout = 500; // speedup key-writes


                //minimize trace!
                MyTrace.TraceEvent(TraceEventType.Warning, (int)CommonTraceEvent.STARTUP, "Minimizing trace output during TRXC boot");
                MyTrace.Trace.Flush();
                // Tracing is cut to errors while the many segment writes run. The saved level is
                // put back on cancel, after the loop and on an exception.
                MyTrace.Trace.Switch.Level = SourceLevels.Error;

                // Kept as doubles so the percentage below is not truncated by integer division:
                // after 3 of 12 segments it reports 25.
                double segCount = fileHolder.Count;
                double segCounter = 0;
                int byteCounter = 0;
                foreach (ArrayList seg in fileHolder)
                {
                    // The segment includes its address item, so the data is one item shorter;
                    // items 1 onward are copied into dataBytes.
                    byte[] dataBytes = new byte[seg.Count - 1];
                    for (int i = 0; i <= seg.Count - 2; i++)
                    {
                        dataBytes[i] = Convert.ToByte(seg[1 + i]);
                    }
                    int addr = Convert.ToInt32(seg[0]);
                    Commands.WriteMem(TRX_MEM_TYPE.TRX_MEM_RAM, addr, dataBytes);
                    segCounter += 1.0;
                    byteCounter += (seg.Count - 1);
                    // byteCounter is shown with at least five digits, so 1234 reads as 01234 bytes
                    // written; cancellation is checked only after a whole segment has been
                    // written.
                    if (worker != null)
                    {
                        // Tell GUI...
                        worker.ReportProgress((int)Math.Round(((segCounter / segCount) * 100)), "Downloading Application:" + Strings.Format(byteCounter, "00000") + " bytes written");
                        // ...and allow abort.
                        if (worker.CancellationPending)
                        {
                            // The trace level must be put back here because this return skips the
                            // restore after the loop.
                            MyTrace.Trace.Switch.Level = saveTraceLevel;
                            e.Cancel = true;
                            return false;
                        }
                    }
                }

                //restore trace levels
                MyTrace.Trace.Switch.Level = saveTraceLevel;

                // After a one second pause, Go is sent under the longer timeout to each
                // transceiver separately rather than as a broadcast.
                Commands.BSCommands.CommandQueue.Timeout = 2000; // slow things down again
                System.Threading.Thread.Sleep(1000);
                foreach (Transceiver TRX in List)
                {
                    TRX.Commmands.Go(goAddress);
                }

                Commands.BSCommands.CommandQueue.Timeout = 500; // speedup key-writes

            }
            catch (Exception ex)
            {
                // Restores the trace level that the try block may already have lowered.
                MyTrace.Trace.Switch.Level = saveTraceLevel;
                MyTrace.TraceEvent(TraceEventType.Error, (int)CommonTraceEvent.STARTUP, "Boot failed, exception=" + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Temporarily sets scTx2Tx to 91 in both the base-station and the transceiver protocol
        /// sets and sends them, runs a 9 second IR wake-up on groups of up to four transceivers,
        /// then sends the saved values back. With 10 transceivers the groups are 4, 4 and 2, so the
        /// run takes at least 27 seconds. It returns true whenever it finishes; exceptions from the
        /// commands are not caught here.
        /// </summary>
        public bool RecalibrateAll(GenericDisplayPacket calibPacket, BaseStation bs)
        {
            int trxIndex = 0;

            // Get Current settings 
            PpmProtValueBS bsp = BaseStationParameters.DefaultD1Protocol;
            // trxp is a copy of the default struct, so the edits below do not change
            // TrxParameters.DefaultD1Protocol itself.
            PpmProtValueTRX trxp = TrxParameters.DefaultD1Protocol;

            // The original scTx2Tx values are kept so they can be written back after the loop.
            byte save_scTx2Tx = bsp.plPar.scTx2Tx;
            byte save_trxscTx2Tx = trxp.plPar.scTx2Tx;

            int cntTrx = List.Count;

            // Change calibration to 4 TRances window
            bsp.plPar.scTx2Tx = 91;
            trxp.plPar.scTx2Tx = 91;

            // Transfer settings to TRXs
            bs.Parameters.PpmProt = bsp;
            Commands.SetParam(TRX_PARAM_ID.TRXPAR_PROT, trxp.AsByteBuffer);
           
            // The do-while always runs at least once: with an empty list it makes one pass with an
            // empty address array, cntTrx stays 0 and the loop ends.
            do
            {

                // Prepares for 9 sec RIM calibration
                int addrCount;
                if (cntTrx > 4)
                {
                    addrCount = 4;
                }
                else
                {
                    addrCount = cntTrx;
                }
                int[] addr = new int[addrCount];
                for (int m = 0; m < addrCount; m++)
                {
                    // trxIndex carries on across groups, so each group takes the next addrCount
                    // transceivers in list order.
                    Transceiver TRX = (Transceiver)List[trxIndex];
                    addr[m] = TRX.Address;
                    trxIndex++;
                }
                // IS2 base stations get only the transmit mask; the others get both transmit and
                // receive masks for the same addresses.
                if (bs.Generation == eBSGENERATION.IS2)
                {
                    Commands.BSCommands.TxMask(addr);
                }
                else
                {
                    Commands.BSCommands.TxMask(addr);
                    Commands.BSCommands.RxMask(addr);
                }

                Commands.SetParam(TRX_PARAM_ID.TRXPAR_NEW_VCO_ON, new byte[] { 6 });

                // Show lines and dut cycle info, at TRX
                Commands.BSCommands.IRWakeupStart(calibPacket,-1);

                // The wake-up runs for 9 seconds on the masked group before it is stopped.
                System.Threading.Thread.Sleep(9000);
                Commands.BSCommands.IRWakeupStop(calibPacket);

                cntTrx = cntTrx - addrCount;
            }
            while (cntTrx > 0);

            // Restore settings!
            bsp.plPar.scTx2Tx = save_scTx2Tx;
            trxp.plPar.scTx2Tx = save_trxscTx2Tx;
            
            bs.Parameters.PpmProt = bsp;
            // For BSE32, BSE3 and BSE32L base stations the E32 protocol is also reset to the PP16
            // default, besides restoring scTx2Tx.
            if (((bs.Type == eBSTYPE.BSE32) | (bs.Type == eBSTYPE.BSE3)) | (bs.Type == eBSTYPE.BSE32L))
            {
                bs.Parameters.PpmProtBsE32 = BaseStationParameters.DefaultPP16Protocol;
            }
            Commands.SetParam(TRX_PARAM_ID.TRXPAR_PROT, trxp.AsByteBuffer);

            return true;
        }
    }
}
