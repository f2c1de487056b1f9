/*
 * Wraps an embedded BS frame in a serial envelope with a 16-bit length: 0x02, frame type 0x02,
 * length high byte, length low byte, the data, then one checksum byte, stored in CommFrame's
 * buffer. It works like SerCommFrame: assigning BSFrame copies the inner bytes in and sets Length,
 * which recomputes the checksum, and AsByteBuffer returns the envelope; CreateBSRequest and
 * CreateBSResponse rebuild the inner frame from a filled buffer.
 */
using System;
using InfraStructureUtility;

namespace CommPackets
{
    internal class SerCommFrameV2 : CommFrame
    {
        private BSFrame moFrame;

        public const int LEN_MSB_INDEX = 2;
        public const int LEN_LSB_INDEX = 3;
        public const int DATA_INDEX = 4;

        public bool VerifyChecksum()
        {
            var checksum = this[ChecksumIndex];
            // The buffer goes through a local because a property cannot be passed by ref.
            var tBuffer = FrameBuffer;
            var calcChecksum = Utility.CalculateChecksum(ref tBuffer, ChecksumIndex);
            FrameBuffer = tBuffer;
            return checksum == calcChecksum;
        }

        private void UpdateChecksum()
        {
            var tBuffer = FrameBuffer;
            this[ChecksumIndex] = Utility.CalculateChecksum(ref tBuffer, ChecksumIndex);
            FrameBuffer = tBuffer;
        }

        // Construct an empty frame
        public SerCommFrameV2()
        {
            // Initialize a frame with STX, the frame type and a zero length.
            this[0] = 0x02;
            this[1] = 0x02;
            this[LEN_MSB_INDEX] = 0x00;
            this[LEN_LSB_INDEX] = 0x00;
            UpdateChecksum();
        }

        public ushort Length
        {
            get
            {
                // Big-endian: a high byte 0x01 and a low byte 0x2C give 300.
                return (ushort)((this[LEN_MSB_INDEX] << 8) + (this[LEN_LSB_INDEX] << 0));
            }

            set
            {
                this[LEN_LSB_INDEX] = unchecked((byte)((value >> 0) & 0xFF));
                this[LEN_MSB_INDEX] = unchecked((byte)((value >> 8) & 0xFF));
                // Recomputed because the checksum slot moves with the length, so the data bytes
                // must already be in place.
                UpdateChecksum();
            }
        }

        private int ChecksumIndex
        {
            get
            {
                // E.g. Length 300 puts the data at 4 to 303 and the checksum at 304.
                return DATA_INDEX + Length;
            }
        }

        public byte Checksum
        {
            get
            {
                return this[ChecksumIndex];
            }

            set
            {
                // Stores the byte unchanged so a received checksum can be checked by
                // VerifyChecksum.
                this[ChecksumIndex] = value;
            }
        }

        public BSFrame BSFrame
        {
            get
            {
                return moFrame;
            }

            set
            {
                moFrame = value;

                // write the T-Buffer to the data portion of the frame
                var msg = moFrame.AsByteBuffer();
                msg.CopyTo(FrameBuffer, DATA_INDEX);
                // checked throws OverflowException for an inner frame longer than 65535 bytes.
                Length = checked((ushort)msg.Length);
            }
        }

        override public byte[] AsByteBuffer()
        {
            // Returns the FrameBuffer as a byte-Array

            int totalLen = 5 + Length;
            // Four header bytes, the data and the checksum make 5 + Length bytes.
            byte[] frameBuffer = new byte[totalLen];
            for (int index = 0; index < totalLen; index++)
                frameBuffer[index] = this[index];
            return frameBuffer;
        }

        public BSResponseFrame CreateBSResponse()
        {
            // Length + 1 bytes are copied, the data and the checksum byte after it; the parsed
            // frame is cached for BSFrame.
            var tBuffer = new byte[Length + 1];
            for (int i = 0; i <= Length; i++)
                tBuffer[i] = this[DATA_INDEX + i];
            moFrame = BSResponseFrame.ParseFromByteArray(ref tBuffer);
            return (BSResponseFrame)moFrame;
        }

        // Read the T-Buffer from this encoding
        public BSRequestFrame CreateBSRequest()
        {
            var tBuffer = new byte[Length + 1];
            for (int i = 0; i <= Length; i++)
                tBuffer[i] = this[DATA_INDEX + i];
            moFrame = BSRequestFrame.ParseFromByteArray(ref tBuffer);
            return (BSRequestFrame)moFrame;
        }

        override public byte FrameID
        {
            get
            {
                // Index 6 is the third byte of the embedded frame, which starts at DATA_INDEX 4,
                // the same inner position SerCommFrame reads at index 5.
                return this[6];
            }

            set
            {
                this[6] = value;
            }
        }
    }
}
