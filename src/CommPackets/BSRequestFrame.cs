using System;

namespace CommPackets
{
    /// <summary>
    /// Request to the base station: Command, 0x00, FrameID, then the data bytes in the order they
    /// were added. Length is the number of data bytes.
    /// </summary>
    public class BSRequestFrame : BSFrame
    {
        private const int DATA_INDEX = 3;
        private int miLength;

        public BSRequestFrame()
        {
        }

        public byte Command
        {
            get
            {
                return this[0];
            }
            set
            {
                this[0] = value;
            }
        }

        public override byte FrameID
        {
            get
            {
                return this[2];
            }
            set
            {
                this[2] = value;
            }
        }

        public int Length
        {
            get
            {
                return miLength;
            }
        }

        public void AddDataByte(byte value)
        {
            this[DATA_INDEX + miLength] = value;
            miLength += 1;
        }

        public override byte[] AsByteBuffer()
        {
            byte[] buffer = new byte[DATA_INDEX + miLength];
            Array.Copy(FrameBuffer, buffer, buffer.Length);
            return buffer;
        }

        /// <summary>
        /// buffer holds the frame bytes followed by the serial checksum, which is not data.
        /// </summary>
        public static BSRequestFrame ParseFromByteArray(ref byte[] buffer)
        {
            BSRequestFrame frame = new BSRequestFrame();
            Array.Copy(buffer, frame.FrameBuffer, buffer.Length - 1);
            frame.miLength = buffer.Length - 1 - DATA_INDEX;
            return frame;
        }
    }
}
