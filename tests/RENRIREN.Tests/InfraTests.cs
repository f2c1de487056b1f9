using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using CommPackets;
using InfraStructureCmdRsp;
using InfraStructureComponent;
using InfraStructureUtility;
using LowLevelComm;
using Xunit;

namespace RENRIREN.Tests
{
    /// <summary>
    /// The base station: records each request [Command, 0, FrameID, data...] and answers it with
    /// [Command, Exception, FrameID, Answer(request)]. After FramesLeft requests the link is lost.
    /// </summary>
    class StationInterface : DebugCommInterface
    {
        public List<byte[]> Requests = new List<byte[]>();
        public Func<byte[], byte[]> Answer = request => new byte[0];
        public byte Exception;
        public int FramesLeft = int.MaxValue;

        public override void Transmit(ref byte[] ByteData, int Length)
        {
            // This reads the request with the layout used for the reply below: three header bytes,
            // ByteData[2] payload bytes, then the checksum, which is left out.
            byte[] request = ByteData.Skip(3).Take(ByteData[2]).ToArray();
            lock (Requests)
                Requests.Add(request);
            // request[2] is the FrameID, echoed so that the reply matches its request; the second
            // byte carries Exception, and a nonzero value makes the command throw.
            byte[] reply = new byte[] { request[0], Exception, request[2] }.Concat(Answer(request)).ToArray();
            byte[] frame = new byte[] { 0x02, 0x01, (byte)reply.Length }.Concat(reply).Concat(new byte[1]).ToArray();
            // The checksum covers every byte but the last slot, which is why the frame was built
            // with one zero byte at the end.
            frame[frame.Length - 1] = Utility.CalculateChecksum(ref frame, frame.Length - 1);
            SendBytesReceivedEvent(ref frame);
        }

        public override CommFrame WrapFrame(BSRequestFrame frame)
        {
            // Post-decrement: with FramesLeft 3, three frames go through and the fourth wrap
            // throws; int.MaxValue keeps the link up.
            if (FramesLeft-- == 0)
                throw new InvalidOperationException("Link lost");
            return new SerCommFrame { BSFrame = frame };
        }

        public override BSResponseFrame UnwrapFrame(CommFrame frame)
        {
            return ((SerCommFrame)frame).CreateBSResponse();
        }

        /// <summary>
        /// The data bytes of the last request.
        /// </summary>
        public byte[] LastData
        {
            // Skips the Command, Exception and FrameID bytes, leaving the data; with no request
            // recorded, Last throws.
            get { lock (Requests) return Requests.Last().Skip(3).ToArray(); }
        }
    }

    public class InfraTests
    {
        static void WithStation(Func<byte[], byte[]> answer, Action<BaseStation, StationInterface> test)
        {
            StationInterface station = new StationInterface { Answer = answer };
            BaseStation bs = new BaseStation();
            // Calls wait for their answer, so a test can read Requests as soon as a call returns.
            bs.Commands.WaitForResponse = true;
            bs.ConnectTo(station);
            // Keeps a test whose command gets no answer from hanging for long.
            bs.CommandQueue.Timeout = 2000;
            try
            {
                test(bs, station);
            }
            finally
            {
                // Runs even when an assertion fails, so each test starts with its own station.
                bs.Disconnect();
            }
        }

        [Fact]
        public void AckListenerCountsAckAndNackPairsPerPort()
        {
            // Two ACKs (strength 7 and 9) on port 3 cable 1, one NACK (code 2) on port 3 cable 0.
            WithStation(rq => new byte[] { 0xA3, 7, 0xA3, 9, 0x03, 2 }, (bs, station) =>
            {
                AckListener listener = new AckListener();
                listener.ListeningTo = bs;
                listener.Listen = true;
                CommPackets.BSResponseFrame response = null;
                bs.Commands.IRTransmitSingle(new GenericDisplayPacket(), ref response);
                // The listener counts answers off the calling thread, so the test waits for the
                // NACK, the last pair of the answer, before reading the counts.
                Assert.True(SpinWait.SpinUntil(() => listener.NofNAcks(3, 0) == 1, 2000));
                // The indexer gives the ACK count for port 3, cable 1.
                Assert.Equal(2, listener[3, 1]);
                Assert.Equal(1, listener.NofAckStrengths(3, 1)[9]);
                Assert.Equal(1, listener.NofNAckCodes(3, 0)[2]);
                Assert.Equal(new byte[] { 7, 9 }, listener.GetAckRes(3, 1).Ackstrength);
            });
        }

