using System;

namespace CommPackets
{
    /// <summary>
    /// Response from the base station: Response (the request's Command echoed), Exception (0 is
    /// OK), ResponseID (the request's FrameID echoed), then the data bytes. The indexer reads the
    /// data bytes.
    /// </summary>
    public class BSResponseFrame : BSFrame
    {
        private const int DATA_INDEX = 3;

        public BSResponseFrame()
        {
            DataBytes = new byte[0];
        }

        public byte Response
        {
            get
            {
                return base[0];
            }
        }

        public byte Exception
        {
            get
            {
                return base[1];
            }
        }

        public byte ResponseID
        {
            get
            {
                return base[2];
            }
        }

        public override byte FrameID
        {
            get
            {
                return base[2];
            }
            set
            {
                base[2] = value;
            }
        }

        public byte[] DataBytes { get; set; }

        public int Length
        {
            get
            {
                return DataBytes.Length;
            }
        }

        public new byte this[int index]
        {
            get
            {
                return DataBytes[index];
            }
        }

        public override byte[] AsByteBuffer()
        {
            byte[] buffer = new byte[DATA_INDEX + DataBytes.Length];
            Array.Copy(FrameBuffer, buffer, DATA_INDEX);
            DataBytes.CopyTo(buffer, DATA_INDEX);
            return buffer;
        }

        /// <summary>
        /// buffer holds the frame bytes followed by the serial checksum, which is not data.
        /// </summary>
        public static BSResponseFrame ParseFromByteArray(ref byte[] buffer)
        {
            BSResponseFrame frame = new BSResponseFrame();
            Array.Copy(buffer, frame.FrameBuffer, DATA_INDEX);
            frame.DataBytes = new byte[buffer.Length - 1 - DATA_INDEX];
            Array.Copy(buffer, DATA_INDEX, frame.DataBytes, 0, frame.DataBytes.Length);
            return frame;
        }
    }
}
