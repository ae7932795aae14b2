/*
 * Wraps a bit or byte position counted from the right end of an array.
 */
namespace LORDELIN.Utilities
{
    //=========================================================================================================
    public partial class IndexFromRight
    {
        public int Index;

        /// <summary>
        /// Value -128 marks "no bit found"; this one shared instance is what BitMap returns.
        /// </summary>
        public static IndexFromRight NOT_FOUND = new IndexFromRight(-128);

        public IndexFromRight(int i) { Index = i; }

    }   //===EOF====================================================================================================
}
