/*
 * Holds a request frame as a header byte, an optional address byte, a length byte, the data and a
 * checksum byte, with header bit 0x02 marking a broadcast frame that carries no address. DataIndex
 * reads that bit, so every buffer position after the header moves by one when the bit changes. For
 * that reason the Broadcast setter shifts the stored bytes before it flips the bit.
 */
using System;

namespace CommPackets
{
    public class TRXRequestFrame : TRXFrame
    {
        #region Private Constants
        /// <summary>
        /// Addressed layout: address at 1, length at 2, data from 3; broadcast layout: length at 1,
        /// data from 2.
        /// </summary>
        private const int ADDRESS_INDEX = 1;
        private const int BROADCAST_DATA_INDEX = ADDRESS_INDEX + 1;
        private const int ADRESSED_DATA_INDEX = BROADCAST_DATA_INDEX + 1;
        #endregion

        #region Constructors
        public TRXRequestFrame() : base()
        {
        }
        #endregion

        #region Public Properties
        public bool Broadcast
        {
            get
            {
                return (mbFrameBuffer[HEADER_INDEX] & 0x02) == 0x02;
            }
            set
            {
                if (value != Broadcast)
                {
                    if (value)
                    {   // Shift the Frame contents down by one byte
                        // DataIndex still reflects the old addressed layout here, so the copy
                        // starts at the address byte and runs through the checksum byte; the end
                        // is taken once, because the copy overwrites the length byte.
                        for (int i = ADDRESS_INDEX, last = DataIndex + Length; i < last; ++i)
                            mbFrameBuffer[i] = mbFrameBuffer[i + 1];
                    }
                    else
                    {   // Add the Address Byte to the Frame AND initialize it
                        // DataIndex still gives the broadcast layout here, and copying from the
                        // top down keeps unread bytes intact; with Length 2, bytes 1 to 4 move to
                        // 2 to 5, freeing position 1 for the address.
                        for (int i = DataIndex + Length; i >= DataIndex - 1; --i)
                            mbFrameBuffer[i + 1] = mbFrameBuffer[i];
                        mbFrameBuffer[ADDRESS_INDEX] = 0x00;
                    }
                }

                // The bit changes only after the shift, because both shifts rely on DataIndex
                // giving the old layout.
                if (value)
                    mbFrameBuffer[HEADER_INDEX] |= 0x02;
                else
                    mbFrameBuffer[HEADER_INDEX] &= unchecked((byte)~0x02);
            }
        }
        public byte Address
        {
            get { return mbFrameBuffer[ADDRESS_INDEX]; }
            set { mbFrameBuffer[ADDRESS_INDEX] = value; }
        }
        #endregion

        #region Protected Properties
        protected override int DataIndex
        {
            get
            {
                if (Broadcast)
                {
                    return BROADCAST_DATA_INDEX;
                }
                else
                {
                    return ADRESSED_DATA_INDEX;
                }
            }
        }
        #endregion

        #region Methods
        public void AddDataByte(byte value)
        {
            // Writes at the slot just past the current data, which is where the checksum byte
            // sits, then grows Length by one.
            mbFrameBuffer[DataIndex + Length] = value;
            ++Length;
        }
        public override bool FromByteArray(byte[] byteArray)
        {
            if (byteArray.Length < ADRESSED_DATA_INDEX)
                return false;

            Header = byteArray[HEADER_INDEX];

            if (!Broadcast)
                Address = byteArray[ADDRESS_INDEX];

            // The header just stored decides DataIndex, so this reads the length from position 1
            // for broadcast or 2 for addressed frames.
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
