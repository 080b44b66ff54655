/*
 * Checks the service's transaction lock over two authenticated connections to the shared service:
 * while one connection holds the lock, calls on the other are rejected with an error code, and
 * they succeed again after an explicit unlock, after the unlock timeout passes, or after the
 * holding connection closes. Each test releases its lock one of these ways, leaving the shared
 * service unlocked for the next.
 */
using System.Threading;
using Xunit;

namespace FeliCaProxyService.Tests
{
    [Collection("service")]
    public class TransactionLockTests
    {
        private readonly ServiceFixture service;

        public TransactionLockTests(ServiceFixture service)
        {
            this.service = service;
        }

        /// <summary>
        /// Lock(30) gives
        /// "&lt;lock_timeout&gt;1&lt;/lock_timeout&gt;&lt;unlock_timeout&gt;30&lt;/unlock_timeout&gt;";
        /// the timings below treat unlock_timeout as seconds.
        /// </summary>
        private static string Lock(int unlockTimeout)
        {
            return "<lock_timeout>1</lock_timeout><unlock_timeout>" + unlockTimeout + "</unlock_timeout>";
        }

        [Fact]
        public void OtherConnectionsWaitUntilUnlocked()
        {
            using (Client first = new Client(service))
            using (Client second = new Client(service))
            {
                first.Authenticate();
                second.Authenticate();
                Assert.Equal("true", Client.Status(first.Call("transaction_lock", Lock(30))));
                // The locked-out connection gets an error code back immediately instead of
                // blocking.
                Assert.Equal("0,0,999101", Client.ErrorCode(second.Call("get_time_out")));
                Assert.Equal("true", Client.Status(first.Call("transaction_unlock")));
                Assert.Equal("true", Client.Status(second.Call("get_time_out")));
            }
        }

        [Fact]
        public void UnlockTimeoutEndsTheLock()
        {
            using (Client first = new Client(service))
            using (Client second = new Client(service))
            {
                first.Authenticate();
                second.Authenticate();
                first.Call("transaction_lock", Lock(1));
                Assert.Equal("0,0,999101", Client.ErrorCode(second.Call("get_time_out")));
                // 1.5 seconds passes the 1-second unlock timeout.
                Thread.Sleep(1500);
                Assert.Equal("true", Client.Status(second.Call("get_time_out")));
                // Once the lock has expired, unlocking reports a different error code than the one
                // a locked-out caller gets.
                Assert.Equal("0,0,90003", Client.ErrorCode(first.Call("transaction_unlock")));
            }
        }

        [Fact]
        public void LockEndsWithItsConnection()
        {
            // Opened first so it outlives the inner connection that takes the lock.
            using (Client second = new Client(service))
            {
                second.Authenticate();
                using (Client first = new Client(service))
                {
                    first.Authenticate();
                    first.Call("transaction_lock", Lock(30));
                }
                // Gives the service time to see the closed connection and drop its lock.
                Thread.Sleep(500);
                Assert.Equal("true", Client.Status(second.Call("get_time_out")));
            }
        }
    }
}
