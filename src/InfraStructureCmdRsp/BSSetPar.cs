using Microsoft.VisualBasic;

namespace InfraStructureCmdRsp
{
    /// <summary>
    /// The frame is the command, the parameter id, then the value bytes.
    /// </summary>
    internal class BSSetPar : BSCommand
    {
        public BS_PARAMIDENUM ParamId { get; set; }
        public byte[] DataBytes { get; set; }

        public override BS_COMMANDS Command
        {
            get { return BS_COMMANDS.TD_SETPAR; }
        }

        public override CommPackets.BSRequestFrame AsBSRequestFrame
        {
            get
            {
                var request = new CommPackets.BSRequestFrame();
                request.Command = (byte)Command;
                request.AddDataByte((byte)ParamId);
                foreach (byte b in DataBytes)
                    request.AddDataByte(b);
                return request;
            }
        }
    }
}
