/*
 * Holds the command strings that start and stop automatic polling, and the one that marks it as
 * running.
 */
namespace FeliCaProxyService.Access.Command
{
    static class AsyncPolling
    {
        // アイドリング開始
        public const string START = "start_auto_polling";

        // アイドリング終了
        public const string STOP = "stop_auto_polling";

        // アイドリング中
        public const string AUTOPOLLING = "auto_polling";
    }
}
