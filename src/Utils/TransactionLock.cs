/*
 * Provides a process-wide exclusive lock identified by an owner string. GetInstance returns a
 * shared instance. Lock waits on a static AutoResetEvent that starts signaled and, on success,
 * records the owner and the lock time. Unlock by the same owner signals the event again so the
 * next waiter can proceed. IsUnlockTimeout and IsExistLockOtherThread let callers check how long
 * the owner has held the lock and whether another owner holds it.
 */
using System;
using System.Threading;

namespace FeliCaProxyService.Utils
{
    class TransactionLock
    {
        private string owner = "";
        public string Owner
        {
            get { return owner; }
            set { owner = value; }
        }
        private int lockTimeout = 0;
        public int LockTimeout
        {
            get { return lockTimeout; }
            set { lockTimeout = value; }
        }
        private int unlockTimeout = 0;
        public int UnlockTimeout
        {
            get { return unlockTimeout; }
            set { unlockTimeout = value; }
        }
        private DateTime lockTime = DateTime.Now;

        public TransactionLock() { }

        // ロック実行カウント
        private int lockCount = 0;

        // 排他実行用のMutex
        private static AutoResetEvent mutex = new AutoResetEvent(true);

        // シングルトン用のInstance
        private static TransactionLock myInstance = null;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static TransactionLock GetInstance()
        {
            if (myInstance == null)
            {
                myInstance = new TransactionLock();
            }
            return myInstance;
        }
        /// <summary>
        /// Drops only the shared instance. The static event keeps its state, so a new instance
        /// starts with no owner while the event may still be unsignaled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static void ReleaseInstance()
        {
            if (myInstance != null)
            {
                myInstance = null;
            }
        }
        // ロック
        public bool Lock( string owner, int lockMsec, int unlockMsec )
        {
            // Both timeout arguments are multiplied by 1000 where they are used, so they act as
            // seconds: lockMsec 5 waits up to 5000 ms. A caller that already owns the lock gets
            // false immediately, without waiting.
            if (this.owner != owner)
            {
                // ロック実行を待つ
                if (mutex.WaitOne(lockMsec * 1000, false))
                {
                    //ロック確保完了
                    lock (this)
                    {
                        this.owner = owner;
                        this.lockTimeout = lockMsec;
                        this.unlockTimeout = unlockMsec;
                        lockTime = DateTime.Now;

                        lockCount++;

                        return true;
                    }
                }
                else
                {
                    //ロック確保失敗
                    return false;
                }
            }
            return false;   // 初めのロック以外は失敗
        }

        // アンロック
        public bool Unlock(string owner)
        {
            lock (this)
            {
                // Signals the event only for the recorded owner, so a non-owner cannot release
                // someone else's lock.
                if (this.owner == owner)
                {
                    mutex.Set();
                    this.owner = "";
                    lockCount--;

                    return true;
                }
                return false;
            }
        }

        // アンロックタイムアウト
        public bool IsUnlockTimeout(string owner)
        {
            lock (this)
            {
                // With unlockMsec 30, this returns true from 30 seconds after the lock was taken,
                // and only for the owner that holds it.
                if (this.owner == owner)
                {
                    // 現在時刻が指定秒過ぎていればタイムアウト
                    if (DateTime.Now >= lockTime.AddMilliseconds(unlockTimeout * 1000))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        // 排他対象なし
        public bool IsExistLockOtherThread(string owner)
        {
            lock (this)
            {
                // Returns false when the lock is free or held by the caller, and true only when a
                // different owner holds it.
                if (this.owner.Length == 0)
                {
                    return false;
                }
                else
                {
                    if (this.owner == owner)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
        }
    }
}
