using System.Threading;
using System.Collections;

namespace LORDELIN.Utilities
{
    // ------------------------------------------

    /// <summary>
    /// MessagePump abstract class. Allows dynamic binding and therefore overriding virtual HandleMessage().
    /// </summary>
    public abstract class MessagePump
    {

        // -----------------------------------------------

        public ThreadPriority PumpThreadPriority { get; set; }

        // in milliseconds
        public int LoopInterval { get; set; }

        // -----------------------------------------------

        protected const int DAFAULT_LOOP_INTERVAL = 10;

        /// <summary>
        /// The pump thread loops while this is true. Clearing it ends the loop.
        /// </summary>
        protected bool m_bContinue;
        protected Thread m_thread;
        /// <summary>
        /// A Queue is not synchronized by itself. Producers and the pump thread need a lock or a
        /// synchronized wrapper.
        /// </summary>
        protected Queue m_MessageQueue;

        /// <summary>
        /// The pause between queue checks, in milliseconds.
        /// </summary>
        protected int m_iLoopInterval = MessagePump.DAFAULT_LOOP_INTERVAL;

        // -----------------------------------------------

        protected abstract void HandleMessage(object oMessage);

    }   // class MessagePump

}   // namespace LORDELIN.Utilities
