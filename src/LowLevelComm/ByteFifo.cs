using System.Collections.Generic;
using System.Threading;

namespace LowLevelComm
{
    /// <summary>
    /// Byte queue between the interface's thread (WriteBuf) and the receive thread (WaitForData,
    /// Read); every member locks it.
    /// </summary>
    internal class ByteFifo
    {
        private Queue<byte> moBytes = new Queue<byte>();

        public void WriteBuf(byte[] data)
        {
            lock (moBytes)
            {
                foreach (byte b in data)
                    moBytes.Enqueue(b);
                Monitor.PulseAll(moBytes);
            }
        }

        /// <summary>
        /// True as soon as a byte is buffered, false if none came within timeout ms.
        /// </summary>
        public bool WaitForData(int timeout)
        {
            lock (moBytes)
            {
                if (moBytes.Count == 0)
                    Monitor.Wait(moBytes, timeout);
                return moBytes.Count > 0;
            }
        }

        public int NofBytes
        {
            get
            {
                lock (moBytes)
                {
                    return moBytes.Count;
                }
            }
        }

        public byte Read()
        {
            lock (moBytes)
            {
                return moBytes.Dequeue();
            }
        }
    }
}
