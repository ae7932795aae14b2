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

        public PerfTimer()
        {
            LARGE_INTEGER freq = new LARGE_INTEGER();
            QueryPerformanceFrequency(ref freq);
            m_Frequency = freq.count;
            QueryPerformanceCounter(ref Counter_Start);
        }

        /// <summary>
        /// Time since construction in 100 ns ticks. Whole seconds and the remainder are scaled
        /// apart, so the count is never multiplied by 10^7 and long runs do not overflow.
        /// </summary>
        public long Elapsed
        {
            get
            {
                QueryPerformanceCounter(ref Counter_End);
                long count = Counter_End.count - Counter_Start.count;
                return count / m_Frequency * TimeSpan.TicksPerSecond + count % m_Frequency * TimeSpan.TicksPerSecond / m_Frequency;
            }
        }

    } // class PerfTimer
} // namespace LORDELIN.Utilities
