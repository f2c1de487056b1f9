// Stand-in for one infrared transceiver (TRX40, TRX45 or TRX50) on a base-station port: its
// parameter store, its RAM and firmware memory, and the transceiver commands it answers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BaseStationStandIn
{
    class Transceiver
    {
        public readonly int Port;
        public readonly string Kind;
        /// <summary>A TRX40 runs from RAM: it is booted by a RAM write and GO, and a reset stops it.</summary>
        public bool Booted;
        readonly Dictionary<TrxPar, byte[]> mPar = new Dictionary<TrxPar, byte[]>();
        readonly byte[] mRam = new byte[0x10000];
        readonly byte[] mFwMem = new byte[0x10000];
        int mRamWritten, mFwWritten, mFwEnd;
        bool mLedOn;

        // What an unbooted TRX40 (boot loader) still answers.
        static readonly TrxPar[] BootPars = { TrxPar.STATUS, TrxPar.TYPE, TrxPar.HWID, TrxPar.SWID, TrxPar.HWSTATUS, TrxPar.CMD };

        public Transceiver(int port, string kind)
        {
            Port = port;
            Kind = kind;
            Booted = kind != "TRX40";
            string subPn = kind == "TRX45" ? "5041" : kind == "TRX50" ? "5060" : "4000";
            // Characters 13-16 (1-based) of the HWID are the sub part number.
            byte[] hwid = Text($"{kind}-{1000 + port:D5}-{subPn}-A1");
            Add(TrxPar.STATUS, 1);
            Add(TrxPar.TYPE, (byte)(kind == "TRX50" ? 0x12 : kind == "TRX45" ? 0x0E : 0x01));
            mPar[TrxPar.HWID] = hwid;
            mPar[TrxPar.SWID] = Text($"{kind}-SW-20180101-0150");
            Add(TrxPar.CMD, 0, 0, 0);
            Add(TrxPar.TIME, 0, 0, 0, 0);
            mPar[TrxPar.PROT] = new byte[24];
            Add(TrxPar.EXTRA_CONFIG_LEVEL, 0);
            Add(TrxPar.NEW_VCO_ON, 0);
            Add(TrxPar.HWSTATUS, 0);
            Add(TrxPar.LEDCHAIN, 1);
            Add(TrxPar.DELAY, (byte)(2 * port));
            Add(TrxPar.THRESH, 40);
            Add(TrxPar.TRSHMULT, 3);
            Add(TrxPar.IQOFFSET, 0, (byte)(10 + port));
            Add(TrxPar.LEDS, 0);
            if (kind != "TRX40")
                mPar[TrxPar.HWID_REAL] = hwid;
            if (kind == "TRX50")
            {
                Add(TrxPar.DISPLAY, 0);
                Add(TrxPar.C3MODE, 0);
                Add(TrxPar.OLDDMMODE, 0);
                byte[] noise = new byte[4];
                BigEndian(noise, 0, 4, 1000 + 10 * port);
                mPar[TrxPar.NOISE] = noise;
                Add(TrxPar.SNRMULT, 4);
            }
        }

        /// <summary>ACK strength 0-15 of this port's link (cable 0): near ports are strong.</summary>
        public byte Strength => (byte)(15 - Port / 2);

        /// <summary>Runs one transceiver command; returns the exception code, reply data in reply.</summary>
        public byte Command(TrxCmd cmd, byte[] d, out byte[] reply, out string what)
        {
            reply = new byte[0];
            what = "";
            switch (cmd)
            {
                case TrxCmd.SETPARAM:
                    if (d.Length < 1)
                        return Ex.BAD_LENGTH;
                    return SetParam((TrxPar)d[0], d.Skip(1).ToArray(), out what);
                case TrxCmd.GETPARAM:
                    if (d.Length != 1)
                        return Ex.BAD_LENGTH;
                    return GetParam((TrxPar)d[0], out reply, out what);
                case TrxCmd.TEST:
                    what = "test " + Hex(d);
                    // TRX45 LED control is [37, on/off].
                    if (d.Length == 2 && d[0] == 37)
                    {
                        mLedOn = d[1] != 0;
                        what = "LEDs " + (mLedOn ? "on" : "off");
                    }
                    return Ex.OK;
                case TrxCmd.WRITEMEM:
                    {
                        if (d.Length < 4)
                            return Ex.BAD_LENGTH;
                        int addr = (d[1] << 8) | d[2], n = d.Length - 3;
                        if (addr + n > 0x10000)
                            return Ex.BAD_LENGTH;
                        // Only the TRX50 takes a firmware image.
                        if ((TrxMem)d[0] == TrxMem.FWUPGRADE && Kind != "TRX50")
                            return Ex.UNKNOWN_COMMAND;
                        if ((TrxMem)d[0] == TrxMem.FWUPGRADE)
                        {
                            Array.Copy(d, 3, mFwMem, addr, n);
                            mFwWritten += n;
                            mFwEnd = Math.Max(mFwEnd, addr + n);
                        }
                        else
                        {
                            Array.Copy(d, 3, mRam, addr, n);
                            mRamWritten += n;
                        }
                        what = $"write {(TrxMem)d[0]} {addr:X4} {n} bytes";
                        return Ex.OK;
                    }
                case TrxCmd.READMEM:
                    {
                        if (d.Length != 4)
                            return Ex.BAD_LENGTH;
                        int addr = (d[1] << 8) | d[2], n = d[3];
                        if (addr + n > 0x10000)
                            return Ex.BAD_LENGTH;
                        if ((TrxMem)d[0] == TrxMem.FWUPGRADE && Kind != "TRX50")
                            return Ex.UNKNOWN_COMMAND;
                        reply = new byte[n];
                        Array.Copy((TrxMem)d[0] == TrxMem.FWUPGRADE ? mFwMem : mRam, addr, reply, 0, n);
                        what = $"read {(TrxMem)d[0]} {addr:X4} {n} bytes";
                        return Ex.OK;
                    }
                case TrxCmd.GO:
                    {
                        if (d.Length != 2)
                            return Ex.BAD_LENGTH;
                        int addr = (d[0] << 8) | d[1];
                        what = $"go {addr:X4}";
                        if (Booted)
                            return Ex.OK;
                        if (mRamWritten == 0)
                            return Ex.NOT_BOOTED;
                        Booted = true;
                        what += $", booted from {mRamWritten} bytes of RAM";
                        return Ex.OK;
                    }
                case TrxCmd.RAMTEST:
                case TrxCmd.FILLMEM:
                    {
                        if (d.Length != (cmd == TrxCmd.RAMTEST ? 4 : 5))
                            return Ex.BAD_LENGTH;
                        int start = (d[0] << 8) | d[1], end = (d[2] << 8) | d[3];
                        if (end < start)
                            return Ex.BAD_LENGTH;
                        byte fill = cmd == TrxCmd.RAMTEST ? (byte)0x55 : d[4];
                        for (int a = start; a <= end; a++)
                            mRam[a] = fill;
                        what = $"{(cmd == TrxCmd.RAMTEST ? "RAM test" : "fill")} {start:X4}-{end:X4}" + (cmd == TrxCmd.RAMTEST ? " passed" : $" with {fill:X2}");
                        return Ex.OK;
                    }
            }
            return Ex.UNKNOWN_COMMAND;
        }

        public byte GetParam(TrxPar id, out byte[] value, out string what)
        {
            what = "get " + id;
            value = new byte[0];
            if (id == TrxPar.STATUS)
                mPar[id] = new byte[] { (byte)(Booted ? 5 : 1) };
            if (!mPar.ContainsKey(id))
                return Ex.UNKNOWN_PARAM;
            if (!Booted && !BootPars.Contains(id))
                return Ex.NOT_BOOTED;
            value = (byte[])mPar[id].Clone();
            what += " = " + Show(value);
            return Ex.OK;
        }

        public byte SetParam(TrxPar id, byte[] value, out string what)
        {
            what = $"set {id} = {Show(value)}";
            if (!mPar.ContainsKey(id) || id == TrxPar.STATUS || id == TrxPar.TYPE || id == TrxPar.HWID_REAL)
                return Ex.UNKNOWN_PARAM;
            if (!Booted && !BootPars.Contains(id))
                return Ex.NOT_BOOTED;
            if (value.Length != mPar[id].Length && id != TrxPar.HWID && id != TrxPar.SWID)
                return Ex.BAD_LENGTH;
            if (id == TrxPar.CMD)
            {
                // 07 BE EF resets the transceiver.
                if (!value.SequenceEqual(new byte[] { 0x07, 0xBE, 0xEF }))
                    return Ex.UNKNOWN_PARAM;
                what = "reset" + Reset();
                return Ex.OK;
            }
            mPar[id] = value;
            return Ex.OK;
        }

        /// <summary>A reset stops a TRX40 and installs a firmware image that was written.</summary>
        public string Reset()
        {
            string what = "";
            if (mFwWritten > 0)
            {
                what = $", firmware image of {mFwEnd} bytes installed (sum {mFwMem.Take(mFwEnd).Sum(b => b) & 0xFFFF:X4})";
                mFwWritten = 0;
                mFwEnd = 0;
            }
            Booted = Kind != "TRX40";
            mRamWritten = 0;
            mLedOn = false;
            return what;
        }

        void Add(TrxPar id, params byte[] value) => mPar[id] = value;

        static void BigEndian(byte[] b, int at, int n, int value)
        {
            for (int i = 0; i < n; i++)
                b[at + i] = (byte)(value >> (8 * (n - 1 - i)));
        }

        public static byte[] Text(string s) => Encoding.ASCII.GetBytes(s);

        public static string Hex(byte[] b) => string.Join(" ", b.Select(x => x.ToString("X2")));

        /// <summary>Printable text as "text", anything else as hex.</summary>
        public static string Show(byte[] b) =>
            b.Length > 2 && b.All(x => x >= 0x20 && x < 0x7F || x == 0) ? "\"" + Encoding.ASCII.GetString(b).TrimEnd('\0') + "\"" : Hex(b);
    }
}
