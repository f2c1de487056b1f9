/*
 * Carries a byte stream to and from a remote endpoint over TCP and implements the same
 * CommInterface contract as SerialCommInterface. Open connects within five seconds, wraps the
 * socket in a NetworkStream and starts a background thread that polls that stream and raises
 * SendBytesReceivedEvent for each chunk it reads. Transmit, Receive and Flush use the same stream,
 * so Open must come first and Close last. Close stops the thread before it closes the stream and
 * socket. SetBaudrate opens its own short-lived connection on a separate port and writes a
 * six-byte command.
 */
using System;
using InfraStructureUtility;

using System.Net;
using System.Net.Sockets;
using System.IO.Ports;
using System.Threading;

using CommPackets;

namespace LowLevelComm
{
    class MoxaCommInterface : CommInterface
    {
        Socket moSocket;
        NetworkStream moNetworkStream;

        /// <summary>
        /// Stop request for the receive thread: Close sets it, Open clears it, and the thread
        /// checks it once per loop pass, after each read or idle sleep.
        /// </summary>
        bool mblnTerminateRxThread = false;
        Thread moRxThread = null;

        IPAddress mIPaddress = null;

        /// <summary>
        /// Must hold a numeric IP address, because ConnectSocket passes it to IPAddress.Parse; a
        /// host name makes Open and SetBaudrate throw FormatException.
        /// </summary>
        string msServerName;
        int miServerPort;
        int miBaudRate;
        int miDataBits;
        int miStopBits;
        /// <summary>
        /// Running totals updated by Transmit, Receive and the receive thread; reopening the
        /// connection does not reset them.
        /// </summary>
        int miBytesSent;
        int miBytesReceived;

        public MoxaCommInterface()
        { 
        }

    #region "Public properties"

        public int TotalBytesSent
        {
            get
            {
                return this.miBytesSent;
            }
        }

        public int TotalBytesReceived
        {
            get
            {
                return this.miBytesReceived;
            }
        }

        public int BaudRate
        {
            get
            {
                return this.miBaudRate;
            }
            set
            {
                this.miBaudRate = value;
            }
        }
        public int DataBits
        {
            get
            {
                return this.miDataBits;
            }
            set
            {
                this.miDataBits = value;
            }
        }

        public System.IO.Ports.StopBits StopBits
        {
            get
            {
                return ((System.IO.Ports.StopBits)this.miStopBits);
            }
            set
            {
                this.miStopBits = ((int)(value));
            }
        }

        public string ServerName
        {
            get
            {
                return this.msServerName;
            }
            set
            {
                this.msServerName = value;
            }
        }

        public int ServerPort
        {
            get
            {
                return this.miServerPort;
            }
            set
            {
                this.miServerPort = value;
            }
        }

        /// <summary>
        /// No outgoing queue is kept here, because writes go straight to the stream, so this always
        /// reports zero.
        /// </summary>
        public override int BytesToWrite
        {
            get
            {
                return 0;
            }
        }

#endregion

        /// <summary>
        /// The receive thread is stopped before the stream it reads is closed. After the stop flag
        /// is raised, each pass while the thread is alive sleeps 100 ms and then calls Abort, so
        /// the thread gets that one pause to leave on its own.
        /// </summary>
        public override void Close()
        {
            if (moRxThread != null)
            {
                mblnTerminateRxThread = true;
                while (moRxThread.IsAlive)
                { 
                    mblnTerminateRxThread = true;
                    Thread.Sleep(100);
                    if (moRxThread != null)
                    {
                        moRxThread.Abort();
                    }
                }
                moRxThread = null;
            }
            // Closing the stream also closes the socket, because Open created the stream with
            // ownership of it; the fields are cleared only when a socket was present.
            if ((!(this.moNetworkStream == null)))
            {
                this.moNetworkStream.Flush();
                this.moNetworkStream.Close();
                if ((this.moSocket != null))
                {
                    this.moSocket.Close();
                    this.moNetworkStream = null;
                    this.moSocket = null;
                }
            }
        }

        /// <summary>
        /// Needs Open to have run first; before that, and after Close, the stream field is null.
        /// </summary>
        public override void Flush()
        {
            this.moNetworkStream.Flush();
        }

