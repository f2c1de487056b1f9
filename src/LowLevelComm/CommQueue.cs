/*
 * Sends request frames over a CommInterface and matches the replies to the threads that sent them.
 * Callers put frames on a pending queue through Enqueue or EnqueueBSRequest. A transmit thread
 * moves each frame to an in-progress queue, which holds at most CommandDepth frames, and sends its
 * bytes. Bytes from the interface's BytesReceived event go into a byte fifo, and a receive thread
 * feeds them one at a time to the FrameParser. Each parsed reply is checked against the head of
 * the in-progress queue and, through its one-byte frame ID, wakes the caller waiting in a 256-slot
 * table of wait handles and reply frames. Both threads run from construction until Close sets
 * their end flags.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using InfraStructureUtility;
using CommPackets;
using Microsoft.VisualBasic;

namespace LowLevelComm
{
    /// <summary>
    /// Owns two background threads started in the constructor. Only TransmitThread holds both queue
    /// locks at once, and it takes moPendingQueue first and moInProgressQueue second; any new code
    /// that nests them should keep that order.
    /// </summary>
    public class CommQueue
    {
        #region "Public Events"
        public delegate void ExceptionEventHandler(long value, string descripton);
        public delegate void FrameReceivedEventHandler(CommFrame aFrame);
        /// <summary>
        /// Raised on the receive thread for every parsed frame, log frames included; no further
        /// bytes are parsed until the handlers return.
        /// </summary>
        public event FrameReceivedEventHandler FrameReceived;
        /// <summary>
        /// Raised on the receive thread with value 1 and a fixed text whenever the parser rejects a
        /// byte; by then the parser has already been reset.
        /// </summary>
        public event ExceptionEventHandler Exception;
        #endregion

        #region "Internal data storage"
        /// <summary>
        /// Maximum number of sent frames that may await a reply at once; the transmit thread reads
        /// it on each pass.
        /// </summary>
        private int miCommandDepth;
        /// <summary>
        /// Milliseconds EnqueueBSRequest waits for a reply before throwing QueueTimeoutException.
        /// </summary>
        private int miTimeout;

        public const int TIMEOUT_DEFAULT = 5000; // msec
        public const int TIMEOUT_LONG = 4000; // msec
        public const int TIMEOUT_5500 = 5500; // msec
        public const int TIMEOUT_7000 = 7000; // msec
        public const int TIMEOUT_1_MINUTE = 60000; // msec
        /// <summary>
        /// MAX_COMMAND_DEPTH_BSE32 also sets the pending queue's initial capacity in the
        /// constructor; the depth in force is whatever is assigned to CommandDepth.
        /// </summary>
        public const int MAX_COMMAND_DEPTH_BSE32 = 10;
        public const int MAX_COMMAND_DEPTH_BSE3 = 5;
        public const int MAX_COMMAND_DEPTH_OLDBS = 2;

        private CommInterface _moCommInterface;
        private CommInterface moCommInterface
        {
            get
            {
                return _moCommInterface;
            }
            // Synchronized on this instance. It moves the BytesReceived subscription from the old
            // interface to the new one, so at most one interface feeds the receive fifo; assigning
            // null drops the subscription.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_moCommInterface != null)
                {
                    _moCommInterface.BytesReceived -= moCommInterface_BytesReceived;
                }
                _moCommInterface = value;
                if (_moCommInterface != null)
                {
                    _moCommInterface.BytesReceived += moCommInterface_BytesReceived;
                }
            }
        }

        private Thread moReceiveThread;
        private Thread moTransmitThread;
        private Queue moInProgressQueue;
        private Queue moPendingQueue;
        private ByteFifo moReceiveFifo;
        private FrameParser moParser;
        /// <summary>
        /// Indexed by the byte frame ID, so every ID from 0 to 255 has its own slot. A slot gets a
        /// handle when EnqueueBSRequest is called with waitForResponse set for that ID, and it
        /// keeps that handle until the ID is used again.
        /// </summary>
        private EventWaitHandle[] moPendingResponses = new EventWaitHandle[256];
        /// <summary>
        /// Reply frame for each ID. The receive thread writes it before setting the matching
        /// handle, and the waiting caller reads it; ReleaseAllWaitingRequests nulls every slot.
        /// </summary>
        private CommFrame[] moPendingResponseFrame = new CommFrame[256];
        private bool mblnAutoGenerateRequestID;
        /// <summary>
        /// Next frame ID to hand out; GenerateRequestID keeps it between 0 and 255.
        /// </summary>
        private int miRequestIDGenerator;
        /// <summary>
        /// Auto-reset event that EnqueueBSRequest sets to wake the transmit thread out of its 50 ms
        /// idle wait.
        /// </summary>
        private EventWaitHandle moTxWaitHandle;
        #endregion

        /// <summary>
        /// Starts both worker threads before it returns, so the queue is running as soon as it is
        /// built; Close is what stops them.
        /// </summary>
        public CommQueue(CommInterface commInterface, FrameParser frameParser)
        {
            // Create rx fifo
            moReceiveFifo = new ByteFifo();
            moParser = frameParser;
            // The fifo must exist before this assignment, because the setter subscribes
            // moCommInterface_BytesReceived, which writes into it.
            moCommInterface = commInterface;

            miCommandDepth = 1; // Default to 1 command at a time
            miTimeout = TIMEOUT_DEFAULT;
            moInProgressQueue = new Queue();
            // Initial capacity MAX_COMMAND_DEPTH_BSE32 (10), growth factor 5.
            moPendingQueue = new Queue(MAX_COMMAND_DEPTH_BSE32, 5);

            moReceiveThread = new Thread(ReceiveThread);
            moReceiveThread.Name = "CommQueue RxThread";

            moTransmitThread = new Thread(TransmitThread);
            moTransmitThread.Name = "CommQueue TxThread";

            // Create interrupt EventWaitHandles
            moTxWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);

            // Both queues and moTxWaitHandle are created above this point because the transmit
            // thread uses them on its first pass.
            moReceiveThread.Start();
            moTransmitThread.Start();

            // Set after the threads start; neither thread reads this flag, only GenerateRequestID
            // does.
            mblnAutoGenerateRequestID = true;
        }

        /// <summary>
        /// Any int is accepted. The transmit thread sends only while the in-progress count is below
        /// this value, so 1 allows a single outstanding request and 0 or less stops all sending.
        /// </summary>
        public int CommandDepth
        {
            get
            {
                return miCommandDepth;
            }
            set
            {
                MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, "New command depth =" + Conversion.Str(value));
                miCommandDepth = value;
            }
        }

        public long Timeout
        {
            get
            {
                return miTimeout;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("Timeout must be > 0");
                }

                // A negative value raises ArgumentException and a value above int.MaxValue raises
                // OverflowException from the checked cast; 0 is accepted.
                miTimeout = checked((int)value);
            }
        }

        public CommInterface CommInterface
        {
            get
            {
                return moCommInterface;
            }
        }

        public FrameParser FrameParser
        {
            get
            {
                return moParser;
            }
        }

        public bool AutoGenerateRequestID
        {
            get
            {
                return (mblnAutoGenerateRequestID);
            }
            set
            {
                mblnAutoGenerateRequestID = value;
            }
        }

        /// <summary>
        /// When AutoGenerateRequestID is false the frame keeps its own ID. Otherwise the counter
        /// runs from 0 to 255 and wraps: after 255 is handed out it goes back to 0, so the checked
        /// byte cast never overflows, and each ID comes round again every 256 requests.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void GenerateRequestID(CommFrame frame)
        {
            if (mblnAutoGenerateRequestID == true)
            {
                // Synchronized, so two threads enqueueing at once never read the same counter and
                // hand out the same ID.
                frame.FrameID = checked((byte)miRequestIDGenerator);
                miRequestIDGenerator += 1;
                if (miRequestIDGenerator == 256)
                {
                    miRequestIDGenerator = 0;
                }
            }
        }

        /// <summary>
        /// Add a frame to my pending queue without waiting for a response
        /// </summary>
        /// <param name="frame">The request frame to be transmitted</param>
        /// <returns>Always false</returns>
        /// <remarks></remarks>
        public bool Enqueue(CommFrame frame)
        {
            // The frame is queued as given, without WrapFrame, and moTxWaitHandle is not set, so
            // the transmit thread picks it up on its next pass (its idle wait is 50 ms).
            GenerateRequestID(frame);

            lock (moPendingQueue)
            {
                moPendingQueue.Enqueue(frame);
            }

            return false;
        }

        /// <summary>
        /// Add a frame to my queue and block my calling thread until a response is available
        /// </summary>
        /// <param name="frame">The request frame to be transmitted</param>
        /// <returns>Response frame if the wait response flag was set, otherwise null</returns>
        /// <remarks></remarks>
        public BSResponseFrame EnqueueBSRequest(BSRequestFrame frame, bool waitForResponse, [Optional, DefaultParameterValue((byte)0)] ref byte reqID)
        {
            BSResponseFrame rspFrame = null;

            GenerateRequestID(frame);

            // reqID returns the ID actually used, whether it was generated here or was already on
            // the frame.
            reqID = frame.FrameID;

            if (waitForResponse == true)
            {
                // The handle is made before the frame is queued, so a reply that arrives quickly
                // already finds it in the table. A handle left by an earlier request with the same
                // ID is closed and replaced.
                lock (moPendingResponses)
                {
                    moPendingResponses[frame.FrameID]?.Close();
                    moPendingResponses[frame.FrameID] = new EventWaitHandle(false, EventResetMode.AutoReset);
                }
            }

            lock (moPendingQueue)
            {
                // The transmit thread sends the frame returned by WrapFrame, not the request
                // itself.
                moPendingQueue.Enqueue(moCommInterface.WrapFrame(frame));
            }

            // Wakes the transmit thread at once instead of leaving it in its 50 ms wait.
            moTxWaitHandle.Set();

            // Now wait for the response and return it
            if (waitForResponse == true)
            {
                MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, "Waiting for response ID=" + Utility.ToBHex(frame.FrameID));
                // A Timeout of 0 makes this return at once; a caller that never sets Timeout
                // waits TIMEOUT_DEFAULT.
                if (moPendingResponses[frame.FrameID].WaitOne(miTimeout, false) == false)
                {
                    // On timeout the in-progress queue is tidied: if this request is at its head,
                    // only that entry is removed; otherwise every in-progress entry is dropped.
                    // The caller then gets QueueTimeoutException.
                    lock (moInProgressQueue)
                    {
                        CommFrame ip = null;
                        if (moInProgressQueue.Count > 0)
                        {
                            ip = (CommFrame)moInProgressQueue.Peek();
                            if (ip.FrameID == frame.FrameID)
                            {
                                moInProgressQueue.Dequeue();
                            }
                            else
                            {
                                moInProgressQueue.Clear();
                            }
                        }
                    }
                    throw new QueueTimeoutException("Timeout");
                }
                // Process the received response into the correct format
                SerCommFrame resFrame = (SerCommFrame)moPendingResponseFrame[frame.FrameID];
                // A null slot means the handle was set by ReleaseAllWaitingRequests during Flush
                // rather than by a reply, and that path ends in the ApplicationException below.
                if (resFrame != null)
                {
                    rspFrame = moCommInterface.UnwrapFrame(resFrame);
                    MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, "Wait finished on response ID=" + Utility.ToBHex(frame.FrameID));
                    MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, " RSP=" + Utility.ToBHex(rspFrame.Response));
                    MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, " RSPID=" + Utility.ToBHex(rspFrame.ResponseID));
                    MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, " EXCEPT=" + Utility.ToBHex(rspFrame.Exception));
                    // The checked cast throws OverflowException for a reply longer than 255 bytes.
                    MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, " RSPLEN=" + Utility.ToBHex(checked((byte)rspFrame.Length)));
                    if (rspFrame.Length > 0)
                    {
                        // ToHexString takes the array by ref, so the local copy is written back to
                        // DataBytes afterwards.
                        byte[] dataBytes = rspFrame.DataBytes;
                        MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, " RSPDATA=" + Utility.ToHexString(ref dataBytes));
                        rspFrame.DataBytes = dataBytes;
                    }
                }
                else
                {
                    MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, "Wait finished on response ID=" + Utility.ToBHex(frame.FrameID));
                    MyTrace.TraceEvent(TraceEventType.Error, TraceEventsClass.CommQueue_ID, "No response frame was found!");
                    throw new ApplicationException("No response frame found");
                }
            }
            else
            {
                rspFrame = null;
            }
            return rspFrame;
        }

        /// <summary>
        /// Polls the pending queue every 10 ms until it is empty; frames already sent and still
        /// awaiting replies are not counted. After 1201 sleeps, about 12 s, it throws without
        /// clearing anything.
        /// </summary>
        public void WaitForPendingQueue()
        {
            int waitCtr = 0;

            bool stillStuff;
            do
            {
                stillStuff = false;
                lock (moPendingQueue)
                {
                    if (moPendingQueue.Count > 0)
                    {
                        stillStuff = true;
                    }
                }
                if (stillStuff == true)
                {
                    Thread.Sleep(10);
                    waitCtr = waitCtr + 1;
                }
                if (waitCtr > 1200)  // 12 sec
                {
                    stillStuff = false;
                    throw new System.Exception("Wait for pending queue: Waited 12 seconds, exit but queue not empty!");
                }
            } while (stillStuff == true);
        }

        /// <summary>
        /// Polls both queues every 10 ms until both are empty. waitCtr rolls over every 101 sleeps
        /// and each rollover adds one to exitCtr, so the throw comes on the 13th rollover: 1313
        /// sleeps, about 13 s. Before throwing it calls Flush, which empties the queues and wakes
        /// every waiting caller.
        /// </summary>
        public void WaitForAllPendingOperations()
        {
            int waitCtr = 0;
            int exitCtr = 0;

            bool stillStuff;
            do
            {
                stillStuff = false;
                lock (moInProgressQueue)
                {
                    if (moInProgressQueue.Count > 0)
                    {
                        stillStuff = true;
                    }
                }

                lock (moPendingQueue)
                {
                    if (moPendingQueue.Count > 0)
                    {
                        stillStuff = true;
                    }
                }

                if (stillStuff == true)
                {
                    Thread.Sleep(10);
                    waitCtr = waitCtr + 1;
                }
                if (waitCtr > 100)
                {
                    waitCtr = 0;
                    exitCtr = exitCtr + 1;
                }
                if (exitCtr > 12)
                {
                    Flush();
                    stillStuff = false;
                    throw new System.Exception("Wait for all pending operations: Waited 12 seconds, still not empty. Flushing the queues!");
                }
            } while (stillStuff == true);
            MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, "WaitForAllPendingOperations: OK");
        }

        /// <summary>
        /// Under the table lock, sets every existing handle and nulls every reply slot. Each
        /// blocked EnqueueBSRequest therefore wakes, finds no frame and throws
        /// ApplicationException. The handles themselves stay in the table.
        /// </summary>
        private void ReleaseAllWaitingRequests()
        {
            lock (moPendingResponses)
            {
                for (int i = 0; i < moPendingResponses.Length; i++)
                {
                    if (moPendingResponses[i] != null)
                    {
                        moPendingResponses[i].Set();
                    }
                    moPendingResponseFrame[i] = null;
                }
            }
        }

        /// <summary>
        /// The pending queue is cleared first, so no frame queued before the call can still reach
        /// the in-progress queue once that is cleared. Waiters are released only after both queues
        /// are empty, and the interface is flushed last. The three 100 ms sleeps make each call
        /// take at least 300 ms, and the result is always true.
        /// </summary>
        public bool Flush()
        {
            MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, "Flushing Pending Queue");
            lock (moPendingQueue)
            {
                moPendingQueue.Clear();
            }
            Thread.Sleep(100);

            MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, "Flushing In Progress Queue");
            lock (moInProgressQueue)
            {
                moInProgressQueue.Clear();
            }
            Thread.Sleep(100);

            MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, "Releasing all waiting threads");
            ReleaseAllWaitingRequests();
            Thread.Sleep(100);

            MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, "Flushing Communications Interface");
            moCommInterface.Flush();
            return (true);
        }

        /// <summary>
        /// Each pass moves at most one frame, and only while the in-progress count is below
        /// CommandDepth. For example, with a depth of 2 and two frames awaiting replies, nothing is
        /// sent until the receive thread dequeues one.
        /// </summary>
        private void TransmitThread()
        {
            bool keepRunning = true;

            MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, "Transmit Thread Started");
            while (keepRunning == true)
            {
                bool bWorked = false;
                lock (moPendingQueue)
                {
                    if (moPendingQueue.Count > 0)
                    {
                        MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, "TX Pending queue size:" + Conversion.Str(moPendingQueue.Count));
                        // Both locks are held through Transmit, so Enqueue, the receive thread's
                        // matching and the timeout handling all wait while bytes go out.
                        lock (moInProgressQueue)
                        {
                            MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, "TX In progress queue size:" + Conversion.Str(moInProgressQueue.Count));
                            if (moInProgressQueue.Count < miCommandDepth)
                            {
                                CommFrame txFrame;
                                byte txFrameID;
                                byte[] byData = null;

                                txFrame = (CommFrame)moPendingQueue.Dequeue();
                                txFrameID = txFrame.FrameID;
                                // The frame enters the in-progress queue before its bytes are
                                // sent, so a reply cannot arrive ahead of its entry.
                                moInProgressQueue.Enqueue(txFrame);
                                MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, "Item ID=" + Utility.ToBHex(txFrameID) + " moved from PendingQueue to InProgressQueue");

                                // Now transmit it
                                byData = txFrame.AsByteBuffer();
                                MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, "TX:" + Utility.ToHexString(ref byData));
                                moCommInterface.Transmit(ref byData, byData.Length);
                                bWorked = true;
                            }
                        }
                    }
                }
                if (bWorked == false)
                {
                    // Idle wait: returns after 50 ms, or as soon as EnqueueBSRequest sets
                    // moTxWaitHandle.
                    moTxWaitHandle.WaitOne(50, true);
                }
                // The end flag is read once per pass, so the thread stops at the end of the pass
                // in which Close sets it.
                lock (accessLockTransmitThread)
                {
                    if (endTransmitThread == true)
                    {
                        keepRunning = false;
                    }
                }
            }
        }

        /// <summary>
        /// Drains the fifo one byte at a time into the parser. An exception inside a pass is traced
        /// and the loop goes on; one that escapes to the outer try ends the thread.
        /// </summary>
        private void ReceiveThread()
        {
            bool keepRunning = true;

            MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, "Receive Thread Started");
            try
            {
                lock (moParser)
                {
                    moParser.ResetParser();
                }

                while (keepRunning == true)
                {
                    try
                    {
                        // The end flag below is read after every WaitForData(2000) call, whether
                        // or not data came.
                        if (moReceiveFifo.WaitForData(2000) == true)
                        {
                            MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, "Receive Thread got bytes");
                            while (moReceiveFifo.NofBytes > 0 & keepRunning == true)
                            {
                                byte nxtByte = moReceiveFifo.Read();
                                // True means the byte was accepted and the result is read from
                                // ParseResult; false is a parse failure, handled in the else
                                // branch.
                                if (moParser.ParseByte(nxtByte) == true)
                                {
                                    switch (moParser.ParseResult)
                                    {
                                        case ParseStatus.ParseInProgress:
                                            // Keep going
                                            break;
                                        case ParseStatus.ParseSuccess:
                                            {
                                                // Store it = they are guaranteed to come back in the right order!
                                                CommFrame rxFrame = moParser.ParsedFrame;
                                                // The frame is taken before the reset so that the
                                                // parser can start on the next byte.
                                                moParser.ResetParser();
                                                MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, "RX Parsed Frame ID=" + Utility.ToBHex(rxFrame.FrameID));
                                                byte[] rxBytes = rxFrame.AsByteBuffer();
                                                MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, "RX Frame Bytes:" +
                                                    Utility.ToHexString(ref rxBytes));

                                                // Detect if its a log message and dont decode it (it has no sequence ID)
                                                if (rxFrame[1] == 0x40)
                                                {
                                                    rxBytes = rxFrame.AsByteBuffer();
                                                    MyTrace.TraceEvent(TraceEventType.Critical, TraceEventsClass.CommQueue_ID, "Log msg=" + Utility.ToHexString(ref rxBytes));
                                                    // Log frames skip in-progress matching and waiter
                                                    // signalling. continue goes straight to the next
                                                    // byte, skipping the end-flag check for this one.
                                                    FrameReceived?.Invoke(rxFrame);
                                                    continue;
                                                }
                                                // Is it expected in the in progress queue?
                                                lock (moInProgressQueue)
                                                {
                                                    // Replies are matched only against the head. On a
                                                    // mismatch the queue is dumped to the trace and the
                                                    // head is dequeued anyway, so each parsed reply
                                                    // removes exactly one in-progress entry whenever any
                                                    // exists.
                                                    if (moInProgressQueue.Count > 0)
                                                    {
                                                        CommFrame temp = (CommFrame)moInProgressQueue.Peek();
                                                        if (temp.FrameID == rxFrame.FrameID) // Its what we were expecting!
                                                        {
                                                            temp = (CommFrame)moInProgressQueue.Dequeue();
                                                            MyTrace.TraceEvent(TraceEventType.Information, 2, "Removing In Progress Frame ID=" + Utility.ToBHex(temp.FrameID));
                                                        }
                                                        else // Packets have got out of order!?!?!
                                                        {
                                                            MyTrace.TraceEvent(TraceEventType.Warning, 3, "Received Frame ID (" + Utility.ToBHex(rxFrame.FrameID) + ") does not match first queue ID (" + Utility.ToBHex(temp.FrameID) + ")! Dumping queue contents...");
                                                            int ctr = 0;
                                                            MyTrace.TraceEvent(TraceEventType.Warning, 3, "Queue size:" + Conversion.Str(moInProgressQueue.Count));
                                                            foreach (CommFrame queuedFrame in moInProgressQueue)
                                                            {
                                                                byte queuedID = queuedFrame.FrameID;
                                                                ctr = ctr + 1;
                                                                MyTrace.TraceEvent(TraceEventType.Information, 4, "Queue pos" + Conversion.Str(ctr) + ": ID=" + Utility.ToBHex(queuedID));
                                                                if (queuedID == rxFrame.FrameID)
                                                                {
                                                                    MyTrace.TraceEvent(TraceEventType.Information, 5, "Found it in the queue at wrong position=" + Conversion.Str(ctr));
                                                                }
                                                            }
                                                            temp = (CommFrame)moInProgressQueue.Dequeue();
                                                        }
                                                        // After the mismatch path temp is the dropped head,
                                                        // whose ID differs, so this trace is written only
                                                        // when the IDs matched.
                                                        if (temp.FrameID == rxFrame.FrameID)
                                                        {
                                                            MyTrace.TraceEvent(TraceEventType.Information, 2, "Pending frames remaining=" + Conversion.Str(moInProgressQueue.Count));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        MyTrace.TraceEvent(TraceEventType.Error, TraceEventsClass.CommQueue_ID, "Response received but nothing in the InProgressQueue!");
                                                    }
                                                }

                                                // Let the requesting thread know its response is here
                                                lock (moPendingResponses)
                                                {
                                                    // Signalling is by ID and does not depend on the
                                                    // in-progress match above. The frame is stored
                                                    // before Set so the woken caller can read it. A
                                                    // reply with no handle for its ID reaches code only
                                                    // through FrameReceived.
                                                    if (moPendingResponses[rxFrame.FrameID] != null)
                                                    {
                                                        MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, "Signalling to waiting thread that response arrived ID=" + Utility.ToBHex(rxFrame.FrameID));
                                                        moPendingResponseFrame[rxFrame.FrameID] = rxFrame;
                                                        moPendingResponses[rxFrame.FrameID].Set();
                                                    }
                                                }

                                                FrameReceived?.Invoke(rxFrame);
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                else
                                {
                                    // Parse failure, the comms have gone bad, start again
                                    moParser.ResetParser();
                                    // 1 is the only value this class passes to the Exception
                                    // event.
                                    Exception?.Invoke(1, "Corrupt Frame Received");
                                }
                                lock (accessLockReceiveThread)
                                {
                                    if (endReceiveThread == true)
                                    {
                                        keepRunning = false;
                                    }
                                }
                            }
                        }
                        lock (accessLockReceiveThread)
                        {
                            if (endReceiveThread == true)
                            {
                                keepRunning = false;
                            }
                        }
                    }
                    catch (System.Exception exc)
                    {
                        // Exceptions caught here leave the thread running; only the end flag stops
                        // the loop.
                        MyTrace.TraceException(exc);
                        lock (accessLockReceiveThread)
                        {
                            if (endReceiveThread == true)
                            {
                                keepRunning = false;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Reached only when an exception escapes the inner handler, for example one from
                // the first parser reset.
                MyTrace.TraceEvent(TraceEventType.Critical, TraceEventsClass.CommQueue_ID, "Debug Exit Rx Thread : " + ex.ToString());
            }
            MyTrace.TraceEvent(TraceEventType.Information, TraceEventsClass.CommQueue_ID, "Receive Thread Exiting - should never get here!");
        }

        /// <summary>
        /// Each thread gets 100 ms to see its end flag; if still alive it is aborted. The receive
        /// thread's end flag is set even when the transmit thread's throw skips that step. All
        /// exceptions are swallowed, so callers get no failure.
        /// </summary>
        public void Close()
        {
            try
            {
                lock (accessLockTransmitThread)
                {
                    endTransmitThread = true;
                }
                Thread.Sleep(100);
                if (moTransmitThread.IsAlive == true)
                {
                    moTransmitThread.Abort();
                    moTransmitThread = null;
                    // Jumping to the catch from here means the receive thread gets its end flag
                    // but is never checked for being alive or aborted.
                    throw new System.Exception("CommQueue transmit thread still busy aborting...");
                }

                lock (accessLockReceiveThread)
                {
                    endReceiveThread = true;
                }
                Thread.Sleep(100);
                if (moReceiveThread.IsAlive == true)
                {
                    moReceiveThread.Abort();
                    moReceiveThread = null;
                    throw new System.Exception("CommQueue receive thread still busy aborting...");
                }
            }
            catch (System.Exception)
            {
                lock (accessLockReceiveThread)
                {
                    endReceiveThread = true;
                }
            }
        }

        /// <summary>
        /// Each lock guards only its own thread's end flag. The flags start false and are only ever
        /// set to true; nothing here resets them.
        /// </summary>
        private object accessLockReceiveThread = new object();

        private bool endReceiveThread = false;

        private object accessLockTransmitThread = new object();

        private bool endTransmitThread = false;

        /// <summary>
        /// Runs on whatever thread the interface raises BytesReceived on. It only copies the bytes
        /// into the fifo; the receive thread does the parsing.
        /// </summary>
        private void moCommInterface_BytesReceived(ref byte[] dataBytes)
        {
            moReceiveFifo.WriteBuf(dataBytes);
        }
    }
}
