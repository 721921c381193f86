/*
 * Computes CRC-32 with a 256-entry table that is built once, when the type is first used. Each
 * input byte picks a table entry by the low eight bits of the running value.
 */
using System.Text;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// The CRC-32 (IEEE 802.3) checksum.
    /// </summary>
    public static class Crc32Checksum
    {
        private static readonly uint[] Table = CreateTable();

        public static uint ComputeHash(byte[] data)
        {
            // The value starts as all ones and is inverted at the end, so empty data gives 0.
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
                crc = Table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return ~crc;
        }

        /// <summary>
        /// The checksum of the text's UTF-8 bytes as eight lower-case hex digits.
        /// </summary>
        public static string ComputeHashString(string text)
        {
            // Null text is hashed as empty text, giving "00000000".
            return ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)).ToString("x8");
        }

        private static uint[] CreateTable()
        {
            var table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                table[i] = c;
            }
            return table;
        }
    }
}
