/*
 * Provides a process-wide reader lock that one owner can take repeatedly. A static AutoResetEvent
 * admits one owner at a time. A repeated Lock by the current owner only increments a counter, and
 * the event is set again once Unlock brings that counter back to zero. Owner and counter live in
 * the instance returned by GetInstance, while the event is static.
 */
using System;
using System.Threading;

namespace FeliCaProxyService.Utils
{
    class Pasori
    {
        private static Pasori myInstance = null;
        /// <summary>
        /// Starts signalled, so the first Lock passes without waiting; the event resets itself as
        /// soon as one waiter passes.
        /// </summary>
        private static AutoResetEvent mutex = new AutoResetEvent(true);
        private string owner = "";
        private int lockTimeout;
        /// <summary>
        /// Lock calls minus Unlock calls made by the current owner.
        /// </summary>
        private int lockCount;
        private int unlockTimeout;
        private DateTime lockTime = DateTime.Now;

        public string Owner
        {
            get { return owner; }
            set { owner = value; }
        }
        public int LockTimeout
        {
            get { return lockTimeout; }
            set { lockTimeout = value; }
        }
        public int UnlockTimeout
        {
            get { return unlockTimeout; }
            set { unlockTimeout = value; }
        }

        public Pasori()
        {
        }

        /// <summary>
        /// Synchronized on a static method locks on the type, so concurrent first calls create a
        /// single instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        static public Pasori GetInstance()
        {
            if (myInstance == null)
            {
                myInstance = new Pasori();
            }
            return myInstance;
        }

        /// <summary>
        /// Only drops the reference. The static event keeps its state, so a later instance starts
        /// with no owner while the event may still be unsignalled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        static public void ReleaseInstance()
        {
            if (myInstance != null)
            {
                myInstance = null;
            }
        }

        /// <summary>
        /// lockSec becomes milliseconds for the wait; 5 waits up to 5000 ms. The wait runs outside
        /// lock (this), so the holder can call Unlock meanwhile.
        /// </summary>
        public bool Lock(string owner, int lockSec, int unlockSec)
        {
            lock (this)
            {
                if (this.owner == owner)
                {
                    this.lockCount++;
                    return true;
                }
            }
            bool ret = false;
            // On timeout returns false and leaves every field unchanged.
            ret = mutex.WaitOne(lockSec * 1000, false);
            lock (this)
            {
                if (ret == true)
                {
                    this.owner = owner;
                    this.lockTimeout = lockSec;
                    this.unlockTimeout = unlockSec;
                    this.lockTime = DateTime.Now;
                    this.lockCount++;
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Returns false for a caller that is not the current owner, leaving the count as it is.
        /// </summary>
        public bool Unlock(string owner)
        {
            lock (this)
            {
                if (this.owner == owner)
                {
                    this.lockCount--;
                    // Only the last matching Unlock releases. For Lock, Lock, Unlock, Unlock the
                    // count goes 1, 2, 1, 0, and the event is set on the fourth call.
                    if (this.lockCount == 0)
                    {
                        mutex.Set();
                        this.owner = "";
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
