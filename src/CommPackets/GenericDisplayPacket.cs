/*
 * Builds one display message and encodes it into the bytes sent to an LRN, in one of three ways
 * chosen by AsByteBuffer: bytes from the hex-string constructor come back as given, MCMI mode
 * builds a 13-byte header padded to 30-byte blocks, and the default Pricer mode builds an 11-byte
 * frame ending in a CRC. Callers fill the header fields and PLData through properties, then call
 * AsByteBuffer or AsHexString. The four ID bytes are shared by both encoders but written in
 * opposite orders. When the ID must also appear inside the payload, PLData has to be set before
 * IdInDataPos, since that setter copies the ID in at once.
 */
using InfraStructureUtility;
using Microsoft.VisualBasic;

namespace CommPackets
{
    public class GenericDisplayPacket
    {
        // Constructor
        public GenericDisplayPacket() : base()
        {
            // Allocated first because the set_PLXfield calls below write into it; the defaults
            // select Pricer mode with acknowledgement on.
            mbPLXfield = new byte[2];
            Name = "UNDEFINED";
            Protocol = 0x84;
            PLCommand = 0xB4;
            PLLen = 0;
            this.IDData = new byte[] { 0, 0, 0, 0 };
            set_PLXfield(0, 0);
            set_PLXfield(1, 0);
            mHoldOff = 0;
            mMCMI = false;
            // -1 marks the length as unset, and AsByteBuffer_MCMI throws until it is given a value
            // of 0 or more.
            mMCMIDataLength = -1;
            mAck = true;
            mBroadcast = false;
            // A negative position means no ID is copied into PLData.
            mIdInDataPos = -1;
            mHasFrameData = false;
        }

        // Create a frame based off of a hex-string
        public GenericDisplayPacket(string hexStr) : base()
        {
            // Only the two arrays are allocated here, so the other fields keep their type defaults
            // (Name, ID and PLData null, MCMI false); AsByteBuffer checks mHasFrameData first and
            // never reads them for this packet.
            mbPLXfield = new byte[2];
            mbIDData = new byte[4];
            // Odd lengths are rejected because every byte needs two hex digits; a character that
            // is not a hex digit makes Convert.ToByte throw a FormatException.
            if (hexStr.Length % 2 != 0)
                throw new System.Exception("hexStr.Length must be a multiple of 2");
            int bufferSize = hexStr.Length / 2;
            
            // This packet has a zero ID and no protocol or payload. AsByteBuffer returns these
            // bytes unchanged and never adds a CRC.
            mFrameData = new byte[bufferSize];
            // Each pair of characters becomes one byte, e.g. "0AFF" gives { 0x0A, 0xFF }; an empty
            // string gives an empty frame.
            for (int i = 0; i < bufferSize; i++)
                mFrameData[i] = System.Convert.ToByte(hexStr.Substring(i * 2, 2), 16);
            mHasFrameData = true;
        }

        // The Std BAS ID matching the IDData
        public string ID
        {
            get
            {
                // Returns the string last passed to the setter, or null if the setter has never
                // run; assigning IDData or using the indexer does not change it.
                return msID;
            }

            set
            {
                byte[] idVector;
                idVector = new byte[4];
                // CreateId writes idVector most significant byte first and leaves it unchanged for
                // a string whose length is neither 27 nor 17.
                CreateId(ref value, ref idVector);
                short i = 0;
                do
                {
                    // The loop reverses the order, so mbIDData[0] holds the least significant
                    // byte; e.g. idVector { 0x06, 0x00, 0x01, 0x59 } becomes mbIDData { 0x59,
                    // 0x01, 0x00, 0x06 }.
                    mbIDData[3 - i] = idVector[i];
                    i += 1;
                }
                while (i <= 3);
                msID = value;
            }
        }

        // Indexer - Set/Get individual byte of the Pricer message ID
        public byte this[byte index]
        {
            get
            {
                // The index is a position in mbIDData, so 0 is the first ID byte of a Pricer frame
                // and the last of an MCMI frame; indexes above 3 throw IndexOutOfRangeException.
                return mbIDData[index];
            }

            set
            {
                mbIDData[index] = value;
            }
        }

