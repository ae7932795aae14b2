/*
 * Holds one process-wide callback that receives text to show.
 */
namespace LORDELIN.Utilities
{
    /// <summary>
    /// Displays the text it is handed.
    /// </summary>
    public delegate void DisplayFunction(string text);

    //=========================================================================================================
    public class CDisplay
    {
        /// <summary>
        /// Static, so the last function assigned replaces any earlier one for every caller; it
        /// starts as null.
        /// </summary>
        private static DisplayFunction displayFunc = null;

        /// <summary>
        /// Write-only; code outside the class cannot read the current function back.
        /// </summary>
        public static DisplayFunction DisplayFunc { set { displayFunc = value; } }

    }   //===EOF====================================================================================================
}
