// Stand-in for the base station itself: its parameters, memory, IR TX mask, firmware upload
// and the base-station commands it answers; transceiver commands go to Transceiver.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BaseStationStandIn
{
    class Station
    {
        public readonly string Type;
        public readonly Transceiver[] Trx = new Transceiver[32];
        readonly bool mStartInBoot;
        readonly double mFalseAckRate;
        OperState mState;
        readonly Dictionary<BsPar, byte[]> mPar = new Dictionary<BsPar, byte[]>();
        readonly byte[] mRam = new byte[0x10000];
        int mRamWritten;
        readonly List<byte> mFwArea = new List<byte>();
        byte[] mTxMask = AllOff();
        double mFalseAckDue;
        int mFalseAckNext;
        // BSE32 image upload: the image being received, and the two that arrived whole.
        System.IO.MemoryStream mImage;
        int mImageType, mImageLength, mImageCrc;
        byte mImageTag, mImageFrame;
        readonly int[] mImageDone = new int[2];

        // Network settings the DHCP stand-in reports and the OFFER/ACK changes.
        public string Ip, Mask = "255.255.255.0", Gateway = "0.0.0.0";
        public int IntervalMinutes = 1;
        public bool Static;
        public readonly byte[] Mac = { 0x02, 0x99, 0x00, 0x00, 0x00, 0x02 };

        static readonly byte[] FatTagId = { 0xEE, 0xAC, 0xD4, 0x31 };

        public Station(string type, bool boot, Dictionary<int, string> trx, double falseAckRate, string ip)
        {
            Type = type;
            mStartInBoot = boot;
            mState = boot ? OperState.BOOT : OperState.APPL;
            mFalseAckRate = falseAckRate;
            Ip = ip;
            foreach (var t in trx)
                Trx[t.Key] = new Transceiver(t.Key, t.Value);
            mPar[BsPar.HWID] = Transceiver.Text($"{type}-HW-000123");
            // The text before '-' names the type; characters 12-15 hold the software version.
            mPar[BsPar.SWID] = Transceiver.Text($"{type}-S20180101150");
            mPar[BsPar.HOSTNAME] = Transceiver.Text("standin-bs");
            mPar[BsPar.TRXDRESET] = new byte[1];
            mPar[BsPar.PPMPROT] = new byte[24];
            mPar[BsPar.PPMPROTBSE32] = new byte[48];
        }

        public string Hostname => Encoding.ASCII.GetString(mPar[BsPar.HOSTNAME]).TrimEnd('\0');

        /// <summary>Answers one request: returns the exception code, the reply data in reply.</summary>
        public byte Answer(BsCmd cmd, byte[] d, out byte[] reply, out string what)
        {
            lock (this)
            {
                reply = new byte[0];
                what = "";
                bool bootCommand = cmd == BsCmd.TD_GETPAR || cmd == BsCmd.TD_SETPAR || cmd == BsCmd.TD_WRMEM
                    || cmd == BsCmd.TD_FILLMEM || cmd == BsCmd.TD_CALCCHK || cmd == BsCmd.TD_RAMTST || cmd == BsCmd.TD_GO;
                if (mState == OperState.BOOT && !bootCommand)
                {
                    what = "not running (boot state)";
                    return Ex.NOT_BOOTED;
                }
                switch (cmd)
                {
                    case BsCmd.TD_GETPAR:
                        if (d.Length != 1)
                            return Ex.BAD_LENGTH;
                        what = "get " + (BsPar)d[0];
                        if ((BsPar)d[0] == BsPar.OPERSTATE)
                            reply = new[] { (byte)mState };
                        else if (mPar.ContainsKey((BsPar)d[0]))
                            reply = (byte[])mPar[(BsPar)d[0]].Clone();
                        else
                            return Ex.UNKNOWN_PARAM;
                        what += " = " + ((BsPar)d[0] == BsPar.OPERSTATE ? mState.ToString() : Transceiver.Show(reply));
                        return Ex.OK;
                    case BsCmd.TD_SETPAR:
                        {
                            if (d.Length < 2)
                                return Ex.BAD_LENGTH;
                            BsPar id = (BsPar)d[0];
                            byte[] value = d.Skip(1).ToArray();
                            what = $"set {id} = {Transceiver.Show(value)}";
                            if (!mPar.ContainsKey(id))
                                return Ex.UNKNOWN_PARAM;
                            if (id != BsPar.HOSTNAME && value.Length != mPar[id].Length)
                                return Ex.BAD_LENGTH;
                            mPar[id] = value;
                            if (id == BsPar.TRXDRESET)
                                what += ": reset" + Reset();
                            return Ex.OK;
                        }
                    case BsCmd.TD_GETTRXPAR:
                    case BsCmd.TD_SETTRXPAR:
                        if (d.Length < 2 || (cmd == BsCmd.TD_GETTRXPAR && d.Length != 2))
                            return Ex.BAD_LENGTH;
                        return ToTrx(d[0], cmd == BsCmd.TD_GETTRXPAR ? TrxCmd.GETPARAM : TrxCmd.SETPARAM, d.Skip(1).ToArray(), out reply, out what);
                    case BsCmd.TD_TRXLOCCMD:
                        if (d.Length < 2)
                            return Ex.BAD_LENGTH;
                        return ToTrx(d[0], (TrxCmd)d[1], d.Skip(2).ToArray(), out reply, out what);
                    case BsCmd.TD_IRTXMASK:
                        if (d.Length != 16)
                            return Ex.BAD_LENGTH;
                        mTxMask = d;
                        what = "ports " + Ports(d);
                        return Ex.OK;
                    case BsCmd.TD_TRIRPL:
                        return IrTransmit(d, out reply, out what);
                    case BsCmd.TD_WRMEM:
                        {
                            // [memory type][address, 4 bytes high first][count][the bytes]
                            if (d.Length < 6)
                                return Ex.BAD_LENGTH;
                            int addr = d[1] << 24 | d[2] << 16 | d[3] << 8 | d[4], n = d[5];
                            BsMem mem = (BsMem)d[0];
                            what = $"write {mem} {addr:X4} {n} bytes";
                            if (d.Length != 6 + n)
                                return Ex.BAD_LENGTH;
                            if (mem == BsMem.FWUPGRADE)
                            {
                                // Firmware packets arrive at offsets 0, 128, ...; the area holds the image.
                                while (mFwArea.Count < addr + n)
                                    mFwArea.Add(0xFF);
                                for (int i = 0; i < n; i++)
                                    mFwArea[addr + i] = d[6 + i];
                                what += $", firmware area now {mFwArea.Count} bytes";
                                return Ex.OK;
                            }
                            if (addr + n > mRam.Length)
                                return Ex.BAD_LENGTH;
                            Array.Copy(d, 6, mRam, addr, n);
                            mRamWritten += n;
                            return Ex.OK;
                        }
                    case BsCmd.TD_FILLMEM:
                    case BsCmd.TD_RAMTST:
                    case BsCmd.TD_CALCCHK:
                        {
                            int at = cmd == BsCmd.TD_FILLMEM ? 1 : 0;
                            if (d.Length != (cmd == BsCmd.TD_FILLMEM ? 6 : 4))
                                return Ex.BAD_LENGTH;
                            int start = (d[at] << 8) | d[at + 1], end = (d[at + 2] << 8) | d[at + 3];
                            if (end < start)
                                return Ex.BAD_LENGTH;
                            if (cmd == BsCmd.TD_CALCCHK)
                            {
                                int sum = 0;
                                for (int a = start; a <= end; a++)
                                    sum += mRam[a];
                                reply = new[] { (byte)(sum >> 8), (byte)sum };
                                what = $"checksum {start:X4}-{end:X4} = {sum & 0xFFFF:X4}";
                                return Ex.OK;
                            }
                            byte fill = cmd == BsCmd.TD_FILLMEM ? d[5] : (byte)0x55;
                            for (int a = start; a <= end; a++)
                                mRam[a] = fill;
                            what = cmd == BsCmd.TD_FILLMEM ? $"fill {(BsMem)d[0]} {start:X4}-{end:X4} with {fill:X2}" : $"RAM test {start:X4}-{end:X4} passed";
                            return Ex.OK;
                        }
                    case BsCmd.TD_GO:
                        {
                            if (d.Length != 2)
                                return Ex.BAD_LENGTH;
                            int addr = (d[0] << 8) | d[1];
                            what = $"go {addr:X4}";
                            if (mState == OperState.BOOT)
                            {
                                // BSE3, BSE32 and BSE32L keep the application in flash; the others load it into RAM.
                                bool flash = Type == "BSE3" || Type == "BSE32" || Type == "BSE32L";
                                if (!flash && mRamWritten == 0)
                                    return Ex.NOT_BOOTED;
                                mState = OperState.APPL;
                                what += flash ? ": application started" : $": application started from {mRamWritten} bytes of RAM";
                            }
                            return Ex.OK;
                        }
                    case BsCmd.TD_IMAGE:
                    case BsCmd.TD_PACKET:
                    case BsCmd.TD_SWITCHENV:
                        return Firmware(cmd, d, out what);
                }
                what = "unknown command";
                return Ex.UNKNOWN_COMMAND;
            }
        }

        /// <summary>A transceiver command to one address, or to every transceiver at 0xFF.</summary>
        byte ToTrx(byte address, TrxCmd cmd, byte[] d, out byte[] reply, out string what)
        {
            reply = new byte[0];
            what = $"TRX {(address == 0xFF ? "all" : "port " + (address + 1))} {cmd}: ";
            var targets = address == 0xFF ? Trx.Where(t => t != null).ToList()
                : address < 32 && Trx[address] != null ? new List<Transceiver> { Trx[address] } : new List<Transceiver>();
            if (targets.Count == 0)
            {
                what += "no transceiver";
                return Ex.NO_TRX;
            }
            // A broadcast answers with the first transceiver that takes the command.
            var texts = new List<string>();
            byte error = Ex.OK;
            string errorText = null;
            foreach (var t in targets)
            {
                byte e = t.Command(cmd, d, out byte[] r, out string w);
                if (e == Ex.OK)
                {
                    if (texts.Count == 0)
                        reply = r;
                    texts.Add(w);
                }
                else if (errorText == null)
                {
                    error = e;
                    errorText = w;
                }
            }
            if (texts.Count == 0)
            {
                what += errorText;
                return error;
            }
            what += string.Join("; ", texts.Distinct()) + (address == 0xFF ? $" ({texts.Count} of {targets.Count} took it)" : "");
            return Ex.OK;
        }

        /// <summary>
        /// IR transmit: [tag][IR frame]. Each transceiver in the TX mask answers a normal frame with
        /// an ACK pair [0x80 | cable << 5 | port, strength]; wakeups get none. The false-ACK test's
        /// frame reaches no label, so it gets pairs only at the false-ACK rate.
        /// </summary>
        byte IrTransmit(byte[] d, out byte[] reply, out string what)
        {
            reply = new byte[0];
            if (d.Length < 2)
            {
                what = "";
                return Ex.BAD_LENGTH;
            }
            SendMode mode = 0;
            ProtocolMode protocol = 0;
            bool known = false;
            foreach (ProtocolMode p in Enum.GetValues(typeof(ProtocolMode)))
                foreach (SendMode m in Enum.GetValues(typeof(SendMode)))
                    if ((byte)p + (byte)m == d[0])
                    {
                        protocol = p;
                        mode = m;
                        known = true;
                    }
            byte[] frame = d.Skip(1).ToArray();
            what = $"{(known ? mode + " " + protocol : "tag " + d[0])} frame {Transceiver.Hex(frame)}";
            if (!known)
                return Ex.BAD_LENGTH;
            if (mode != SendMode.NORMAL)
                return Ex.OK;
            var sending = Trx.Where(t => t != null && t.Booted && (mTxMask[t.Port / 8] & (1 << (t.Port % 8))) == 0).ToList();
            bool fat = frame.Length >= 6 && frame[0] == 0x80 && frame.Skip(1).Take(4).SequenceEqual(FatTagId) && frame[5] == 0x97;
            if (fat)
            {
                mFalseAckDue += mFalseAckRate;
                sending = mFalseAckDue >= 1 && sending.Count > 0 ? new List<Transceiver> { sending[mFalseAckNext++ % sending.Count] } : new List<Transceiver>();
                if (sending.Count > 0)
                    mFalseAckDue -= 1;
                what += sending.Count > 0 ? ": false ACK" : ": no label";
            }
            reply = sending.SelectMany(t => new[] { (byte)(0x80 | t.Port), t.Strength }).ToArray();
            if (reply.Length > 0)
                what += " -> ACK " + string.Join(",", sending.Select(t => $"port {t.Port + 1}/{t.Strength}"));
            return Ex.OK;
        }

        /// <summary>BSE32 image upload: 0x20 header, 0x21 packets, 0x22 switch of environment.</summary>
        byte Firmware(BsCmd cmd, byte[] d, out string what)
        {
            string[] names = { "kernel", "ramdisk" };
            if (cmd == BsCmd.TD_IMAGE)
            {
                // [type][tag][length, 4 bytes LSB first][CCITT CRC, 2 bytes LSB first]
                what = "image header";
                if (d.Length != 8 || d[0] > 1)
                    return Ex.BAD_LENGTH;
                mImageType = d[0];
                mImageTag = d[1];
                mImageLength = d[2] | d[3] << 8 | d[4] << 16 | d[5] << 24;
                mImageCrc = d[6] | d[7] << 8;
                mImageFrame = 1;
                mImage = new System.IO.MemoryStream();
                mImageDone[mImageType] = 0;
                what = $"{names[mImageType]} image of {mImageLength} bytes, CRC {mImageCrc:X4}, tag {mImageTag:X2}";
                return Ex.OK;
            }
            if (cmd == BsCmd.TD_PACKET)
            {
                // [frame number from 1][tag][length, 2 bytes LSB first][data]
                what = "image packet";
                if (mImage == null || d.Length < 4)
                    return Ex.FW_PROTOCOL;
                int n = d[2] | d[3] << 8;
                what = $"{names[mImageType]} packet {d[0]}, {n} bytes";
                if (d[0] != mImageFrame || d[1] != mImageTag)
                    return Ex.FW_PROTOCOL;
                if (n != d.Length - 4 || mImage.Length + n > mImageLength)
                    return Ex.FW_CRC;
                mImage.Write(d, 4, n);
                mImageFrame++;
                what += $", {mImage.Length} of {mImageLength}";
                if (mImage.Length < mImageLength)
                    return Ex.OK;
                int crc = Crc(mImage.ToArray());
                what += $", CRC {crc:X4}";
                if (crc != mImageCrc)
                {
                    mImage = null;
                    what += " mismatch";
                    return Ex.FW_CRC;
                }
                mImageDone[mImageType] = mImageLength;
                mImage = null;
                what += " OK, written to flash";
                return Ex.OK;
            }
            what = $"switch environment: kernel {mImageDone[0]} bytes, ramdisk {mImageDone[1]} bytes";
            if (mImageDone[0] == 0 || mImageDone[1] == 0)
                return Ex.FW_PROTOCOL;
            mImageDone[0] = 0;
            mImageDone[1] = 0;
            return Ex.OK;
        }

        /// <summary>TrxdReset: the station and its transceivers restart in their first state.</summary>
        string Reset()
        {
            string what = "";
            mState = mStartInBoot ? OperState.BOOT : OperState.APPL;
            mRamWritten = 0;
            mTxMask = AllOff();
            if (mFwArea.Count > 0)
            {
                what = $", firmware image of {mFwArea.Count} bytes installed (sum {mFwArea.Sum(b => b) & 0xFFFF:X4})";
                mFwArea.Clear();
            }
            foreach (var t in Trx.Where(t => t != null))
                what += t.Reset();
            return what;
        }

        /// <summary>The ports whose bit is 0 (selected) in a 16-byte mask.</summary>
        static string Ports(byte[] mask)
        {
            var ports = Enumerable.Range(0, 128).Where(p => (mask[p / 8] & (1 << (p % 8))) == 0).Select(p => (p + 1).ToString()).ToList();
            return ports.Count == 0 ? "none" : string.Join(",", ports);
        }

        static byte[] AllOff() => Enumerable.Repeat((byte)0xFF, 16).ToArray();

        /// <summary>CRC-16 CCITT: polynomial 1021, start FFFF, most significant bit first.</summary>
        static int Crc(byte[] data)
        {
            int crc = 0xFFFF;
            foreach (byte b in data)
            {
                crc ^= b << 8;
                for (int i = 0; i < 8; i++)
                    crc = (crc & 0x8000) != 0 ? ((crc << 1) ^ 0x1021) & 0xFFFF : (crc << 1) & 0xFFFF;
            }
            return crc;
        }
    }
}
