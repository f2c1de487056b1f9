/*
 * Exposes transceiver parameters as typed properties that read and write parameter ids through the
 * owning transceiver, decoding multi-byte replies as big-endian integers with private helpers.
 * ToShort and ToInteger rebuild signed values from two's complement on top of the unsigned
 * ToUShort and ToUInteger. Properties that return fixed-size data check the reply length first and
 * throw when it differs, and the SignalInfo indexer decodes a 30-byte status record for channel 1
 * or 2.
 */
using System;
using InfraStructureCmdRsp;
using InfraStructureUtility;


namespace InfraStructureComponent
{
    public class Trx50Parameters : TrxParameters
    {
        public struct SignalInfoStruct
        {
            public Boolean Ack;
            public UInt32 Position;
            public UInt32 Value;
            public UInt32 Strength;
            public UInt32 NoiseStrength;
            public UInt32 NoSignalStrength;
            public Int32 I;
            public Int32 Q;
            public UInt32 PhaseAngleSpread;
            public UInt32 Length;
            public UInt32 FirstHalf;
            public UInt32 SecondHalf;
        }
        
        public Trx50Parameters()
        {
        }

        /// <summary>
        /// Big-endian 16-bit read: the bytes 0x12 0x34 at start give 0x1234; start + 1 must lie
        /// inside buf.
        /// </summary>
        private UInt16 ToUShort(byte[] buf, int start)
        {
            UInt16 ret;
            unchecked
            {
                ret = (UInt16)(((UInt16)(buf[start + 0]) << 8) + buf[start + 1]);
            }
            return ret;
        }

        private Int16 ToShort(byte[] buf, int start)
        {
            UInt16 uRet;
            unchecked
            {
                uRet = ToUShort(buf, start);

                // For example, 0xFFFE has the top bit set: inverting gives 0x0001, adding one
                // gives 2, and -2 is returned. For 0x8000 the unchecked arithmetic wraps back to
                // -32768.
                if ((uRet & 0x8000) == 0x8000)
                {
                    // It's a negative number but expressed as a 2p-complement

                    uRet = (UInt16)~uRet;
                    uRet++;
                    return (Int16)(-(Int16)uRet);
                }
                return (Int16)uRet;
            }
        }

        private UInt32 ToUInteger(byte[] buf, int start)
        {
            uint uRet;
            unchecked
            {
                // Shifts four bytes into place, most significant first: 00 00 01 00 gives 256.
                uRet = ((uint)(buf[start + 0]) << 24)
                        + ((uint)(buf[start + 1]) << 16)
                        + ((uint)(buf[start + 2]) << 8)
                        + (uint)(buf[start + 3]);
            }
            return uRet;
        }

        private Int32 ToInteger(byte[] buf, int start)
        {
            uint uRet;
            unchecked
            {
                uRet = ToUInteger(buf, start);

                // Same two's complement steps as ToShort, on 32 bits: 0xFFFFFFFF gives -1.
                if ((uRet & 0x80000000) == 0x80000000)
                {
                    // It's a negative number but expressed as a 2p-complement

                    uRet = ~uRet;
                    uRet++;
                    return -((Int32)uRet);
                }
                return (Int32)uRet;
            }
        }

        public byte Display
        {
            get { return this.GetByteProperty(TRX_PARAM_ID.TRXPAR_DISPLAY); }
            set { this.SetByteProperty(TRX_PARAM_ID.TRXPAR_DISPLAY, value); }
        }

        public Int32[] IQOffsets
        {
            get 
            {
                byte[] buf = null;
                Int32[] strRet = new Int32[8];
                MyTransceiver.Commmands.GetParam(TRX_PARAM_ID.TRXPAR_IQOFFSET50, ref buf);

                // The reply must be exactly 32 bytes: eight signed 32-bit values read at offsets
                // 0, 4 and so on up to 28.
                if( buf.Length != 32)
                {
                    throw new Exception("GetParam(TRXPAR_IQOFFSET50) did not return 32 bytes of data (rsp.length = " + buf.Length + ")");
                }
                for (int i = 0; i <= 7; i++)
                {
                    strRet[i] = ToInteger(buf, i * 4);
                }
                return strRet;
            }
        }