        /// <summary>
        /// Socket.Connected only reflects the last operation, so a zero-byte non-blocking Send is
        /// made to refresh it. Any SocketException from that probe is only written to the console,
        /// and the answer still comes from Connected.
        /// </summary>
        public override bool IsOpen
        {
            get
            {
                if (moSocket == null)
                {
                    return false;
                }
                else
                {

                    // Read returns immediately if blocking,0 => con. lost
                    // for connected socket - we dont want to block
                    // setting non-blocking mode for short test
                    bool blockingState = this.moSocket.Blocking;
                    try
                    {
                        byte[] tmp = new byte[1];
                        this.moSocket.Blocking = false;
                        this.moSocket.Send(tmp, 0, 0);
                    }
                    catch (SocketException e)
                    {
                        // 10035 == WSAEWOULDBLOCK
                        if (e.NativeErrorCode.Equals(10035))
                        {
                            Console.WriteLine("Still Connected, but the Send would block");
                        }
                        else
                        {
                            Console.WriteLine("Disconnected: error code {0}!", e.NativeErrorCode);
                        }
                    }
                    finally
                    {
                        // restoring blocking state
                        this.moSocket.Blocking = blockingState;
                    }

                    return this.moSocket.Connected;
                }
            }
        }

        /// <summary>
        /// Address parsed by the last ConnectSocket call, whether or not that connection succeeded;
        /// null before any attempt.
        /// </summary>
        public IPAddress IpAddr
        {
            get
            {
                if (mIPaddress == null)
                {
                    return null;
                }
                else
                {
                    return mIPaddress;
                }
            }
        }

