/*
 * One log record: time, a one-character type and a data string.
 */
using System;

namespace LORDELIN.Utilities
{
    public class LogEntry
    {
        public DateTime time;
        public char EntryType;
        public string Data;
        /// <summary>
        /// Static, so changing it affects every entry.
        /// </summary>
        public static char Delimiter = '|';

    } // LogEntry
} // namespace LORDELIN.Utilities
