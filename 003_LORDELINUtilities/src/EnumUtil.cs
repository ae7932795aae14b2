using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LORDELIN.Utilities
{
    /// <summary>
    /// This class encapsulates helpers to deal with enum types.
    /// </summary>
    public static class EnumUtil
    {
        /// <summary>
        /// Base for creating a bit mask.
        /// </summary>
        private const String OR = "|";
        /// <summary>
        /// Used to separate Name-Value in the List.
        /// </summary>
        private const String SEPARATE = " - ";
    }
}
