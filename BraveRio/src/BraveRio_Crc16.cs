/*
 * Computes a table-driven CRC-16 with polynomial 0x1021, most significant bit first, starting from
 * zero. The constructor fills a 256-entry table, and the ComputeChecksum overloads then process
 * one byte per table lookup.
 */
using System;
using System.Text;

namespace BraveRio {
    public class BraveRio_Crc16 {
        public enum InitialCrcValue { Zeros = 0, NonZero1 = 0xffff, NonZero2 = 0x1D0F }
        const ushort polynomial = 0x1021;
        ushort[] table = new ushort[256];

        public ushort ComputeChecksum(byte[] bytes) {
            return ComputeChecksum(bytes, 0);
        }
        public ushort ComputeChecksum(byte[] bytes, int from) {
            return ComputeChecksum(bytes, from, bytes.Length - from);
        }
        /// <summary>
        /// Each step indexes the table with the top byte of crc XOR the next data byte, then shifts
        /// crc left 8. A count of 0 returns 0.
        /// </summary>
        public ushort ComputeChecksum(byte[] bytes, int from, int count) {
            ushort crc = 0;
            for (int i = from + count, j = from; j < i; ++j) {
                crc = (ushort)((crc << 8) ^ table[((crc >> 8) ^ (0xff & bytes[j]))]);
            }
            return crc;
        }
        /// <summary>
        /// Byte order of the result follows the machine's BitConverter.IsLittleEndian setting.
        /// </summary>
        public byte[] ComputeChecksumBytes(byte[] bytes) {
            ushort crc = ComputeChecksum(bytes);
            return BitConverter.GetBytes(crc);
        }

        /// <summary>
        /// Entry i is the CRC of the single byte i starting from zero. Its bits are shifted in from
        /// the top, and the polynomial is XORed in on each carry out of bit 15.
        /// </summary>
        public BraveRio_Crc16() {
            ushort temp, a;
            for(int i=0; i < table.Length; ++i) {
                temp = 0;
                a = (ushort)(i << 8);
                for(int j=0; j < 8; ++j) {
                    if(((temp ^ a) & 0x8000) != 0) {
                        temp = (ushort)((temp << 1) ^ polynomial);
                    } else {
                        temp <<= 1;
                    }
                    a <<= 1;
                }
                table[i] = temp;
            }
        }

    }
}