        // Set/Get whole byte array of the Pricer message ID
        public byte[] IDData
        {
            get
            {
                // Returns a copy, so changing the returned array does not alter the packet.
                return (byte[])mbIDData.Clone();
            }

            set
            {
                // Exactly four bytes are required; the array is copied so the caller may reuse its
                // own.
                if (value.Length != 4)
                {
                    throw new System.ArgumentException("Length of the supplied array must be 4");
                }
                mbIDData = (byte[])value.Clone();
            }
        }

        // Set/Get Protocol value of the Pricer header
        public byte Protocol
        {
            get
            {
                return mbProtocol;
            }

            set
            {
                mbProtocol = value;
            }
        }

        // Set/Get PLCommand value of the Pricer payload
        public byte PLCommand
        {
            get
            {
                return mbPLCommand;
            }

            set
            {
                mbPLCommand = value;
            }
        }

        public byte PLLen
        {
            get
            {
                return mbPLLen;
            }

            set
            {
                mbPLLen = value;
            }
        }

        // Get index specified byte of the PLXfield of Pricer Payload
        public byte get_PLXfield(int index)
        {
            // index must be 0 or 1; these two bytes are written only by the Pricer encoder, at
            // offsets 7 and 8.
            return mbPLXfield[index];
        }

        // Set index specified byte of the PLXfield of Pricer Payload
        public void set_PLXfield(int index, byte value)
        {
            mbPLXfield[index] = value;
        }

        // Get the entire user data segment
        public byte[] PLData
        {
            get
            {
                if (mbPLData != null)
                {
                    // The copy keeps callers from editing the stored payload; null stands for no
                    // payload, and both encoders then emit the header alone.
                    return (byte[])mbPLData.Clone();
                }
                else
                {
                    return null;
                }
            }

            set
            {
                if (value != null)
                {
                    // Replacing PLData also replaces any ID bytes PutIDinData wrote earlier, so
                    // IdInDataPos must be assigned again afterwards.
                    mbPLData = (byte[])value.Clone();
                }
                else
                {
                    mbPLData = null;
                }
            }
        }

        // Get/Set the message name
        public string Name
        {
            get
            {
                return mName;
            }

            set
            {
                mName = value;
            }
        }

        // Relevant only to Pricer, not MCMI
        public int FramesPerId
        {
            get
            {
                return mFramesPerId;
            }

            set
            {
                mFramesPerId = value;
            }
        }

        // Relevant only to Pricer, not MCMI
        public int HoldOff
        {
            get
            {
                return mHoldOff;
            }

            set
            {
                mHoldOff = value;
            }
        }

        // TRUE if the message is in MCMI framing, False if it's in Pricer
        public bool MCMI
        {
            get
            {
                return mMCMI;
            }

            set
            {
                mMCMI = value;
            }
        }

        // Relevant only to MCMI, not to Pricer
        public int MCMIDataLength
        {
            get
            {
                return mMCMIDataLength;
            }

            set
            {
                mMCMIDataLength = value;
            }
        }

        // Acknowledge set/get flag, if the packet needs an Ack
        public bool Ack
        {
            get
            {
                return mAck;
            }

            set
            {
                mAck = value;
            }
        }

        public bool Broadcast
        {
            get
            {
                return mBroadcast;
            }

            set
            {
                mBroadcast = value;
            }
        }

        public int IdInDataPos
        {
            get
            {
                return mIdInDataPos;
            }
            set
            {
                mIdInDataPos = value;
                // The ID is copied at once; later changes to ID, IDData or PLData are not
                // reflected until this setter or PutIDinData runs again.
                if (mIdInDataPos >= 0)
                {
                    PutIDinData();
                }
            }
        }

