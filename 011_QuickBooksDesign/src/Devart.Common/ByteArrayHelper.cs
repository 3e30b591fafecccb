/*
 * Provides static byte-array utilities: reading and writing 32-bit and 64-bit integers in either
 * byte order, XOR, comparison, resizing, random fill and ASCII decoding. No method checks bounds
 * itself. An offset or count outside the array surfaces as IndexOutOfRangeException from the array
 * access, or ArgumentException from Buffer.BlockCopy.
 */
namespace Devart.Common
{
	using System;
	using System.Data.Common;
	using System.Text;
	using System.Security.Cryptography;

	#region ByteArrayHelper
	internal sealed class ByteArrayHelper {

        #region static methods
        /// <summary>
        /// Least significant byte comes first: bytes 01 02 03 04 at offset give 0x04030201.
        /// </summary>
        public static uint ReadUInt32LE(Byte[] src, Int32 offset) {
            return (uint)(src[offset] | (src[offset + 1] << 8) | (src[offset + 2] << 16) | (src[offset + 3] << 24));
		}
        /// <summary>
        /// Inverse of ReadUInt32LE. It writes four bytes starting at offset, lowest byte first.
        /// </summary>
        public static void WriteUInt32LE(uint value, Byte[] dest, Int32 offset) {
            dest[offset] = (Byte)(value & 0xFF);
            dest[offset + 1] = (Byte)((value >> 8) & 0xFF);
            dest[offset + 2] = (Byte)((value >> 16) & 0xFF);
            dest[offset + 3] = (Byte)((value >> 24) & 0xFF);
		}
        /// <summary>
        /// Most significant byte comes first: bytes 01 02 03 04 give 0x01020304.
        /// </summary>
        public static uint ReadUInt32BE(Byte[] src, Int32 offset)
        {
            return (uint)((src[offset] << 24) | (src[offset + 1] << 16) | (src[offset + 2] << 8) | (src[offset + 3]));
		}
        public static void WriteUInt32BE(uint value, Byte[] dest, Int32 offset)
        {
            dest[offset] = (Byte)((value >> 24) & 0xFF);
            dest[offset + 1] = (Byte)((value >> 16) & 0xFF);
            dest[offset + 2] = (Byte)((value >> 8) & 0xFF);
            dest[offset + 3] = (Byte)(value & 0xFF);
        }
        /// <summary>
        /// Always reads src[0] through src[7], with no offset, so the array needs at least eight
        /// bytes.
        /// </summary>
        public static UInt64 ReadUInt64BE(Byte[] src) {
            return ((UInt64)src[0] << 56) | ((UInt64)src[1] << 48) | ((UInt64)src[2] << 40) | ((UInt64)src[3] << 32) | ((UInt64)src[4] << 24) | ((UInt64)src[5] << 16) | ((UInt64)src[6] << 8) | (UInt64)src[7];
		}

        /// <summary>
        /// XORs count bytes of src into dest in place. A count of zero or less changes nothing.
        /// </summary>
        public static void XorBytes(byte[] src, int srcOffset, int count, byte[] dest, int destOffset) {
			for (; count > 0; count--)
				dest[destOffset++] ^= src[srcOffset++];
		}

        /// <summary>
        /// Returns the second byte minus the first at the first position where they differ, or 0 if
        /// all count bytes match. For example, 0x05 against 0x07 gives 2, so a positive result
        /// means second is larger.
        /// </summary>
        public static int CompareBytes(byte[] first, int firstOffset, byte[] second, int secondOffset, int count) {
			for (int i = 0; i < count; i++)
				if (first[firstOffset + i] != second[secondOffset + i])
					return second[secondOffset + i] - first[firstOffset + i];
			return 0;
		}

        /// <summary>
        /// Arrays of different lengths are ordered by length alone (second length minus first
        /// length) before any byte is compared.
        /// </summary>
        public static Int32 CompareArrays(Byte[] first, Byte[] second) {
			if(first.Length != second.Length)
				return second.Length - first.Length;
			return ByteArrayHelper.CompareBytes(first, 0, second, 0, first.Length);
		}

        /// <summary>
        /// Returns value minus the first byte that differs from value, or 0 when the whole range
        /// equals value. An empty range gives 0.
        /// </summary>
        public static Int32 CompareToByte(Byte[] src, Int32 offset, Int32 count, Byte value) {
			int end = offset + count;
			for (int i = offset; i < end; i++)
				if (src[i] != value)
					return value - src[i];
			return 0;
		}
        /// <summary>
        /// Adjust a byte[] to a specified length using null (0x00) padding.
        /// </summary>
        public static Byte[] ResizeBytes(Byte[] arr, Int32 size)
        {
			// Copies min(arr.Length, size) bytes into the new array. A 3-byte array resized to 5
			// gets two zero bytes appended; resized to 2, it loses its last byte.
			Byte[] tmp = new byte[size];
            System.Buffer.BlockCopy(arr, 0, tmp, 0, (arr.Length < tmp.Length) ? arr.Length : tmp.Length);
			return tmp;
        }

        public static Byte[] GenerateRandomBytes(Int32 length) {
			Byte[] result = new Byte[length];
			RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
			rng.GetBytes(result);
			return result;
		}
        /// <summary>
        /// Writes each uint as four big-endian bytes, so { 0x01020304 } becomes 01 02 03 04. An
        /// empty array gives an empty result.
        /// </summary>
        public static Byte[] ToBigEndianBytes(uint[] values) {
			int count = values.Length;
			Byte[] result = new Byte[count * 4];
            Int32 index = 0;
			for (int i = 0; i < count; i++) {
				uint ui = values[i];
				result[index + 3] = (Byte)(ui);
				result[index + 2] = (Byte)(ui >> 8);
				result[index + 1] = (Byte)(ui >> 16);
				result[index] = (Byte)(ui >> 24);
				index += 4;
			}
			return result;
		}

        public static String BytesToAscii(Byte[] bytes) {
			return System.Text.Encoding.ASCII.GetString( bytes, 0, bytes.Length );
		}
        #endregion
    }
    #endregion

}