        /// <summary>
        /// Connects with a bounded wait. If the attempt has not completed within timeout
        /// milliseconds, the socket is closed and an ApplicationException is thrown. If it
        /// completed but the socket is not connected, null is returned and the callers throw. The
        /// parsed address is stored on both the null and the success path.
        /// </summary>
        private Socket ConnectSocket(string ipaddr, int port, int timeout = 5000)
        {
            Socket s = null;

            IPAddress ipaddress = IPAddress.Parse(ipaddr);

            IPEndPoint ep = new IPEndPoint(ipaddress, port);
            Socket newS = new Socket(ep.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

            IAsyncResult connectedAsyncResult = newS.BeginConnect(ep, null, newS);  // will connect the socket if possible
            bool success = connectedAsyncResult.AsyncWaitHandle.WaitOne(timeout, true); // will wait for socket to connect, or timeout to expire 
            if (!success)
            {
                newS.Close();
				throw new ApplicationException(" connection timeout...");
            }
            if (newS.Connected)
            {
                s = newS;
            }
            else
            {
                newS.Close();
            }

            this.mIPaddress = ipaddress;

            return s;
        }

        /// <summary>
        /// Sets the baud rate of the remote serial port through the command port,
        /// waiting at most the given timeout for the connection
        /// </summary>
        /// <param name="baud"></param>
        /// <param name="timeout"></param>
        /// <remarks>Note that this function is a forcing function on the baud rate</remarks>
        public void SetBaudrate(int baud, int timeout)
        {
            // The command goes over a separate connection on port 966 of the same server, and it
            // uses the caller's timeout rather than the 5000 ms of Open.
            Socket socket = ConnectSocket(this.msServerName, 966, timeout);

            if (socket == null)
            {
                throw new Exception("SetBaudrate: Could not connect to network socket!");
            }

            // The stream owns this socket, so closing it in the finally block also ends the
            // connection.
            NetworkStream nets = new NetworkStream(socket, true);

            byte[] cmd = new byte[6];
            cmd[0] = 23;	// command to set baudrate
            cmd[1] = 4;	// 2nd byte of command 
            // baudrate is sent as 32bit unsigned int (little endian)

            cmd[2] = (byte)((baud >> 0) & 0xFF);
            cmd[3] = (byte)((baud >> 8) & 0xFF);
            cmd[4] = (byte)((baud >> 16) & 0xFF);
            cmd[5] = (byte)((baud >> 24) & 0xFF);
            try
            {
                nets.Write(cmd, 0, 6);
                nets.Flush();
            }
            finally
            {
                nets.Close();
            }
        }

        public override void Open()
        {
            // Five-second connect limit: a timeout surfaces as ApplicationException, and a
            // completed but failed connect surfaces as the exception below.
            this.moSocket = this.ConnectSocket(msServerName, this.miServerPort, 5000);

            if (this.moSocket == null)
            {
                throw new Exception("Could not connect to network socket!");
            }

            this.moNetworkStream = new NetworkStream(moSocket, true);

            // The thread starts only after the stream exists, because it reads the stream
            // immediately. The flag left by an earlier Close is cleared first.
            this.mblnTerminateRxThread = false;
            this.moRxThread = new Thread(new ThreadStart(this.RxThread));
            this.moRxThread.Name = "Moxa RxThread";
            this.moRxThread.Start();

            return;
        }

        /// <summary>
        /// Runs on its own thread until the stop flag is seen, and raises events from that thread.
        /// Each pass reads at most 32 bytes and hands subscribers a copy sized to what was read, so
        /// 50 waiting bytes arrive as events of 32 and then 18 bytes, or in smaller pieces if Read
        /// returns fewer. When nothing is waiting it sleeps 10 ms.
        /// </summary>
        private void RxThread()
        {
            byte[] recvData = new byte[32];

            InfraStructureUtility.MyTrace.TraceEvent(System.Diagnostics.TraceEventType.Information, 1, "Moxa Read Thread Starting....");

            this.moNetworkStream.ReadTimeout = 10;
            do
            {
                if (this.moNetworkStream.DataAvailable)
                {
                    int rxLen = this.moNetworkStream.Read(recvData, 0, 32);
                    this.miBytesReceived += rxLen;
                    byte[] data = new byte[rxLen];
                    Array.Copy(recvData, data, rxLen);

                    SendBytesReceivedEvent(ref data);

                }
                else
                {
                    Thread.Sleep(10);
                }
            } while (!(this.mblnTerminateRxThread));
        InfraStructureUtility.MyTrace.TraceEvent(System.Diagnostics.TraceEventType.Information, 1, "Moxa Read Thread Terminating....");
        }


        /// <summary>
        /// Reads the same stream as the receive thread, so bytes taken here are not raised as
        /// events, and bytes the thread takes never reach this method. Returns 0 at once when
        /// nothing is waiting. Otherwise it may return fewer than Length bytes, always written from
        /// index 0.
        /// </summary>
        public override int Receive(ref byte[] ByteData, int Length)
        {
            if (moNetworkStream.DataAvailable)
            {
                int len = this.moNetworkStream.Read(ByteData, 0, Length);
                this.miBytesReceived += len;
                return len;
            }
            else
            {

                return 0;
            }
        }

        /// <summary>
        /// Any exception from the write is caught and dropped, so the caller gets no signal; the
        /// sent total grows only when Write returns normally.
        /// </summary>
        public override void Transmit(ref byte[] ByteData, int Length)
        {
            try
            {
                this.moNetworkStream.Write(ByteData, 0, Length);
                this.miBytesSent += Length;

            }
            catch (Exception)
            {
            }

            return;
        }

        /// <summary>
        /// The frame must be castable to SerCommFrame; any other type throws InvalidCastException.
        /// </summary>
        public override CommPackets.BSResponseFrame UnwrapFrame(CommFrame frame)
        {
            CommPackets.SerCommFrame sercommFrame = (CommPackets.SerCommFrame)frame;
            return sercommFrame.CreateBSResponse();
        }
     
        /// <summary>
        /// A Length below 250 gets a SerCommFrame and anything larger gets a SerCommFrameV2, so 249
        /// picks the first and 250 the second.
        /// </summary>
        public override CommFrame WrapFrame(BSRequestFrame frame)
        {
            if (frame.Length < 250)
            {
                CommPackets.SerCommFrame serFrame = new CommPackets.SerCommFrame();
                serFrame.BSFrame = frame;
                return serFrame;
            }
            else
            {
                CommPackets.SerCommFrameV2 serFrame = new CommPackets.SerCommFrameV2();
                serFrame.BSFrame = frame;
                return serFrame;
            }

        }

    }



}
