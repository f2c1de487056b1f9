/*
 * Parses a response frame whose data always starts at the base class's DATA_INDEX, with the length
 * byte just before it and the checksum byte right after the data. FromByteArray returns false for
 * a buffer too short to hold the data and checksum that the length byte announces; otherwise it
 * returns the checksum check.
 */
namespace CommPackets
{
    class TRXResponseFrame : TRXFrame
    {
        #region Constructors
        public TRXResponseFrame() : base()
        {
        }
        #endregion
        #region Protected Properties
        protected override int DataIndex
        {
            get
            {
                return DATA_INDEX;
            }
        }
        #endregion

        #region Methods
        public override bool FromByteArray(byte[] byteArray)
        {
            if (byteArray.Length < DataIndex + 1)
                return false;

            Header = byteArray[HEADER_INDEX];
            Length = byteArray[DataIndex - 1];

            if (byteArray.Length < DataIndex + Length + SIZE_OF_CHK)
                return false;

            for (int i = 0; i <= Length; ++i)
            {
                mbFrameBuffer[DataIndex + i] = byteArray[DataIndex + i];
            }

            mbFrameBuffer[DataIndex + Length] = byteArray[DataIndex + Length];

            return VerifyChecksum();
        }
        #endregion
    }
}
