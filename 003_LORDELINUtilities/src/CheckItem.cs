/*
 * Pairs a display title with a 64-bit value; FlagsForm shows Title in its list and ORs Value into
 * the result.
 */
namespace LORDELIN.Utilities
{
    //=========================================================================================================
    public class CheckItem
    {
        private string sTitle;
        private ulong val;
        public string Title { get { return sTitle; } set { sTitle = value; } }
        public ulong Value { get { return val; } set { val = value; } }
    }	// CheckItem
}
