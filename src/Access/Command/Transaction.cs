/*
 * Holds the command strings for taking and releasing the transaction lock.
 */
namespace FeliCaProxyService.Access.Command
{
    static class Transaction
    {
        // トランザクションロック
        public const string LOCK = "transaction_lock";

        // トランザクションアンロック
        public const string UNLOCK = "transaction_unlock";
    }
}
