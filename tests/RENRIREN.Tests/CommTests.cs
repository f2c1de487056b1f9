using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CommPackets;
using InfraStructureUtility;
using LowLevelComm;
using Xunit;

namespace RENRIREN.Tests
{
    /// <summary>
    /// A base station on the other end of the wire: answers each request with
    /// [Command, Exception 0x22, FrameID, the request's data], optionally after a corrupt frame;
    /// a hanging one takes a second over each send and answers nothing.
    /// </summary>
    class AnsweringInterface : CommInterface
    {
        public bool Silent;
        public bool CorruptFirst;
        public bool Hanging;

        public override void Transmit(ref byte[] ByteData, int Length)
        {
            if (Hanging)
                Thread.Sleep(1000);
            if (Silent || Hanging)
                return;
            // request: 02 01 L [cmd, 00, id, data...] CHK
            byte[] answer = Frame(ByteData.Skip(3).Take(ByteData[2]).Select((b, i) => i == 1 ? (byte)0x22 : b).ToArray());
            if (CorruptFirst)
            {
                byte[] corrupt = Frame(new byte[] { ByteData[3], 0, ByteData[5], 0x99 });
                corrupt[corrupt.Length - 1] += 1;
                SendBytesReceivedEvent(ref corrupt);
            }
            SendBytesReceivedEvent(ref answer);
        }

        static byte[] Frame(byte[] t)
        {
            byte[] frame = new byte[] { 0x02, 0x01, (byte)t.Length }.Concat(t).Concat(new byte[1]).ToArray();
            frame[frame.Length - 1] = Utility.CalculateChecksum(ref frame, frame.Length - 1);
            return frame;
        }

        public override CommFrame WrapFrame(BSRequestFrame frame)
        {
            SerCommFrame serFrame = new SerCommFrame();
            serFrame.BSFrame = frame;
            return serFrame;
        }

        public override BSResponseFrame UnwrapFrame(CommFrame frame)
        {
            return ((SerCommFrame)frame).CreateBSResponse();
        }

        public override void Open() { }
        public override void Close() { }
        public override void Flush() { }
        public override bool IsOpen { get { return true; } }
        public override int BytesToWrite { get { return 0; } }
        public override int Receive(ref byte[] ByteData, int Length) { return 0; }
    }

    public class CommTests
    {
        static BSResponseFrame Exchange(AnsweringInterface station, Action<long, string> onException = null)
        {
            CommQueue queue = new CommQueue(station, new SerCommFrameParser());
            if (onException != null)
                queue.Exception += (value, text) => onException(value, text);
            try
            {
                queue.Timeout = 1000;
                BSRequestFrame request = new BSRequestFrame();
                request.Command = 4;
                request.AddDataByte(0x10);
                request.AddDataByte(0x20);
                byte id = 0;
                return queue.EnqueueBSRequest(request, true, ref id);
            }
            finally
            {
                queue.Close();
            }
        }

        [Fact]
        public void UnansweredRequestTimesOut()
        {
            var ex = Assert.Throws<QueueTimeoutException>(() => Exchange(new AnsweringInterface { Silent = true }));
            Assert.Equal("Timeout", ex.Message);
        }

        [Fact]
        public void FrameWithWrongChecksumIsRejectedAndTheNextFrameIsTaken()
        {
            int corruptFrames = 0;
            BSResponseFrame response = Exchange(new AnsweringInterface { CorruptFirst = true }, (value, text) => corruptFrames++);
            Assert.Equal(1, corruptFrames);
            Assert.Equal(4, response.Response);
            Assert.Equal(0x22, response.Exception);
            Assert.Equal(new byte[] { 0x10, 0x20 }, response.DataBytes);
        }

