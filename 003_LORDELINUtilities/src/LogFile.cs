using System.IO;

namespace LORDELIN.Utilities
{
    public class LogFile
    {
        /// <summary>
        /// Static: shared across all LogFile instances.
        /// </summary>
        public static string lastText;

        protected string pvPath;
        protected bool pvUseLog;
        /// <summary>
        /// When set, the log is reopened on every write so data reaches disk before a crash.
        /// </summary>
        protected bool pvOpenEveryTime;  // this is just here for debugging (eg. to easily flush log data as a log lost due to uncaught exception is useless)

        /// <summary>
        /// Stays open across writes unless OpenEveryTime is set.
        /// </summary>
        protected StreamWriter file;
        public string Path { get { return pvPath; } set { pvPath = value; } }
        public bool Active { get { return pvUseLog; } set { pvUseLog = value; } }
        public bool OpenEveryTime { get { return pvOpenEveryTime; } set { pvOpenEveryTime = value; } }
    }   // class LogFile  
}   // namespace LORDELIN.Utilities
