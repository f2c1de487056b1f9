/*
 * Holds a receive mask for 128 ports twice, as a BitArray for reads and as 16 bytes for the frame,
 * and keeps the two in step through the indexer and the Enable setter. Both start fully set, so
 * every port is enabled until cleared. The request frame is the command byte followed by the 16
 * mask bytes, byte 0 first.
 */
using System;
using System.Collections;
using Microsoft.VisualBasic;

namespace InfraStructureCmdRsp
{
    internal class BSIrRxMask : BSCommand
    {
        private const byte cmbMaskSize = 16;
        private BitArray mbitMask;

        private byte[] mbMask;
        public BSIrRxMask()
        {
            mbitMask = new BitArray(128, true);
            mbMask = new[] { (byte)0xFF, (byte)0xFF, (byte)0xFF, (byte)0xFF, (byte)0xFF, (byte)0xFF, (byte)0xFF, (byte)0xFF, (byte)0xFF, (byte)0xFF, (byte)0xFF, (byte)0xFF, (byte)0xFF, (byte)0xFF, (byte)0xFF, (byte)0xFF };
        }

        public override BS_COMMANDS Command
        {
            get { return BS_COMMANDS.TD_IRRXMASK; }
        }

        public override CommPackets.BSRequestFrame AsBSRequestFrame
        {
            get
            {
                var request = new CommPackets.BSRequestFrame();
                request.Command = (byte)Command;
                for (int i = 0; i < cmbMaskSize; i++)
                    request.AddDataByte(mbMask[i]);
                return request;
            }
        }

        public bool this[int port]
        {
            get
            {
                // for the BSMasks: TRUE means bit set, as in Enable
                return mbitMask[port];
            }
            set
            {
                mbitMask[port] = value;
                // Port p maps to byte p / 8, bit p % 8. Example: port 10 is byte 1, bit 2, value
                // 0x04, and clearing it turns 0xFF into 0xFB. Ports outside 0 to 127 throw from
                // the BitArray before any byte is touched.
                int intByteNumber = port / 8;
                int intByteBit = port - intByteNumber * 8;
                byte bytBitValue = (byte)(1 << intByteBit);
                if (!value)
                {
                    // Disable the port; reset bit
                    mbMask[intByteNumber] = (byte)(mbMask[intByteNumber] & ~bytBitValue);
                }
                else
                {
                    // Enable the port; set bit
                    mbMask[intByteNumber] = (byte)(mbMask[intByteNumber] | bytBitValue);
                }
            }
        }

        public BitArray Enable
        {
            get
            {
                return mbitMask;
            }
            set
            {
                // The caller's BitArray is kept by reference, so later changes to it show in the
                // getter but not in the bytes until Enable is set again; it needs at least 128
                // entries.
                mbitMask = value;
                int i = 0;
                do
                {
                    // portVal is the inverse of the entry, so a false entry clears its bit and a
                    // true one sets it, for all 128 ports.
                    bool portVal = !mbitMask[i];
                    int intByteNumber = i / 8;
                    int intByteBit = i - intByteNumber * 8;
                    byte bytBitValue = (byte)(1 << intByteBit);
                    if (portVal)
                    {
                        // Disable the port; reset bit  
                        mbMask[intByteNumber] = (byte)(mbMask[intByteNumber] & ~bytBitValue);
                    }
                    else if (!portVal)
                    {
                        // Enable the port; set bit
                        mbMask[intByteNumber] = (byte)(mbMask[intByteNumber] | bytBitValue);
                    }

                    i += 1;
                }
                while (i <= 127);
            }
        }
    }
}
