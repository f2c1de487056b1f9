/*
 * Exposes one BaseStation's parameters as properties. Each getter passes a buffer by ref to
 * moBaseStation.Commands.GetParameter and reads what it holds afterwards; each setter hands bytes
 * to SetParameter. BaseStation must be assigned before any property is used, since every accessor
 * goes through it. Reading SwID also sets the station's Type.
 */
using System;
using InfraStructureCmdRsp;
using InfraStructureUtility;

namespace InfraStructureComponent
{
    /// <summary>
    /// Base station parameters, each read with TD_GETPAR or written with TD_SETPAR.
    /// </summary>
    public class BaseStationParameters
    {
        private BaseStation moBaseStation;

        public BaseStation BaseStation
        {
            get { return moBaseStation; }
            set { moBaseStation = value; }
        }

        /// <summary>
        /// A new value on each call, with only protId set to 1 and every other field left at its
        /// default.
        /// </summary>
        public static PpmProtValueBS DefaultD1Protocol
        {
            get { return new PpmProtValueBS { protId = 1 }; }
        }

        public static PpmProtValueBSE32 DefaultPP16Protocol
        {
            // PP4 gets protId 4 and PP16 protId 16; AsByteBuffer places them at bytes 0 and 24 of
            // its 48-byte buffer.
            get { return new PpmProtValueBSE32 { PP4 = new PpmProtValueBS { protId = 4 }, PP16 = new PpmProtValueBS { protId = 16 } }; }
        }

        /// <summary>
        /// A reply without data reads as 0xFF, which is no state.
        /// </summary>
        public OPERSTATE_ENUM OperState
        {
            get
            {
                byte[] data = { 0xFF };
                moBaseStation.Commands.GetParameter(BS_PARAMIDENUM.BSPAR_OPERSTATE, ref data);
                return (OPERSTATE_ENUM)data[0];
            }
        }

        private string GetString(BS_PARAMIDENUM id)
        {
            // Starts empty, so if GetParameter leaves it unchanged, the string is built from zero
            // bytes.
            byte[] data = new byte[0];
            moBaseStation.Commands.GetParameter(id, ref data);
            return Utility.ByteArrayToString(data, true);
        }

        public string HwID
        {
            get { return GetString(BS_PARAMIDENUM.BSPAR_HWID); }
        }

        /// <summary>
        /// Reads like "BSE32-S20180101150"; the text before the '-' names the type, which sets
        /// BaseStation.Type.
        /// </summary>
        public string SwID
        {
            get
            {
                string swid = GetString(BS_PARAMIDENUM.BSPAR_SWID);
                eBSTYPE type;
                // For example, "BSE32-S20180101150" splits to "BSE32", which matches eBSTYPE.BSE32
                // ignoring case; a prefix that matches no name gives UNKNOWN.
                moBaseStation.Type = Enum.TryParse(swid.Split('-')[0], true, out type) ? type : eBSTYPE.UNKNOWN;
                return swid;
            }
        }

        public string Hostname
        {
            get { return GetString(BS_PARAMIDENUM.BSPAR_HOSTNAME); }
            // ASCII encoding writes '?' for any character above 127.
            set { moBaseStation.Commands.SetParameter(BS_PARAMIDENUM.BSPAR_HOSTNAME, System.Text.Encoding.ASCII.GetBytes(value)); }
        }

        /// <summary>
        /// Writing resets the base station.
        /// </summary>
        public byte TrxdReset
        {
            set { moBaseStation.Commands.SetParameter(BS_PARAMIDENUM.BSPAR_TRXDRESET, value); }
        }

        public PpmProtValueBS PpmProt
        {
            set { moBaseStation.Commands.SetParameter(BS_PARAMIDENUM.BSPAR_PPMPROT, value.AsByteBuffer); }
        }

        public PpmProtValueBSE32 PpmProtBsE32
        {
            set { moBaseStation.Commands.SetParameter(BS_PARAMIDENUM.BSPAR_PPMPROTBSE32, value.AsByteBuffer); }
        }
    }
}
