/*
 * Checks the calls about the reader and its libraries: fixed version information from both
 * libraries, loading a library copied in after the service has started, the open and closed state,
 * the timeout and retry settings, and the error-type history. The other tests use the shared
 * service with a client of their own. The loading test starts a second service over a library
 * directory of its own.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace FeliCaProxyService.Tests
{
    [Collection("service")]
    public class ReaderTests
    {
        private readonly ServiceFixture service;

        public ReaderTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void LibraryInformationGivesTheStandInValues()
        {
            using (Client client = new Client(service))
            {
                client.Authenticate();
                // Each version call has an rw_ twin that answers from the reader library with its
                // own strings.
                Assert.Equal("FeliCa Library Stand-in 1.0", Client.Value(client.Call("get_version_information"), "version_information"));
                Assert.Equal("100", Client.Value(client.Call("get_version_number"), "version_number"));
                Assert.StartsWith("FeliCa Library Stand-in", Client.Value(client.Call("get_copyright_information"), "copyright_information"));
                Assert.Equal("FeliCa RW Library Stand-in 1.0", Client.Value(client.Call("rw_get_version_information"), "version_information"));
                Assert.Equal("100", Client.Value(client.Call("rw_get_version_number"), "version_number"));
                Assert.StartsWith("FeliCa RW Library Stand-in", Client.Value(client.Call("rw_get_copyright_information"), "copyright_information"));
            }
        }

        [Fact]
        public void LibraryPutInPlaceLaterIsLoaded()
        {
            // A new lib directory under the work directory, which at first holds only
            // libkernel32.so.
            string bin = Directory.CreateDirectory(Path.Combine(service.WorkDirectory, "lib")).FullName;
            // Path of the prebuilt library files, four directories above the test binaries.
            string stubs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "bin");
            File.Copy(Path.Combine(stubs, "libkernel32.so"), Path.Combine(bin, "libkernel32.so"));
            // A second service starts over that directory, and the client connects to it rather
            // than to the shared one.
            using (ServiceFixture withoutLibrary = new ServiceFixture(bin))
            using (Client client = new Client(withoutLibrary))
            {
                client.Authenticate();
                // Without felica.dll the call gives 999004. Once the file is copied in, the same
                // connection succeeds, so the library is looked for again after the failure.
                Assert.Equal("0,0,999004", Client.ErrorCode(client.Call("get_version_information")));
                File.Copy(Path.Combine(stubs, "felica.dll"), Path.Combine(bin, "felica.dll"));
                Assert.Equal("FeliCa Library Stand-in 1.0", Client.Value(client.Call("get_version_information"), "version_information"));
            }
        }

        [Fact]
        public void ReaderStateIsFollowed()
        {
            using (Client client = Client.Opened(service))
            {
                // While open, the reader reports open, alive and connected (device_info_connect
                // 1), and a reconnect succeeds.
                Assert.Equal("true", Client.Value(client.Call("reader_writer_is_open"), "open_flag"));
                Assert.Equal("true", Client.Value(client.Call("reader_writer_is_alive"), "alive_flag"));
                Assert.Equal("1", Client.Value(client.Call("get_device_information"), "device_info_connect"));
                Assert.Equal("true", Client.Status(client.Call("reconnect_reader_writer")));
                Assert.Equal("true", Client.Status(client.Call("close_reader_writer")));
                Assert.Equal("false", Client.Value(client.Call("reader_writer_is_open"), "open_flag"));
                Assert.Equal("false", Client.Value(client.Call("reader_writer_is_alive"), "alive_flag"));
                // After the reader is closed, a reconnect fails with 1029,120,0 rather than
                // reopening it.
                XElement reconnect = client.Call("reconnect_reader_writer");
                Assert.Equal("false", Client.Status(reconnect));
                Assert.Equal("1029,120,0", Client.ErrorCode(reconnect));
            }
        }

        [Fact]
        public void SettingsAreGivenBack()
        {
            using (Client client = Client.Opened(service))
            {
                // The get calls return the values just set, unchanged.
                Assert.Equal("true", Client.Status(client.Call("set_time_out", "<time_out>250</time_out>")));
                Assert.Equal("250", Client.Value(client.Call("get_time_out"), "time_out"));
                Assert.Equal("true", Client.Status(client.Call("set_retry_count", "<retry_count>4</retry_count>")));
                Assert.Equal("4", Client.Value(client.Call("get_retry_count"), "retry_count"));
                Assert.Equal("true", Client.Status(client.Call("set_check_idm_flag", "<check_idm_flag>false</check_idm_flag>")));
            }
        }

        [Fact]
        public void ErrorTypesNameTheLastFailure()
        {
            using (Client client = Client.Opened(service))
            {
                // With the reader closed, each later reconnect fails with library type 1029 and
                // reader type 120.
                client.Call("close_reader_writer");
                Assert.Equal("true", Client.Status(client.Call("clear_error_types_list")));
                Assert.Equal("false", Client.Status(client.Call("reconnect_reader_writer")));
                Assert.Equal("false", Client.Status(client.Call("reconnect_reader_writer")));

                // The last error and the lists agree: two failures give two entries, each with
                // 1029 and 120.
                Assert.Equal("1029", Client.Value(client.Call("get_last_error_type"), "error_type"));
                XElement types = client.Call("get_last_error_types");
                Assert.Equal("1029", Client.Value(types, "felica_error_type"));
                Assert.Equal("120", Client.Value(types, "rw_error_type"));
                Assert.Equal(new[] { "1029", "1029" }, client.Call("get_error_type_list").Descendants("felica_error_type").Select(e => e.Value));
                XElement list = client.Call("get_error_types_list");
                Assert.Equal(new[] { "1029", "1029" }, list.Descendants("felica_error_type").Select(e => e.Value));
                Assert.Equal(new[] { "120", "120" }, list.Descendants("rw_error_type").Select(e => e.Value));

                // clear_error_type_list empties the list, which then reports a count of 0.
                Assert.Equal("true", Client.Status(client.Call("clear_error_type_list")));
                Assert.Equal("0", Client.Value(client.Call("get_error_type_list"), "number_of_felica_error_types"));
            }
        }
    }
}
