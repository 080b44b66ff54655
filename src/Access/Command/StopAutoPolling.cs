/*
 * Marker type for a stop-auto-polling command; it carries no data.
 */
namespace FeliCaProxyService.Access.Command
{
    class StopAutoPolling
    {
        public StopAutoPolling()
        {
        }
    }
}
