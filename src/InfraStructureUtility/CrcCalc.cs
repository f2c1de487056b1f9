using System.IO;

namespace InfraStructureUtility
{
    /// <summary>
    /// CRC-16 CCITT: polynomial 0x1021, start value 0xFFFF, most significant bit first, no final
    /// inversion.
    /// </summary>
    public class CrcCalc
    {
        public static int CalculateCRC(ref byte[] buffer, int length)
        {
            int crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= buffer[i] << 8;
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((crc & 0x8000) != 0)
                        crc = ((crc << 1) ^ 0x1021) & 0xFFFF;
                    else
                        crc = (crc << 1) & 0xFFFF;
                }
            }
            return crc;
        }

        /// <summary>
        /// The CRC of the stream from its current position to its end; the position ends at the
        /// end.
        /// </summary>
        public static int CCITT_crc(ref MemoryStream stream)
        {
            byte[] data = new byte[stream.Length - stream.Position];
            stream.Read(data, 0, data.Length);
            return CalculateCRC(ref data, data.Length);
        }
    }
}
