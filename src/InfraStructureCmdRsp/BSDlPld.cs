/*
 * Declares a base station command object whose command code is TD_DLPLD, so it can be passed
 * wherever a BSCommand is expected.
 */
using Microsoft.VisualBasic;

namespace InfraStructureCmdRsp
{
    internal class BSDlPld : BSCommand
    {
        public BSDlPld()
        {
        }

        public override CommPackets.BSRequestFrame AsBSRequestFrame
        {
            get
            {
                return null;
            }
        }

        public override BS_COMMANDS Command
        {
            get { return BS_COMMANDS.TD_DLPLD; }
        }
    }
}
