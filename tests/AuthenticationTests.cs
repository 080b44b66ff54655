/*
 * Checks the connection handshake: the policy-file answer, the two-step licence authentication
 * that Client.Authenticate runs, refusal of calls made before it, licence errors, and whether
 * connections made one after another keep being served. Each test opens its own Client on the
 * shared service fixture and closes it at the end of its using block.
 */
using System.Xml.Linq;
using Xunit;

namespace FeliCaProxyService.Tests
{
    [Collection("service")]
    public class AuthenticationTests
    {
        private readonly ServiceFixture service;

        public AuthenticationTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void PolicyRequestGetsTheCrossDomainPolicy()
        {
            using (Client client = new Client(service))
            {
                // A bare policy request, sent outside the usual request envelope, gets a policy
                // document whose allow-access-from domain is the wildcard.
                client.Send("<policy-file-request/>");
                XElement allow = XDocument.Parse(client.Receive()).Root.Element("allow-access-from");
                Assert.Equal("*", allow.Attribute("domain").Value);
            }
        }

        [Fact]
        public void FreeVersionAuthenticationCompletes()
        {
            using (Client client = new Client(service))
            {
                Assert.Equal(Client.Url, client.Authenticate());
            }
        }

        [Fact]
        public void RequestBeforeAuthenticationIsRefused()
        {
            using (Client client = new Client(service))
            {
                // Before authentication the call is refused with 999206. Reading the count after
                // authenticating shows that the refused value of 9 was never stored.
                XElement reply = client.Call("set_retry_count", "<retry_count>9</retry_count>");
                Assert.Equal("false", Client.Status(reply));
                Assert.Equal("0,0,999206", Client.ErrorCode(reply));
                client.Authenticate();
                Assert.NotEqual("9", Client.Value(client.Call("get_retry_count"), "retry_count"));
            }
        }

        [Fact]
        public void SharewareLicenceIsRefusedByTheLicenceServer()
        {
            using (Client client = new Client(service))
            {
                XElement reply = client.Request("proxy_authentication1", "<license>SharewareVersion_key1</license><url>" + Client.Url + "</url>");
                Assert.Equal("0,0,999203", Client.ErrorCode(reply));
            }
        }

        [Fact]
        public void LicenceWithoutUnderscoreGets999201AndTheConnectionStaysOpen()
        {
            using (Client client = new Client(service))
            {
                // A licence without an underscore gets 999201. The later Authenticate on the same
                // connection shows that a refused attempt does not close it.
                XElement reply = client.Request("proxy_authentication1", "<license>FreeVersion</license><url>" + Client.Url + "</url>");
                Assert.Equal("0,0,999201", Client.ErrorCode(reply));
                Assert.Equal(Client.Url, client.Authenticate());
            }
        }

        [Fact]
        public void ConnectionsOneAfterAnotherAreAllServed()
        {
            // Opens, authenticates, uses and closes 300 connections in turn; a connection left
            // unserved would fail an assertion or time out in Receive.
            for (int i = 0; i < 300; i++)
            {
                using (Client client = new Client(service))
                {
                    client.Authenticate();
                    Assert.Equal("true", Client.Status(client.Call("get_time_out")));
                }
            }
        }
    }
}
