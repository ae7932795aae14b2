/*
 * Counts and finds set bits in a byte array treated as one big number, with bit 0 the lowest bit
 * of the last byte. LeftMost and RightMost return IndexFromRight positions.
 */
namespace LORDELIN.Utilities
{
    //=========================================================================================================
    public partial class BitMap
    {
        private byte[] val;

        public BitMap(byte[] val) { this.val = val; }

        public int CountBits { get { return BitMap2NumBits(val); } }
        public IndexFromRight LeftMost { get { return LeftMostOne(val); } }
        public IndexFromRight RightMost { get { return RightMostOne(val); } }

        /// <summary>
        /// Bits are numbered from the right across the whole array: 0 is the lowest bit of the last byte.
        /// </summary>
        public static int BitMap2NumBits(byte[] b)
        {
            // Shifts each byte right until it is zero, adding its low bit; the loop ends because a
            // byte widened to int is never negative.
            int iCount = 0;
            foreach (byte x in b)
                for (int v = x; v != 0; v >>= 1)
                    iCount += v & 1;
            return iCount;
        }

        public static IndexFromRight LeftMostOne(byte[] b)
        {
            // Scans from the highest bit down, so the first hit is the leftmost; an empty array
            // returns NOT_FOUND.
            for (int i = b.Length * 8 - 1; i >= 0; i--)
                if (IsSet(b, i))
                    return new IndexFromRight(i);
            return IndexFromRight.NOT_FOUND;
        }

        public static IndexFromRight RightMostOne(byte[] b)
        {
            // For {0x01, 0x80} this returns 7 (the top bit of the last byte), and LeftMostOne
            // returns 8.
            for (int i = 0; i < b.Length * 8; i++)
                if (IsSet(b, i))
                    return new IndexFromRight(i);
            return IndexFromRight.NOT_FOUND;
        }

        private static bool IsSet(byte[] b, int iBit)
        {
            // Bit 8 of {0x01, 0x80}: the byte index is 2-1-1=0 and the mask is 1<<0, so the test
            // reads 0x01 and finds the bit set.
            return (b[b.Length - 1 - iBit / 8] & (1 << (iBit % 8))) != 0;
        }

    }   //===EOF====================================================================================================
}
