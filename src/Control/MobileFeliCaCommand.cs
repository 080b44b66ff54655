/*
 * Dispatches a mobile FeliCa request by its function_name. Run reads only the action header and
 * refuses the call when the transaction lock check on Owner returns true. Otherwise it hands the
 * full request text to the first handler in felicaFunction whose name matches. The handler's XML
 * reply is parsed again only to read its status attribute, which sets the inherited accessError
 * flag, and the reply is then returned unchanged.
 */
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;
using FeliCaProxyService.Xml.FeliCaCommand.Mobile;

namespace FeliCaProxyService.Control
{
    class MobileFeliCaCommand : ControlBase
    {
        /// <summary>
        /// Dispatch table that pairs each push-mode name with a static handler. Order matters only
        /// if two entries share a name, because the scan stops at the first match.
        /// </summary>
        private FeliCaFunction[] felicaFunction = new FeliCaFunction[]{
                new FeliCaFunction(Access.Mobile.PushMode.READ,     new FeliCaFunction.ExecuteFunction(MobileFeliCaRead.ExecuteCommand)),
                new FeliCaFunction(Access.Mobile.PushMode.WRITE,    new FeliCaFunction.ExecuteFunction(MobileFeliCaWrite.ExecuteCommand)),
                new FeliCaFunction(Access.Mobile.PushMode.APPLI,    new FeliCaFunction.ExecuteFunction(MobileFeliCaIappli.ExecuteCommand)),
                new FeliCaFunction(Access.Mobile.PushMode.WEBTO,    new FeliCaFunction.ExecuteFunction(MobileFeliCaWebTo.ExecuteCommand)),
                new FeliCaFunction(Access.Mobile.PushMode.MAILTO,   new FeliCaFunction.ExecuteFunction(MobileFeliCaMailTo.ExecuteCommand))
        };

        public MobileFeliCaCommand()
        {
        }

        public string Run(string xml)
        {
            xmlRequestString = xml;

            XmlAction request = (XmlAction)Utils.Xml.DeserializeFromXml(typeof(XmlAction), xmlRequestString);

            accessError = false;

            // トランザクションロックされていて、コマンドのオーナーチェックで失敗したならばエラー
            if (TransactionLock.GetInstance().IsExistLockOtherThread(this.Owner))
            {
                accessError = false;
                return FeliCaProxyXmlException.GetFeliCaProxyErrorXml(
                    request.function_name, "false", "999101");
            }

            // Stays empty when no entry matches, so an unknown function_name returns an empty
            // string and leaves accessError false.
            string responseXml = "";

            foreach (FeliCaFunction felicaStruct in felicaFunction)
            {
                if (felicaStruct.name == request.function_name)
                {
                    responseXml = felicaStruct.Execute(xmlRequestString);
                    XmlResponseAction response = (XmlResponseAction)Utils.Xml.DeserializeFromXml(typeof(XmlResponseAction), responseXml);
                    // Only the exact text "false" counts as an access error; any other status
                    // value clears the flag.
                    if (response.status == "false")
                    {
                        accessError = true;
                    }
                    else
                    {
                        accessError = false;
                    }
                    break;
                }
            }
            return responseXml;
        }

        public override void Dispose()
        {

        }
    }
}
