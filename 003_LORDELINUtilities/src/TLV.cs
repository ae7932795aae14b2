using System;

namespace LORDELIN.Utilities
{
    //---------------------------------------------------------------------------------
    public class TLVException : System.Exception
    {
    }

    /// <summary>
    /// This class is used to store the tag, length and value for a TLV object.
    /// <para>Use this when you know that you do not have nested TLV objects. Otherwise,
    /// please use <code>CompositeTLV</code> as the container that has multiple TLV objects
    /// inside.</para>
    /// </summary>
    public partial class TLV
    {
        /// <summary>
        /// Tag is a byte array, so multi-byte tags are supported.
        /// </summary>
        private byte[] tag;
        private int iLen;
        private byte[] val;

        /// <summary>
        /// Static: shared across all TLV instances and threads.
        /// </summary>
        protected static string strLastError = String.Empty;

        public static string LastError { get { return strLastError; } }

        public string strTag { get; set; }
        
        public string strValue { get; set; }

        /// <summary>
        /// Formatted from the length on each read.
        /// </summary>
        public string strLength { get { return strLen(); } }

        public byte[] Tag { get { return tag; } set { tag = value; } }

        /// <summary>
        /// Virtual so that CompositeTLV can build the value from its children.
        /// </summary>
        public virtual byte[] Value { get { return val; } set { val = value; } }

        /// <summary>
        /// Length of the value.
        /// </summary>
        public int Length { get { return iLen; } set { iLen = value; } }

        /// <summary>
        /// Sets Length to the length of Value; CompositeTLV callers invoke it after nesting objects.
        /// </summary>
        public void SetLength() { iLen = Value.Length; }

        /// <summary>
        /// The length in BER form as upper-case hex: up to 0x7F one byte ("05"), above that 0x80 plus
        /// the number of length bytes, then those bytes ("81C8", "820100").
        /// </summary>
        protected string strLen()
        {
            if (iLen <= 0x7F)
                return iLen.ToString("X2");
            string strBytes = iLen.ToString("X");
            if (strBytes.Length % 2 != 0)
                strBytes = "0" + strBytes;
            return (0x80 + strBytes.Length / 2).ToString("X2") + strBytes;
        }
    }   // TLV EOF.....
}   // namespace LORDELIN.Utilities
