/*
 * Runs the mobile mail-link action. The request is deserialized, and its to, cc, subject, body and
 * popup values are packed into a MailToParameter and passed to MobileFeliCa.Execute. The outcome
 * becomes a response action, which is serialized back to XML without declaration or schema and
 * ends in a newline.
 */
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml.FeliCaCommand.Mobile;
using FeliCaProxyService.Access;
using FeliCaProxyService.Access.Mobile;

namespace FeliCaProxyService.Control
{
    class MobileFeliCaMailTo
    {
        public static string ExecuteCommand(string xmlRequestString)
        {
            MobileFeliCaMailToAction action = (MobileFeliCaMailToAction)Utils.Xml.DeserializeFromXml(typeof(MobileFeliCaMailToAction), xmlRequestString);

            MobileFeliCa ctrl = new MobileFeliCa();
            MailToParameter p = new MailToParameter(action.parameters.to, action.parameters.cc, action.parameters.subject, action.parameters.body, action.parameters.popup);
            bool success = ctrl.Execute(p);

            MobileFeliCaMailToResponseAction responseAction = new MobileFeliCaMailToResponseAction();
            if (success)
            {
                responseAction.status = "true";
            }
            else
            {
                responseAction.status = "false";
                // Error codes are joined in the order FeliCa, reader/writer, proxy; for example,
                // codes 5, 0 and 0 give "5,0,0".
                responseAction.responses.error_code = string.Format("{0},{1},{2}", ctrl.FelicaError, ctrl.RwError, ctrl.FeliCaProxyError);
            }

            // The request's mail fields are echoed in both outcomes, so a failed reply still shows
            // what was asked for.
            responseAction.responses.to = action.parameters.to;
            responseAction.responses.cc = action.parameters.cc;
            responseAction.responses.subject = action.parameters.subject;
            responseAction.responses.body = action.parameters.body;
            responseAction.responses.popup = action.parameters.popup;

            string responseString = Utils.Xml.SerializeToXml(typeof(MobileFeliCaMailToResponseAction), responseAction);

            responseString = Utils.Xml.RemoveXmlDeclaration(responseString);
            responseString = Utils.Xml.RemoveXmlScheme(responseString);

            return responseString + "\n";
        }
    }
}
