namespace CommPackets
{
    /// <summary>
    /// Base of every frame: a byte buffer with raw indexed access, the frame's one-byte ID and its
    /// bytes as sent.
    /// </summary>
    public abstract class CommFrame
    {
        // Room for the largest SerCommFrameV2: four header bytes, 65535 data bytes and the checksum.
        private byte[] mbFrameBuffer = new byte[4 + 65535 + 1];

        protected CommFrame()
        {
        }

        /// <summary>
        /// The live buffer, not a copy: callers write into it.
        /// </summary>
        protected byte[] FrameBuffer
        {
            get
            {
                return mbFrameBuffer;
            }
            set
            {
                mbFrameBuffer = value;
            }
        }

        public byte this[int index]
        {
            get
            {
                return mbFrameBuffer[index];
            }
            set
            {
                mbFrameBuffer[index] = value;
            }
        }

        public abstract byte FrameID { get; set; }

        public abstract byte[] AsByteBuffer();
    }
}
