/*
 * Serializes a base station go command as the command byte followed by a 16-bit execution address,
 * high byte first.
 */
using Microsoft.VisualBasic;

namespace InfraStructureCmdRsp
{
    internal class BSGo : BSCommand
    {
        public BSGo()
        {
        }

        public override BS_COMMANDS Command
        {
            get { return BS_COMMANDS.TD_GO; }
        }

        public override CommPackets.BSRequestFrame AsBSRequestFrame
        {
            get
            {
                var request = new CommPackets.BSRequestFrame();
                request.Command = (byte)Command;
                // Example: 0x1A2B3 sends 0xA2 then 0xB3, and bits above 15 are dropped.
                request.AddDataByte((byte)((mlExecutionAddress & 0xFF00L) / 256L));
                request.AddDataByte((byte)(mlExecutionAddress & 0xFFL));
                return request;
            }
        }

        private long mlExecutionAddress;
        public long ExecutionAddress
        {
            get
            {
                return mlExecutionAddress;
            }
            set
            {
                mlExecutionAddress = value;
            }
        }
    }
}
