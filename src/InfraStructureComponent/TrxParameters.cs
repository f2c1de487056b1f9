using InfraStructureCmdRsp;
using InfraStructureUtility;

namespace InfraStructureComponent
{
    /// <summary>
    /// Parameter accessors shared by all transceivers, and those of the TRX40. Each get or set is
    /// one GetParam or SetParam round trip through MyTransceiver.
    /// </summary>
    public class TrxParameters
    {
        public enum eTRX_CNFG
        {
            CNFG_CONTINUOUS_TONE_TX
        }

        public Transceiver MyTransceiver { get; set; }

        public static PpmProtValueTRX DefaultD1Protocol
        {
            get { return new PpmProtValueTRX { protId = 1 }; }
        }

        private byte[] GetBytes(TRX_PARAM_ID id)
        {
            byte[] buf = null;
            MyTransceiver.Commmands.GetParam(id, ref buf);
            return buf;
        }

        protected byte GetByteProperty(TRX_PARAM_ID id)
        {
            return GetBytes(id)[0];
        }

        protected void SetByteProperty(TRX_PARAM_ID id, byte value)
        {
            MyTransceiver.Commmands.SetParam(id, new byte[] { value });
        }

        /// <summary>
        /// The reply bytes as one big-endian number, whatever their count.
        /// </summary>
        private int GetIntProperty(TRX_PARAM_ID id)
        {
            int value = 0;
            foreach (byte b in GetBytes(id))
                value = value * 256 + b;
            return value;
        }

        public string HwID
        {
            get { return Utility.ByteArrayToString(GetBytes(TRX_PARAM_ID.TRXPAR_HWID), true); }
        }

        public string SwID
        {
            get { return Utility.ByteArrayToString(GetBytes(TRX_PARAM_ID.TRXPAR_SWID), true); }
        }

        /// <summary>
        /// The type text of the transceiver: the scan has already chosen its class from this HWID
        /// and the type byte.
        /// </summary>
        public string this[string hwid]
        {
            get
            {
                if (MyTransceiver is Transceiver50)
                    return "TRX50";
                if (MyTransceiver is Transceiver45)
                    return "TRX45";
                return "TRX40";
            }
        }

        public byte HwStatus
        {
            get { return GetByteProperty(TRX_PARAM_ID.TRXPAR_HWSTATUS); }
        }

        public byte Status
        {
            get { return GetByteProperty(TRX_PARAM_ID.TRXPAR_STATUS); }
        }

        public byte LedChain
        {
            get { return GetByteProperty(TRX_PARAM_ID.TRXPAR_LEDCHAIN); }
        }

        public int Delay
        {
            get { return GetIntProperty(TRX_PARAM_ID.TRXPAR_DELAY); }
        }

        public int Thresh
        {
            get { return GetIntProperty(TRX_PARAM_ID.TRXPAR_THRESH); }
        }

        public int TrshMult
        {
            get { return GetIntProperty(TRX_PARAM_ID.TRXPAR_TRSHMULT); }
        }

        public int IqOffset
        {
            get { return GetIntProperty(TRX_PARAM_ID.TRXPAR_IQOFFSET); }
        }

        public byte Leds
        {
            set { SetByteProperty(TRX_PARAM_ID.TRXPAR_LEDS, value); }
        }
    }
}
