using System;

namespace LORDELIN.Utilities
{
    // ---------------------------------------------------

    /// <summary>
    /// Summary description for LongArray. This structure is required to address objects whose index exceeds
    /// the maximum allowed 2^31 value. Operations: Length, get and set by index.
    /// </summary>
    internal class LongArray
    {
        /// <summary>
        /// Stored as a long because the total can exceed Int32 range.
        /// </summary>
        protected long m_length;

        protected long Length { get { return m_length; } }

        // index from left. [begins from zero]
        public object this[long l]
        {
            // Splits the long index into row c and column r. For l = 2147483649, c = 1 and r = 2.
            set
            {
                if (l < 0)
                    return;

                // unbox the iterative matrix level.
                int c = (int)(l / MAX_ROW_LEN);
                int r = (int)(l % MAX_ROW_LEN);

                arr[c][r] = value;
            }   // set

            get
            {
                // A negative index reads as null rather than throwing.
                if (l < 0)
                    return null;

                // unbox the iterative matrix level.
                int c = (int)(l / MAX_ROW_LEN);
                int r = (int)(l % MAX_ROW_LEN);

                return arr[c][r];
            }   // get
        }   // index

        // -----------------------------------------------

        private const long MAX_ROW_LEN = System.Int32.MaxValue;
        /// <summary>
        /// About 4.6e18. This still fits in a long, whose maximum is about 9.2e18.
        /// </summary>
        public const long MAX_LEN = MAX_ROW_LEN * MAX_ROW_LEN;

        // -----------------------------------------------

        // Actual structure of the matrix to hold (object) elements.
        protected object[][] arr;

    }   // class LongArray

}   // namespace LORDELIN.Utilities
