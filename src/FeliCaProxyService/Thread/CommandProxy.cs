using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using FeliCaProxyService.Control;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml;
using FeliCaProxyService.Xml.Domain;

namespace FeliCaProxyService.Thread
{
    class CommandProxy : ListenerThreadManageBase
    {
        private TcpClient client;
        private NetworkStream stream;
        private uint portNumber;
        private Security security = new Security();
        private Authentication authentication;
        private object sendLock = new object();

        public CommandProxy(TcpClient client, uint port)
        {
            this.client = client;
            this.portNumber = port;
            stream = client.GetStream();
            authentication = new Authentication(ref security);

            string owner = client.Client.RemoteEndPoint.ToString();
            long handle = client.Client.Handle.ToInt64();
            foreach (ControlBase control in new ControlBase[] { security, authentication })
            {
                control.Owner = owner;
                control.SocketHandle = handle;
            }
        }

        public override void Run()
        {
            MemoryStream message = new MemoryStream();
            byte[] buffer = new byte[4096];
            try
            {
                while (ExitFlag == false)
                {
                    if (client.Client.Poll(100000, SelectMode.SelectRead) == false)
                    {
                        continue;
                    }
                    int length = stream.Read(buffer, 0, buffer.Length);
                    if (length <= 0)
                    {
                        break;
                    }
                    for (int i = 0; i < length; i++)
                    {
                        if (buffer[i] != 0)
                        {
                            message.WriteByte(buffer[i]);
                            continue;
                        }
                        string request = security.decrypt(message.ToArray(), (int)message.Length);
                        message.SetLength(0);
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
                authentication.Dispose();
                security.Dispose();
                client.Close();
            }
        }

        private string Execute(string request)
        {
            if (request.StartsWith("<policy-file-request"))
            {
                string policy = Utils.Xml.SerializeFromXml(typeof(CrossDomainPolicy), new CrossDomainPolicy());
                return Utils.Xml.RemoveXmlScheme(policy);
            }

            XmlHeader header = (XmlHeader)Utils.Xml.DeserializeFromXml(typeof(XmlHeader), request);
            string functionName = header.action.function_name;
            string response;
            try
            {
                if (functionName == "proxy_authentication1" || functionName == "proxy_authentication2")
                {
                    return authentication.Run(request);
                }
                if (authentication.CompleteFlag == false)
                {
                    throw new FeliCaProxyServiceException(999206, "not authenticated.");
                }

                XmlDocument document = new XmlDocument();
                document.LoadXml(request);
                string action = document.DocumentElement.SelectSingleNode("action").OuterXml;
                response = FeliCaProxyXmlException.GetFeliCaProxyErrorXml(functionName, "false", "999004");
            }
            catch (FeliCaProxyServiceException eFeliCaProxyServiceException)
            {
                response = FeliCaProxyXmlException.GetFeliCaProxyErrorXml(functionName, "false", eFeliCaProxyServiceException.ErrCode.ToString());
            }
            return Envelope(header.target, response);
        }

        private string Envelope(string target, string action)
        {
            GenerateResponseXml responseXml = new GenerateResponseXml();
            responseXml.Open(target);
            responseXml.AddElement(action);
            responseXml.Close();
            return responseXml.ReturnXmlString;
        }

        private void Send(string response)
        {
            byte[] data = Encoding.UTF8.GetBytes(security.encrypt(response) + "\0");
            lock (sendLock)
            {
                stream.Write(data, 0, data.Length);
            }
        }

        public override void Stop()
        {
            base.Stop();
            client.Close();
        }
    }
}
