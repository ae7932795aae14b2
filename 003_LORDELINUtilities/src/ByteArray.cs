/*
 * Exposes a public byte array through an indexer and a length.
 */
namespace LORDELIN.Utilities
{
    //=========================================================================================================
    [System.CLSCompliant(false)]
    public class ByteArray
    {
        /// <summary>
        /// Null until a caller assigns it; the indexer and Length throw before then.
        /// </summary>
        public byte[] Bytes;
        public byte this[int iIndex]
        {
            set { Bytes[iIndex] = value; } get { return Bytes[iIndex]; }
        }
        public int Length { get { return Bytes.Length; } }

    }   //===EOF==========================================================================================================
}
