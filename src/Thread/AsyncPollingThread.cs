/*
 * Polls the reader/writer on a background thread and reports each result to `FeliCaFind`
 * subscribers, pausing 300 ms after every attempt. Each `RunJob` opens the reader if needed, polls
 * with the wildcard system code, and raises `FeliCaFind` with an `AutoPollingStatus` of
 * rw_not_active, card_find or card_lost passed as the sender. When no handler is subscribed,
 * `RunJob` calls `Stop` instead of polling. One shared instance is handed out by `GetInstance`.
 */
using System;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Status;
using FeliCaProxyService.Utils;

namespace FeliCaProxyService.Thread
{
    class AsyncPollingThread : ListenerThreadBase
    {
        public delegate void OnFeliCaFind(object sender, EventArgs e);
        public event OnFeliCaFind FeliCaFind;

        /// <summary>
        /// Created lazily by `GetInstance`; `ReleaseInstance` only clears this reference, so the
        /// next `GetInstance` builds a fresh object while any thread started by the old one keeps
        /// its own state.
        /// </summary>
        private static AsyncPollingThread myInstance;
        private System.Threading.Thread thread;

        public static AsyncPollingThread GetInstance()
        {
            if (myInstance == null)
            {
                myInstance = new AsyncPollingThread();
            }
            return myInstance;
        }

        public static void ReleaseInstance()
        {
            myInstance = null;
        }

        public AsyncPollingThread()
        {
            AutoPollingFlag = true;
        }

        public void Start()
        {
            // `ExitFlag` is cleared even when a live thread already exists and no new thread is
            // started.
            ExitFlag = false;
            if (thread != null && thread.IsAlive)
            {
                return;
            }
            thread = new System.Threading.Thread(new System.Threading.ThreadStart(Run));
            thread.IsBackground = true;
            thread.Start();
        }

        public bool IsExistAutoPollingThread()
        {
            // True only while the thread is alive and at least one handler is subscribed.
            return thread != null && thread.IsAlive && FeliCaFind != null;
        }

        public override void RunJob()
        {
            // Copying the event to a local keeps a concurrent unsubscribe from nulling it between
            // the check and the call.
            OnFeliCaFind handler = FeliCaFind;
            if (handler == null)
            {
                Stop();
                return;
            }

            try
            {
                FeliCaApi api = FeliCaApi.GetInstance();
                if (api.IsRwOpen() == false)
                {
                    api.OpenReaderWriterAuto();
                }

                AutoPollingStatus status;
                // `IsRwOpen` is checked again because the open attempt above may have failed.
                if (api.IsRwOpen() == false)
                {
                    status = new AutoPollingStatus("rw_not_active");
                }
                else if (api.RwPolling(new byte[] { 0xFF, 0xFF }, 0))
                {
                    status = new AutoPollingStatus("card_find", "FFFF",
                        Utils.Byte.Byte2String(api.CardIDm), Utils.Byte.Byte2String(api.CardPMm));
                }
                else
                {
                    status = new AutoPollingStatus("card_lost");
                }
                // Subscribers receive the status as the sender; `CommandProxy` casts it back to
                // `AutoPollingStatus`.
                handler(status, EventArgs.Empty);
            }
            catch (FeliCaProxyServiceException eFeliCaProxyServiceException)
            {
                // Only `FeliCaProxyServiceException` is caught and logged here; any other
                // exception leaves `RunJob`.
                Console.WriteLine("AsyncPollingThread : RunJob() " + eFeliCaProxyServiceException.Message);
            }
            // The pause runs after both a delivered result and a caught failure.
            System.Threading.Thread.Sleep(300);
        }
    }
}
