/*
 * Reads a range of transceiver memory by splitting it into commands of at most 64 bytes, sending
 * each through the inherited SendCommand and copying the replies into one buffer in address order.
 * A Trx50Parameters object is created with the transceiver and pointed back at it, so its property
 * reads and writes go through this transceiver.
 */
using System;
using CommPackets;
using InfraStructureCmdRsp;
using InfraStructureUtility;

namespace InfraStructureComponent
{
    class Transceiver50 : Transceiver
    {
        Trx50Parameters moParameters;
        /// <summary>
        /// Largest number of bytes requested in one read command; it must also fit the byte-sized
        /// NofBytesToRead.
        /// </summary>
        private const int cMAX_PAYLOAD = 64;

        public Transceiver50()
        {
            moParameters = new Trx50Parameters();
            moParameters.MyTransceiver = this;
        }

        public Trx50Parameters Parameters { get { return moParameters; } }

        #region TRX50 Commands
        public enum eTRX50MemType { RAM, FLASH, EEPROM };

        /// <summary>
        /// For length 150 the loop reads 64 bytes at address, 64 at address + 64 and 22 at address
        /// + 128. A length of 0 skips the loop and returns an empty array. An exception code or a
        /// reply of the wrong size throws, and any bytes already read are dropped.
        /// </summary>
        public byte[] ReadMemory(eTRX50MemType source, int address, int length)
        {
            int len = length;
            int blockLen = cMAX_PAYLOAD;
            int currentAddress = address;
            int currentPtr = 0;
            byte[] retBuf = new byte[length];

            InfraStructureCmdRsp.TRXReadMem rm = new InfraStructureCmdRsp.TRXReadMem();

            // EEPROM is read through the firmware-upgrade memory type; every other value of source
            // goes through TRX_MEM_RAM24.
            if (source == eTRX50MemType.EEPROM)
            {
                //The cTRX_MEM_FWUPGRADE memory location is mapped on the EEPROM
                rm.MemType = TRX_MEM_TYPE.TRX_MEM_FWUPGRADE;
            }
            else
            {
                //The cTRX_MEM_RAM24 memory location is mapped on the RAM
                rm.MemType = TRX_MEM_TYPE.TRX_MEM_RAM24;
            }

            // The command is addressed to this transceiver's own address, not broadcast.
            rm.Address = Address;
            rm.Broadcast = false;
            
            //read the memory in block of cMAX_PAYLOAD length
            while (len > 0)
            {
                // Only the last chunk can be shorter than cMAX_PAYLOAD, so blockLen never needs to
                // be raised again.
                if (len < cMAX_PAYLOAD)
                {
                    blockLen = len;
                }
                rm.StartAddress = currentAddress;
                rm.NofBytesToRead = (byte)blockLen;

                TRXResponse response = SendCommand(rm);

                if (response.Exception != 0)
                {
                    throw new System.Exception("TRX50 ReadMemory failed. TRX read mem got exception: " + Utility.ToBHex(response.Exception));
                }
                if (response.DataBytes.Length != blockLen)
                {
                    throw new System.Exception("TRX50 ReadMemory failed. TRX read mem invalid response lenght. Lenght: " + response.DataBytes.Length);
                }
                // currentPtr is the write position in retBuf and currentAddress the device
                // address; both advance by the same blockLen.
                Buffer.BlockCopy(response.DataBytes, 0, retBuf, currentPtr, blockLen);
                currentPtr += blockLen;
                currentAddress += blockLen;
                len -= blockLen;
            }
            return retBuf;
        }
        #endregion
    }
}
