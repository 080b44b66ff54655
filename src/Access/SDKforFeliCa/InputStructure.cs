using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace FeliCaProxyService.Access.SDKforFeliCa
{
    // COMMAND_DUMB 用入力データ用構造体
    // FeliCaSDK0.4.3ではCardCommandTransceiveDumb()を別途使用しているため今後は不要
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
    public struct input_structure_dumb
    {
        // Time Out(10進数文字列:単位ms)
        public UInt16 time_out;

        // Retry Count(10進数文字列)
        public UInt16 retry_count;

        // Card Command Packet Data(16進数文字列)
        public IntPtr card_command_packet_data;

        // Card Command Packet Length(10進数文字列)
        public byte card_command_packet_length;
    };

    // COMMAND_MUTUAL_AUTHENTICATION_FELICA_LITE_S 用入力データ用構造体
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
    public struct input_structure_mutual_authentication
    {
        // IDm(16進数文字列)
        public IntPtr card_idm;

        // Number of Areas(10進数文字列)
        public byte number_of_areas;

        // Area Code List(16進数文字列)
        public IntPtr area_code_list;

        // Number of Services(10進数文字列)
        public byte number_of_services;

        // Service Code List(16進数文字列)
        public IntPtr service_code_list;

        // Group Service Key(16進数文字列)
        public IntPtr group_service_key;

        // User Service Key(16進数文字列)
        public IntPtr user_service_key;
    };

    // COMMAND_READ_BLOCK 用入力データ用構造体
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
    public struct input_structure_read_block
    {
        // Number of Blocks
        public byte number_of_blocks;

        // Block List
        public IntPtr block_list;
    };

    // COMMAND_READ_BLOCK_WITHOUT_ENCRYPTION 用入力データ用構造体
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
    public struct input_structure_read_block_without_encryption
    {
        // IDm(16進数文字列)
        public IntPtr card_idm;

        // Number of Services(10進数文字列)
        public byte number_of_services;

        // Service Code List(16進数文字列)
        public IntPtr service_code_list;

        // Number of Blocks(10進数文字列)
        public byte number_of_blocks;

        // Block List(16進数文字列)
        public IntPtr block_list;
    };
}
