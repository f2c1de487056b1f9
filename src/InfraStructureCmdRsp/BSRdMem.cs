namespace InfraStructureCmdRsp
{
    /// <summary>
    /// The frame is the command, the memory type, the start address in four bytes (high byte
    /// first) and the byte count. The reply's data bytes are the memory contents.
    /// </summary>
    internal class BSRdMem : BSCommand
    {
        public BS_MEMTYPE MemType { get; set; }
        public long StartAddress { get; set; }
        public long NofBytesToRead { get; set; }

        public override BS_COMMANDS Command
        {
            get { return BS_COMMANDS.TD_RDMEM; }
        }

        public override CommPackets.BSRequestFrame AsBSRequestFrame
        {
            get { return MemRequest(NofBytesToRead); }
        }

        protected CommPackets.BSRequestFrame MemRequest(long count)
        {
            var request = new CommPackets.BSRequestFrame();
            request.Command = (byte)Command;
            request.AddDataByte((byte)MemType);
            for (int shift = 24; shift >= 0; shift -= 8)
                request.AddDataByte((byte)(StartAddress >> shift));
            request.AddDataByte((byte)count);
            return request;
        }
    }

    /// <summary>
    /// Same layout as BSRdMem, followed by the bytes to write.
    /// </summary>
    internal class BSWrMem : BSRdMem
    {
        private byte[] mbData = new byte[256];

        public long NofBytesToWrite { get; set; }

        public byte this[int index]
        {
            set { mbData[index] = value; }
        }

        public override BS_COMMANDS Command
        {
            get { return BS_COMMANDS.TD_WRMEM; }
        }

        public override CommPackets.BSRequestFrame AsBSRequestFrame
        {
            get
            {
                var request = MemRequest(NofBytesToWrite);
                for (int i = 0; i < NofBytesToWrite; i++)
                    request.AddDataByte(mbData[i]);
                return request;
            }
        }
    }
}
