/*
 * Runs a background thread that drains a shared queue and passes each message to a subclass's
 * HandleMessage. PostMessage may be called from any thread, and messages posted before Start wait
 * in the queue. Start must come before Stop, because Stop joins the thread that Start created.
 */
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
        public int LoopInterval { get { return m_iLoopInterval; } set { m_iLoopInterval = value; } }

        // -----------------------------------------------

        protected const int DAFAULT_LOOP_INTERVAL = 10;

        /// <summary>
        /// Set by Start and Stop on the caller's thread and read by the pump loop.
        /// </summary>
        protected bool m_bContinue;
        protected Thread m_thread;
        protected Queue m_MessageQueue;

        protected int m_iLoopInterval = MessagePump.DAFAULT_LOOP_INTERVAL;

        // -----------------------------------------------

        protected MessagePump()
        {
            // The synchronized wrapper puts Enqueue from posting threads and Dequeue on the pump
            // thread under one lock.
            m_MessageQueue = Queue.Synchronized(new Queue());
            // Read only in Start, so a change made after Start has no effect until the next Start.
            PumpThreadPriority = ThreadPriority.Normal;
        }

        public void Start()
        {
            m_bContinue = true;
            m_thread = new Thread(new ThreadStart(Pump));
            // A background thread does not keep the process alive at exit.
            m_thread.IsBackground = true;
            m_thread.Priority = PumpThreadPriority;
            m_thread.Start();
        }

        public void PostMessage(object oMessage)
        {
            m_MessageQueue.Enqueue(oMessage);
        }

        public void Stop()
        {
            // Stop before any Start finds m_thread null and throws; otherwise Join waits for the
            // current drain and one sleep.
            m_bContinue = false;
            m_thread.Join();
        }

        // The pump thread: hands each queued message to HandleMessage, then pauses LoopInterval ms.
        private void Pump()
        {
            while (m_bContinue)
            {
                // Drains the whole queue before sleeping, so a burst is handled without pauses
                // between messages.
                while (m_MessageQueue.Count > 0)
                    HandleMessage(m_MessageQueue.Dequeue());
                // Default 10 ms; messages posted during the sleep wait for the next pass.
                Thread.Sleep(m_iLoopInterval);
            }
        }

        // -----------------------------------------------

        protected abstract void HandleMessage(object oMessage);

    }   // class MessagePump

}   // namespace LORDELIN.Utilities
