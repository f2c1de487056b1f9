/*
 * Exposes transceiver parameters as typed properties, each of which reads or writes one parameter
 * id through the owning transceiver's GetParam and SetParam. Multi-byte values are laid out most
 * significant byte first: 16-bit integers take two bytes, and the structured values map their
 * fields to consecutive bytes. Every get is a round trip to the device, so reading a property
 * twice sends two requests. The getters that decode bytes here index the reply without checking
 * its length, so a shorter reply than expected throws IndexOutOfRangeException.
 */
using System;
using InfraStructureCmdRsp;
using InfraStructureUtility;
using Microsoft.VisualBasic;

namespace InfraStructureComponent
{
    class Trx45Parameters : TrxParameters
    {
        public Trx45Parameters()
        {
        }

        /// <summary>
        /// Four raw bytes map to val1 through val4 in order, in both directions.
        /// </summary>
        public DdsValue DdsVal
        {
            get
            {
                byte[] buf = null;
                DdsValue strRet;
                MyTransceiver.Commmands.GetParam(TRX_PARAM_ID.TRXPAR_DDSVAL, ref buf);
                strRet.val1 = buf[0];
                strRet.val2 = buf[1];
                strRet.val3 = buf[2];
                strRet.val4 = buf[3];
                return strRet;
            }
            set
            {
                byte[] buf = new byte[4];
                buf[0] = value.val1;
                buf[1] = value.val2;
                buf[2] = value.val3;
                buf[3] = value.val4;
                MyTransceiver.Commmands.SetParam(TRX_PARAM_ID.TRXPAR_DDSVAL, buf);
            }
        }

        public PwmValue PwmVal
        {
            get
            {
                byte[] buf = null;
                PwmValue strRet;
                MyTransceiver.Commmands.GetParam(TRX_PARAM_ID.TRXPAR_PWMVAL, ref buf);
                strRet.val1 = buf[0];
                strRet.val2 = buf[1];
                return strRet;
            }
            set
            {
                byte[] buf = new byte[2];
                buf[0] = value.val1;
                buf[1] = value.val2;
                MyTransceiver.Commmands.SetParam(TRX_PARAM_ID.TRXPAR_PWMVAL, buf);
            }
        }

        /// <summary>
        /// Read and written as a 16-bit value through TRXPAR_DEBUG; Sensitivity uses the same id,
        /// so setting one changes what the other reads.
        /// </summary>
        public int GoodCountLevel
        {
            get
            {
                byte[] Buf = null;
                int intVal;
                MyTransceiver.Commmands.GetParam(TRX_PARAM_ID.TRXPAR_DEBUG, ref Buf);
                // Big-endian decode: the bytes 0x01 0x2C give 1 * 256 + 44 = 300.
                intVal = Buf[0] * 256;
                intVal = intVal + Buf[1];
                return intVal;
            }
            set
            {
                byte[] Buf = new byte[2];
                // Only the low 16 bits are sent: 300 becomes 0x01 0x2C, while 70000 is sent as
                // 0x11 0x70 and reads back as 4464.
                Buf[0] = (byte)((value >> 8) & 0xFF);
                Buf[1] = (byte)((value) & 0xFF);
                MyTransceiver.Commmands.SetParam(TRX_PARAM_ID.TRXPAR_DEBUG, Buf);
            }
        }

        public byte IrDutyVal
        {
            get { return this.GetByteProperty(TRX_PARAM_ID.TRXPAR_IRDUTYVAL); }
            set { this.SetByteProperty(TRX_PARAM_ID.TRXPAR_IRDUTYVAL, value); }
        }

        public byte PldVersion
        {
            get { return this.GetByteProperty(TRX_PARAM_ID.TRXPAR_PLDVERSION); }
        }

        public int DcOffset
        {
            get
            {
                byte[] Buf = null;
                int intVal;
                MyTransceiver.Commmands.GetParam(TRX_PARAM_ID.TRXPAR_DCOFFSET, ref Buf);
                intVal = Buf[0] * 256;
                intVal = intVal + Buf[1];
                return intVal;
            }
            set
            {
                byte[] Buf = new byte[2];
                Buf[0] = (byte)((value >> 8) & 0xFF);
                Buf[1] = (byte)((value) & 0xFF);
                MyTransceiver.Commmands.SetParam(TRX_PARAM_ID.TRXPAR_DCOFFSET, Buf);
            }
        }

