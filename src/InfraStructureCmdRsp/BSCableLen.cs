/*
 * Defines the TD_CABLELEN command, whose request frame holds the command byte followed by a single
 * data byte with the TRX address.
 */
using CommPackets;

namespace InfraStructureCmdRsp
{
    class BSCableLen : BSCommand
    {
        #region Private Members
        private long mlNofBytesToWrite;
        private long mlTrxAddress;
        #endregion

        public BSCableLen() : base() { }
        #region Public Properties
        public override BS_COMMANDS Command
        {
            get
            {
                return BS_COMMANDS.TD_CABLELEN;
            }
        }

        public override BSRequestFrame AsBSRequestFrame
        {
            get
            {
                BSRequestFrame RequestFrame = new BSRequestFrame();
                RequestFrame.Command = (byte)Command;
                // The checked cast throws OverflowException for an address outside 0 to 255, for
                // example 300, instead of sending only its low byte.
                RequestFrame.AddDataByte(checked((byte)mlTrxAddress));
                return RequestFrame;
            }
        }
        public long TrxAddress
        {
            get
            {
                return mlTrxAddress;
            }
            set
            {
                mlTrxAddress = value;
            }
        }
        #endregion
    }
}
