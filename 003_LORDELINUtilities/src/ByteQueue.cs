/*
 * Holds the fields of a byte queue with a 1024-byte buffer and head and tail positions.
 */
namespace LORDELIN.Utilities
{
    //=========================================================================================================
    public class ByteQueue
    {
        public const int DEFAULT_CAPACITY = 1024;

        private byte[] b;
        private int iHead, iTail;

        public ByteQueue() { b = new byte[DEFAULT_CAPACITY]; }

        /// <summary>
        /// Both positions start at 0, so a new queue reports length 0.
        /// </summary>
        public int Length { get { return iTail - iHead; } }
        /// <summary>
        /// 1024 for a queue built by the default constructor.
        /// </summary>
        public int Capacity { get { return b.Length; } }

    }   //===EOF====================================================================================================
}
