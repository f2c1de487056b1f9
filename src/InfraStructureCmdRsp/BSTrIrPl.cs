using Microsoft.VisualBasic;

namespace InfraStructureCmdRsp
{
    /// <summary>
    /// Transmit an IR payload. The frame is the command, the tag (send mode plus protocol), then
    /// the payload bytes.
    /// </summary>
    internal class BSTrIrPl : BSCommand
    {
        public SEND_MODE TagId { get; set; }
        public byte[] PlData { get; set; }

        public override BS_COMMANDS Command
        {
            get { return BS_COMMANDS.TD_TRIRPL; }
        }

        public override CommPackets.BSRequestFrame AsBSRequestFrame
        {
            get
            {
                var request = new CommPackets.BSRequestFrame();
                request.Command = (byte)Command;
                request.AddDataByte((byte)TagId);
                foreach (byte b in PlData)
                    request.AddDataByte(b);
                return request;
            }
        }
    }
}
