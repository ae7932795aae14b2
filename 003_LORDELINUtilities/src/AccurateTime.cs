/*
 * Builds the current time from one DateTime.Now reading taken at type initialization plus the
 * elapsed count of a PerfTimer created at that same moment.
 */
using System;

namespace LORDELIN.Utilities
{
    public class AccurateTime
    {
        private const long TICKS_PER_SECOND = 10000000;
        private const long TICKS_PER_MILLISECOND = 10000;
        private const long TICKS_PER_NANOSECONDS = 10;        
        private static PerfTimer perf;
        private static DateTime st;

        static AccurateTime()
        {
            perf = new PerfTimer();
            st = DateTime.Now;
        }

        public static DateTime Now
        {
            // AddTicks reads the elapsed value as 100-nanosecond ticks.
            get { return st.AddTicks(perf.Elapsed); }          
        }

        public static string NowString
        {
            // Seven fractional-second digits print the full tick resolution.
            get { return Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff"); }
        }
    }
}