        // A queue whose Timeout was never set waits the default time for the reply.
        [Fact]
        public void ReplyIsAwaitedWithoutATimeoutSet()
        {
            CommQueue queue = new CommQueue(new AnsweringInterface(), new SerCommFrameParser());
            try
            {
                BSRequestFrame request = new BSRequestFrame();
                request.Command = 4;
                byte id = 0;
                Assert.Equal(4, queue.EnqueueBSRequest(request, true, ref id).Response);
            }
            finally
            {
                queue.Close();
            }
        }

        // Close while a send hangs aborts the transmit thread and still ends the receive thread.
        [Fact]
        public void CloseDuringAHangingSendEndsTheReceiveThread()
        {
            CommQueue queue = new CommQueue(new AnsweringInterface { Hanging = true }, new SerCommFrameParser());
            Thread receiveThread = (Thread)typeof(CommQueue).GetField("moReceiveThread", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(queue);
            byte id = 0;
            queue.EnqueueBSRequest(new BSRequestFrame(), false, ref id);
            Thread.Sleep(200);
            queue.Close();
            Assert.True(receiveThread.Join(5000));
        }

        // A network link opened again after Close receives again.
        [Fact]
        public void ReopenedNetworkLinkReceives()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            MoxaCommInterface link = new MoxaCommInterface { ServerName = IPAddress.Loopback.ToString(), ServerPort = ((IPEndPoint)listener.LocalEndpoint).Port };
            byte[] received = null;
            link.BytesReceived += (ref byte[] data) => received = data;
            try
            {
                link.Open();
                listener.AcceptSocket().Close();
                link.Close();
                link.Open();
                using (Socket server = listener.AcceptSocket())
                {
                    Thread.Sleep(200);
                    server.Send(new byte[] { 1, 2, 3 });
                    Assert.True(SpinWait.SpinUntil(() => received != null, 3000));
                }
                Assert.Equal(new byte[] { 1, 2, 3 }, received);
            }
            finally
            {
                link.Close();
                listener.Stop();
            }
        }

        // An addressed transceiver frame with data made broadcast loses only its address byte.
        [Fact]
        public void AddressedTrxFrameMadeBroadcastKeepsLengthAndData()
        {
            TRXRequestFrame frame = new TRXRequestFrame();
            frame.Command = 5;
            frame.Address = 7;
            frame.AddDataByte(0x59);
            frame.AddDataByte(0x01);
            frame.AddChecksum();
            frame.Broadcast = true;
            Assert.Equal(new byte[] { 0x16, 2, 0x59, 0x01 }, frame.AsByteBuffer().Take(4));
            Assert.Equal(5, frame.AsByteBuffer().Length);
        }

        [Fact]
        public void LargeRequestGoesOutAsV2Frame()
        {
            BSRequestFrame request = new BSRequestFrame();
            request.Command = 0x21;
            for (int i = 0; i < 4 + 8192; i++)
                request.AddDataByte((byte)i);
            request.FrameID = 7;

            byte[] wire = new MoxaCommInterface().WrapFrame(request).AsByteBuffer();

            int tLength = 3 + 4 + 8192;
            Assert.Equal(5 + tLength, wire.Length);
            Assert.Equal(new byte[] { 0x02, 0x02, (byte)(tLength >> 8), (byte)tLength, 0x21, 0x00, 7, 0, 1 }, wire.Take(9));
            Assert.Equal(Utility.CalculateChecksum(ref wire, wire.Length - 1), wire[wire.Length - 1]);
        }

        [Fact]
        public void ReadHexFileReturnsRecordsAndStartAddress()
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] {
                ":020000040001F9",
                ":0380000001020377",
                ":02800300040572",
                ":040000050001800076",
                ":00000001FF" });
            try
            {
                int start = 0;
                ArrayList records = Utility.ReadHexFile(file, ref start);
                Assert.Equal(0x18000, start);
                Assert.Equal(new object[] { 0x18000, (byte)1, (byte)2, (byte)3 }, ((ArrayList)records[0]).ToArray());
                Assert.Equal(new object[] { 0x18003, (byte)4, (byte)5 }, ((ArrayList)records[1]).ToArray());
                Assert.Equal(2, records.Count);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