        public RxDataValue RxData
        {
            get
            {
                byte[] Buf = null;
                RxDataValue RxData;
                MyTransceiver.Commmands.GetParam(TRX_PARAM_ID.TRXPAR_RXDATA, ref Buf);
                // Bytes 0-1 form u16PreRxIntgr and bytes 2-3 u16FeedBackRxIntgr, each big-endian.
                RxData.u16PreRxIntgr = Buf[0] * 256;
                RxData.u16PreRxIntgr = RxData.u16PreRxIntgr + Buf[1];
                RxData.u16FeedBackRxIntgr = Buf[2] * 256;
                RxData.u16FeedBackRxIntgr = RxData.u16FeedBackRxIntgr + Buf[3];
                return RxData;
            }
        }

        public NdLevValue NdLev
        {
            get
            {
                byte[] Buf = null;
                NdLevValue NdLev;
                MyTransceiver.Commmands.GetParam(TRX_PARAM_ID.TRXPAR_NDLEV, ref Buf);
                // Six bytes hold three big-endian 16-bit values in the order noiseConstant,
                // largestNoise, preFbRxLevAverage; the setter writes them back in the same order.
                NdLev.noiseConstant = Buf[0] * 256;
                NdLev.noiseConstant = NdLev.noiseConstant + Buf[1];
                NdLev.largestNoise = Buf[2] * 256;
                NdLev.largestNoise = NdLev.largestNoise + Buf[3];
                NdLev.preFbRxLevAverage = Buf[4] * 256;
                NdLev.preFbRxLevAverage = NdLev.preFbRxLevAverage + Buf[5];
                return NdLev;
            }
            set
            {
                byte[] Buf = new byte[6];
                Buf[0] = (byte)((value.noiseConstant >> 8) & 0xFF);
                Buf[1] = (byte)((value.noiseConstant) & 0xFF);
                Buf[2] = (byte)((value.largestNoise >> 8) & 0xFF);
                Buf[3] = (byte)((value.largestNoise) & 0xFF);
                Buf[4] = (byte)((value.preFbRxLevAverage >> 8) & 0xFF);
                Buf[5] = (byte)((value.preFbRxLevAverage) & 0xFF);
                MyTransceiver.Commmands.SetParam(TRX_PARAM_ID.TRXPAR_NDLEV, Buf);
            }
        }

        /// <summary>
        /// Coeff, CoeffAsString and CoeffAsU64 all use the same eight-byte TRXPAR_IRRXCOEFF
        /// parameter; K is byte 0 and R is byte 7.
        /// </summary>
        public CoeffValue Coeff
        {
            get
            {
                byte[] buf = null;
                CoeffValue strRet;
                MyTransceiver.Commmands.GetParam(TRX_PARAM_ID.TRXPAR_IRRXCOEFF, ref buf);
                strRet.K = buf[0];
                strRet.L = buf[1];
                strRet.M = buf[2];
                strRet.N = buf[3];
                strRet.O = buf[4];
                strRet.P = buf[5];
                strRet.Q = buf[6];
                strRet.R = buf[7];
                return strRet;
            }
            set
            {
                byte[] Buf = new byte[8];
                Buf[0] = value.K;
                Buf[1] = value.L;
                Buf[2] = value.M;
                Buf[3] = value.N;
                Buf[4] = value.O;
                Buf[5] = value.P;
                Buf[6] = value.Q;
                Buf[7] = value.R;
                MyTransceiver.Commmands.SetParam(TRX_PARAM_ID.TRXPAR_IRRXCOEFF, Buf);
            }
        }

        // setting as string = result as string
        public string CoeffAsString
        {
            get
            {
                byte[] buf = null;

                MyTransceiver.Commmands.GetParam(TRX_PARAM_ID.TRXPAR_IRRXCOEFF, ref buf);
                return Utility.ToHexString(ref buf);
            }
        }

