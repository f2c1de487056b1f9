using Microsoft.VisualBasic;

namespace InfraStructureCmdRsp
{
    /// <summary>
    /// The frame is the command, the transceiver address (0xFF for all), the parameter id, then
    /// the value bytes.
    /// </summary>
    public class BSSetTrxPar : BSCommand
    {
        public TRX_PARAM_ID TrxParamId { get; set; }
        public byte[] ParamData { get; set; }
        public byte TrxAddress { get; set; }

        public override BS_COMMANDS Command
        {
            get { return BS_COMMANDS.TD_SETTRXPAR; }
        }

        public override CommPackets.BSRequestFrame AsBSRequestFrame
        {
            get
            {
                var request = new CommPackets.BSRequestFrame();
                request.Command = (byte)Command;
                request.AddDataByte(TrxAddress);
                request.AddDataByte((byte)TrxParamId);
                foreach (byte b in ParamData)
                    request.AddDataByte(b);
                return request;
            }
        }
    }
}
