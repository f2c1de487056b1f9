// Stand-in for the base station, its transceivers and the labels, reached through a serial
// device server: TCP 950 carries the frames, TCP 966 the 6-byte baud command. With --dhcp it
// also stands in for the station's DHCP client, with --syslog for its syslog sender (run those
// inside the network namespace made by stubs/netns). Prints one line per request it answers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace BaseStationStandIn
{
    /// <summary>
    /// Parses the options into a Station, or exits with code 2 and the usage text when an option,
    /// type, port or address is rejected. It then listens on TCP 950 for framed requests and on TCP
    /// 966 for the baud command. Each 950 connection is served on its own background thread, and
    /// only the latest one is kept open. The 966 connections are taken one at a time on another
    /// thread. Serve gathers the incoming bytes, NextFrame cuts whole checksummed frames from them,
    /// and Answer turns each request into a reply built from mStation. With --dhcp, one thread
    /// sends a DHCP INFORM every 5 s and another applies an OFFER or ACK whose transaction id
    /// matches the last INFORM; both lock mStation. With --syslog, a syslog line follows each new
    /// 950 connection after 2 s.
    /// </summary>
    static class Program
    {
        static Station mStation;
        static TcpClient mClient;
        static string mAddress = "127.0.0.1", mSyslog;

        const string Usage = "BaseStation.exe [--address IP] [--type BSE3|BSE32|BSE32L|NTRX|UBS] [--boot]\n"
            + "  [--trx PORT:TRX40|TRX45|TRX50,...] [--false-ack RATE] [--dhcp SERVER-IP] [--syslog IP] [--mac XX:XX:XX:XX:XX:XX]";

        static int Main(string[] args)
        {
            string type = "BSE32", trxList = null, dhcp = null;
            byte[] mac = null;
            bool boot = false;
            double falseAck = 0;
            var trx = new Dictionary<int, string>();
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "--address":
                            mAddress = args[++i];
                            break;
                        case "--type":
                            type = args[++i].ToUpperInvariant();
                            break;
                        case "--boot":
                            boot = true;
                            break;
                        case "--trx":
                            trxList = args[++i];
                            break;
                        case "--false-ack":
                            falseAck = double.Parse(args[++i], System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "--dhcp":
                            dhcp = args[++i];
                            break;
                        case "--syslog":
                            mSyslog = args[++i];
                            break;
                        case "--mac":
                            mac = args[++i].Split(':').Select(h => Convert.ToByte(h, 16)).ToArray();
                            if (mac.Length != 6)
                                throw new ArgumentException("bad MAC " + args[i]);
                            break;
                        default:
                            throw new ArgumentException("unknown option " + args[i]);
                    }
                }
                int ports = type == "NTRX" ? 1 : type == "UBS" ? 4 : type == "BSE3" ? 3 : 32;
                if (!new[] { "BSE3", "BSE32", "BSE32L", "NTRX", "UBS" }.Contains(type))
                    throw new ArgumentException("unknown type " + type);
                // Without --trx: a TRX50, a TRX45 and a TRX40 on the first ports the type has.
                trxList = trxList ?? string.Join(",", new[] { "0:TRX50", "1:TRX45", "2:TRX40" }.Take(ports));
                foreach (string item in trxList.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] p = item.Split(':');
                    int port = int.Parse(p[0]);
                    string kind = p[1].ToUpperInvariant();
                    if (port < 0 || port >= ports || !new[] { "TRX40", "TRX45", "TRX50" }.Contains(kind))
                        throw new ArgumentException($"bad transceiver {item} ({type} has ports 0-{ports - 1})");
                    trx[port] = kind;
                }
                IPAddress.Parse(mAddress);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                Console.Error.WriteLine(e.Message + "\n" + Usage);
                return 2;
            }
            mStation = new Station(type, boot, trx, falseAck, mAddress);
            if (mac != null)
                mac.CopyTo(mStation.Mac, 0);
            Log($"{type} stand-in on {mAddress}:950 and :966, {(boot ? "boot" : "application")} state, transceivers: "
                + (trx.Count == 0 ? "none" : string.Join(", ", trx.OrderBy(t => t.Key).Select(t => $"port {t.Key + 1} {t.Value}"))));
            var data = new TcpListener(IPAddress.Parse(mAddress), 950);
            var baud = new TcpListener(IPAddress.Parse(mAddress), 966);
            data.Start();
            baud.Start();
            new Thread(() => BaudPort(baud)) { IsBackground = true }.Start();
            if (dhcp != null)
                new Thread(() => Dhcp(IPAddress.Parse(dhcp))) { IsBackground = true }.Start();
            while (true)
            {
                TcpClient c = data.AcceptTcpClient();
                var peer = (IPEndPoint)c.Client.RemoteEndPoint;
                // A new connection replaces the old one: the program builds a new interface on each connect.
                mClient?.Close();
                mClient = c;
                Log("connection from " + peer);
                // The line goes out 2 s after the connect: the program starts its syslog listener
                // only once it has read the station's information.
                if (mSyslog != null)
                    new Thread(() =>
                    {
                        Thread.Sleep(2000);
                        Syslog("connection from " + peer.Address);
                    }) { IsBackground = true }.Start();
                new Thread(() => Serve(c, peer.ToString())) { IsBackground = true }.Start();
            }
        }

        /// <summary>Port 966: read 17 04 and the baud rate (4 bytes LSB first); no answer.</summary>
        static void BaudPort(TcpListener listener)
        {
            while (true)
            {
                using (TcpClient c = listener.AcceptTcpClient())
                {
                    c.ReceiveTimeout = 5000;
                    var b = new List<byte>();
                    var buf = new byte[16];
                    try
                    {
                        int n;
                        while (b.Count < 6 && (n = c.GetStream().Read(buf, 0, buf.Length)) > 0)
                            b.AddRange(buf.Take(n));
                    }
                    catch (Exception)
                    {
                    }
                    if (b.Count == 6 && b[0] == 0x17 && b[1] == 0x04)
                        Log($"baud rate set to {b[2] | b[3] << 8 | b[4] << 16 | b[5] << 24}");
                    else
                        Log("BAD baud command: " + Transceiver.Hex(b.ToArray()));
                }
            }
        }

        /// <summary>Port 950: parse the frames of one connection and answer each once, in order.</summary>
        static void Serve(TcpClient c, string peer)
        {
            var input = new List<byte>();
            var buf = new byte[4096];
            try
            {
                NetworkStream s = c.GetStream();
                int n;
                while ((n = s.Read(buf, 0, buf.Length)) > 0)
                {
                    input.AddRange(buf.Take(n));
                    byte[] t;
                    while ((t = NextFrame(input)) != null)
                    {
                        byte[] reply = Answer(t);
                        if (reply != null)
                            s.Write(reply, 0, reply.Length);
                    }
                }
            }
            catch (Exception e) when (e is System.IO.IOException || e is ObjectDisposedException || e is InvalidOperationException)
            {
            }
            Log("connection from " + peer + " closed");
            c.Close();
        }

        /// <summary>
        /// Takes the next whole frame off the input and returns its bytes between the header and
        /// the checksum: 02 01 L [L bytes] CHK, or 02 02 LH LL [bytes] CHK. CHK is the 8-bit sum of
        /// every byte before it. Bad bytes are reported and skipped up to the next 02.
        /// </summary>
        static byte[] NextFrame(List<byte> input)
        {
            while (input.Count > 0)
            {
                if (input[0] != 0x02)
                {
                    int skip = input.IndexOf(0x02);
                    if (skip < 0)
                        skip = input.Count;
                    Log($"BAD: {skip} stray bytes skipped: {Transceiver.Hex(input.Take(skip).ToArray())}");
                    input.RemoveRange(0, skip);
                    continue;
                }
                if (input.Count < 4)
                    return null;
                if (input[1] != 0x01 && input[1] != 0x02)
                {
                    Log($"BAD: frame type {input[1]:X2}");
                    input.RemoveAt(0);
                    continue;
                }
                int head = input[1] == 0x01 ? 3 : 4;
                int length = input[1] == 0x01 ? input[2] : input[2] << 8 | input[3];
                if (input.Count < head + length + 1)
                    return null;
                byte sum = 0;
                for (int i = 0; i < head + length; i++)
                    sum += input[i];
                if (sum != input[head + length])
                {
                    Log($"BAD: checksum {input[head + length]:X2}, expected {sum:X2}: {Transceiver.Hex(input.Take(head + length + 1).ToArray())}");
                    input.RemoveAt(0);
                    continue;
                }
                byte[] t = input.Skip(head).Take(length).ToArray();
                if (input[1] == 0x02 && length < 253)
                    Log($"NOTE: long frame type 02 used for a request of {length - 3} data bytes");
                input.RemoveRange(0, head + length + 1);
                return t;
            }
            return null;
        }

        /// <summary>Request [command][00][frame id][data]; reply 02 01 L [command][exception][frame id][data] CHK.</summary>
        static byte[] Answer(byte[] t)
        {
            if (t.Length < 3)
            {
                Log("BAD: request shorter than 3 bytes: " + Transceiver.Hex(t));
                return null;
            }
            if (t[1] != 0)
                Log($"BAD: request byte 1 is {t[1]:X2}, not 00");
            BsCmd cmd = (BsCmd)t[0];
            byte ex = mStation.Answer(cmd, t.Skip(3).ToArray(), out byte[] data, out string what);
            if (data.Length > 252)
            {
                what += $" (reply of {data.Length} bytes too long)";
                data = new byte[0];
                ex = Ex.BAD_LENGTH;
            }
            Log($"#{t[2]:X2} {(Enum.IsDefined(typeof(BsCmd), cmd) ? cmd.ToString() : "command " + t[0])} {what}"
                + (ex == Ex.OK ? "" : $" -> exception {ex:X2}"));
            var frame = new List<byte> { 0x02, 0x01, (byte)(3 + data.Length), t[0], ex, t[2] };
            frame.AddRange(data);
            frame.Add((byte)frame.Sum(b => b));
            return frame.ToArray();
        }

        /// <summary>
        /// The station's DHCP client: every 5 s a DHCP INFORM from port 68 to the server's port 67
        /// with the MAC, hostname (12), IP, mask (1), gateway (3), interval in minutes (252),
        /// static flag (253) and station key (254); an OFFER or ACK on port 68 is applied.
        /// </summary>
        static void Dhcp(IPAddress server)
        {
            var udp = new UdpClient();
            udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            udp.EnableBroadcast = true;
            udp.Client.Bind(new IPEndPoint(IPAddress.Any, 68));
            var rnd = new Random();
            uint xid = 0;
            new Thread(() =>
            {
                while (true)
                {
                    IPEndPoint from = null;
                    try
                    {
                        byte[] p = udp.Receive(ref from);
                        lock (mStation)
                            DhcpReply(p, from, xid);
                    }
                    catch (SocketException e)
                    {
                        Log("DHCP receive: " + e.Message);
                    }
                }
            }) { IsBackground = true }.Start();
            while (true)
            {
                byte[] p;
                lock (mStation)
                {
                    xid = (uint)rnd.Next();
                    p = new byte[300];
                    p[0] = 1;
                    p[1] = 1;
                    p[2] = 6;
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)xid)).CopyTo(p, 4);
                    IPAddress.Parse(mStation.Ip).GetAddressBytes().CopyTo(p, 12);
                    mStation.Mac.CopyTo(p, 28);
                    var o = new List<byte> { 99, 130, 83, 99, 53, 1, 8 };
                    Option(o, 12, Encoding.ASCII.GetBytes(mStation.Hostname));
                    Option(o, 1, IPAddress.Parse(mStation.Mask).GetAddressBytes());
                    Option(o, 3, IPAddress.Parse(mStation.Gateway).GetAddressBytes());
                    Option(o, 252, new[] { (byte)(mStation.IntervalMinutes >> 8), (byte)mStation.IntervalMinutes });
                    Option(o, 253, new[] { (byte)(mStation.Static ? 1 : 0) });
                    Option(o, 254, new byte[8]);
                    o.Add(255);
                    o.CopyTo(p, 236);
                }
                udp.Send(p, p.Length, new IPEndPoint(server, 67));
                Log($"DHCP INFORM to {server}: {mStation.Hostname} {Mac()} ip {mStation.Ip} mask {mStation.Mask} gateway {mStation.Gateway} interval {mStation.IntervalMinutes} min static {mStation.Static}");
                Thread.Sleep(5000);
            }
        }

        static void DhcpReply(byte[] p, IPEndPoint from, uint xid)
        {
            if (p.Length < 240 || p[0] != 2 || !p.Skip(28).Take(6).SequenceEqual(mStation.Mac))
                return;
            var o = new Dictionary<int, byte[]>();
            for (int i = 240; i < p.Length && p[i] != 255;)
            {
                if (p[i] == 0)
                {
                    i++;
                    continue;
                }
                if (i + 1 >= p.Length || i + 2 + p[i + 1] > p.Length)
                    break;
                o[p[i]] = p.Skip(i + 2).Take(p[i + 1]).ToArray();
                i += 2 + p[i + 1];
            }
            int type = o.ContainsKey(53) ? o[53][0] : 0;
            if (type != 2 && type != 5 || !p.Skip(236).Take(4).SequenceEqual(new byte[] { 99, 130, 83, 99 }))
            {
                Log($"DHCP reply from {from} ignored: message type {type}");
                return;
            }
            if ((uint)IPAddress.NetworkToHostOrder(BitConverter.ToInt32(p, 4)) != xid)
            {
                Log($"DHCP {(type == 2 ? "OFFER" : "ACK")} from {from} ignored: transaction id does not match the last INFORM");
                return;
            }
            if (o.ContainsKey(252) && o[252].Length == 2)
                mStation.IntervalMinutes = o[252][0] << 8 | o[252][1];
            if (o.ContainsKey(253) && o[253].Length == 1)
                mStation.Static = o[253][0] == 1;
            if (mStation.Static)
            {
                mStation.Ip = new IPAddress(p.Skip(16).Take(4).ToArray()).ToString();
                if (o.ContainsKey(1) && o[1].Length == 4)
                    mStation.Mask = new IPAddress(o[1]).ToString();
                if (o.ContainsKey(3) && o[3].Length == 4)
                    mStation.Gateway = new IPAddress(o[3]).ToString();
            }
            Log($"DHCP {(type == 2 ? "OFFER" : "ACK")} from {from} applied: ip {mStation.Ip} mask {mStation.Mask} gateway {mStation.Gateway} interval {mStation.IntervalMinutes} min static {mStation.Static}");
        }

        static void Option(List<byte> o, byte code, byte[] value)
        {
            o.Add(code);
            o.Add((byte)value.Length);
            o.AddRange(value);
        }

        static string Mac() => string.Join(":", mStation.Mac.Select(b => b.ToString("X2")));

        /// <summary>The station's syslog sender: one line to UDP 514, from the station's address.</summary>
        static void Syslog(string text)
        {
            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Parse(mAddress), 0)))
            {
                byte[] line = Encoding.ASCII.GetBytes($"<14>{DateTime.Now:MMM d HH:mm:ss} {mStation.Hostname} standin: {text}");
                udp.Send(line, line.Length, new IPEndPoint(IPAddress.Parse(mSyslog), 514));
            }
            Log($"syslog to {mSyslog}: {text}");
        }

        static void Log(string text) => Console.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {text}");
    }
}