        // setting as u64 = result as u64
        public ulong CoeffAsU64
        {
            get
            {
                byte[] buf = null;
                UInt64 ull = 0;
                MyTransceiver.Commmands.GetParam(TRX_PARAM_ID.TRXPAR_IRRXCOEFF, ref buf);
                // Byte 0 is the most significant, so eight bytes ending in 0x01 0x02 with zeros
                // before give 258. 256 to the power 7 is 2^56, which a double holds exactly, so
                // the cast to ulong loses nothing.
                for (int i = 0; i <= 7; i++)
                {
                    ull = ull + buf[i] * (ulong)Math.Pow(256, 7 - i);
                }
                return ull;
            }
            set
            {
                byte[] buf = new byte[8];

                for (int i = 0; i <= 7; i++)
                {
                    // Shifting right by (7 - i) * 8 and casting to byte keeps one byte, so buf[0]
                    // gets the top byte and buf[7] the lowest, matching the getter.
                    UInt64 l = value >> ((7 - i) * 8);
                    buf[i] = (byte)l;
                }
                MyTransceiver.Commmands.SetParam(TRX_PARAM_ID.TRXPAR_IRRXCOEFF, buf);
            }
        }

        public byte CorrectionTableOn
        {
            get { return this.GetByteProperty(TRX_PARAM_ID.TRXPAR_CORRECTIONTABLEON); }
        }

        public int HalfWayToRail
        {
            get
            {
                byte[] Buf = null;
                int intVal;
                MyTransceiver.Commmands.GetParam(TRX_PARAM_ID.TRXPAR_HALFWAYTORAIL, ref Buf);
                intVal = Buf[0] * 256;
                intVal = intVal + Buf[1];
                return intVal;
            }
        }

        public int Sensitivity
        {
            get
            {
                byte[] Buf = null;
                int intVal;
                MyTransceiver.Commmands.GetParam(TRX_PARAM_ID.TRXPAR_DEBUG, ref Buf);
                intVal = Buf[0] * 256;
                intVal = intVal + Buf[1];
                return intVal;
            }
            set
            {
                byte[] Buf = new byte[2];
                Buf[0] = (byte)((value >> 8) & 0xFF);
                Buf[1] = (byte)((value) & 0xFF);
                MyTransceiver.Commmands.SetParam(TRX_PARAM_ID.TRXPAR_DEBUG, Buf);
            }
        }

        public int AverageNoise
        {
            get
            {
                byte[] Buf = null;
                int intVal;
                MyTransceiver.Commmands.GetParam(TRX_PARAM_ID.TRXPAR_AVERAGENOISE, ref Buf);
                intVal = Buf[0] * 256;
                intVal = intVal + Buf[1];
                return intVal;
            }
        }

        public int NoiseDetectThreshold
        {
            get
            {
                byte[] Buf = null;
                int intVal;
                MyTransceiver.Commmands.GetParam(TRX_PARAM_ID.TRXPAR_NDT, ref Buf);
                intVal = Buf[0] * 256;
                intVal = intVal + Buf[1];
                return intVal;
            }
        }

        public string HwRevision
        {
            get
            {
                byte[] Buf = null;

                MyTransceiver.Commmands.GetParam(TRX_PARAM_ID.TRXPAR_HWREV, ref Buf);
                return Utility.ByteArrayToString(Buf, true);
            }

            set
            {
                byte[] Buf = new byte[16];
                // One character code per byte goes into a 16-byte buffer. A value longer than 16
                // characters throws IndexOutOfRangeException, and a character code that does not
                // fit in a byte throws OverflowException from the checked cast.
                for (int i = 1; i <= Microsoft.VisualBasic.Strings.Len(value); i++)
                {
                    checked { Buf[i - 1] = (byte)(Microsoft.VisualBasic.Strings.Asc(Strings.Mid(value, i, 1))); }
                }
                // Positions after the text stay zero, so "AB" is sent as A, B and fourteen zero
                // bytes.
                if (Microsoft.VisualBasic.Strings.Len(value) < 16)
                {
                    for (int i = (Microsoft.VisualBasic.Strings.Len(value) + 1); i <= 16; i++)
                    {
                        Buf[i - 1] = 0;
                    }
                }
                MyTransceiver.Commmands.SetParam(TRX_PARAM_ID.TRXPAR_HWREV, Buf);
            }
        }

        public byte Display
        {
            get { return this.GetByteProperty(TRX_PARAM_ID.TRXPAR_DISPLAY); }
            set { this.SetByteProperty(TRX_PARAM_ID.TRXPAR_DISPLAY, value); }
        }
    }
}
