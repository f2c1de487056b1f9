/*
 * Holds the settings for a base station memory fill command. It serializes them as the command
 * byte, a memory type byte, the start and end addresses as two bytes each with the high byte
 * first, and one fill byte.
 */
using Microsoft.VisualBasic;

namespace InfraStructureCmdRsp
{
    internal class BSFillMem : BSCommand
    {
        public BSFillMem()
        {
        }

        public override BS_COMMANDS Command
        {
            get { return BS_COMMANDS.TD_FILLMEM; }
        }

        public override CommPackets.BSRequestFrame AsBSRequestFrame
        {
            get
            {
                var request = new CommPackets.BSRequestFrame();
                request.Command = (byte)Command;
                request.AddDataByte((byte)meMemType);
                // Only bits 8 to 15 and then 0 to 7 are sent. Example: StartAddress 0x12345
                // becomes 0x23 then 0x45, and the higher bits are dropped.
                request.AddDataByte((byte)((mlStartAddress & 0xFF00L) / 256L));
                request.AddDataByte((byte)(mlStartAddress & 0xFFL));
                request.AddDataByte((byte)((mlEndAddress & 0xFF00L) / 256L));
                request.AddDataByte((byte)(mlEndAddress & 0xFFL));
                // FillData is a long, but only its low 8 bits go into the frame.
                request.AddDataByte((byte)mlFillData);
                return request;
            }
        }

        private long mlStartAddress;
        public long StartAddress
        {
            get
            {
                return mlStartAddress;
            }
            set
            {
                mlStartAddress = value;
            }
        }

        private long mlEndAddress;
        public long EndAddress
        {
            get
            {
                return mlEndAddress;
            }
            set
            {
                mlEndAddress = value;
            }
        }

        private long mlFillData;
        public long FillData
        {
            get
            {
                return mlFillData;
            }
            set
            {
                mlFillData = value;
            }
        }

        private BS_MEMTYPE meMemType;
        public BS_MEMTYPE MemType
        {
            get
            {
                return meMemType;
            }
            set
            {
                meMemType = value;
            }
        }
    }
}
