/*
 * Pairs a command name with a handler that maps an XML request string to an XML response string;
 * Execute just invokes the stored delegate.
 */
namespace FeliCaProxyService.Control
{
    class FeliCaFunction
    {
        public delegate string ExecuteFunction(string xmlRequestString);

        public string name;
        private ExecuteFunction function;

        public FeliCaFunction(string name, ExecuteFunction function)
        {
            this.name = name;
            this.function = function;
        }

        public string Execute(string xmlRequestString)
        {
            return function(xmlRequestString);
        }
    }
}
