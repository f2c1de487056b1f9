using System;
using System.Collections;
using System.IO;
using System.Text;

namespace InfraStructureUtility
{
    /// <summary>
    /// Hex formatting, byte conversions, the serial frame checksum and the Intel HEX reader shared
    /// by every layer.
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// Reads an Intel HEX file. Each data record becomes an ArrayList holding its load address
        /// followed by its data bytes, in file order; a start address record sets startAddress.
        /// </summary>
        public static ArrayList ReadHexFile(string fileName, ref int startAddress)
        {
            ArrayList records = new ArrayList();
            int baseAddress = 0;
            foreach (string text in File.ReadAllLines(fileName))
            {
                string line = text.Trim();
                if (!line.StartsWith(":"))
                    continue;
                // :LLAAAATT, then LL data bytes and the record checksum
                byte[] rec = new byte[(line.Length - 1) / 2];
                for (int i = 0; i < rec.Length; i++)
                    rec[i] = Convert.ToByte(line.Substring(1 + 2 * i, 2), 16);
                switch (rec[3])
                {
                    case 0x00: // data
                        ArrayList record = new ArrayList();
                        record.Add(baseAddress + (rec[1] << 8) + rec[2]);
                        for (int i = 0; i < rec[0]; i++)
                            record.Add(rec[4 + i]);
                        records.Add(record);
                        break;
                    case 0x02: // extended segment address
                        baseAddress = ((rec[4] << 8) + rec[5]) << 4;
                        break;
                    case 0x03: // start segment address, CS:IP
                        startAddress = (((rec[4] << 8) + rec[5]) << 4) + (rec[6] << 8) + rec[7];
                        break;
                    case 0x04: // extended linear address
                        baseAddress = ((rec[4] << 8) + rec[5]) << 16;
                        break;
                    case 0x05: // start linear address
                        startAddress = (rec[4] << 24) + (rec[5] << 16) + (rec[6] << 8) + rec[7];
                        break;
                }
            }
            return records;
        }

        public static string ToBHex(byte value)
        {
            return value.ToString("X2");
        }

        public static string ToWHex(int value)
        {
            return value.ToString("X4");
        }

        /// <summary>
        /// The bytes as two-digit hex numbers separated by spaces, e.g. "02 01 0C".
        /// </summary>
        public static string ToHexString(ref byte[] bytes)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in bytes)
                sb.Append(b.ToString("X2")).Append(' ');
            return sb.ToString().TrimEnd();
        }

        /// <summary>
        /// The bytes as characters. With stripPadding the 0x00 and 0xFF bytes that pad fixed-size
        /// text fields are left out.
        /// </summary>
        public static string ByteArrayToString(byte[] bytes, bool stripPadding)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in bytes)
            {
                if (!(stripPadding && (b == 0x00 || b == 0xFF)))
                    sb.Append((char)b);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The low 16 bits, least significant byte first.
        /// </summary>
        public static byte[] U16AsByteArray(long value)
        {
            return new byte[] { (byte)(value & 0xFF), (byte)((value >> 8) & 0xFF) };
        }

        /// <summary>
        /// The low 32 bits, least significant byte first.
        /// </summary>
        public static byte[] U32AsByteArray(long value)
        {
            return new byte[] { (byte)(value & 0xFF), (byte)((value >> 8) & 0xFF), (byte)((value >> 16) & 0xFF), (byte)((value >> 24) & 0xFF) };
        }

        /// <summary>
        /// Serial frame checksum: the 8-bit sum of the first count bytes of buffer.
        /// </summary>
        public static byte CalculateChecksum(ref byte[] buffer, int count)
        {
            int sum = 0;
            for (int i = 0; i < count; i++)
                sum += buffer[i];
            return (byte)(sum & 0xFF);
        }
    }
}
