/*
 * Wraps an embedded BS frame in a serial envelope: 0x02, frame type 0x01, one length byte, the
 * data, then one checksum byte, all held in the buffer CommFrame provides. Assigning BSFrame
 * copies the inner frame's bytes in and sets Length, which recomputes the checksum, and
 * AsByteBuffer then cuts the envelope out. In the other direction, a frame filled by
 * SerCommFrameParser is turned back into a BS request or response by CreateBSRequest or
 * CreateBSResponse.
 */
using InfraStructureUtility;

namespace CommPackets
{
    internal class SerCommFrame : CommFrame
    {
        public const int LEN_INDEX = 2;
        public const int DATA_INDEX = 3;
        public bool VerifyChecksum()
        {
            byte checksum = this[ChecksumIndex];
            // FrameBuffer is a property, which cannot be passed by ref, so it goes through a local
            // that is written back after the call.
            byte[] tBuffer = FrameBuffer;
            var calcChecksum = Utility.CalculateChecksum(ref tBuffer, ChecksumIndex);
            FrameBuffer = tBuffer;
            return checksum == calcChecksum;
        }

        private void UpdateChecksum()
        {
            byte[] tBuffer = FrameBuffer;
            this[ChecksumIndex] = Utility.CalculateChecksum(ref tBuffer, ChecksumIndex);
            FrameBuffer = tBuffer;
        }

        // Construct an empty frame
        public SerCommFrame()
        {
            // Initialize a frame with STX, the frame type and a zero length.
            this[0] = 0x02;
            this[1] = 0x01;
            this[LEN_INDEX] = 0x00;
            UpdateChecksum();
        }
        public byte Length
        {
            get
            {
                return this[LEN_INDEX];
            }

            set
            {
                this[LEN_INDEX] = value;
                // The checksum slot sits at DATA_INDEX + Length, so it is recomputed here and the
                // data bytes must be in place before Length is set.
                UpdateChecksum();
            }
        }

        private int ChecksumIndex
        {
            get
            {
                // E.g. Length 5 puts the data at 3 to 7 and the checksum at 8.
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
                // Stores the byte without recomputing it, so the parser can keep the received
                // checksum for VerifyChecksum.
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
                // checked throws OverflowException for an inner frame longer than 255 bytes.
                Length = checked((byte)msg.Length);
            }
        }
        override public byte[] AsByteBuffer()
        {
            // Two header bytes, the length byte, the data and the checksum make 4 + Length bytes.
            int totalLen = 4 + Length;
            byte[] frameBuffer = new byte[totalLen];
            for (int index = 0; index < totalLen; index++)
                frameBuffer[index] = this[index];
            return frameBuffer;

        }

        public BSResponseFrame CreateBSResponse()
        {
            byte[] tBuffer = new byte[Length + 1];
            // Copies Length + 1 bytes from DATA_INDEX, the data plus the trailing checksum byte,
            // and caches the parsed frame so BSFrame returns it.
            for (int i = 0; i <= Length; i++)
                tBuffer[i] = this[DATA_INDEX + i];
            moFrame = BSResponseFrame.ParseFromByteArray(ref tBuffer);
            return (BSResponseFrame)moFrame;
        }

        // Read the T-Buffer from this encoding
        public BSRequestFrame CreateBSRequest()
        {
            byte[] tBuffer = new byte[Length + 1];
            for (int i = 0; i <= Length; i++)
                tBuffer[i] = this[DATA_INDEX + i];
            moFrame = BSRequestFrame.ParseFromByteArray(ref tBuffer);
            return (BSRequestFrame)moFrame;
        }
        override public byte FrameID
        {
            get
            {
                // Buffer index 5 is the third byte of the embedded frame, which starts at
                // DATA_INDEX 3.
                return this[5];
            }

            set
            {
                this[5] = value;
            }
        }

        private BSFrame moFrame;
    
    }
}
