/*
 * Turns base station operations into command objects, serializes each through AsBSRequestFrame and
 * hands the frame to CommandQueue through SendCommand, which reports any failure seen while the
 * connection is closed as a lost-connection error. The IR helpers build wakeup, payload and
 * wakeup-stop frames whose tag is a SEND_MODE plus ProtocolSendMode. IRTransmitBatch adds hold-off
 * delays, progress, cancellation and a high-speed mode on top of single sends. Settings shared
 * across calls sit here and on the queue: WaitForResponse, ProtocolSendMode, and the queue's
 * Timeout and CommandDepth. Go and SetParameter can change WaitForResponse without restoring it,
 * so later sends inherit the new value, and CommandQueue must be assigned before the first send.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using LowLevelComm;
using InfraStructureUtility;

namespace InfraStructureCmdRsp
{
    /// <summary>
    /// Wraps each base station command object in a request frame and sends it through CommandQueue.
    /// WaitForResponse decides, per call, whether the queue waits for the station's reply. Most
    /// helpers return true once the send returns, so a failed send only shows up as an exception;
    /// the write, go and mask helpers also throw when the station's reply refuses the command.
    /// </summary>
    public class BSCommands
    {
        private CommQueue moCommandQueue;
        /// <summary>
        /// Passed to every EnqueueBSRequest call; it is false until set, as a bool field's default.
        /// </summary>
        private bool mblnWaitForResponse;
        /// <summary>
        /// Written here only by SetParameter, which stores its reply; the other helpers return
        /// their replies directly.
        /// </summary>
        private CommPackets.BSResponseFrame moResponseFrame;
        /// <summary>
        /// Its byte value is added to the SEND_MODE base in every IR tag; the field starts at the
        /// enum's zero value.
        /// </summary>
        private PROTOCOL_SEND_MODE moProtocolSendMode;

        public PROTOCOL_SEND_MODE ProtocolSendMode // property to set if this infrastructure is running in this mode
        {
            get { return moProtocolSendMode; }
            set { moProtocolSendMode = value; }
        }

        public CommPackets.BSResponseFrame ResponseFrame
        {
            get { return moResponseFrame; }
            set { moResponseFrame = value; }
        }

        public CommQueue CommandQueue
        {
            get { return moCommandQueue; }
            set { moCommandQueue = value; }
        }

        public bool WaitForResponse
        {
            get { return mblnWaitForResponse; }
            set { mblnWaitForResponse = value; }
        }

        // Common Commands
        public CommPackets.BSResponseFrame SendCommand(BSCommand cmd, [Optional, DefaultParameterValue((byte)0)] ref byte reqID)
        {
            CommPackets.BSRequestFrame rq;
            CommPackets.BSResponseFrame rsp;
            InfraStructureCommandException ex;

            try
            {
                // The command object is serialized here, at send time, so every property set
                // before this call is in the frame.
                rq = cmd.AsBSRequestFrame;
                // reqID is passed by reference so the queue can write to it; whether the queue
                // waits for the reply follows WaitForResponse at this moment.
                rsp = CommandQueue.EnqueueBSRequest(rq, mblnWaitForResponse, ref reqID);

                // log exceptions
                if ((rsp != null) && (rsp.Exception != 0))
                    ex = new InfraStructureCommandException("Send command exception",
                        InfraStructureCommandException.EXCEPTION_SOURCE.BASESTATION,
                        rsp.Exception);
                // A reply carrying a nonzero exception code is still returned rather than thrown;
                // helpers that must fail on it pass it to CheckException.
                return rsp;
            }
            catch (Exception e) // check comm exception
            {
                // Any failure is sorted by the link state after the fact: a closed interface gives
                // a generic lost-connection exception without the original as inner exception, and
                // an open one rethrows the original.
                if (!CommandQueue.CommInterface.IsOpen)
                {
                    throw new Exception("Lost connection with base station.");
                }
                else
                    throw e;
            }
        }

        /// <summary>
        /// Throws for a reply that carries a nonzero exception code; no reply, when none is
        /// awaited, passes.
        /// </summary>
        private static void CheckException(CommPackets.BSResponseFrame rsp)
        {
            if ((rsp != null) && (rsp.Exception != 0))
                throw new InfraStructureCommandException("Send command exception",
                    InfraStructureCommandException.EXCEPTION_SOURCE.BASESTATION,
                    rsp.Exception);
        }

        /// <summary>
        /// Same send path as the BSCommand overload, for a frame the caller has already built.
        /// </summary>
        public CommPackets.BSResponseFrame SendCommand(CommPackets.BSRequestFrame requestFrame, [Optional, DefaultParameterValue((byte)0)] ref byte reqID)
        {
            CommPackets.BSResponseFrame rsp;
            InfraStructureCommandException ex;

            try
            {
                rsp = CommandQueue.EnqueueBSRequest(requestFrame, mblnWaitForResponse, ref reqID);

                // log exceptions
                if ((rsp != null) && (rsp.Exception != 0))
                    ex = new InfraStructureCommandException("Send command exception",
                        InfraStructureCommandException.EXCEPTION_SOURCE.BASESTATION,
                        rsp.Exception);
                return rsp;
            }
            catch (Exception e) // check comm exception
            {
                // Same mapping as the other overload: a closed link gives the lost-connection
                // error.
                if (!CommandQueue.CommInterface.IsOpen)
                {
                    throw new Exception("Lost connection with base station.");
                }
                else
                    throw e;
            }
        }

        /// <summary>
        /// Copies the first NofBytesToWrite bytes of ByteData into the command, so a shorter
        /// ByteData throws before anything is sent.
        /// </summary>
        public bool WriteMem(BS_MEMTYPE MemType, long StartAddress, long NofBytesToWrite, byte[] ByteData)
        {
            // create memory write command
            var oBSWrMem = new BSWrMem();
            oBSWrMem.MemType = MemType;
            oBSWrMem.StartAddress = StartAddress;
            for (int i = 0; i < NofBytesToWrite; i++)
                oBSWrMem[i] = ByteData[i];
            oBSWrMem.NofBytesToWrite = NofBytesToWrite;

            byte reqID = 0;
            // Throws when the reply refuses the write; true means the send returned with no
            // refusal in any reply received.
            CheckException(SendCommand(oBSWrMem, ref reqID));
            return true;
        }

        /// <summary>
        /// Copies response.Length bytes, not NofBytesToRead, into the caller's array, which must
        /// already exist and be at least that long.
        /// </summary>
        public bool ReadMem(BS_MEMTYPE MemType, long StartAddress, long NofBytesToRead, ref byte[] ByteData)
        {
            // create memory read command
            var oBSRdMem = new BSRdMem();
            oBSRdMem.MemType = MemType;
            oBSRdMem.StartAddress = StartAddress;
            oBSRdMem.NofBytesToRead = NofBytesToRead;

            byte reqID = 0;
            var response = SendCommand(oBSRdMem, ref reqID);
            // The response is used without a null check, so this overload relies on SendCommand
            // returning a reply.
            for (int i = 0; i < response.Length; i++)
                ByteData[i] = response.DataBytes[i];
            return true;
        }

        /// <summary>
        /// Returns the raw reply without checking its exception code, so callers read both the data
        /// and any refusal from the frame.
        /// </summary>
        public CommPackets.BSResponseFrame ReadMem(BS_MEMTYPE MemType, long StartAddress, long NofBytesToRead)
        {
            // create memory read command
            var oBSRdMem = new BSRdMem();
            oBSRdMem.MemType = MemType;
            oBSRdMem.StartAddress = StartAddress;
            oBSRdMem.NofBytesToRead = NofBytesToRead;

            byte reqID = 0;
            return SendCommand(oBSRdMem, ref reqID);
        }

        public bool Go(int executionAddress)
        {
            var command = new BSGo();
            command.ExecutionAddress = executionAddress;

            // Waiting is switched on here and left on, so every later send through this object
            // also waits.
            WaitForResponse = true;
            byte reqID = 0;
            CheckException(SendCommand(command, ref reqID));
            return true;
        }

        /// <summary>
        /// Needs at least two wakeup frames and three times: frame 0 wakes, frame 1 precharges, and
        /// frame 0 wakes again, with sleeps of t1, t2 and t3 ms after each. The batch then runs
        /// without its own wakeup, worker or id array, and frame 0 ends the wakeup; replies are not
        /// checked for refusal.
        /// </summary>
        public bool IRTransmitD1Batch(CommPackets.GenericDisplayPacket[] wakeupFrames, int[] wakeupTimesMs, CommPackets.GenericDisplayPacket[] irFrames, bool hiSpeed)
        {
            IRD1WakeupStart(wakeupFrames[0], wakeupFrames[1], wakeupTimesMs[0], wakeupTimesMs[1], wakeupTimesMs[2]);
            byte[] reqID = null;
            // Passing null and -1 skips the batch's own wakeup and stop, since the D1 sequence
            // around this call sends them.
            IRTransmitBatch(null, -1, irFrames, hiSpeed, null, ref reqID, 1);
            IRWakeupStop(wakeupFrames[0]);
            return true;
        }

        // IR Transmit
        public bool IRTransmitBatch(
            CommPackets.GenericDisplayPacket wakeupFrame, 
            int wakeupTimeMs, 
            CommPackets.GenericDisplayPacket[] irFrames,
            bool hiSpeed, 
            [Optional, DefaultParameterValue(null)] BackgroundWorker worker, 
            [Optional, DefaultParameterValue(null)] ref byte[] reqID, 
            int cmd_depth = 1)
        {
            // These hold the settings to restore; they are read only when hiSpeed is true.
            bool oldWaitForResponse = false;
            int oldCommandDepth = 1;
            SourceLevels oldTraceLevel = SourceLevels.Off;

            // Wakeup
            if (wakeupFrame != null)
            {
                // With a worker, the wakeup is sent without blocking and the wait is done here in
                // 50 ms steps, so progress and cancellation can be reported.
                if (worker != null)
                {
                    IRWakeupStart(wakeupFrame, 0);
                    worker.ReportProgress(1, "Wakeup...");
                    if (wakeupTimeMs > 0)
                    {
                        // Example: wakeupTimeMs 200 gives i = 0, 50, 100, 150, 200, so progress 0,
                        // 25, 50, 75, 100 and five 50 ms sleeps, about 250 ms in all.
                        for (int i = 0; i <= wakeupTimeMs; i += 50)
                        {
                            worker.ReportProgress((int)Math.Round((double)i / wakeupTimeMs * 100.0));
                            Thread.Sleep(50);
                            // Cancelling during the wakeup stops it and returns false before any
                            // IR frame is sent.
                            if (worker.CancellationPending)
                            {
                                IRWakeupStop(wakeupFrame);
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    // Without a worker, IRWakeupStart itself sleeps the whole wakeup time; zero or
                    // negative skips the wait.
                    IRWakeupStart(wakeupFrame, wakeupTimeMs);
                }
            }

            if (hiSpeed)
            {
                // Drains the queue first so earlier requests finish under the old settings before
                // waiting is turned off.
                CommandQueue.WaitForAllPendingOperations();
                oldWaitForResponse = WaitForResponse;
                WaitForResponse = false;
                oldCommandDepth = CommandQueue.CommandDepth;
                // cmd_depth becomes the queue's CommandDepth for the batch; the default argument
                // is 1.
                CommandQueue.CommandDepth = cmd_depth;

                // minimize outputs
                MyTrace.TraceEvent(TraceEventType.Warning, 1, "Minimizing trace output during IR TX");
                MyTrace.Trace.Flush();
                oldTraceLevel = MyTrace.Trace.Switch.Level;
                // Only errors are traced while the batch runs; the previous level is kept for the
                // finally block.
                MyTrace.Trace.Switch.Level = SourceLevels.Error;
            }
            try
            {
                for (int i = 0; i < irFrames.Length; i++)
                {
                    // HoldOff is a per-frame delay in ms, slept before that frame is sent.
                    if (irFrames[i].HoldOff > 0)
                    {
                        Thread.Sleep(irFrames[i].HoldOff);
                    }

                    // Tx frame
                    if (reqID == null)
                    {
                        // Without an id array, each frame's id goes into a local that is dropped.
                        byte singleReqID = 0;
                        IRTransmitSingle(irFrames[i], ref singleReqID);
                    }
                    else
                    {
                        // reqID[i] receives frame i's id, so the array must be at least
                        // irFrames.Length long.
                        IRTransmitSingle(irFrames[i], ref reqID[i]);
                    }

                    // break queue build so that exceptions can be detected in time: 10 request are ~300ms @ 32Kbit/s, timeout is 5s
                    if ((i + 1) % 10 == 0)
                        CommandQueue.WaitForPendingQueue();

                    // Cancellation is checked after a frame is sent; breaking out still restores
                    // settings and stops the wakeup, and the method then returns true.
                    if (worker != null && worker.CancellationPending)
                        break;
                }

                // Waits for every sent frame to finish before waiting and depth are restored, so
                // all frames run under the batch settings.
                if (hiSpeed)
                    CommandQueue.WaitForAllPendingOperations();
            }
            finally
            {
                // A send that throws still gets the settings put back.
                if (hiSpeed)
                {
                    WaitForResponse = oldWaitForResponse;
                    CommandQueue.CommandDepth = oldCommandDepth;

                    // reset trace level
                    MyTrace.Trace.Switch.Level = oldTraceLevel;
                }
            }

            // The stop is sent after the settings are restored, so it uses the caller's
            // WaitForResponse.
            if (wakeupFrame != null)
            {
                IRWakeupStop(wakeupFrame);
            }

            return true;
        }

        /// <summary>
        /// The tag is the byte sum of NORMAL and ProtocolSendMode, so a mode whose value is 0
        /// leaves NORMAL as is. The reply is ignored and true is returned.
        /// </summary>
        public bool IRTransmitSingle(CommPackets.GenericDisplayPacket irFrame, [Optional, DefaultParameterValue((byte)0)] ref byte reqID)
        {
            var oBSTrIrPl = new BSTrIrPl();
            oBSTrIrPl.TagId = (SEND_MODE)((byte)SEND_MODE.NORMAL + (byte)moProtocolSendMode);
            oBSTrIrPl.PlData = irFrame.AsByteBuffer();
            SendCommand(oBSTrIrPl, ref reqID);
            return true;
        }

        /// <summary>
        /// Sends the same frame as the other overload, but the reply is both returned and written
        /// to response.
        /// </summary>
        public CommPackets.BSResponseFrame IRTransmitSingle(CommPackets.GenericDisplayPacket irFrame, ref CommPackets.BSResponseFrame response)
        {
            var oBSTrIrPl = new BSTrIrPl();
            oBSTrIrPl.TagId = (SEND_MODE)((byte)SEND_MODE.NORMAL + (byte)moProtocolSendMode);
            oBSTrIrPl.PlData = irFrame.AsByteBuffer();
            byte reqID = 0;
            var retVal = SendCommand(oBSTrIrPl, ref reqID);
            response = retVal;
            return retVal;
        }

        /// <summary>
        /// Like IRTransmitSingle, but the caller picks the base tag that ProtocolSendMode is added
        /// to.
        /// </summary>
        public bool IRTransmitSingleSpec(CommPackets.GenericDisplayPacket irFrame, SEND_MODE tag)
        {
            var oBSTrIrPl = new BSTrIrPl();
            oBSTrIrPl.TagId = (SEND_MODE)((byte)tag + (byte)moProtocolSendMode);
            oBSTrIrPl.PlData = irFrame.AsByteBuffer();
            byte reqID = 0;
            SendCommand(oBSTrIrPl, ref reqID);
            return true;
        }

        /// <summary>
        /// Sends the wakeup frame with the WAKEUP tag, then blocks the calling thread for
        /// waitTimeMs; the default -1, or 0, returns at once.
        /// </summary>
        public bool IRWakeupStart(CommPackets.GenericDisplayPacket wakeupFrame, int waitTimeMs = -1)
        {
            var oBSTrIrPl = new BSTrIrPl();
            oBSTrIrPl.TagId = (SEND_MODE)((byte)SEND_MODE.WAKEUP + (byte)moProtocolSendMode);
            oBSTrIrPl.PlData = wakeupFrame.AsByteBuffer();
            byte reqID = 0;
            SendCommand(oBSTrIrPl, ref reqID);

            if (waitTimeMs > 0)
                Thread.Sleep(waitTimeMs);
            return true;
        }

        /// <summary>
        /// Three wakeup sends in fixed order (wakeup, precharge, wakeup), each followed by its own
        /// wait; a time of 0 or less skips that wait.
        /// </summary>
        public bool IRD1WakeupStart(CommPackets.GenericDisplayPacket wakeupFrame, CommPackets.GenericDisplayPacket preChargeFrame, int t1, int t2, int t3)
        {
            IRWakeupStart(wakeupFrame, t1);
            IRWakeupStart(preChargeFrame, t2);
            IRWakeupStart(wakeupFrame, t3);
            return true;
        }

        /// <summary>
        /// Ends a wakeup by sending the frame with the WAKEUP_TERM tag; the reply is ignored.
        /// </summary>
        public bool IRWakeupStop(CommPackets.GenericDisplayPacket wakeupFrame)
        {
            var oBSTrIrPl = new BSTrIrPl();
            oBSTrIrPl.TagId = (SEND_MODE)((byte)SEND_MODE.WAKEUP_TERM + (byte)moProtocolSendMode);
            oBSTrIrPl.PlData = wakeupFrame.AsByteBuffer();
            byte reqID = 0;
            SendCommand(oBSTrIrPl, ref reqID);
            return true;
        }

        /// <summary>
        /// Sends the same stop frame, with the reply both returned and written to response.
        /// </summary>
        public CommPackets.BSResponseFrame IRWakeupStop(CommPackets.GenericDisplayPacket wakeupFrame, ref CommPackets.BSResponseFrame response)
        {
            var oBSTrIrPl = new BSTrIrPl();
            oBSTrIrPl.TagId = (SEND_MODE)((byte)SEND_MODE.WAKEUP_TERM + (byte)moProtocolSendMode);
            oBSTrIrPl.PlData = wakeupFrame.AsByteBuffer();
            byte reqID = 0;
            var retVal = SendCommand(oBSTrIrPl, ref reqID);
            response = retVal;
            return retVal;
        }

        /// <summary>
        /// Each listed port number is set to false in the mask, which clears its bit; ports not
        /// listed keep the mask's defaults. Timeout is 4000 ms for this command and is then set
        /// to 5000 ms, whatever it was before.
        /// </summary>
        public bool TxMask(int[] enabledPorts)
        {
            var oBSIrTxMask = new BSIrTxMask();
            for (int i = 0; i < enabledPorts.Length; i++)
                oBSIrTxMask[enabledPorts[i]] = false;
            CommandQueue.Timeout = CommQueue.TIMEOUT_LONG;
            byte reqID = 0;
            var response = SendCommand(oBSIrTxMask, ref reqID);
            CommandQueue.Timeout = CommQueue.TIMEOUT_DEFAULT;
            // The timeout is reset before the refusal check, so a refused mask still leaves the
            // default timeout.
            CheckException(response);
            return true;
        }

        /// <summary>
        /// Same sequence as TxMask, but the mask is serialized by BSIrTxIS2Mask.
        /// </summary>
        public bool TxMaskIS2(int[] enabledPorts)
        {
            var oBSIrTxMask = new BSIrTxIS2Mask();
            for (int i = 0; i < enabledPorts.Length; i++)
                oBSIrTxMask[enabledPorts[i]] = false;
            CommandQueue.Timeout = CommQueue.TIMEOUT_LONG;
            byte reqID = 0;
            var response = SendCommand(oBSIrTxMask, ref reqID);
            CommandQueue.Timeout = CommQueue.TIMEOUT_DEFAULT;
            CheckException(response);
            return true;
        }

        /// <summary>
        /// Sends one test number under TIMEOUT_LONG, then sets TIMEOUT_DEFAULT; the reply is
        /// returned unchecked.
        /// </summary>
        public CommPackets.BSResponseFrame HwTest(byte testNumber)
        {
            var oBSHwTest = new BSHwTest(testNumber);
            CommandQueue.Timeout = CommQueue.TIMEOUT_LONG;
            byte reqID = 0;
            var response = SendCommand(oBSHwTest, ref reqID);
            CommandQueue.Timeout = CommQueue.TIMEOUT_DEFAULT;
            return response;
        }

        /// <summary>
        /// BSHwTest omits the parameter byte when it is 0, so a testParameter of 0 sends the same
        /// frame as the one-argument overload.
        /// </summary>
        public CommPackets.BSResponseFrame HwTest(byte testNumber, byte testParameter)
        {
            var oBSHwTest = new BSHwTest(testNumber, testParameter);
            CommandQueue.Timeout = CommQueue.TIMEOUT_LONG;
            byte reqID = 0;
            var response = SendCommand(oBSHwTest, ref reqID);
            CommandQueue.Timeout = CommQueue.TIMEOUT_DEFAULT;
            return response;
        }

        /// <summary>
        /// In BSIrRxMask, false at a port clears that port's bit in the frame.
        /// </summary>
        public bool RxMask(int[] enabledPorts)
        {
            // Starts with all 128 ports set. Example: enabledPorts {0, 9} clears bit 0 of byte 0
            // and bit 1 of byte 1, giving 0xFE and 0xFD there and 0xFF elsewhere.
            var oBSIrRxMask = new InfraStructureCmdRsp.BSIrRxMask();
            for (int i = 0; i < enabledPorts.Length; i++)
                oBSIrRxMask[enabledPorts[i]] = false;
            CommandQueue.Timeout = CommQueue.TIMEOUT_LONG;
            byte reqID = 0;
            var response = SendCommand(oBSIrRxMask, ref reqID);
            CommandQueue.Timeout = CommQueue.TIMEOUT_DEFAULT;
            CheckException(response);
            return true;
        }

        /// <summary>
        /// The first data byte also picks the queue timeout, so parameterData must hold at least
        /// one byte or an IndexOutOfRangeException is thrown before sending.
        /// </summary>
        public CommPackets.BSResponseFrame SetParameter(BS_PARAMIDENUM parameterID, params byte[] parameterData)
        {
            var oBSSetPar = new BSSetPar();
            oBSSetPar.ParamId = parameterID;
            oBSSetPar.DataBytes = parameterData;

            BS_TESTCOMMANDS testCmd;
            // A first byte of 0 leaves the current timeout as it is; a nonzero one is read as a
            // BS_TESTCOMMANDS value.
            if (parameterData[0] != 0)
            {
                testCmd = (BS_TESTCOMMANDS)parameterData[0];
                switch (testCmd)
                {
                    case BS_TESTCOMMANDS.HWTEST_12:
                        // HWTEST_12 gets a 9000 ms timeout.
                        CommandQueue.Timeout = 9000L;
                        break;
                    case BS_TESTCOMMANDS.HWTEST_10:
                        CommandQueue.Timeout = CommQueue.TIMEOUT_5500;
                        // For HWTEST_10 the timeout ends as TIMEOUT_7000.
                        CommandQueue.Timeout = CommQueue.TIMEOUT_7000;
                        break;
                    case BS_TESTCOMMANDS.HWTEST_18:
                        // HWTEST_18 is sent without waiting, and WaitForResponse stays false
                        // afterwards.
                        WaitForResponse = false;
                        break;
                    default:
                        CommandQueue.Timeout = CommQueue.TIMEOUT_DEFAULT;
                        break;
                }
            }

            byte reqID = 0;
            var retVal = SendCommand(oBSSetPar, ref reqID);

            // reset wather
            CommandQueue.Timeout = CommQueue.TIMEOUT_DEFAULT;
            // The reply is kept in ResponseFrame as well as returned.
            ResponseFrame = retVal;
            return retVal;
        }

        /// <summary>
        /// Returns the reply's exception code, 0 when not refused, or -1 when there is no reply.
        /// </summary>
        public int GetParameter(BS_PARAMIDENUM parameterID, ref byte[] parameterData)
        {
            var oBSGetPar = new BSGetPar();
            oBSGetPar.ParamId = parameterID;

            byte reqID = 0;
            var retVal = SendCommand(oBSGetPar, ref reqID);
            if (retVal != null)
            {
                // parameterData is replaced by the reply's DataBytes only when the reply has data;
                // otherwise the caller's array is left untouched.
                if (retVal.Length > 0)
                    parameterData = retVal.DataBytes;
                return retVal.Exception;
            }
            else
                return -1;
        }

        /// <summary>
        /// The reply is returned unchecked, as in RamTest, FillMem and the TRX helpers below.
        /// </summary>
        public CommPackets.BSResponseFrame CalcSum(int startAddress, int endAddress)
        {
            var oBSCalcChk = new InfraStructureCmdRsp.BSCalcChk();
            oBSCalcChk.StartAddress = startAddress;
            oBSCalcChk.EndAddress = endAddress;
            byte reqID = 0;
            return SendCommand(oBSCalcChk, ref reqID);
        }

        public CommPackets.BSResponseFrame RamTest(int startAddress, int endAddress)
        {
            var oBSRamTest = new BSRamTst();
            oBSRamTest.StartAddress = startAddress;
            oBSRamTest.EndAddress = endAddress;
            byte reqID = 0;
            return SendCommand(oBSRamTest, ref reqID);
        }

        public CommPackets.BSResponseFrame FillMem(int startAddress, int endAddress, byte pattern)
        {
            var oBSFillMem = new InfraStructureCmdRsp.BSFillMem();
            oBSFillMem.StartAddress = startAddress;
            oBSFillMem.EndAddress = endAddress;
            oBSFillMem.FillData = pattern;
            // The memory type is always RAM here; BSFillMem sends only the low 16 bits of each
            // address.
            oBSFillMem.MemType = BS_MEMTYPE.MEM_RAM;
            byte reqID = 0;
            return SendCommand(oBSFillMem, ref reqID);
        }

        public bool MeasureCableLength(byte trxAddress)
        {
            var oBSCableLen = new InfraStructureCmdRsp.BSCableLen();
            oBSCableLen.TrxAddress = trxAddress;
            byte reqID = 0;
            // The reply, and any refusal in it, is dropped; true only means the send returned.
            SendCommand(oBSCableLen, ref reqID);
            return true;
        }

        public CommPackets.BSResponseFrame LocalTrxCmd(TRXCommand trxCmd)
        {
            var localCmd = new InfraStructureCmdRsp.BSTrxLocCmd();
            localCmd.LocalTRXCommand = trxCmd;
            byte reqID = 0;
            return SendCommand(localCmd, ref reqID);
        }

        /// <summary>
        /// The TRX address is taken from trxCmd itself; port is cast to byte, so only its low 8
        /// bits are sent.
        /// </summary>
        public CommPackets.BSResponseFrame LocalTrxCmd2(TRXCommand trxCmd, int port)
        {
            var localCmd = new InfraStructureCmdRsp.BSTrxLocCmd2();
            localCmd.LocalTRXCommand = trxCmd;
            localCmd.TRXAddress = trxCmd.Address;
            localCmd.BSPortNumber = (byte)port;
            byte reqID = 0;
            return SendCommand(localCmd, ref reqID);
        }

        public CommPackets.BSResponseFrame TrxGetPar(TRXGetParam trxParam)
        {
            var getPar = new InfraStructureCmdRsp.BSGetTrxPar();
            // The frame order is fixed by BSGetTrxPar (address, then parameter id), not by the
            // order these properties are set.
            getPar.TrxParamId = trxParam.ParamID;
            getPar.TrxAddress = trxParam.Address;
            byte reqID = 0;
            return SendCommand(getPar, ref reqID);
        }

        public CommPackets.BSResponseFrame TrxSetPar(TRXSetParam trxParam)
        {
            var setPar = new InfraStructureCmdRsp.BSSetTrxPar();
            setPar.TrxParamId = trxParam.ParameterID;
            setPar.ParamData = trxParam.ParameterData;
            setPar.TrxAddress = trxParam.Address;
            byte reqID = 0;
            return SendCommand(setPar, ref reqID);
        }
    }
}
