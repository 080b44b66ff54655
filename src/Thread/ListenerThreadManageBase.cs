/*
 * Runs a subclass's `Run` on a background thread and raises `Terminate` on that thread when `Run`
 * returns. `IsExistThread` reports whether that thread is active, and `ExitFlag` is the stop
 * request that `Run` implementations poll.
 */
using System;

namespace FeliCaProxyService.Thread
{
    class ListenerThreadManageBase
    {
        public delegate void OnTerminate(object sender, EventArgs e);
        public event OnTerminate Terminate;

        private System.Threading.Thread thread;
        private bool existFlag = false;
        private bool exitFlag = false;

        public bool ExitFlag
        {
            get { return exitFlag; }
            set { exitFlag = value; }
        }

        public void Start()
        {
            // The flag is set before the thread starts, so `IsExistThread` is true as soon as
            // `Start` returns.
            existFlag = true;
            thread = new System.Threading.Thread(new System.Threading.ThreadStart(Execute));
            thread.IsBackground = true;
            thread.Start();
        }

        private void Execute()
        {
            Run();
            // The flag is cleared before `Terminate` is raised, so handlers already see the thread
            // as finished.
            existFlag = false;
            if (Terminate != null)
            {
                Terminate(this, EventArgs.Empty);
            }
        }

        public virtual void Run()
        {
        }

        public virtual void Stop()
        {
            exitFlag = true;
        }

        public bool IsExistThread()
        {
            return existFlag;
        }
    }
}
