/*
 * Holds a PerfTimer, a list of timings and an Active flag.
 */
using System.Collections;

namespace LORDELIN.Utilities
{
  //=========================================================================================================
  public class MultiTimer
  {
    private PerfTimer pt;
    private IList timings;
    public bool Active;
  } // class MultiTimer
} // namespace LORDELIN.Utilities
