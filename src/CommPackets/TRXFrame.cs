/*
 * Gives subclasses a shared frame layout in a 256-byte buffer: a header byte whose upper six bits
 * are the command, a length byte just before the data, the data, and a one-byte checksum right
 * after it. Each subclass fixes DataIndex and parses input in FromByteArray; the indexer, Length,
 * Checksum and AsByteBuffer all count from DataIndex. The checksum has to be written with
 * AddChecksum once the data and Length are final.
 */
using System;
using System.Linq;
using System.Collections;

namespace CommPackets
{
    public abstract class TRXFrame
    {
        protected byte[] mbFrameBuffer;

        protected const int HEADER_INDEX = 0;
        // Data of a frame without an address byte starts after the header and the length byte.
        protected const int DATA_INDEX = 2;
        protected const int SIZE_OF_CHK = 1;
        /// <summary>
        /// Subclasses return where the data begins; Length is read from the byte just before it.
        /// </summary>
        protected abstract int DataIndex { get; }

        public abstract Boolean FromByteArray(byte[] byteArray);

        protected TRXFrame()
        {
            mbFrameBuffer = new byte[256];
        }

        public byte Header
        {
            get
            {
                return mbFrameBuffer[HEADER_INDEX];
            }
            protected set
            {
                mbFrameBuffer[HEADER_INDEX] = value;
            }
        }

        public byte Command
        {
            /** Command is the upper 6 bits of the Header Byte */
            get
            {
                byte header = mbFrameBuffer[HEADER_INDEX];
                return (byte)(header >> 2);
            }
            set
            {
                // Keeps the low two header bits and puts the command above them; e.g. header 0x03
                // with command 0x05 becomes 0x17, and reading 0x17 gives 0x17 >> 2 = 5. Bits of
                // value above the sixth are lost in the byte cast.
                byte header = (byte)(mbFrameBuffer[HEADER_INDEX] & 0x03);
                header |= (byte)(value << 2);
                mbFrameBuffer[HEADER_INDEX] = header;
            }
        }

        public byte Length
        {
            get
            {
                return mbFrameBuffer[DataIndex - 1];
            }
            set
            {
                mbFrameBuffer[DataIndex - 1] = value;
            }
        }

        [System.Runtime.CompilerServices.IndexerName("DataBytes")]
        public byte this[int index]
        {
            /** indexer - Works 'as if' we were looking at only the data portion! */
            get
            {
                // Index 0 is the first data byte; DataIndex + Length, the checksum slot, must stay
                // below 256 to fit the buffer.
                return mbFrameBuffer[DataIndex + index];
            }
            set
            {
                mbFrameBuffer[DataIndex + index] = value;
            }
        }

        public byte Checksum
        {
            get
            {
                return mbFrameBuffer[DataIndex + Length];
            }
            set
            {
                mbFrameBuffer[DataIndex + Length] = value;
            }
        }

        public byte[] AsByteBuffer()
        {
            // Returns DataIndex + Length + 1 bytes: header, length, data and checksum.
            ArrayList byteList = new ArrayList();
            // The loop runs through the checksum at DataIndex + Length.
            for (int i = 0; i <= DataIndex + Length; i++)
            {
                byteList.Add(mbFrameBuffer[i]);
            }
            return (byte[])(byteList.ToArray(typeof(byte)));
        }

        public Boolean VerifyChecksum()
        {
            return CalculateChecksum() == mbFrameBuffer[DataIndex + Length];
        }

        public byte CalculateChecksum()
        {
            int Sum = 0;
            // Sums every byte before the checksum, inverts the sum and keeps the low eight bits;
            // e.g. bytes 0x10, 0x01, 0x05 with DataIndex 2 and Length 1 sum to 0x16, giving 0xE9.
            for (int Index = 0; Index <= DataIndex + Length - 1; Index++)
            {
                Sum += mbFrameBuffer[Index];
            }
            Sum = ~Sum & 0xFF;
            return (byte)Sum;
        }

        public void AddChecksum()
        {
            // Uses Length and the data as they are at call time, so changing either later leaves
            // the stored checksum out of date.
            mbFrameBuffer[DataIndex + Length] = CalculateChecksum();
        }
    }
}
