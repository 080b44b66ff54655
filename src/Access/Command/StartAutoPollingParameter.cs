/*
 * Holds the system code string for a start-auto-polling command; the constructor sets it and
 * SystemCode reads or replaces it.
 */
namespace FeliCaProxyService.Access.Command
{
    class StartAutoPollingParameter
    {
        private string systemCode = "";
        public string SystemCode
        {
            get { return systemCode; }
            set { systemCode = value; }
        }
        public StartAutoPollingParameter(string system_code)
        {
            systemCode = system_code;
        }
    }
}
