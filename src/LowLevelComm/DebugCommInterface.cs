/*
 * A CommInterface that does nothing. Open and Close only flip the IsOpen flag, Transmit and Flush
 * discard their input, BytesToWrite is 0, and WrapFrame and UnwrapFrame return null.
 */
using CommPackets;
using System;

namespace LowLevelComm
{
    internal class DebugCommInterface : CommInterface
    {
        private bool mblnIsOpen;

        public DebugCommInterface()
        {
            mblnIsOpen = false;
        }

        public override void Open()
        {
            mblnIsOpen = true;
        }

        public override void Close()
        {
            mblnIsOpen = false;
        }

        public override void Transmit(ref byte[] ByteData, int Length)
        {
        }

        /// <summary>
        /// Returns 0 and leaves ByteData untouched.
        /// </summary>
        public override System.Int32 Receive(ref byte[] ByteData, int Length)
        {
            return default;
        }

        public override void Flush()
        {
        }

        public override bool IsOpen
        {
            get
            {
                return mblnIsOpen;
            }
        }

        public override CommFrame WrapFrame(BSRequestFrame frame)
        {
            return null;
        }

        public override BSResponseFrame UnwrapFrame(CommFrame frame)
        {
            return null;
        }

        public override int BytesToWrite
        {
            get
            {
                return 0;
            }
        }
    }
}
