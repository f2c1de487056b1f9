/*
 * Builds a hardware test byte sequence by appending to ByteData as properties are set: the
 * constructor writes 2, and TestNumber appends the test number. For tests other than HWTEST_1 and
 * HWTEST_18, TestNumber also appends 0 and a checksum. For those two, TestParameter appends 1, the
 * value and a checksum, and otherwise it does nothing. Set TestNumber before TestParameter, since
 * the latter reads the stored number.
 */
using Microsoft.VisualBasic;
using System;

namespace InfraStructureCmdRsp
{
    internal class BSHwTestCopy
    {
        private const int STX_INDEX = 0;
        private const int CMD_INDEX = 1;
        private const int DATALEN_INDEX = 2;
        private const int DATA_INDEX = 3;   //parameter 1..n
        private BS_TESTCOMMANDS mbTestNumber;
        private byte mbTestParameter;
        private byte[] mbByteData;
        private byte mbDataLen;
        private const int PARAM_INDEX = 3;

        public BS_TESTCOMMANDS TestNumber
        {
            set
            {
                if (value == BS_TESTCOMMANDS.HWTEST_1 || value == BS_TESTCOMMANDS.HWTEST_18)
                {
                    // no parameter added
                    Add((byte)value);
                }
                else
                {
                    // no parameter added
                    Add((byte)value);
                    Add(0);
                    AddChecksum();
                }

                mbTestNumber = value;
            }
        }

        public byte TestParameter
        {
            set
            {
                if (mbTestNumber == BS_TESTCOMMANDS.HWTEST_1 || mbTestNumber == BS_TESTCOMMANDS.HWTEST_18)
                {
                    // add parameter
                    Add(1);
                    Add(value);
                    AddChecksum();
                }
            }
        }

        public byte[] ByteData
        {
            get { return mbByteData; }
        }

        public BSHwTestCopy()
        {
            mbDataLen = 0;
            Add(2);
        }

        private void AddChecksum()
        {
            byte checksum = 0;
            foreach (byte bytData in mbByteData)
                checksum += bytData;
            Add(checksum);
        }

        private void Add(byte value)
        {
            // Grows the array by one per byte, and Array.Resize creates it from null on the first
            // call. mbDataLen is a byte, so counts above 255 wrap.
            Array.Resize(ref mbByteData, mbDataLen + 1);
            mbByteData[mbDataLen] = value;
            mbDataLen = (byte)(mbDataLen + 1);
        }
    }
}
