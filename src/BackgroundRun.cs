using System;
using System.Threading;

namespace DesktopTweet
{
    /// <summary>
    /// Runs work on a background thread and hands its results back to the thread that started it.
    /// After Cancel, or a new Start, nothing that an earlier run reports is delivered.
    /// </summary>
    internal class BackgroundRun
    {
        private SynchronizationContext _context;
        private Thread _thread;
        private int _run = 0;

        /// <summary>
        /// Starts the work, which gets the number of this run to report with.
        /// </summary>
        public void Start(Action<int> work)
        {
            int run = ++_run;
            _context = SynchronizationContext.Current;
            _thread = new Thread(delegate() { work(run); });
            _thread.IsBackground = true;
            _thread.Start();
        }

        public void Cancel()
        {
            _run++;
            if (_thread != null && _thread.IsAlive && _thread != Thread.CurrentThread)
                _thread.Abort();
        }

        /// <summary>
        /// Runs the callback on the starting thread, unless the run was cancelled or replaced by then.
        /// </summary>
        public void Report(int run, SendOrPostCallback callback)
        {
            SendOrPostCallback guarded = delegate(object state) { if (run == _run) callback(state); };
            if (_context != null)
                _context.Post(guarded, null);
            else
                guarded(null);
        }
    }
}
