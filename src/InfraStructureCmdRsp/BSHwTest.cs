/*
 * Serializes a base station hardware test request as the command byte, the test number and, only
 * when it is nonzero, one parameter byte. The constructors set both values, and the properties can
 * change them before serialization.
 */
using Microsoft.VisualBasic;

namespace InfraStructureCmdRsp
{
    internal class BSHwTest : BSCommand
    {
        private long mlNofBytesToWrite;
        private byte mbTestNumber;
        private byte mbTestParameter;

        public byte TestNumber
        {
            get
            {
                return mbTestNumber;
            }
            set
            {
                mbTestNumber = value;
            }
        }

        public byte TestParameter
        {
            get
            {
                return mbTestParameter;
            }
            set
            {
                mbTestParameter = value;
            }
        }

        public override BS_COMMANDS Command
        {
            get { return BS_COMMANDS.TD_HWTEST; }
        }

        public override CommPackets.BSRequestFrame AsBSRequestFrame
        {
            get
            {
                var request = new CommPackets.BSRequestFrame();
                request.Command = (byte)Command;
                request.AddDataByte(TestNumber);
                // A parameter of 0 is not sent, so its frame cannot be told apart from the
                // one-argument constructor's.
                if (mbTestParameter != 0)
                    request.AddDataByte(TestParameter);
                return request;
            }
        }

        public BSHwTest(byte number, byte param)
        {
            mbTestNumber = number;
            mbTestParameter = param;
        }

        public BSHwTest(byte number)
        {
            mbTestNumber = number;
            mbTestParameter = 0;
        }
    }
}
