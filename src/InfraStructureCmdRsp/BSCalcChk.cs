/*
 * Defines the TD_CALCCHK command, whose request frame holds the command byte and then four data
 * bytes: start address and end address, each high byte first.
 */
using CommPackets;

namespace InfraStructureCmdRsp
{
    class BSCalcChk : BSCommand
    {
        #region Private Members
        private long mlStartAddress;
        private long mlEndAddress;
        #endregion

        public BSCalcChk() : base(){}
        #region Public Properties
        public override BS_COMMANDS Command
        {
            get
            {
                return BS_COMMANDS.TD_CALCCHK;
            }
        }

        public override BSRequestFrame AsBSRequestFrame
        {
            get
            {
                BSRequestFrame RequestFrame = new BSRequestFrame();
                RequestFrame.Command = (byte)Command;
                // Only the low 16 bits of each address are sent, as (value & 0xFF00) / 256 then
                // value & 0xFF; for example 0x12345 gives 0x23 then 0x45, so bits above 16 are not
                // sent.
                RequestFrame.AddDataByte((byte)((mlStartAddress & 0xFF00L) / 256L));
                RequestFrame.AddDataByte((byte)(mlStartAddress & 0xFFL));
                RequestFrame.AddDataByte((byte)((mlEndAddress & 0xFF00L) / 256L));
                RequestFrame.AddDataByte((byte)(mlEndAddress & 0xFFL));

                return RequestFrame;
            }
        }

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
        #endregion
    }
}
