using Microsoft.VisualBasic;

namespace InfraStructureCmdRsp
{
    /// <summary>
    /// Local transceiver command: the command, the transceiver address (0xFF when broadcast), the
    /// TRX command code, then the TRX frame's data bytes without its checksum.
    /// </summary>
    internal class BSTrxLocCmd : BSCommand
    {
        public TRXCommand LocalTRXCommand { get; set; }

        public override BS_COMMANDS Command
        {
            get { return BS_COMMANDS.TD_TRXLOCCMD; }
        }

        public override CommPackets.BSRequestFrame AsBSRequestFrame
        {
            get
            {
                var request = new CommPackets.BSRequestFrame();
                request.Command = (byte)Command;
                request.AddDataByte(LocalTRXCommand.Broadcast ? (byte)0xFF : LocalTRXCommand.Address);
                AddTrxFrame(request);
                return request;
            }
        }

        protected void AddTrxFrame(CommPackets.BSRequestFrame request)
        {
            CommPackets.TRXRequestFrame trxFrame = LocalTRXCommand.AsTRXRequestFrame;
            request.AddDataByte(trxFrame.Command);
            for (int i = 0; i < trxFrame.Length; i++)
                request.AddDataByte(trxFrame[i]);
        }
    }

    /// <summary>
    /// As BSTrxLocCmd, for a transceiver on a given base station port: the command, the port, the
    /// transceiver address, then the TRX command code and data bytes.
    /// </summary>
    internal class BSTrxLocCmd2 : BSTrxLocCmd
    {
        public byte TRXAddress { get; set; }
        public byte BSPortNumber { get; set; }

        public override BS_COMMANDS Command
        {
            get { return BS_COMMANDS.TD_TRXLOCCMD2; }
        }

        public override CommPackets.BSRequestFrame AsBSRequestFrame
        {
            get
            {
                var request = new CommPackets.BSRequestFrame();
                request.Command = (byte)Command;
                request.AddDataByte(BSPortNumber);
                request.AddDataByte(TRXAddress);
                AddTrxFrame(request);
                return request;
            }
        }
    }
}
