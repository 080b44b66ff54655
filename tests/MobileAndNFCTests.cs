/*
 * Covers the phone and NFC tag calls; each test first writes a phone or a tag description into the
 * card file. The phone tests check write-then-read by CPID and PIN, and check the push lines the
 * jobs leave in the file, which Push rebuilds byte for byte. The tag tests read and write type 3
 * tag blocks through services 000B and 0009 and check that the first block's length and checksum
 * stay in step with the data. Failing jobs drop their connection without a reply and close the
 * reader, which the test's main client then observes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Xunit;

namespace FeliCaProxyService.Tests
{
    [Collection("service")]
    public class MobileAndNFCTests : IDisposable
    {
        /// <summary>
        /// This is the phone's only block, block 0 of service 1009; a read with any other CPID
        /// fails.
        /// </summary>
        private const string CPID = "00112233445566778899AABBCCDDEEFF";
        private const string Phone =
            "idm 0102030405060708\npmm 1112131415161718\nsystem 80CD\n" +
            "service 1009\nservice 1109\nservice 1129\nblock 1009 0 " + CPID + "\n";
        /// <summary>
        /// Block 0 of service 0009 holds attribute information. Its last bytes carry the data
        /// length, here 0x20 (32), and a checksum, here 0x43 (67), equal to the sum of the bytes
        /// before it. Blocks 1 and 2 hold the data.
        /// </summary>
        private const string Tag =
            "idm 02FE000000000001\npmm 0011223344556677\nsystem 12FC\nservice 000B\nservice 0009\n" +
            "block 0009 0 100401000D0000000000010000200043\n" +
            "block 0009 1 48656C6C6F2C204E4643207461672121\n" +
            "block 0009 2 00000000000000000000000000000000\n";
        /// <summary>
        /// Parameters shared by every tag call; service codes go low byte first, so 0B00 reads
        /// through 000B and 0900 writes through 0009.
        /// </summary>
        private const string TagBlocks = "<system_code>12FC</system_code><time_slot>0</time_slot><number_of_services>1</number_of_services>";

        private readonly ServiceFixture service;
        private readonly Client client;

        public MobileAndNFCTests(ServiceFixture service)
        {
            this.service = service;
            client = new Client(service);
            client.Authenticate();
        }

        public void Dispose()
        {
            client.Dispose();
            File.Delete(service.CardFile);
        }

        // The push instance MobileFeliCa builds: command 01, mode, parameter size, parameters, checksum.
        private static string Push(byte mode, params string[] fields)
        {
            byte[] parameters = fields.SelectMany(f => BitConverter.GetBytes((ushort)f.Length).Concat(Encoding.ASCII.GetBytes(f))).ToArray();
            byte[] head = new byte[] { 0x01, mode }.Concat(BitConverter.GetBytes((ushort)parameters.Length)).Concat(parameters).ToArray();
            ushort checksum = (ushort)-head.Sum(b => b);
            return "push " + Client.ToHex(head) + checksum.ToString("X4");
        }

        [Fact]
        public void MobileWriteThenReadGivesTheDataBack()
        {
            File.WriteAllText(service.CardFile, Phone);
            // 64 bytes counting up from 00 to 3F, written as 128 hex digits.
            string data = string.Concat(Enumerable.Range(0, 64).Select(i => i.ToString("X2")));
            string card = "<cpid>" + CPID + "</cpid><pin>1234</pin>";
            Assert.Equal("true", Client.Status(client.Call("mobile_felica_write", card + "<data>" + data + "</data>")));
            Assert.Equal(data, Client.Value(client.Call("mobile_felica_read", card), "data"));

            // A CPID that differs from the one in the phone's block is refused.
            XElement other = client.Call("mobile_felica_read", "<cpid>" + new string('F', 32) + "</cpid><pin>1234</pin>");
            Assert.Equal("false", Client.Status(other));
        }

        [Fact]
        public void PushJobsLeaveTheirPushInstances()
        {
            File.WriteAllText(service.CardFile, Phone);
            client.Call("mobile_felica_webto", "<url>http://example.com/</url>");
            client.Call("mobile_felica_mailto", "<to>a@b.c</to><subject>Hi</subject><body>Body</body>");
            client.Call("mobile_felica_execute_iappli", "<url>http://example.com/app.jam</url><adf>x=1</adf>");
            // Keeps only the push lines, in the order the jobs ran; each line's mode byte (2, 3,
            // 1) and fields must match exactly.
            string[] pushes = File.ReadAllLines(service.CardFile).Where(l => l.StartsWith("push")).ToArray();
            Assert.Equal(new[]
            {
                Push(2, "http://example.com/"),
                Push(3, "a@b.c", "Hi", "Body"),
                Push(1, "http://example.com/app.jam", "x=1"),
            }, pushes);
        }

        [Fact]
        public void PushTooLongForThePhoneIsRefused()
        {
            File.WriteAllText(service.CardFile, Phone);
            // 2 + 185 parameter bytes and 6 of frame: one more than the 192 a push holds.
            Assert.Equal("false", Client.Status(client.Call("mobile_felica_webto", "<url>" + new string('u', 185) + "</url>")));
            // A 300-character URL is far over the limit too, and neither refusal leaves a push
            // line behind.
            Assert.Equal("false", Client.Status(client.Call("mobile_felica_execute_iappli", "<url>" + new string('u', 300) + "</url><adf>x=1</adf>")));
            Assert.DoesNotContain("push", File.ReadAllText(service.CardFile));
        }

        [Fact]
        public void FailedPhoneAndTagJobsCloseTheReader()
        {
            File.WriteAllText(service.CardFile, Phone);
            // The failing job runs on a second connection, because a failure drops that
            // connection; the main client then reads the reader state.
            using (Client other = new Client(service))
            {
                other.Authenticate();
                // The request goes out through Send rather than Call because no reply comes back:
                // Receive returns an empty string once the service closes the connection.
                other.Send("<felica_sdk_for_air><target>t</target><action function_name=\"mobile_felica_write\"><parameters><cpid>" + CPID + "</cpid><pin>x</pin><data>00</data></parameters></action></felica_sdk_for_air>");
                Assert.Equal("", other.Receive());
            }
            Assert.Equal("false", Client.Value(client.Call("reader_writer_is_open"), "open_flag"));

            File.WriteAllText(service.CardFile, Tag);
            using (Client other = new Client(service))
            {
                other.Authenticate();
                // A non-numeric number_of_blocks makes this tag write fail in the same way.
                other.Send("<felica_sdk_for_air><target>t</target><action function_name=\"nfc_type3_tag_write\"><parameters>" + TagBlocks + "<service_code_list>0900</service_code_list><number_of_blocks>x</number_of_blocks><block_list>8001</block_list><block_data>" + new string('A', 32) + "</block_data><actual_block_data_size>16</actual_block_data_size></parameters></action></felica_sdk_for_air>");
                Assert.Equal("", other.Receive());
            }
            Assert.Equal("false", Client.Value(client.Call("reader_writer_is_open"), "open_flag"));
            // The attribute block nevertheless ends with length 0x10, the 16 given as
            // actual_block_data_size, and its checksum drops by 0x10 to 0x33.
            Assert.Contains("block 0009 0 100401000D0000000000010000100033", File.ReadAllText(service.CardFile));
        }

        [Fact]
        public void TagReadGivesItsBlocksAndSize()
        {
            File.WriteAllText(service.CardFile, Tag);
            XElement read = client.Call("nfc_type3_tag_read", TagBlocks + "<service_code_list>0B00</service_code_list><number_of_blocks>2</number_of_blocks><block_list>80018002</block_list>");
            // Block 1 and the all-zero block 2 come back in order, together with the length 32
            // taken from the attribute block.
            Assert.Equal("48656C6C6F2C204E4643207461672121" + new string('0', 32), Client.Value(read, "block_data"));
            Assert.Equal("32", Client.Value(read, "actual_block_data_size"));
            // Five block elements that repeat blocks 1 and 2 are all read, repeats included.
            XElement five = client.Call("nfc_type3_tag_read", TagBlocks + "<service_code_list>0B00</service_code_list><number_of_blocks>5</number_of_blocks><block_list>80018002800180028001</block_list>");
            Assert.Equal("5", Client.Value(five, "result_number_of_blocks"));
        }

        [Fact]
        public void TagWriteUpdatesDataLengthAndChecksum()
        {
            File.WriteAllText(service.CardFile, Tag);
            string data = new string('A', 64);
            // Writes two 16-byte blocks of A. actual_block_data_size 20 is stored in the attribute
            // block as 0x14, and the checksum falls by 12, from 0x43 to 0x37.
            XElement write = client.Call("nfc_type3_tag_write", TagBlocks + "<service_code_list>0900</service_code_list><number_of_blocks>2</number_of_blocks><block_list>80018002</block_list><block_data>" + data + "</block_data><actual_block_data_size>20</actual_block_data_size>");
            Assert.Equal("true", Client.Status(write));
            Assert.Equal(data, Client.Value(write, "block_data"));
            XElement read = client.Call("nfc_type3_tag_read", TagBlocks + "<service_code_list>0B00</service_code_list><number_of_blocks>2</number_of_blocks><block_list>80018002</block_list>");
            Assert.Equal(data, Client.Value(read, "block_data"));
            Assert.Equal("20", Client.Value(read, "actual_block_data_size"));
            Assert.Contains("block 0009 0 100401000D0000000000010000140037", File.ReadAllText(service.CardFile));
        }

        [Fact]
        public void TagWithWrongChecksumAnswers999005()
        {
            // Raising the checksum by one makes it disagree with the block's bytes; the read gives
            // 999005 and the reader ends up closed.
            File.WriteAllText(service.CardFile, Tag.Replace("200043", "200044"));
            XElement read = client.Call("nfc_type3_tag_read", TagBlocks + "<service_code_list>0B00</service_code_list><number_of_blocks>1</number_of_blocks><block_list>8001</block_list>");
            Assert.Equal("0,0,999005", Client.ErrorCode(read));
            Assert.Equal("false", Client.Value(client.Call("reader_writer_is_open"), "open_flag"));
        }
    }
}
