/*
 * Speaks the service's wire protocol for the tests. Each message is UTF-8 XML ended by a zero
 * byte, and each request wraps one action in the envelope built by Request. Replies are parsed
 * down to their action element, and Value, Status and ErrorCode read fields from it. Authenticate
 * performs the two-step AES key exchange, Opened also opens the reader, and Hex and ToHex convert
 * between byte arrays and the uppercase hex the service uses.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Xunit;

namespace FeliCaProxyService.Tests
{
    // A client as a Flash/AIR application speaks to the service: zero-terminated XML over TCP.
    public class Client : IDisposable
    {
        public const string Url = "http://localhost/felica/app.swf";
        private readonly TcpClient tcp;
        private readonly NetworkStream stream;

        public Client(ServiceFixture service)
        {
            tcp = new TcpClient("127.0.0.1", service.Port);
            stream = tcp.GetStream();
            // A reply that doesn't arrive within 10 seconds makes the read throw instead of
            // hanging the test.
            stream.ReadTimeout = 10000;
        }

        public void Send(string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text + "\0");
            stream.Write(data, 0, data.Length);
        }

        public string Receive()
        {
            MemoryStream message = new MemoryStream();
            int b;
            // Stops at the zero terminator or at end of stream (-1). A connection closed by the
            // service therefore yields an empty string, which the tests use to detect a dropped
            // connection.
            while ((b = stream.ReadByte()) > 0)
            {
                message.WriteByte((byte)b);
            }
            return Encoding.UTF8.GetString(message.ToArray());
        }

        // An authenticated client with the reader open.
        public static Client Opened(ServiceFixture service)
        {
            Client client = new Client(service);
            client.Authenticate();
            Assert.Equal("true", client.Request("open_reader_writer_auto", "<parameters />").Attribute("status").Value);
            return client;
        }

        // Whether a message arrives within the given time.
        public bool Pending(int milliseconds)
        {
            // Poll takes microseconds, and it also reports the socket readable once the peer has
            // closed the connection.
            return tcp.Client.Poll(milliseconds * 1000, SelectMode.SelectRead);
        }

        public XElement ReceiveAction()
        {
            return XDocument.Parse(Receive()).Root.Element("action");
        }

        // Sends one request and gives back the reply's <action> element.
        public XElement Request(string function, string parameters = "")
        {
            // The function name and parameters are inserted as raw XML text, so parameters may
            // hold nested elements.
            Send(string.Format("<felica_sdk_for_air><target>test</target><action function_name=\"{0}\">{1}</action></felica_sdk_for_air>", function, parameters));
            return XDocument.Parse(Receive()).Root.Element("action");
        }

        public XElement Call(string function, string parameters = "")
        {
            return Request(function, "<parameters>" + parameters + "</parameters>");
        }

        public static string Value(XElement action, string name)
        {
            // Single throws unless exactly one element with that name appears, at any depth, in
            // the action.
            return action.Descendants(name).Single().Value;
        }

        public static string Status(XElement action)
        {
            return action.Attribute("status").Value;
        }

        public static string ErrorCode(XElement action)
        {
            return Value(action, "error_code");
        }

        // proxy_authentication1 and 2; gives back the url that k4 decrypts to.
        public string Authenticate(string license = "FreeVersion_testkey")
        {
            // k2 holds the hex key and the hex IV separated by a comma. The URL's 31 ASCII bytes
            // are zero-padded to 32 and encrypted in CBC mode, giving a k3 of 64 hex digits.
            XElement reply1 = Request("proxy_authentication1", "<license>" + license + "</license><url>" + Url + "</url>");
            string[] k2 = Value(reply1, "k2").Split(',');
            byte[] key = Hex(k2[0]);
            byte[] iv = Hex(k2[1]);
            string k3 = ToHex(Crypt(key, iv, Encoding.ASCII.GetBytes(Url), true));
            XElement reply2 = Request("proxy_authentication2", "<k3>" + k3 + "</k3>");
            Assert.Equal("true", reply2.Attribute("status").Value);
            // k4 is decrypted with the k2 key after its first four bytes are zeroed. The decrypted
            // URL keeps its zero padding until TrimEnd removes it.
            byte[] transactionKey = (byte[])key.Clone();
            Array.Clear(transactionKey, 0, 4);
            return Encoding.ASCII.GetString(Crypt(transactionKey, iv, Hex(Value(reply2, "k4")), false)).TrimEnd('\0');
        }

        private static byte[] Crypt(byte[] key, byte[] iv, byte[] data, bool encrypt)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.Zeros;
                ICryptoTransform transform = encrypt ? aes.CreateEncryptor(key, iv) : aes.CreateDecryptor(key, iv);
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }

        public static byte[] Hex(string hex)
        {
            // Reads two hex digits per byte; an odd trailing digit is ignored.
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }

        public static string ToHex(byte[] data)
        {
            // Gives uppercase digits with no separators; for example, bytes 0A and 0B give 0A0B.
            return BitConverter.ToString(data).Replace("-", "");
        }

        public void Dispose()
        {
            tcp.Close();
        }
    }
}
