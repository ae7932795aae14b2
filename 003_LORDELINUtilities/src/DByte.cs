/*
 * Holds a fixed set of delimiter bytes: carriage return, line feed, space and punctuation.
 */
namespace LORDELIN.Utilities
{
    //=========================================================================================================
    public class DByte
    {
        /// <summary>
        /// '{', '}' and '|' each appear twice; a membership test gives the same answer as with one
        /// copy.
        /// </summary>
        private static byte[] delimiters = { (byte)'\x0D', (byte)'\x0A', (byte)' ', (byte)'~', (byte)'`', (byte)'!', (byte)'@', (byte)'#', (byte)'$', (byte)'%', (byte)'^',
      (byte)'&', (byte)'*', (byte)'(', (byte)')', (byte)'_', (byte)'+', (byte)'{', (byte)'}', (byte)'|', (byte)':', (byte)'\"', (byte)';', (byte)'\'',
      (byte)',', (byte)'.', (byte)'/', (byte)'<', (byte)'>', (byte)'?', (byte)'{', (byte)'}', (byte)'|', (byte)'\\' };
    }   // DBytePublics EOF........
}