        public Boolean C3Mode
        {
            get
            {
                // Any nonzero byte reads as true; the setter writes only 1 or 0.
                byte c3Mode = this.GetByteProperty(TRX_PARAM_ID.TRXPAR_C3MODE);
                if (c3Mode == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                byte c3Mode;
                if (value)
                    c3Mode = 1;
                else
                    c3Mode = 0;

                this.SetByteProperty(TRX_PARAM_ID.TRXPAR_C3MODE, c3Mode);
            }
        }

        public Boolean OldDMMode
        {
            get
            {
                byte oldDmMode = this.GetByteProperty(TRX_PARAM_ID.TRXPAR_OLDDMMODE);
                if (oldDmMode == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                byte oldDmMode;
                if (value)
                    oldDmMode = 1;
                else
                    oldDmMode = 0;

                this.SetByteProperty(TRX_PARAM_ID.TRXPAR_OLDDMMODE, oldDmMode);
            }
        }

        public UInt32 Noise
        {
            get
            {
                byte[] buf = null;
                MyTransceiver.Commmands.GetParam(TRX_PARAM_ID.TRXPAR_NOISE, ref buf);

                // Noise is a single unsigned 32-bit value, so any reply other than 4 bytes throws.
                if (buf.Length != 4)
                {
                    throw new Exception("GetParam(TRXPAR_NOISE) did not return 4 bytes of data (rsp.length = " + buf.Length + ")");
                }

                return ToUInteger(buf, 0);
            }
        }

        public byte SNRMult
        {
            get
            {
                return this.GetByteProperty(TRX_PARAM_ID.TRXPAR_SNRMULT);
            }
            set
            {
                this.SetByteProperty(TRX_PARAM_ID.TRXPAR_SNRMULT, value);
            }
        }

        /// <summary>
        /// IndexerName makes this indexer appear as SignalInfo rather than Item to other .NET
        /// languages.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("SignalInfo")]
        public SignalInfoStruct this[int channel]
        {
            get
            {
                byte[] buf = null;
                SignalInfoStruct strRet = new SignalInfoStruct();

                // Only channels 1 and 2 have a parameter id; any other channel throws before a
                // request is sent.
                if (channel == 1)
                {
                    MyTransceiver.Commmands.GetParam(TRX_PARAM_ID.TRXPAR_SIGNAL_INFO_CH1, ref buf);
                }
                else if (channel == 2)
                {
                    MyTransceiver.Commmands.GetParam(TRX_PARAM_ID.TRXPAR_SIGNAL_INFO_CH2, ref buf);
                }
                else
                {
                    throw new Exception("SignalInfo: Wrong channel, valid channels are 1 to 2 (channel=" + channel + ")");
                }

                if (buf.Length != 30)
                {
                    throw new Exception("GetParam(TRXPAR_SIGNAL_INFO_CHx) did not return 30 bytes of data (rsp.length = " + buf.Length + ")");
                }

                // Layout: byte 0 ack flag, 1 position, 2 value, 3-6 Strength, 7-10 NoiseStrength,
                // 11-14 NoSignalStrength, 15-16 I, 17-18 Q, 19-20 PhaseAngleSpread, 21 Length,
                // 22-25 FirstHalf and 26-29 SecondHalf, which fills all 30 bytes.
                if (buf[0] == 0)
                    strRet.Ack = false;
                else
                    strRet.Ack = true;
                strRet.Position = buf[1];
                strRet.Value = buf[2];
                strRet.Strength = ToUInteger(buf, 3);
                strRet.NoiseStrength = ToUInteger(buf, 7);
                strRet.NoSignalStrength = ToUInteger(buf, 11);
                strRet.I = ToShort(buf, 15);
                strRet.Q = ToShort(buf, 17);
                // The spread is unsigned, so it is decoded as such.
                strRet.PhaseAngleSpread = ToUShort(buf, 19);
                strRet.Length = buf[21];
                strRet.FirstHalf = ToUInteger(buf, 22);
                strRet.SecondHalf = ToUInteger(buf, 26);
                
                return strRet;
            }
        }
    }
}