        /// <summary>
        /// Packs an ID string into four bytes in idVector, most significant first; idVector must
        /// already hold at least four elements. Lengths other than 27 and 17 leave idVector
        /// untouched.
        /// </summary>
        public static void CreateId(ref string idString, ref byte[] idVector)
        {
            // Utility method
            // Create the LRN BasID from an ID-String
            long idA, idB, idIntValue;
            // A 27-character string: characters 4 to 6 (1-based) form the high part and characters
            // 7 to 13 the low part, joined as high << 23 plus low; e.g. 12 and 345 give 100663641
            // = 0x06000159, stored as 06 00 01 59.
            if (Strings.Len(idString) == 27)
            {
                idA = (long)System.Math.Round(Conversion.Val(Strings.Mid(idString, 4, 3)));
                idB = (long)System.Math.Round(Conversion.Val(Strings.Mid(idString, 7, 7)));
                idIntValue = (idA << 23) + idB;
                // Only the low 32 bits of idIntValue survive the shifts and masks.
                idVector[0] = (byte)((idIntValue >> 24) & 0xFF);
                idVector[1] = (byte)((idIntValue >> 16) & 0xFF);
                idVector[2] = (byte)((idIntValue >> 8) & 0xFF);
                idVector[3] = (byte)((idIntValue >> 0) & 0xFF);
            }
            else if (Strings.Len(idString) == 17)
            {
                // A 17-character string: characters 3 to 7 give the upper 16-bit word and
                // characters 8 to 12 the lower one, e.g. 1 and 2 give 0x00010002, stored as 00 01
                // 00 02.
                long idWord = (long)System.Math.Round(Conversion.Val(Strings.Mid(idString, 3, 5)));
                long idChar = (long)System.Math.Round(Conversion.Val(Strings.Mid(idString, 8, 5)));
                idIntValue = (idWord * 65536) + idChar;
                idVector[0] = (byte)((idIntValue >> 24) & 0xFF);
                idVector[1] = (byte)((idIntValue >> 16) & 0xFF);
                idVector[2] = (byte)((idIntValue >> 8) & 0xFF);
                idVector[3] = (byte)((idIntValue >> 0) & 0xFF);
            }
        }

        // Put the ID into the Pricer Payload Data
        public void PutIDinData()
        {
            short i = 0;
            do
            {
                // Copies mbIDData in stored order, least significant byte first, to positions
                // mIdInDataPos through mIdInDataPos + 3, so PLData must be non-null and long
                // enough or this throws.
                mbPLData[mIdInDataPos + i] = mbIDData[i];
                i += 1;
            }
            while (i <= 3);
        }

