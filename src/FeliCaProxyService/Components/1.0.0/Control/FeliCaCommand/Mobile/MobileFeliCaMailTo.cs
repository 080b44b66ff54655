namespace FeliCaProxyService.Control
{
    class MobileFeliCaMailTo
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            return "";
        }
    }
}
