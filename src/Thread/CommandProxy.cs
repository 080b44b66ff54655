/*
 * Serves one TCP client on its own thread. It reads NUL-terminated encrypted messages, decrypts
 * each one, dispatches it by `function_name` to authentication or one of three command handlers,
 * and writes back an encrypted, NUL-terminated reply. Every control receives the client's remote
 * endpoint as `Owner` along with the socket handle, and `Authentication` gets the same `Security`
 * object by reference. Requests other than the two authentication steps fail with error 999206
 * until authentication completes. Card polling events from `FeliCaCommand` are pushed to the
 * client through the same `Send`.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using FeliCaProxyService.Control;
using FeliCaProxyService.Status;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml;
using FeliCaProxyService.Xml.Domain;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Thread
{
    class CommandProxy : ListenerThreadManageBase
    {
        private TcpClient client;
        private NetworkStream stream;
        private Security security = new Security();
        private Authentication authentication;
        private FeliCaCommand felicaCommand = new FeliCaCommand();
        private MobileFeliCaCommand mobileFeliCaCommand = new MobileFeliCaCommand();
        private NFCType3TagCommand nfcType3TagCommand = new NFCType3TagCommand();
        private string owner;
        /// <summary>
        /// Holds the target of the most recent request, which the asynchronous polling callback
        /// reuses when enveloping events.
        /// </summary>
        private string target = "";
        /// <summary>
        /// Serializes stream writes, so replies from the read loop and events from the polling
        /// callback thread cannot interleave their bytes.
        /// </summary>
        private object sendLock = new object();

        public CommandProxy(TcpClient client, uint port)
        {
            this.client = client;
            stream = client.GetStream();
            authentication = new Authentication(ref security);

            // The endpoint string is the owner key under which `TransactionLock` tracks this
            // connection.
            owner = client.Client.RemoteEndPoint.ToString();
            long handle = client.Client.Handle.ToInt64();
            foreach (ControlBase control in new ControlBase[] { security, authentication, felicaCommand, mobileFeliCaCommand, nfcType3TagCommand })
            {
                control.Owner = owner;
                control.SocketHandle = handle;
            }
            felicaCommand.FeliCaFind += new FeliCaCommand.OnFeliCaFind(felicaCommand_FeliCaFind);
        }

        public override void Run()
        {
            MemoryStream message = new MemoryStream();
            byte[] buffer = new byte[4096];
            try
            {
                while (ExitFlag == false)
                {
                    // Poll waits 100000 microseconds, which is 100 ms. When nothing arrives, the
                    // loop checks this owner's transaction lock for timeout, so a lock is released
                    // even on an idle connection.
                    if (client.Client.Poll(100000, SelectMode.SelectRead) == false)
                    {
                        if (TransactionLock.GetInstance().IsUnlockTimeout(owner))
                        {
                            TransactionLock.GetInstance().Unlock(owner);
                        }
                        continue;
                    }
                    int length = stream.Read(buffer, 0, buffer.Length);
                    // A read of zero bytes means the peer closed the connection, which ends the
                    // loop; cleanup happens in finally.
                    if (length <= 0)
                    {
                        break;
                    }
                    // One read can hold several messages or part of one, so bytes accumulate until
                    // a zero byte. For example "AB\0C" executes "AB" and keeps "C" for the next
                    // read; the zero itself is never stored.
                    for (int i = 0; i < length; i++)
                    {
                        if (buffer[i] != 0)
                        {
                            message.WriteByte(buffer[i]);
                            continue;
                        }
                        string request = security.decrypt(message.ToArray(), (int)message.Length);
                        message.SetLength(0);
                        // Execute deserializes the header outside its own try, so a malformed
                        // request throws out of this loop to the catch below and ends the
                        // connection.
                        Send(Execute(request.Trim()));
                    }
                }
            }
            catch (System.Exception eSystemException)
            {
                Console.WriteLine("CommandProxy : Run() " + eSystemException.Message);
            }
            finally
            {
                // Every control is disposed and the socket closed on any exit path; the base class
                // then raises `Terminate`.
                felicaCommand.Dispose();
                mobileFeliCaCommand.Dispose();
                nfcType3TagCommand.Dispose();
                authentication.Dispose();
                security.Dispose();
                client.Close();
            }
        }

        private string Execute(string request)
        {
            // A cross-domain policy request gets a serialized `CrossDomainPolicy` directly, with
            // no envelope and no authentication.
            if (request.StartsWith("<policy-file-request"))
            {
                string policy = Utils.Xml.SerializeToXml(typeof(CrossDomainPolicy), new CrossDomainPolicy());
                return Utils.Xml.RemoveXmlScheme(policy);
            }

            XmlHeader header = (XmlHeader)Utils.Xml.DeserializeFromXml(typeof(XmlHeader), request);
            string functionName = header.action.function_name;
            // The target is updated before authentication is checked, so even rejected requests
            // change the target used for later polling events.
            target = header.target;
            string response;
            try
            {
                if (functionName == "proxy_authentication1" || functionName == "proxy_authentication2")
                {
                    // Authentication replies are returned as produced by `authentication.Run`,
                    // without the envelope.
                    return authentication.Run(request);
                }
                if (authentication.CompleteFlag == false)
                {
                    // This exception is caught below and turned into an error action with status
                    // "false" and code 999206.
                    throw new FeliCaProxyServiceException(999206, "not authenticated.");
                }

                XmlDocument document = new XmlDocument();
                document.LoadXml(request);
                // Handlers receive only the outer XML of the root's action child, not the whole
                // request.
                string action = document.DocumentElement.SelectSingleNode("action").OuterXml;
                // Routing order: any name starting with "mobile_felica_", then the two NFC names,
                // and everything else falls to `felicaCommand`.
                if (functionName.StartsWith("mobile_felica_"))
                {
                    response = mobileFeliCaCommand.Run(action);
                }
                else if (functionName == "nfc_type3_tag_read" || functionName == "nfc_type3_tag_write")
                {
                    response = nfcType3TagCommand.Run(action);
                }
                else
                {
                    response = felicaCommand.Run(action);
                }
            }
            catch (FeliCaProxyServiceException eFeliCaProxyServiceException)
            {
                response = FeliCaProxyXmlException.GetFeliCaProxyErrorXml(functionName, "false", eFeliCaProxyServiceException.ErrCode.ToString());
            }
            // Both normal and error responses are wrapped with the header's target.
            return Envelope(header.target, response);
        }

        private string Envelope(string target, string action)
        {
            GenerateResponseXml responseXml = new GenerateResponseXml();
            // The builder needs `Open`, `AddElement`, `Close` in this order before
            // `ReturnXmlString` holds the finished document.
            responseXml.Open(target);
            responseXml.AddElement(action);
            responseXml.Close();
            return responseXml.ReturnXmlString;
        }

        private void felicaCommand_FeliCaFind(object sender, EventArgs e)
        {
            AutoPollingStatus status = (AutoPollingStatus)sender;
            // The error action is the default, so any status other than card_find or card_lost,
            // such as rw_not_active, is sent as an error.
            object action = new AutoPollingErrorResponseAction();
            if (status.Status == "card_find")
            {
                AutoPollingFindResponseAction find = new AutoPollingFindResponseAction();
                find.responses.system_code = status.SystemCode;
                find.responses.idm = status.CardIDm;
                find.responses.pmm = status.CardPMm;
                action = find;
            }
            else if (status.Status == "card_lost")
            {
                action = new AutoPollingLostResponseAction();
            }
            string response = Utils.Xml.SerializeToXml(action.GetType(), action);
            response = Utils.Xml.RemoveXmlDeclaration(response);
            response = Utils.Xml.RemoveXmlScheme(response);
            try
            {
                // This runs on the polling thread; send failures are only logged so they do not
                // reach the poller.
                Send(Envelope(target, response + "\n"));
            }
            catch (System.Exception eSystemException)
            {
                Console.WriteLine("CommandProxy : FeliCaFind " + eSystemException.Message);
            }
        }

        private void Send(string response)
        {
            // The reply is encrypted and then NUL-terminated, the same framing that `Run` expects
            // on input; encoding happens outside the lock.
            byte[] data = Encoding.UTF8.GetBytes(security.encrypt(response) + "\0");
            lock (sendLock)
            {
                stream.Write(data, 0, data.Length);
            }
        }

        public override void Stop()
        {
            // Closing the client after setting the exit flag makes a pending read fail, so `Run`
            // leaves its loop without waiting for more data.
            base.Stop();
            client.Close();
        }
    }
}
