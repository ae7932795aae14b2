using System;

namespace LORDELIN.Utilities
{

    // ---------------------------------------------------

    /// <summary>
    /// Usage: 
    ///	static LoadForcer devF = new LoadForcer();
    /// </summary>
    public class LoadForcer
    {
        /// <summary>
        /// The time at which the static instance was created.
        /// </summary>
        public DateTime loadTime;
    }  
}
