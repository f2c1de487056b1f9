/*
 * Serializes a base station get-parameter request as the command byte followed by the parameter id
 * as one byte; BSCommands.GetParameter sets ParamId, sends the request and reads the reply.
 */
using Microsoft.VisualBasic;

namespace InfraStructureCmdRsp
{
    internal class BSGetPar : BSCommand
    {
        public BSGetPar()
        {
        }

        public override BS_COMMANDS Command
        {
            get { return BS_COMMANDS.TD_GETPAR; }
        }

        public override CommPackets.BSRequestFrame AsBSRequestFrame
        {
            get
            {
                var request = new CommPackets.BSRequestFrame();
                request.Command = (byte)Command;
                request.AddDataByte((byte)mlParamId);
                return request;
            }
        }

        private BS_PARAMIDENUM mlParamId;
        public BS_PARAMIDENUM ParamId
        {
            get
            {
                return mlParamId;
            }
            set
            {
                mlParamId = value;
            }
        }
    }
}