        // Convert the frame into a Byte-array, as it's ready to
        // be sent to an LRN
        public byte[] AsByteBuffer()
        {
            // Bytes from the hex-string constructor take priority over the MCMI flag, and the
            // stored array itself is returned, not a copy.
            if (mHasFrameData)
            {
                return mFrameData;
            }
            else if (mMCMI)
            {
                return AsByteBuffer_MCMI();
            }
            else
            {
                return AsByteBuffer_Pricer();
            }
        }
        // Helper function
        public byte[] AsByteBuffer_MCMI()
        {
            // Convert the frame into a Byte-array, as it's ready to
            // be sent to an LRN, in MCMI-Mode
            if (mMCMIDataLength < 0)
                throw new System.Exception("AsByteBuffer_MCMI(): The MCMIDataLength must be set!");
            int frameLength;
            if (mbPLData != null)
                frameLength = 13 + mbPLData.Length;
            else
                frameLength = 13;

            // Except for command 0x96, the length is rounded up to the next multiple of 30 with
            // zero padding after the payload; e.g. 20 payload bytes give 33, rounded to 60, while
            // 17 give exactly 30.
            if (mbPLCommand != 0x96 && frameLength % 30 != 0)
            {
                frameLength = frameLength - frameLength % 30 + 30;
            }

            byte[] frameBuffer = new byte[frameLength];
            for (int index = 0; index < frameLength; index++)
                frameBuffer[index] = 0;
            // The ID goes out most significant byte first, the reverse of mbIDData's order.
            frameBuffer[0] = mbIDData[3];
            frameBuffer[1] = mbIDData[2];
            frameBuffer[2] = mbIDData[1];
            frameBuffer[3] = mbIDData[0];

            frameBuffer[4] = 0;
            frameBuffer[5] = 0;
            frameBuffer[6] = 0;
            frameBuffer[7] = mbProtocol;
            // Written big-endian in two bytes, so only the low 16 bits of MCMIDataLength are kept;
            // the value is independent of the payload length.
            frameBuffer[8] = (byte)(mMCMIDataLength >> 8);
            frameBuffer[9] = (byte)(mMCMIDataLength & 0xFF);

            frameBuffer[10] = mbPLCommand;
            frameBuffer[11] = 0; // PLType
            // PLLen is written as the caller set it; neither encoder derives it from PLData. MCMI
            // frames carry no PLXfield bytes.
            frameBuffer[12] = mbPLLen;

            int pl_index = 13;
            if (mbPLData != null)
            {
                for (int idx = 0; idx < mbPLData.Length; idx++)
                {
                    frameBuffer[pl_index] = mbPLData[idx];
                    pl_index += 1;
                }
            }

            return frameBuffer;
        }
        // Helper Function
        public byte[] AsByteBuffer_Pricer()
        {
            // Convert the frame into a Byte-array, as it's ready to
            // be sent to an LRN
            int frameLength;
            if (mbPLData != null)
                frameLength = 11 + mbPLData.Length;
            else
                frameLength = 11;

            byte[] frameBuffer = new byte[frameLength];
            // Layout: protocol, four ID bytes least significant first, command, PLLen, two
            // PLXfield bytes, payload from offset 9, then a two-byte CRC; with no payload the
            // frame is 11 bytes.
            frameBuffer[0] = mbProtocol;
            frameBuffer[1] = mbIDData[0];
            frameBuffer[2] = mbIDData[1];
            frameBuffer[3] = mbIDData[2];
            frameBuffer[4] = mbIDData[3];
            frameBuffer[5] = mbPLCommand;
            frameBuffer[6] = mbPLLen;
            frameBuffer[7] = mbPLXfield[0];
            frameBuffer[8] = mbPLXfield[1];
            if (mbPLData != null)
            {
                for (int idx = 0; idx < mbPLData.Length; idx++)
                {
                    frameBuffer[9 + idx] = mbPLData[idx];
                }
            }

            // The CRC covers the frameLength - 2 bytes before it and is stored low byte first;
            // e.g. with no payload it covers bytes 0 to 8 and fills bytes 9 and 10.
            int crcsum = CrcCalc.CalculateCRC(ref frameBuffer, frameLength - 2);
            frameBuffer[frameLength - 2] = (byte)(crcsum & 0xFF);
            frameBuffer[frameLength - 1] = (byte)(crcsum >> 8);

            return frameBuffer;
        }

        public string AsHexString()
        {
            string result = "";
            string hexStr;
            byte[] buffer = AsByteBuffer();
            for (int j = 0; j < buffer.Length; j++)
            {
                // Conversion.Hex gives uppercase digits without padding, so single-digit bytes get
                // a leading zero, e.g. 0x0A becomes "0A"; the result can be fed back to the
                // hex-string constructor.
                hexStr = Conversion.Hex(buffer[j]);
                if (hexStr.Length < 2)
                    hexStr = "0" + hexStr;
                result += hexStr;
            }
            return result;
        }

        /// <summary>
        /// Holds the ID string only; mbIDData carries the bytes actually encoded.
        /// </summary>
        private string msID;
        /// <summary>
        /// Four ID bytes, least significant first when filled through ID.
        /// </summary>
        private byte[] mbIDData;
        private byte[] mbPLXfield;
        private byte mbProtocol;
        private byte mbPLCommand;
        private byte mbPLLen;
        private byte[] mbPLData;
        private int mHoldOff;
        private bool mMCMI;
        private int mMCMIDataLength;
        private bool mAck;
        private bool mBroadcast;
        private string mName;
        private int mFramesPerId;
        private int mIdInDataPos;
        /// <summary>
        /// Filled only by the hex-string constructor; mHasFrameData marks that it is in use.
        /// </summary>
        private byte[] mFrameData;
        private bool mHasFrameData;
    }
}
