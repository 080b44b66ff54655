/*
 * Exercises the card commands against a card described by a text file that the service reads and
 * writes. Its lines give the IDm, PMm, system codes, service codes, 16-byte blocks per service and
 * container data. Each test writes that file, opens an authenticated client with the reader open,
 * and deletes the file on Dispose. Requests carry service codes and block list elements as hex
 * bytes, and the tests check replies field by field through Client.Value and Client.ErrorCode.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Xunit;

namespace FeliCaProxyService.Tests
{
    [Collection("service")]
    public class CardTests : IDisposable
    {
        public const string IDm = "0123456789ABCDEF";
        public const string PMm = "0011223344556677";
        /// <summary>
        /// Only service 1009 has block lines. Reads through 100B still return the 1009 blocks,
        /// while writes through 100B fail (see ReadsAndWritesFailAsOnACard).
        /// </summary>
        public const string Card =
            "idm " + IDm + "\npmm " + PMm + "\nsystem 8A5C\nsystem 12FC\n" +
            "service 1009\nservice 100B\n" +
            "block 1009 0 000102030405060708090A0B0C0D0E0F\n" +
            "block 1009 1 101112131415161718191A1B1C1D1E1F\n" +
            "container 0102030405060708090A0B0C0D0E0F10\n";
        /// <summary>
        /// Polling parameters shared by the polling_and_* calls: system 8A5C, time slot 0, and the
        /// IDm the card must match.
        /// </summary>
        private const string Polling = "<system_code>8A5C</system_code><time_slot>0</time_slot><check_card_idm>" + IDm + "</check_card_idm>";
        /// <summary>
        /// Service codes go low byte first, so 0B10 is service 100B. Each block list element 80xx
        /// names one block of the single service, here 8000 and 8001 for blocks 0 and 1.
        /// </summary>
        private const string Blocks01 = "<number_of_services>1</number_of_services><service_code_list>0B10</service_code_list><number_of_blocks>2</number_of_blocks><block_list>80008001</block_list>";
        /// <summary>
        /// Blocks 0 and 1 of service 1009 joined together: 32 bytes as 64 hex digits.
        /// </summary>
        private const string Data01 = "000102030405060708090A0B0C0D0E0F101112131415161718191A1B1C1D1E1F";

        private readonly ServiceFixture service;
        private readonly Client client;

        public CardTests(ServiceFixture service)
        {
            this.service = service;
            File.WriteAllText(service.CardFile, Card);
            client = Client.Opened(service);
        }

        public void Dispose()
        {
            client.Dispose();
            File.Delete(service.CardFile);
        }

        /// <summary>
        /// Builds the parameters for writing one block; every caller passes 32 hex digits, which is
        /// one 16-byte block.
        /// </summary>
        private static string Write(string service, string block, string data)
        {
            return "<number_of_services>1</number_of_services><service_code_list>" + service + "</service_code_list><number_of_blocks>1</number_of_blocks><block_list>" + block + "</block_list><block_data>" + data + "</block_data>";
        }

        [Fact]
        public void PollingCommandsGiveTheCard()
        {
            XElement card = client.Call("polling_and_get_card_information", "<system_code>FFFF</system_code><time_slot>0</time_slot>");
            Assert.Equal(IDm, Client.Value(card, "card_idm"));
            Assert.Equal(PMm, Client.Value(card, "card_pmm"));
            // The system codes come back joined in the file's order, 8A5C then 12FC.
            Assert.Equal("8A5C12FC", Client.Value(client.Call("polling_and_request_system_code", Polling), "system_code_list"));
            XElement polling = client.Call("rw_polling", "<system_code>12FC</system_code><time_slot>0</time_slot>");
            Assert.Equal(IDm, Client.Value(polling, "idm"));
            Assert.Equal(PMm, Client.Value(polling, "pmm"));
            // At card_index 0, rw_get_last_card_information gives the IDm of the card that
            // rw_polling just found.
            Assert.Equal(IDm, Client.Value(client.Call("rw_get_last_card_information", "<card_index>0</card_index>"), "card_idm"));
        }

        [Fact]
        public void RequestServiceGivesTheKeyVersions()
        {
            string services = "<number_of_services>2</number_of_services><service_code_list>0B104B10</service_code_list>";
            // Gives one key version of four hex digits per requested service. 100B exists and
            // gives 0000; 104B, sent as 4B10, is absent and gives FFFF.
            Assert.Equal("0000FFFF", Client.Value(client.Call("polling_and_request_service", Polling + services), "service_key_version_list"));
            client.Call("rw_polling", "<system_code>8A5C</system_code><time_slot>0</time_slot>");
            Assert.Equal("0000FFFF", Client.Value(client.Call("rw_request_service", "<idm>" + IDm + "</idm>" + services), "service_key_version_list"));
        }

        [Fact]
        public void ReadCommandsGiveTheBlocks()
        {
            Assert.Equal(Data01, Client.Value(client.Call("polling_and_read_block_without_encryption", Polling + Blocks01), "block_data"));
            Assert.Equal(Data01, Client.Value(client.Call("polling_and_read_service_without_encryption", Polling + Blocks01), "block_data"));
            string block1 = "<number_of_services>1</number_of_services><service_code_list>0B10</service_code_list><number_of_blocks>1</number_of_blocks><block_list>8001</block_list>";
            // With only block 1 requested, the answer is the second half of Data01, from hex digit
            // 32 on.
            Assert.Equal(Data01.Substring(32), Client.Value(client.Call("polling_and_read_service_without_encryption", Polling + block1), "block_data"));
            Assert.Equal(Data01, Client.Value(client.Call("read_block_without_encryption", "<card_idm>" + IDm + "</card_idm>" + Blocks01), "block_data"));
            Assert.Equal(Data01, Client.Value(client.Call("rw_read_block_without_encryption", "<idm>" + IDm + "</idm>" + Blocks01), "block_data"));
        }

        [Fact]
        public void WriteCommandsChangeTheCard()
        {
            // Each string fills one 16-byte block. Trace: block 0 becomes A and block 1 becomes B;
            // then block 1 becomes C and block 0 becomes D, so the final read gives D followed by
            // C.
            string a = new string('A', 32), b = new string('B', 32), c = new string('C', 32), d = new string('D', 32);
            Assert.Equal("true", Client.Status(client.Call("write_block_without_encryption", "<card_idm>" + IDm + "</card_idm>" + Write("0910", "8000", a))));
            // The polling_and_write calls echo the data they wrote in block_data.
            Assert.Equal(b, Client.Value(client.Call("polling_and_write_block_without_encryption", Polling + Write("0910", "8001", b)), "block_data"));
            Assert.Equal(a + b, Client.Value(client.Call("rw_read_block_without_encryption", "<idm>" + IDm + "</idm>" + Blocks01), "block_data"));
            Assert.Equal(c, Client.Value(client.Call("polling_and_write_service_without_encryption", Polling + Write("0910", "8001", c)), "block_data"));
            Assert.Equal("true", Client.Status(client.Call("rw_write_block_without_encryption", "<idm>" + IDm + "</idm>" + Write("0910", "8000", d))));
            Assert.Equal(d + c, Client.Value(client.Call("read_block_without_encryption", "<card_idm>" + IDm + "</card_idm>" + Blocks01), "block_data"));
            // The write reaches the file itself, under service 1009.
            Assert.Contains("block 1009 1 " + c, File.ReadAllText(service.CardFile));
        }

        [Fact]
        public void PacketCommandsGiveTheCardsAnswer()
        {
            // The expected answer is built from 01, the card's IDm and PMm, and system code 8A5C.
            string packet = "<card_command_packet_data>008A5C0100</card_command_packet_data><card_command_packet_length>6</card_command_packet_length>";
            string answer = "01" + IDm + PMm + "8A5C";
            // dumb and rw_communicate_thru take the same packet with differently named timeout
            // fields and must give the same answer.
            XElement dumb = client.Call("dumb", "<time_out>100</time_out><retry_count>0</retry_count>" + packet);
            Assert.Equal(answer, Client.Value(dumb, "card_response_packet_data"));
            XElement thru = client.Call("rw_communicate_thru", "<receive_timeout>100</receive_timeout><retry_count>0</retry_count>" + packet);
            Assert.Equal(answer, Client.Value(thru, "card_response_packet_data"));
        }

        [Fact]
        public void RwCardCommandsGiveTheCardsAnswers()
        {
            string idm = "<idm>" + IDm + "</idm>";
            client.Call("rw_polling", "<system_code>8A5C</system_code><time_slot>0</time_slot>");
            Assert.Equal("00", Client.Value(client.Call("rw_request_response", idm), "mode"));
            // The container data is the container line of the card file.
            Assert.Equal("0102030405060708090A0B0C0D0E0F10", Client.Value(client.Call("rw_get_container_issue_information", idm), "container_issue_informaion"));
            // The service records a push in the card file as a push line carrying the sent bytes.
            Assert.Equal("true", Client.Status(client.Call("rw_push", idm + "<send_data_length>3</send_data_length><send_data>0A0B0C</send_data>")));
            Assert.Contains("push 0A0B0C", File.ReadAllText(service.CardFile));
            Assert.Equal("00", Client.Value(client.Call("rw_activate2", idm + "<action_flag>01</action_flag>"), "status"));
        }

        [Fact]
        public void PollingFailsWithoutTheCardOrItsSystem()
        {
            // A system code the card lacks and a missing card both give 1036,157,0, so the code
            // alone does not tell the two apart.
            XElement other = client.Call("polling_and_get_card_information", "<system_code>1234</system_code><time_slot>0</time_slot>");
            Assert.Equal("false", Client.Status(other));
            Assert.Equal("1036,157,0", Client.ErrorCode(other));
            File.Delete(service.CardFile);
            XElement none = client.Call("polling_and_get_card_information", "<system_code>FFFF</system_code><time_slot>0</time_slot>");
            Assert.Equal("false", Client.Status(none));
            Assert.Equal("1036,157,0", Client.ErrorCode(none));
        }

        [Fact]
        public void ReadsAndWritesFailAsOnACard()
        {
            string missing = "<number_of_services>1</number_of_services><service_code_list>4B10</service_code_list><number_of_blocks>1</number_of_blocks><block_list>8000</block_list>";
            // Service 104B is not on the card, giving 1042,159,0. A write through 100B gives
            // 1043,159,0, and the file keeps no trace of the E data.
            Assert.Equal("1042,159,0", Client.ErrorCode(client.Call("polling_and_read_block_without_encryption", Polling + missing)));
            XElement readOnly = client.Call("write_block_without_encryption", "<card_idm>" + IDm + "</card_idm>" + Write("0B10", "8000", new string('E', 32)));
            Assert.Equal("1043,159,0", Client.ErrorCode(readOnly));
            Assert.DoesNotContain("EEEE", File.ReadAllText(service.CardFile));

            // With IDm checking switched on, a card_idm other than the card's own gives
            // 1049,157,0.
            client.Call("set_check_idm_flag", "<check_idm_flag>true</check_idm_flag>");
            XElement otherCard = client.Call("read_block_without_encryption", "<card_idm>1111111111111111</card_idm>" + Blocks01);
            Assert.Equal("1049,157,0", Client.ErrorCode(otherCard));
        }
    }
}
