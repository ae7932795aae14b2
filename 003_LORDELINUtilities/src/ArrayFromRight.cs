/*
 * Wraps a byte array so that index 0 addresses its last byte, counting leftward.
 */
namespace LORDELIN.Utilities
{
    //=========================================================================================================         
    public class ArrayFromRight
    {
        private byte[] b;

        /// <summary>
        /// Keeps the caller's array itself, so writes through the indexer change that array.
        /// </summary>
        public ArrayFromRight(byte[] b) { this.b = b; }

        public virtual byte this[IndexFromRight n]
        {
            // With a 4-byte array, Index 0 reads b[3] and Index 3 reads b[0]; Index 4 or a
            // negative value is out of range and throws.
            get { return b[b.Length - n.Index - 1]; }
            set { b[b.Length - n.Index - 1] = value; }
        }

        public byte[] NormalArray { get { return b; } }

    }   //===EOF====================================================================================================
}
