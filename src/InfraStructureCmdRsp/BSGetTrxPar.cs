/*
 * Serializes a request for a TRX parameter as the command byte, then the TRX address, then the
 * parameter id cast to one byte.
 */
using Microsoft.VisualBasic;

namespace InfraStructureCmdRsp
{
    internal class BSGetTrxPar : BSCommand
    {
        public BSGetTrxPar()
        {
        }

        public override BS_COMMANDS Command
        {
            get { return BS_COMMANDS.TD_GETTRXPAR; }
        }

        public override CommPackets.BSRequestFrame AsBSRequestFrame
        {
            get
            {
                var request = new CommPackets.BSRequestFrame();
                request.Command = (byte)Command;
                // The address always goes before the parameter id, whatever order the properties
                // were set in.
                request.AddDataByte(mbTrxAddress);
                request.AddDataByte((byte)mlTrxParamId);
                return request;
            }
        }

        private TRX_PARAM_ID mlTrxParamId;
        public TRX_PARAM_ID TrxParamId
        {
            get
            {
                return mlTrxParamId;
            }
            set
            {
                mlTrxParamId = value;
            }
        }

        private byte mbTrxAddress;
        public byte TrxAddress
        {
            get
            {
                return mbTrxAddress;
            }
            set
            {
                mbTrxAddress = value;
            }
        }
    }
}
