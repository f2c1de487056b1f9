using System.Collections;

namespace InfraStructureCmdRsp
{
    /// <summary>
    /// Transmit mask for 128 ports: the same mask and 16-byte frame as BSIrRxMask, sent as
    /// TD_IRTXMASK. A cleared bit selects the port.
    /// </summary>
    public class BSIrTxMask : BSCommand
    {
        private BSIrRxMask moMask = new BSIrRxMask();

        public override BS_COMMANDS Command
        {
            get { return BS_COMMANDS.TD_IRTXMASK; }
        }

        public override CommPackets.BSRequestFrame AsBSRequestFrame
        {
            get
            {
                var request = moMask.AsBSRequestFrame;
                request.Command = (byte)Command;
                return request;
            }
        }

        public bool this[int port]
        {
            get { return moMask[port]; }
            set { moMask[port] = value; }
        }

        public BitArray Enable
        {
            get { return moMask.Enable; }
            set { moMask.Enable = value; }
        }
    }

    /// <summary>
    /// The transmit mask of IS2 stations, sent as TD_IRTXIS2MASK.
    /// </summary>
    internal class BSIrTxIS2Mask : BSIrTxMask
    {
        public override BS_COMMANDS Command
        {
            get { return BS_COMMANDS.TD_IRTXIS2MASK; }
        }
    }
}
