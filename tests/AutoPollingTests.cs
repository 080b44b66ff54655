/*
 * Drives start_auto_polling and stop_auto_polling against the shared service's card file: writing
 * the file makes a card appear and deleting it makes the card disappear. Each test starts with no
 * card file and one authenticated client. Dispose deletes the file again so that other classes
 * don't inherit a card. Polling events arrive unasked as action messages, read with ReceiveAction.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace FeliCaProxyService.Tests
{
    [Collection("service")]
    public class AutoPollingTests : IDisposable
    {
        private const string FFFF = "<system_code>FFFF</system_code>";
        private readonly ServiceFixture service;
        private readonly Client client;

        public AutoPollingTests(ServiceFixture service)
        {
            this.service = service;
            File.Delete(service.CardFile);
            client = new Client(service);
            client.Authenticate();
        }

        public void Dispose()
        {
            client.Dispose();
            File.Delete(service.CardFile);
        }

        [Fact]
        public void FindAndLostFollowTheCardUntilStopped()
        {
            Assert.Equal("true", Client.Status(client.Call("start_auto_polling", FFFF)));
            // The wait lets polling run with no card first, so the find follows the file's
            // appearance.
            Thread.Sleep(500);
            File.WriteAllText(service.CardFile, CardTests.Card);
            XElement find = client.ReceiveAction();
            Assert.Equal("find", find.Attribute("status").Value);
            Assert.Equal(CardTests.IDm, Client.Value(find, "idm"));
            Assert.Equal(CardTests.PMm, Client.Value(find, "pmm"));

            File.Delete(service.CardFile);
            Assert.Equal("lost", client.ReceiveAction().Attribute("status").Value);

            // After a successful stop, a card that appears must raise no message within 1.5
            // seconds.
            Assert.Equal("0,0,0", Client.ErrorCode(client.Call("stop_auto_polling")));
            File.WriteAllText(service.CardFile, CardTests.Card);
            Assert.False(client.Pending(1500));
        }

        [Fact]
        public void SystemCodeTheCardLacksBringsNoFind()
        {
            File.WriteAllText(service.CardFile, CardTests.Card);
            Assert.Equal("true", Client.Status(client.Call("start_auto_polling", "<system_code>1234</system_code>")));
            Assert.False(client.Pending(1500));
        }

        [Fact]
        public void SecondStartAndStopWithoutStartAreRefused()
        {
            // A stop with nothing running gives 90006; a start while one is already running gives
            // 90005.
            Assert.Equal("0,0,90006", Client.ErrorCode(client.Call("stop_auto_polling")));
            client.Call("start_auto_polling", FFFF);
            XElement again = client.Call("start_auto_polling", FFFF);
            Assert.Equal("false", Client.Status(again));
            Assert.Equal("0,0,90005", Client.ErrorCode(again));
        }
    }
}
