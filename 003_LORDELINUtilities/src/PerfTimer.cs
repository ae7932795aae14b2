using System;
using System.Runtime.InteropServices;

namespace LORDELIN.Utilities
{
    public class PerfTimer
    {
        /// <summary>
        /// Matches the 64-bit counter layout that the Win32 calls expect.
        /// </summary>
        private struct LARGE_INTEGER
        {
            public Int64 count;
        } // struct LARGE_INTEGER

        [DllImport("Kernel32.dll")]
        private static extern void QueryPerformanceCounter(ref LARGE_INTEGER li);

        [DllImport("Kernel32.dll")]
        private static extern void QueryPerformanceFrequency(ref LARGE_INTEGER li);


        /// <summary>
        /// Ticks per second. Dividing a tick difference by this value gives seconds.
        /// </summary>
        private Int64 m_Frequency;
        private LARGE_INTEGER Counter_Start;
        private LARGE_INTEGER Counter_End;

    } // class PerfTimer
} // namespace LORDELIN.Utilities
