namespace LORDELIN.Utilities
{
    //=========================================================================================================
    public partial class BitMap
    {
        private byte[] val;
        /// <summary>
        /// These are computed from val on every read, not cached.
        /// </summary>
        public int CountBits { get { return LORDELIN.Utilities.BitMap.BitMap2NumBits(val); } }
        public IndexFromRight LeftMost { get { return LORDELIN.Utilities.BitMap.LeftMostOne(val); } }
        public IndexFromRight RightMost { get { return LORDELIN.Utilities.BitMap.RightMostOne(val); } }

    }   //===EOF====================================================================================================
}
