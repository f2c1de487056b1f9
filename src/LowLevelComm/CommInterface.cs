using CommPackets;

namespace LowLevelComm
{
    /// <summary>
    /// A byte channel to the base station. Received bytes are passed on through BytesReceived,
    /// and request frames are put into and taken out of the channel's framing.
    /// </summary>
    public abstract class CommInterface
    {
        public delegate void BytesReceivedEventHandler(ref byte[] dataBytes);
        public event BytesReceivedEventHandler BytesReceived;

        protected void SendBytesReceivedEvent(ref byte[] dataBytes)
        {
            BytesReceived?.Invoke(ref dataBytes);
        }

        public abstract void Open();
        public abstract void Close();
        public abstract void Flush();
        public abstract bool IsOpen { get; }
        public abstract int BytesToWrite { get; }
        public abstract void Transmit(ref byte[] ByteData, int Length);
        public abstract int Receive(ref byte[] ByteData, int Length);
        public abstract CommFrame WrapFrame(BSRequestFrame frame);
        public abstract BSResponseFrame UnwrapFrame(CommFrame frame);
    }
}