        [Fact]
        public void TransceiverSendCommandListsEveryAnswer()
        {
            WithStation(rq => new byte[] { 0x42 }, (bs, station) =>
            {
                // Broadcast: one TD_TRXLOCCMD [FF][GO][80][00], its answer in the list
                List<TRXResponse> answers = bs.Transceivers.SendCommand(new TRXGo { Broadcast = true, ExecutionAddress = 0x8000 });
                Assert.Equal((byte)BS_COMMANDS.TD_TRXLOCCMD, station.Requests[0][0]);
                Assert.Equal(new byte[] { 0xFF, (byte)TRX_COMMANDS.TRXCMD_GO, 0x80, 0x00 }, station.LastData);
                Assert.Equal(new byte[] { 0x42 }, answers.Single().DataBytes);

                // Each transceiver without an awaited reply gets a 0xFF entry
                bs.AddTransceiver(1, 1);
                bs.AddTransceiver(2, 2);
                bs.Commands.WaitForResponse = false;
                // Without Broadcast, the command goes to each added transceiver; with
                // WaitForResponse off no reply is awaited, so each entry gets 0xFF.
                answers = bs.Transceivers.SendCommand(new TRXGo { ExecutionAddress = 0x8000 });
                // Lets the queued sends finish before LastData is read.
                bs.CommandQueue.WaitForAllPendingOperations();
                Assert.Equal(new byte[] { 0xFF, 0xFF }, answers.Select(a => a.Exception));
                // The last request went to transceiver 2, whose address leads the data.
                Assert.Equal(new byte[] { 2, (byte)TRX_COMMANDS.TRXCMD_GO, 0x80, 0x00 }, station.LastData);
            });
        }

        // The station refuses (exception 0x22) a memory write, a go and a TX mask: each throws.
        [Fact]
        public void RefusedWriteGoAndMaskThrow()
        {
            WithStation(rq => new byte[0], (bs, station) =>
            {
                // Every reply from now on carries 0x22 in its Exception byte.
                station.Exception = 0x22;
                Assert.Throws<InfraStructureCommandException>(() => bs.Commands.WriteMem(BS_MEMTYPE.MEM_RAM, 0x4000, 1, new byte[] { 1 }));
                Assert.Throws<InfraStructureCommandException>(() => bs.Commands.Go(0x4000));
                Assert.Throws<InfraStructureCommandException>(() => bs.Commands.TxMask(new[] { 2 }));
            });
        }

        // A port cleared through the indexer and through Enable gives the same mask frame.
        [Fact]
        public void MaskPortClearedByIndexerOrEnableGivesTheSameFrame()
        {
            BSIrTxMask byIndexer = new BSIrTxMask();
            byIndexer[3] = false;
            BitArray bits = new BitArray(128, true);
            bits[3] = false;
            BSIrTxMask byEnable = new BSIrTxMask { Enable = bits };
            // Byte 3 holds ports 0 to 7, one set bit per enabled port, so clearing port 3 gives
            // 0xFF - 0x08 = 0xF7.
            Assert.Equal(0xF7, byIndexer.AsBSRequestFrame.AsByteBuffer()[3]);
            Assert.Equal(byEnable.AsBSRequestFrame.AsByteBuffer(), byIndexer.AsBSRequestFrame.AsByteBuffer());
        }

        // A high-speed batch cut off by a lost link puts back waiting, depth and trace level.
        [Fact]
        public void HighSpeedBatchCutOffPutsItsSettingsBack()
        {
            WithStation(rq => new byte[0], (bs, station) =>
            {
                SourceLevels level = MyTrace.Trace.Switch.Level;
                // Three of the five frames go out, then the fourth wrap throws and cuts the batch
                // short.
                station.FramesLeft = 3;
                byte[] ids = null;
                GenericDisplayPacket[] frames = Enumerable.Range(0, 5).Select(i => new GenericDisplayPacket()).ToArray();
                Assert.ThrowsAny<Exception>(() => bs.Commands.IRTransmitBatch(null, -1, frames, true, null, ref ids));
                // The batch changes these while it runs; afterwards they must be back at waiting
                // on, depth 1 and the old trace level.
                Assert.True(bs.Commands.WaitForResponse);
                Assert.Equal(1, bs.CommandQueue.CommandDepth);
                Assert.Equal(level, MyTrace.Trace.Switch.Level);
            });
        }

        // Recalibrating one transceiver (one 9 s group) masks its port and reports success.
        [Fact]
        public void RecalibrateAllMasksTheTransceiverAndSucceeds()
        {
            WithStation(rq => new byte[0], (bs, station) =>
            {
                bs.AddTransceiver(2, 2);
                Assert.True(bs.Transceivers.RecalibrateAll(new GenericDisplayPacket(), bs));
                // Read under the same lock Transmit takes; 0xFB is byte 3 with bit 2 clear, for
                // the transceiver on port 2.
                lock (station.Requests)
                    Assert.Equal(0xFB, station.Requests.First(r => r[0] == (byte)BS_COMMANDS.TD_IRTXMASK)[3]);
            });
        }
    }
}
