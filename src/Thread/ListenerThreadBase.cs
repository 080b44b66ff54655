/*
 * Runs a job loop that subclasses supply by overriding RunJob, then raises ThreadEnd. Run calls
 * RunJob once, or repeatedly while AutoPollingFlag is set, until Stop or ExitFlag sets the shared
 * exit flag.
 */
using System;

namespace FeliCaProxyService.Thread
{
    class ListenerThreadBase
    {
        public delegate void OnThreadEnd(object sender, EventArgs e);
        private OnThreadEnd threadEndHandler;

        public event OnThreadEnd ThreadEnd
        {
            add { threadEndHandler += value; }
            remove { threadEndHandler -= value; }
        }

        private bool exitFlag = false;

        public string name = "";

        public bool AutoPollingFlag = false;

        public bool ExitFlag
        {
            get { return exitFlag; }
            set { exitFlag = value; }
        }

        public void Run()
        {
            // The flag is checked only between jobs, so Stop never interrupts a RunJob in
            // progress. If the flag is already set, no job runs but ThreadEnd still fires.
            while (exitFlag == false)
            {
                RunJob();

                if (AutoPollingFlag == false) break;
            }

            // イベントハンドラを呼出し
            if (threadEndHandler != null)
            {
                threadEndHandler(this, EventArgs.Empty);
            }
        }

        public virtual void RunJob()
        {

        }

        public virtual void Stop()
        {
            exitFlag = true;
        }
    }
}
