namespace LORDELIN.Utilities
{
    //---------------------------------------------------------------------------------
    public class Asn1Exception : System.Exception
    {
    }

    //---------------------------------------------------------------------------------
    /// <summary>
    /// This class is used to store the tag, length and value for an ASN1 object.
    /// <para>Use this when you know that you do not have nested ASN1 objects. Otherwise,
    /// please use <code>CompositeASN1</code> as the container that has multiple ASN1 objects
    /// inside.</para>
    /// </summary>
    public class Asn1
    {
        /// <summary>
        /// Tag is a single byte here, unlike TLV, which stores a byte array.
        /// </summary>
        private byte bTag;
        private int iLen;
        private byte[] val;

        /// <summary>
        /// Static, so the last error is shared across all instances and threads.
        /// </summary>
        protected static string strLastError = string.Empty;

        public static string LastError { get { return strLastError; } }

        /// <summary>
        /// The Tag for the TLV expressed in hex.
        /// </summary>
        public string strTag { get; set; }

        public string strValue { get; set; }

        /// <summary>
        /// This is the hex representation of the tag.
        /// </summary>
        public byte Tag { get { return bTag; } set { bTag = value; } }

        /// <summary>
        /// Virtual so that CompositeAsn1 can build the value from its children.
        /// </summary>
        public virtual byte[] Value { get { return val; } set { val = value; } }

        /// <summary>
        /// Length of the value.
        /// </summary>
        public int Length { get { return iLen; } set { iLen = value; } }

        /// <summary>
        /// Sets Length to the length of Value; CompositeAsn1 callers invoke it after nesting objects.
        /// </summary>
        public void SetLength() { iLen = Value.Length; }

    }   //==========================================================
}
