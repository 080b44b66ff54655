/*
 * Wraps the native felica.dll through late binding. LoadDll looks up each export by name and
 * stores its address in an IntPtr field. Each snake_case wrapper turns its pointer into a typed
 * delegate when called, reports success as 1 or 0, and throws code 999004 when the export is
 * absent. PascalCase methods serialize calls on thisLock and, on failure, copy the FeliCa and
 * reader/writer error codes into the public felicaError and rwError arrays. A synchronized static
 * singleton runs load, then initialize, on creation, and dispose, then free, on release.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

using FeliCaProxyService.Utils;

namespace FeliCaProxyService.Access.SDKforFeliCa
{
    /// <summary>
    /// FeliCaApi
    /// </summary>
    /// <remarks>SDKforFeliCa</remarks>
    public class FeliCaApi
    {
        /// <summary>
        /// Handle
        /// </summary>
        private IntPtr handle = IntPtr.Zero;

        //------------------------------------------------------------------------------
        //   FeliCa Reader/Writer API Interfaces.
        //------------------------------------------------------------------------------
        private IntPtr ptr_felica_initialize_library = IntPtr.Zero;
        /// <summary>
        /// Each delegate type mirrors the signature of one native export. MarshalAs U1 on the
        /// return makes the marshaler read a single byte, mapping zero to false and any other value
        /// to true, instead of the four-byte BOOL that bool marshals as by default. No
        /// UnmanagedFunctionPointer attribute is present, so the platform default calling
        /// convention applies when these delegates are bound to raw pointers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_initialize_library();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_dispose_library = IntPtr.Zero;
        /// <summary>
        /// Bound to the dispose_library export. ReleaseInstance reaches it through DisposeLibrary
        /// before FreeLibrary, because once FreeDll has run the pointer field is zero and the
        /// wrapper would throw instead of calling the DLL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_dispose_library();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_get_version_information = IntPtr.Zero;
        /// <summary>
        /// A byte array is blittable, so the marshaler pins it and passes a pointer to its first
        /// element. No length travels with it, so the caller's allocation is the only bound on how
        /// much the library may write.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_get_version_information([Out] byte[] version_information);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_get_version_number = IntPtr.Zero;
        /// <summary>
        /// A one-element uint array serves as a native output pointer: after the call the library's
        /// value sits in element 0. The same one-element-array idiom is used for every int and uint
        /// output further down.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_get_version_number([Out] uint[] version_number);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_get_copyright_information = IntPtr.Zero;
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_get_copyright_information([Out] byte[] copyright_information);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_get_last_error_type = IntPtr.Zero;
        /// <summary>
        /// Single error code returned in element 0. For its own failure bookkeeping the class uses
        /// the two-code variant below instead.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_get_last_error_type([Out] int[] error_type);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_get_last_error_types = IntPtr.Zero;
        /// <summary>
        /// Two separate output arrays: the first receives the FeliCa-layer code and the second the
        /// reader/writer-layer code. Every PascalCase failure path passes the shared felicaError
        /// and rwError arrays to this signature.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_get_last_error_types([Out] int[] felica_error_type, [Out] int[] rw_error_type);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_get_error_type_list = IntPtr.Zero;
        /// <summary>
        /// The structure is passed by reference, so the native side reads and writes the caller's
        /// struct in place. Its managed field layout must match the native layout exactly, or the
        /// values land in the wrong fields.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_get_error_type_list(ref structure_all_felica_error_type all_felica_error_type);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_get_error_types_list = IntPtr.Zero;
        /// <summary>
        /// Fills two structures in one call, one per error layer, both by reference and in this
        /// order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_get_error_types_list(ref structure_all_felica_error_type all_felica_error_type, ref structure_all_rw_error_type all_rw_error_type);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_clear_error_type_list = IntPtr.Zero;
        /// <summary>
        /// Takes no arguments and returns only whether the clear succeeded.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_clear_error_type_list();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_clear_error_types_list = IntPtr.Zero;
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_clear_error_types_list();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_set_reader_writer_control_library = IntPtr.Zero;
        /// <summary>
        /// The library file name travels as raw bytes. Nothing here adds an encoding or a
        /// terminator, so the caller's array is exactly what the native side receives.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_set_reader_writer_control_library([In] byte[] library_file_name);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_open_reader_writer = IntPtr.Zero;
        /// <summary>
        /// Opening with an explicit mode structure. get_reader_writer_mode below takes the same
        /// structure type, so a mode read back from the library can be passed to a later open.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_open_reader_writer(ref structure_reader_writer_mode reader_writer_mode);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_open_reader_writer_without_encryption = IntPtr.Zero;
        /// <summary>
        /// Uses its own structure type for the unencrypted open. It must not be swapped with
        /// structure_reader_writer_mode, because each struct is marshaled by its own layout.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_open_reader_writer_without_encryption(ref structure_reader_writer_mode_without_encryption reader_writer_mode_without_encryption);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_open_reader_writer_auto = IntPtr.Zero;
        /// <summary>
        /// Parameterless open. OpenReaderWriterAuto is the locked wrapper around it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_open_reader_writer_auto();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_set_reader_writer_mode_list = IntPtr.Zero;
        /// <summary>
        /// Mode list passed by reference as a single structure.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_set_reader_writer_mode_list(ref structure_reader_writer_mode_list reader_writer_mode_list);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_set_reader_writer_mode_list_2 = IntPtr.Zero;
        /// <summary>
        /// Same shape as set_reader_writer_mode_list, but bound to a separate export and a separate
        /// structure type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_set_reader_writer_mode_list_2(ref structure_reader_writer_mode_list_2 reader_writer_mode_list);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_get_reader_writer_mode = IntPtr.Zero;
        /// <summary>
        /// Reads the current mode into the caller's structure, which has the same type the open
        /// call consumes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_get_reader_writer_mode(ref structure_reader_writer_mode reader_writer_mode);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_reader_writer_is_alive = IntPtr.Zero;
        /// <summary>
        /// Liveness comes back in element 0 of an int array. The boolean result only says whether
        /// the query itself ran.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_reader_writer_is_alive([Out] int[] alive_flag);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_reader_writer_is_open = IntPtr.Zero;
        /// <summary>
        /// IsRwOpen reads element 0 of this output after the call and treats 0 as closed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_reader_writer_is_open([Out] int[] open_flag);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_reconnect_reader_writer = IntPtr.Zero;
        /// <summary>
        /// Reconnect takes no arguments; only success or failure is reported.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_reconnect_reader_writer();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_close_reader_writer = IntPtr.Zero;
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_close_reader_writer();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_set_time_out = IntPtr.Zero;
        /// <summary>
        /// The time-out is passed by value as an unsigned 32-bit integer. No range check happens on
        /// the managed side, so any validation is left to the library.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_set_time_out(uint time_out);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_get_time_out = IntPtr.Zero;
        /// <summary>
        /// Getter counterpart: the stored time-out is written into element 0 of the caller's uint
        /// array.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_get_time_out([Out] uint[] time_out);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_set_retry_count = IntPtr.Zero;
        /// <summary>
        /// Retry count goes by value as an unsigned 32-bit integer, unchecked here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_set_retry_count(uint retry_count);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_get_retry_count = IntPtr.Zero;
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_get_retry_count([Out] uint[] retry_count);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_set_check_idm_flag = IntPtr.Zero;
        /// <summary>
        /// The flag crosses as a plain 32-bit int by value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_set_check_idm_flag(int check_idm_flag);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_set_call_back_parameters = IntPtr.Zero;
        /// <summary>
        /// Callback settings travel together in one structure passed by reference.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_set_call_back_parameters(ref structure_call_back_parameters call_back_parameters);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_start_polling = IntPtr.Zero;
        /// <summary>
        /// start_polling takes the same polling structure type as the combined polling_and_* calls,
        /// so one configured structure serves both styles.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_start_polling(ref structure_polling polling);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_stop_polling = IntPtr.Zero;
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_stop_polling();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_polling_and_get_card_information = IntPtr.Zero;
        /// <summary>
        /// Mixes the two output styles: the card count comes back in element 0 of a byte array,
        /// while card details are written into the referenced structure.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_polling_and_get_card_information(ref structure_polling polling, [Out] byte[] number_of_cards, ref structure_card_information card_information);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_get_number_of_cards = IntPtr.Zero;
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_get_number_of_cards([Out] byte[] number_of_cards);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_get_last_card_information = IntPtr.Zero;
        /// <summary>
        /// The card index crosses as one byte by value (0 to 255). The selected record is written
        /// into the referenced card-information structure.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_get_last_card_information(byte card_index, ref structure_card_information card_information);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_polling_and_request_service = IntPtr.Zero;
        /// <summary>
        /// The polling_and_* family shares one parameter order: polling settings, command input,
        /// card-information output, command output, all by reference. The marshaler matches
        /// arguments by position, not by name, so this order has to be kept.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_polling_and_request_service(ref structure_polling polling, ref input_structure_request_service input_request_service, ref structure_card_information card_information, ref output_structure_request_service output_request_service);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_polling_and_request_system_code = IntPtr.Zero;
        /// <summary>
        /// System-code variant of the same four-structure pattern, with its own input and output
        /// structure types.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_polling_and_request_system_code(ref structure_polling polling, ref input_structure_request_system_code input_request_system_code, ref structure_card_information card_information, ref output_structure_request_system_code output_request_system_code);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_polling_and_search_service_code = IntPtr.Zero;
        /// <summary>
        /// Search variant of the four-structure pattern. The _2 form below shares this output
        /// structure type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_polling_and_search_service_code(ref structure_polling polling, ref input_structure_search_service_code input_search_service_code, ref structure_card_information card_information, ref output_structure_search_service_code output_search_service_code);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_polling_and_search_service_code_2 = IntPtr.Zero;
        /// <summary>
        /// Differs from polling_and_search_service_code only in its input structure type; the
        /// output type is the same.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_polling_and_search_service_code_2(ref structure_polling polling, ref input_structure_search_service_code_2 input_search_service_code_2, ref structure_card_information card_information, ref output_structure_search_service_code output_search_service_code);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_read_block_without_encryption = IntPtr.Zero;
        /// <summary>
        /// Non-polling form of the read. It takes only the input and output structures, and the
        /// polling variants below wrap the same pair with polling and card-information structures.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_read_block_without_encryption(ref input_structure_read_block_without_encryption input_read_block_without_encryption, ref output_structure_read_block_without_encryption output_read_block_without_encryption);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_polling_and_read_block_without_encryption = IntPtr.Zero;
        /// <summary>
        /// Polling read: the same read input and output structures, preceded by polling settings
        /// and followed by card information.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_polling_and_read_block_without_encryption(ref structure_polling polling, ref input_structure_read_block_without_encryption input_read_block_without_encryption, ref structure_card_information card_information, ref output_structure_read_block_without_encryption output_read_block_without_encryption);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_polling_and_read_service_without_encryption = IntPtr.Zero;
        /// <summary>
        /// Reuses the read-block input and output structure types, so the service variant and the
        /// block variant marshal identical data and differ only in the export they call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_polling_and_read_service_without_encryption(ref structure_polling polling, ref input_structure_read_block_without_encryption input_read_block_without_encryption, ref structure_card_information card_information, ref output_structure_read_block_without_encryption output_read_block_without_encryption);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_write_block_without_encryption = IntPtr.Zero;
        /// <summary>
        /// Write counterpart of the read-block delegate, with its own input and output structure
        /// types.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_write_block_without_encryption(ref input_structure_write_block_without_encryption input_write_block_without_encryption, ref output_structure_write_block_without_encryption output_write_block_without_encryption);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_polling_and_write_block_without_encryption = IntPtr.Zero;
        /// <summary>
        /// Polling write, following the same four-structure order as the polling reads.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_polling_and_write_block_without_encryption(ref structure_polling polling, ref input_structure_write_block_without_encryption input_write_block_without_encryption, ref structure_card_information card_information, ref output_structure_write_block_without_encryption output_write_block_without_encryption);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_polling_and_write_service_without_encryption = IntPtr.Zero;
        /// <summary>
        /// Service-write variant that shares the write-block structure types.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_polling_and_write_service_without_encryption(ref structure_polling polling, ref input_structure_write_block_without_encryption input_write_block_without_encryption, ref structure_card_information card_information, ref output_structure_write_block_without_encryption output_write_block_without_encryption);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_dumb = IntPtr.Zero;
        /// <summary>
        /// Structure-based counterpart of rw_dumb. Here the command and response travel inside the
        /// input and output structures rather than as separate byte arrays and lengths.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_dumb(ref input_structure_dumb input_dumb, ref output_structure_dumb output_dumb);

        //------------------------------------------------------------------------------
        //   RW API Interfaces.
        //------------------------------------------------------------------------------
        private IntPtr ptr_felica_rw_initialize_library = IntPtr.Zero;
        /// <summary>
        /// The rw_ group binds exports whose names begin with rw_. It mostly passes card data as
        /// plain byte arrays instead of structures, so lengths and counts travel as separate byte
        /// parameters.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_initialize_library();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_dispose_library = IntPtr.Zero;

        /// <summary>
        /// rw_ counterpart of dispose_library, bound to a separate export.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_dispose_library();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_get_version_information = IntPtr.Zero;
        /// <summary>
        /// Same pinned-output idiom as get_version_information, for the rw_ export.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_get_version_information([Out] byte[] version_information);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_get_copyright_information = IntPtr.Zero;
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_get_copyright_information([Out] byte[] copyright_information);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_get_version_number = IntPtr.Zero;
        /// <summary>
        /// Version number in element 0 of a one-element uint array.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_get_version_number([Out] uint[] version_number);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_get_last_error_type = IntPtr.Zero;
        /// <summary>
        /// A single error code for the rw_ layer, written into element 0.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_get_last_error_type([Out] int[] error_type);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_get_error_type_list = IntPtr.Zero;
        /// <summary>
        /// Returns a count in a byte array and the codes in an int array. The caller must size the
        /// int array in advance, because the count is only known after the call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_get_error_type_list([Out] byte[] number_of_felica_error_types, [Out] int[] all_error_type);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_clear_error_type_list = IntPtr.Zero;
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_clear_error_type_list();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_set_plugins_home_directory = IntPtr.Zero;
        /// <summary>
        /// The directory name is passed as raw bytes with no managed-side string handling.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_set_plugins_home_directory([In] byte[] plugins_home_directory);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_set_plugins_home_directory_and_set_registry = IntPtr.Zero;
        /// <summary>
        /// Same input shape as rw_set_plugins_home_directory, bound to a separate export.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_set_plugins_home_directory_and_set_registry([In] byte[] plugins_home_directory);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_exchange_registry_key = IntPtr.Zero;
        /// <summary>
        /// Both registry arguments are raw byte arrays passed in unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_exchange_registry_key([In] byte[] key_path, [In] byte[] value_entry);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_initialize_plugins = IntPtr.Zero;
        /// <summary>
        /// No arguments; success only.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_initialize_plugins();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_get_active_plugin_list = IntPtr.Zero;
        /// <summary>
        /// The plugin list is written into the caller's byte array, whose length is the only bound.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_get_active_plugin_list([Out] byte[] active_plugin_list);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_open_communications_port = IntPtr.Zero;
        /// <summary>
        /// Port name as raw bytes and baud rate as an unsigned 32-bit value, both forwarded
        /// unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_open_communications_port([In] byte[] port_name, uint baud_rate);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_close_communications_port = IntPtr.Zero;
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_close_communications_port();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_set_reader_writer_encryption_mode = IntPtr.Zero;
        /// <summary>
        /// Encryption mode crosses as one byte by value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_set_reader_writer_encryption_mode(byte reader_writer_encryption_mode);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_set_reader_writer_access_key = IntPtr.Zero;
        /// <summary>
        /// Three input arrays named kar, kbr and random_number. Their required lengths are defined
        /// by the native library and are not checked on the managed side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_set_reader_writer_access_key([In] byte[] kar, [In] byte[] kbr, [In] byte[] random_number);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_set_time_out = IntPtr.Zero;
        /// <summary>
        /// rw_ time-out setter, passed by value like set_time_out.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_set_time_out(uint time_out);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_get_time_out = IntPtr.Zero;
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_get_time_out([Out] uint[] time_out);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_attention = IntPtr.Zero;
        /// <summary>
        /// One input array and two outputs; the outputs are filled in place through the pinned
        /// arrays the caller supplies.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_attention([In] byte[] equipment_number, [Out] byte[] system_parameters, [Out] byte[] access_key_version);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_authentication_1 = IntPtr.Zero;
        /// <summary>
        /// Two inputs followed by two outputs. Arguments match by position, so swapping the two
        /// output arrays would silently exchange their contents.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_authentication_1([In] byte[] equipment_number, [In] byte[] triple_des_encrypt_rar_by_kar_kbr, [Out] byte[] triple_des_encrypt_rar_by_kbr_kcr, [Out] byte[] triple_des_encrypt_rbr_by_kbr_kcr);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_authentication_2 = IntPtr.Zero;
        /// <summary>
        /// The result code comes back in a byte array. The boolean return only reports whether the
        /// call completed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_authentication_2([In] byte[] equipment_number, [In] byte[] triple_des_encrypt_rbr_by_kar_kbr, [Out] byte[] result_code);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_disconnect = IntPtr.Zero;
        /// <summary>
        /// Disconnect takes no arguments.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_disconnect();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_self_diagnosis = IntPtr.Zero;
        /// <summary>
        /// Both lengths are bytes, so the parameter block can be described as at most 255 bytes.
        /// result_length is a separate output array next to the result buffer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_self_diagnosis(byte diagnosis_number, byte parameters_length, [In] byte[] parameters, [Out] byte[] result_length, [Out] byte[] result);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_check_firmware_version = IntPtr.Zero;
        /// <summary>
        /// Module number in by value, version bytes out through the caller's array.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_check_firmware_version(byte module_number, [Out] byte[] module_version);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_polling = IntPtr.Zero;
        /// <summary>
        /// System code in, time slot as a byte, then three outputs. RwPolling passes the class's
        /// own ucaNumberOfCards, cardIDm and cardPMm arrays into these outputs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_polling([In] byte[] system_code, byte time_slot, [Out] byte[] number_of_cards, [Out] byte[] card_idm, [Out] byte[] card_pmm);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_get_last_card_information = IntPtr.Zero;
        /// <summary>
        /// Same IDm/PMm output pair as rw_polling, selected by a one-byte card index.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_get_last_card_information(byte card_index, [Out] byte[] card_idm, [Out] byte[] card_pmm);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_request_system_code = IntPtr.Zero;
        /// <summary>
        /// The card IDm goes in; the count and the code list come out in two separate byte arrays.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_request_system_code([In] byte[] card_idm, [Out] byte[] number_of_system_codes, [Out] byte[] system_code_list);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_request_service = IntPtr.Zero;
        /// <summary>
        /// The service count is a byte, so a single request names at most 255 services.
        /// service_code_list must hold that many codes in the layout the native side expects.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_request_service([In] byte[] card_idm, byte number_of_services, [In] byte[] service_code_list, [Out] byte[] result_number_of_services, [Out] byte[] service_key_version_list);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_search_service_code = IntPtr.Zero;
        /// <summary>
        /// The index is an unsigned 32-bit value, while both codes come back in byte arrays.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_search_service_code([In] byte[] card_idm, uint area_service_index, [Out] byte[] area_service_code, [Out] byte[] end_service_code);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_request_response = IntPtr.Zero;
        /// <summary>
        /// mode receives the card's reply in place.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_request_response([In] byte[] card_idm, [Out] byte[] mode);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_read_block_without_encryption = IntPtr.Zero;
        /// <summary>
        /// Nine parameters in a fixed order. Both counts are single bytes, so one call covers at
        /// most 255 services and 255 blocks; RwReadBlockWithoutEncryption narrows its int block
        /// count to this byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_read_block_without_encryption([In] byte[] card_idm, byte number_of_services, [In] byte[] service_code_list, byte number_of_blocks, [In] byte[] block_list, [Out] byte[] status_flag_1, [Out] byte[] status_flag_2, [Out] byte[] result_number_of_blocks, [Out] byte[] block_data);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_write_block_without_encryption = IntPtr.Zero;
        /// <summary>
        /// Like the read delegate, except block_data is an input and there is no result-count
        /// output. The two status flags are the only per-card outcome returned.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_write_block_without_encryption([In] byte[] card_idm, byte number_of_services, [In] byte[] service_code_list, byte number_of_blocks, [In] byte[] block_list, [In] byte[] block_data, [Out] byte[] status_flag_1, [Out] byte[] status_flag_2);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_activate_2 = IntPtr.Zero;
        /// <summary>
        /// card_idm and action_flag are both inputs passed as arrays; status is the only output.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_activate_2([In] byte[] card_idm, [In] byte[] action_flag, [Out] byte[] status);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_push = IntPtr.Zero;
        /// <summary>
        /// The payload length is a byte, which caps one push at 255 bytes of send_data.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_push([In] byte[] card_idm, byte send_data_length, [In] byte[] send_data);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_request_block_information = IntPtr.Zero;
        /// <summary>
        /// One count byte and one input list; results come back as a list in a single output array.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_request_block_information([In] byte[] card_idm, byte number_of_area_services, [In] byte[] area_service_code_list, [Out] byte[] result_number_of_blocks_list);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_dumb = IntPtr.Zero;
        /// <summary>
        /// Time-out and retry count are 32-bit here, while RwDumb accepts them as 16-bit values and
        /// widens them. The command length is one byte, and the response length comes back in a
        /// byte array.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_dumb(uint dumb_time_out, uint dumb_retry_count, [In] byte[] card_command_packet_data, byte card_command_packet_length, [Out] byte[] card_response_packet_data, [Out] byte[] card_response_packet_length);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_generate_random_number = IntPtr.Zero;
        /// <summary>
        /// Output-only byte array that the library fills with the generated value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_generate_random_number([Out] byte[] random_number);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_get_sequence_number = IntPtr.Zero;
        /// <summary>
        /// Sequence number returned through the caller's byte array.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_get_sequence_number([Out] byte[] seq_number);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_get_sequence_number = IntPtr.Zero;
        /// <summary>
        /// Unlike its rw_ neighbours, this export fills a structure passed by reference instead of
        /// byte arrays.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_get_sequence_number(ref output_structure_sequence_number output_sequence_number);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_request_block_information_ex = IntPtr.Zero;
        /// <summary>
        /// Extended block-information call. It adds two status outputs after the result list.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_request_block_information_ex([In] byte[] idm, byte number_of_area_service, [In] byte[] area_service_code_list, [Out] byte[] result_blocks_list, [Out] byte[] status_1, [Out] byte[] status_2);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_get_container_issue_information = IntPtr.Zero;
        /// <summary>
        /// IDm in, container issue information out, both as byte arrays.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_get_container_issue_information([In] byte[] idm, [Out] byte[] container_issue_information);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_communicate_thru = IntPtr.Zero;
        /// <summary>
        /// Same parameter shape as rw_dumb: time-out, retry count, command bytes and command length
        /// in; response bytes and response length out.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_communicate_thru(uint receive_timeout, uint retry_count, [In] byte[] card_command_packet_data, byte card_command_packet_length, [Out] byte[] card_response_packet_data, [Out] byte[] card_response_packet_length);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_set_plug_and_play_call_back_parameters = IntPtr.Zero;
        /// <summary>
        /// The handle crosses as a 32-bit int. The two message arguments and the port name are raw
        /// byte arrays, and reconnect_flag is an int.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_set_plug_and_play_call_back_parameters(int handle, [In] byte[] message_of_rw_find, [In] byte[] message_of_rw_loss, [In] byte[] port_name, int reconnect_flag);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_start_plug_and_play_watch = IntPtr.Zero;
        /// <summary>
        /// Start and stop of the watch take no arguments.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_start_plug_and_play_watch();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_stop_plug_and_play_watch = IntPtr.Zero;
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_stop_plug_and_play_watch();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_set_open_shared_mode = IntPtr.Zero;
        /// <summary>
        /// Shared-open mode is a single byte by value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_set_open_shared_mode(byte open_shared_mode);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_set_lock_timeout = IntPtr.Zero;
        /// <summary>
        /// Lock timeout goes by value; its getter below returns it through element 0 of a uint
        /// array.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_set_lock_timeout(uint lock_timeout);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_get_lock_timeout = IntPtr.Zero;
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_get_lock_timeout([Out] uint[] lock_timeout);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_set_polling_timeout = IntPtr.Zero;
        /// <summary>
        /// Polling timeout setter, by value and unchecked here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_set_polling_timeout(uint polling_timeout);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_get_polling_timeout = IntPtr.Zero;
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_get_polling_timeout([Out] uint[] polling_timeout);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_transaction_lock = IntPtr.Zero;
        /// <summary>
        /// Lock and unlock take no arguments and report only success through the boolean result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_transaction_lock();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_transaction_unlock = IntPtr.Zero;
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_transaction_unlock();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_get_device_information = IntPtr.Zero;
        /// <summary>
        /// These two arrays carry no In or Out attribute. Being blittable byte arrays, they are
        /// still pinned during the call, so anything the native side writes into them is visible
        /// afterwards.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_get_device_information(byte[] device_info_type, byte[] device_info_connect);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_get_open_process_count = IntPtr.Zero;
        /// <summary>
        /// The open-process count is written into element 0.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_get_open_process_count([Out] uint[] open_process_count);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_set_plug_and_play_call_back_parameters = IntPtr.Zero;
        /// <summary>
        /// rw_ twin of the plug-and-play callback delegate, with an identical signature but bound
        /// to its own export.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_set_plug_and_play_call_back_parameters(int handle, [In] byte[] message_of_rw_find, [In] byte[] message_of_rw_loss, [In] byte[] port_name, int reconnect_flag);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_start_plug_and_play_watch = IntPtr.Zero;
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_start_plug_and_play_watch();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_stop_plug_and_play_watch = IntPtr.Zero;
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_stop_plug_and_play_watch();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_set_open_shared_mode = IntPtr.Zero;
        /// <summary>
        /// rw_ counterpart of set_open_shared_mode, one byte by value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_set_open_shared_mode(byte open_shared_mode);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_set_lock_timeout = IntPtr.Zero;
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_set_lock_timeout(uint lock_timeout);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_get_lock_timeout = IntPtr.Zero;
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_get_lock_timeout([Out] uint[] lock_timeout);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_set_polling_timeout = IntPtr.Zero;
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_set_polling_timeout(uint polling_timeout);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_get_polling_timeout = IntPtr.Zero;
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_get_polling_timeout([Out] uint[] polling_timeout);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_transaction_lock = IntPtr.Zero;
        /// <summary>
        /// rw_ transaction lock; the unlock partner is the ulock delegate below.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_transaction_lock();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_transaction_ulock = IntPtr.Zero;
        /// <summary>
        /// The export string passed to GetProcAddress for this pointer is spelled
        /// rw_transaction_ulock as well. GetProcAddress matches names exactly, so that string has
        /// to equal the DLL's export name.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_transaction_ulock();
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_get_device_information = IntPtr.Zero;
        /// <summary>
        /// Same unattributed byte-array pair as get_device_information.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_get_device_information(byte[] device_info_type, byte[] device_info_connect);
        //
        //------------------------------------------------------------------------------
        //
        private IntPtr ptr_felica_rw_get_open_process_count = IntPtr.Zero;
        /// <summary>
        /// Last delegate of the rw_ group; the count comes back through element 0 of a one-element
        /// uint array.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool felica_rw_get_open_process_count([Out] uint[] open_process_count);

        /// <summary>
        /// LoadDll
        /// </summary>
        /// <returns>bool</returns>
        public bool LoadDll()
        {
            // 方式１：根据正常路径加载　
            // 方式２：dll要与exe放在同一目录
            handle = Win32.LoadLibrary("felica.dll");
            // A zero handle means Windows could not load the DLL. The method returns false before
            // touching any pointer field, so all of them stay at IntPtr.Zero and every wrapper
            // would throw 999004.
            if (handle == IntPtr.Zero)
            {
                return false;
            }

            // Export names are looked up without the felica_ prefix that the field names carry.
            // GetProcAddress returns IntPtr.Zero for a name the DLL does not export, and LoadDll
            // does not treat that as a failure; the gap shows up only when the matching wrapper is
            // called.
            ptr_felica_initialize_library = Win32.GetProcAddress(handle, "initialize_library");
            ptr_felica_dispose_library = Win32.GetProcAddress(handle, "dispose_library");

            ptr_felica_get_version_information = Win32.GetProcAddress(handle, "get_version_information");
            ptr_felica_get_version_number = Win32.GetProcAddress(handle, "get_version_number");
            ptr_felica_get_copyright_information = Win32.GetProcAddress(handle, "get_copyright_information");
            ptr_felica_get_last_error_type = Win32.GetProcAddress(handle, "get_last_error_type");
            ptr_felica_get_last_error_types = Win32.GetProcAddress(handle, "get_last_error_types");
            ptr_felica_get_error_type_list = Win32.GetProcAddress(handle, "get_error_type_list");
            ptr_felica_get_error_types_list = Win32.GetProcAddress(handle, "get_error_types_list");
            ptr_felica_clear_error_type_list = Win32.GetProcAddress(handle, "clear_error_type_list");
            ptr_felica_clear_error_types_list = Win32.GetProcAddress(handle, "clear_error_types_list");
            ptr_felica_set_reader_writer_control_library = Win32.GetProcAddress(handle, "set_reader_writer_control_library");

            // Reader/writer open, mode and settings exports. Each lookup is independent, so one
            // missing name leaves only its own field at zero.
            ptr_felica_open_reader_writer = Win32.GetProcAddress(handle, "open_reader_writer");
            ptr_felica_open_reader_writer_without_encryption = Win32.GetProcAddress(handle, "open_reader_writer_without_encryption");
            ptr_felica_open_reader_writer_auto = Win32.GetProcAddress(handle, "open_reader_writer_auto");
            ptr_felica_set_reader_writer_mode_list = Win32.GetProcAddress(handle, "set_reader_writer_mode_list");
            ptr_felica_set_reader_writer_mode_list_2 = Win32.GetProcAddress(handle, "set_reader_writer_mode_list_2");
            ptr_felica_get_reader_writer_mode = Win32.GetProcAddress(handle, "get_reader_writer_mode");
            ptr_felica_reader_writer_is_alive = Win32.GetProcAddress(handle, "reader_writer_is_alive");
            ptr_felica_reader_writer_is_open = Win32.GetProcAddress(handle, "reader_writer_is_open");
            ptr_felica_reconnect_reader_writer = Win32.GetProcAddress(handle, "reconnect_reader_writer");
            ptr_felica_close_reader_writer = Win32.GetProcAddress(handle, "close_reader_writer");
            ptr_felica_set_time_out = Win32.GetProcAddress(handle, "set_time_out");
            ptr_felica_get_time_out = Win32.GetProcAddress(handle, "get_time_out");
            ptr_felica_set_retry_count = Win32.GetProcAddress(handle, "set_retry_count");
            ptr_felica_get_retry_count = Win32.GetProcAddress(handle, "get_retry_count");
            ptr_felica_set_check_idm_flag = Win32.GetProcAddress(handle, "set_check_idm_flag");

            // Polling and card-information exports, including the combined polling_and_* calls.
            ptr_felica_set_call_back_parameters = Win32.GetProcAddress(handle, "set_call_back_parameters");
            ptr_felica_start_polling = Win32.GetProcAddress(handle, "start_polling");
            ptr_felica_stop_polling = Win32.GetProcAddress(handle, "stop_polling");
            ptr_felica_polling_and_get_card_information = Win32.GetProcAddress(handle, "polling_and_get_card_information");
            ptr_felica_get_number_of_cards = Win32.GetProcAddress(handle, "get_number_of_cards");
            ptr_felica_get_last_card_information = Win32.GetProcAddress(handle, "get_last_card_information");
            ptr_felica_polling_and_request_service = Win32.GetProcAddress(handle, "polling_and_request_service");
            ptr_felica_polling_and_request_system_code = Win32.GetProcAddress(handle, "polling_and_request_system_code");
            ptr_felica_polling_and_search_service_code = Win32.GetProcAddress(handle, "polling_and_search_service_code");
            ptr_felica_polling_and_search_service_code_2 = Win32.GetProcAddress(handle, "polling_and_search_service_code_2");

            // Read exports, both plain and polling forms.
            ptr_felica_read_block_without_encryption = Win32.GetProcAddress(handle, "read_block_without_encryption");
            ptr_felica_polling_and_read_block_without_encryption = Win32.GetProcAddress(handle, "polling_and_read_block_without_encryption");
            ptr_felica_polling_and_read_service_without_encryption = Win32.GetProcAddress(handle, "polling_and_read_service_without_encryption");

            // Write exports, mirroring the read group.
            ptr_felica_write_block_without_encryption = Win32.GetProcAddress(handle, "write_block_without_encryption");
            ptr_felica_polling_and_write_block_without_encryption = Win32.GetProcAddress(handle, "polling_and_write_block_without_encryption");
            ptr_felica_polling_and_write_service_without_encryption = Win32.GetProcAddress(handle, "polling_and_write_service_without_encryption");

            ptr_felica_dumb = Win32.GetProcAddress(handle, "dumb");

            // The rw_ exports come from the same module handle, so both API groups are bound from
            // one loaded felica.dll.
            ptr_felica_rw_initialize_library = Win32.GetProcAddress(handle, "rw_initialize_library");
            ptr_felica_rw_dispose_library = Win32.GetProcAddress(handle, "rw_dispose_library");
            ptr_felica_rw_get_version_information = Win32.GetProcAddress(handle, "rw_get_version_information");
            ptr_felica_rw_get_copyright_information = Win32.GetProcAddress(handle, "rw_get_copyright_information");
            ptr_felica_rw_get_version_number = Win32.GetProcAddress(handle, "rw_get_version_number");
            ptr_felica_rw_get_last_error_type = Win32.GetProcAddress(handle, "rw_get_last_error_type");
            ptr_felica_rw_get_error_type_list = Win32.GetProcAddress(handle, "rw_get_error_type_list");
            ptr_felica_rw_clear_error_type_list = Win32.GetProcAddress(handle, "rw_clear_error_type_list");
            ptr_felica_rw_set_plugins_home_directory = Win32.GetProcAddress(handle, "rw_set_plugins_home_directory");
            ptr_felica_rw_set_plugins_home_directory_and_set_registry = Win32.GetProcAddress(handle, "rw_set_plugins_home_directory_and_set_registry");
            ptr_felica_rw_exchange_registry_key = Win32.GetProcAddress(handle, "rw_exchange_registry_key");
            ptr_felica_rw_initialize_plugins = Win32.GetProcAddress(handle, "rw_initialize_plugins");
            ptr_felica_rw_get_active_plugin_list = Win32.GetProcAddress(handle, "rw_get_active_plugin_list");
            ptr_felica_rw_open_communications_port = Win32.GetProcAddress(handle, "rw_open_communications_port");
            ptr_felica_rw_close_communications_port = Win32.GetProcAddress(handle, "rw_close_communications_port");

            // rw_ security and session exports: encryption mode, access key, time-out, attention,
            // the two authentication steps, disconnect, diagnosis and firmware check.
            ptr_felica_rw_set_reader_writer_encryption_mode = Win32.GetProcAddress(handle, "rw_set_reader_writer_encryption_mode");
            ptr_felica_rw_set_reader_writer_access_key = Win32.GetProcAddress(handle, "rw_set_reader_writer_access_key");
            ptr_felica_rw_set_time_out = Win32.GetProcAddress(handle, "rw_set_time_out");
            ptr_felica_rw_get_time_out = Win32.GetProcAddress(handle, "rw_get_time_out");
            ptr_felica_rw_attention = Win32.GetProcAddress(handle, "rw_attention");
            ptr_felica_rw_authentication_1 = Win32.GetProcAddress(handle, "rw_authentication_1");
            ptr_felica_rw_authentication_2 = Win32.GetProcAddress(handle, "rw_authentication_2");
            ptr_felica_rw_disconnect = Win32.GetProcAddress(handle, "rw_disconnect");
            ptr_felica_rw_self_diagnosis = Win32.GetProcAddress(handle, "rw_self_diagnosis");
            ptr_felica_rw_check_firmware_version = Win32.GetProcAddress(handle, "rw_check_firmware_version");

            // rw_ card-level exports: polling, last card information, system code, service and
            // response requests.
            ptr_felica_rw_polling = Win32.GetProcAddress(handle, "rw_polling");
            ptr_felica_rw_get_last_card_information = Win32.GetProcAddress(handle, "rw_get_last_card_information");
            ptr_felica_rw_request_system_code = Win32.GetProcAddress(handle, "rw_request_system_code");
            ptr_felica_rw_request_service = Win32.GetProcAddress(handle, "rw_request_service");
            ptr_felica_rw_search_service_code = Win32.GetProcAddress(handle, "rw_search_service_code");
            ptr_felica_rw_request_response = Win32.GetProcAddress(handle, "rw_request_response");

            // rw_ block access and push exports.
            ptr_felica_rw_read_block_without_encryption = Win32.GetProcAddress(handle, "rw_read_block_without_encryption");
            ptr_felica_rw_write_block_without_encryption = Win32.GetProcAddress(handle, "rw_write_block_without_encryption");
            ptr_felica_rw_activate_2 = Win32.GetProcAddress(handle, "rw_activate_2");
            ptr_felica_rw_push = Win32.GetProcAddress(handle, "rw_push");
            ptr_felica_rw_request_block_information = Win32.GetProcAddress(handle, "rw_request_block_information");
            ptr_felica_rw_dumb = Win32.GetProcAddress(handle, "rw_dumb");

            ptr_felica_rw_generate_random_number = Win32.GetProcAddress(handle, "rw_generate_random_number");
            ptr_felica_rw_get_sequence_number = Win32.GetProcAddress(handle, "rw_get_sequence_number");
            // get_sequence_number has no rw_ prefix even though it is looked up among the rw_
            // names.
            ptr_felica_get_sequence_number = Win32.GetProcAddress(handle, "get_sequence_number");
            ptr_felica_rw_request_block_information_ex = Win32.GetProcAddress(handle, "rw_request_block_information_ex");
            ptr_felica_rw_get_container_issue_information = Win32.GetProcAddress(handle, "rw_get_container_issue_information");
            ptr_felica_rw_communicate_thru = Win32.GetProcAddress(handle, "rw_communicate_thru");


            // Plug-and-play watch exports without the rw_ prefix.
            ptr_felica_set_plug_and_play_call_back_parameters = Win32.GetProcAddress(handle, "set_plug_and_play_call_back_parameters");
            ptr_felica_start_plug_and_play_watch = Win32.GetProcAddress(handle, "start_plug_and_play_watch");
            ptr_felica_stop_plug_and_play_watch = Win32.GetProcAddress(handle, "stop_plug_and_play_watch");

            // Shared-open, timeout, transaction and device-information exports without the rw_
            // prefix.
            ptr_felica_set_open_shared_mode = Win32.GetProcAddress(handle, "set_open_shared_mode");
            ptr_felica_set_lock_timeout = Win32.GetProcAddress(handle, "set_lock_timeout");
            ptr_felica_get_lock_timeout = Win32.GetProcAddress(handle, "get_lock_timeout");
            ptr_felica_set_polling_timeout = Win32.GetProcAddress(handle, "set_polling_timeout");
            ptr_felica_get_polling_timeout = Win32.GetProcAddress(handle, "get_polling_timeout");
            ptr_felica_transaction_lock = Win32.GetProcAddress(handle, "transaction_lock");
            ptr_felica_transaction_unlock = Win32.GetProcAddress(handle, "transaction_unlock");
            ptr_felica_get_device_information = Win32.GetProcAddress(handle, "get_device_information");
            ptr_felica_get_open_process_count = Win32.GetProcAddress(handle, "get_open_process_count");

            // rw_ plug-and-play exports, the counterparts of the unprefixed ones above.
            ptr_felica_rw_set_plug_and_play_call_back_parameters = Win32.GetProcAddress(handle, "rw_set_plug_and_play_call_back_parameters");
            ptr_felica_rw_start_plug_and_play_watch = Win32.GetProcAddress(handle, "rw_start_plug_and_play_watch");
            ptr_felica_rw_stop_plug_and_play_watch = Win32.GetProcAddress(handle, "rw_stop_plug_and_play_watch");

            // rw_ shared-open, timeout and transaction exports, including the one named
            // rw_transaction_ulock.
            ptr_felica_rw_set_open_shared_mode = Win32.GetProcAddress(handle, "rw_set_open_shared_mode");
            ptr_felica_rw_set_lock_timeout = Win32.GetProcAddress(handle, "rw_set_lock_timeout");
            ptr_felica_rw_get_lock_timeout = Win32.GetProcAddress(handle, "rw_get_lock_timeout");
            ptr_felica_rw_set_polling_timeout = Win32.GetProcAddress(handle, "rw_set_polling_timeout");
            ptr_felica_rw_get_polling_timeout = Win32.GetProcAddress(handle, "rw_get_polling_timeout");
            ptr_felica_rw_transaction_lock = Win32.GetProcAddress(handle, "rw_transaction_lock");
            ptr_felica_rw_transaction_ulock = Win32.GetProcAddress(handle, "rw_transaction_ulock");
            ptr_felica_rw_get_device_information = Win32.GetProcAddress(handle, "rw_get_device_information");
            ptr_felica_rw_get_open_process_count = Win32.GetProcAddress(handle, "rw_get_open_process_count");

            // Returning true only says the DLL loaded; it does not mean every export resolved.
            return true;
        }

        /// <summary>
        /// FreeDll
        /// </summary>
        /// <returns>bool</returns>
        public bool FreeDll()
        {
            // The guard makes FreeDll harmless when LoadDll never ran or failed. The handle is
            // zeroed either way.
            if (handle != IntPtr.Zero)
            {
                Win32.FreeLibrary(handle);
            }
            handle = IntPtr.Zero;

            //------------------------------------------------------------------------------
            //   FeliCa Reader/Writer API Interfaces.
            //------------------------------------------------------------------------------
            ptr_felica_initialize_library = IntPtr.Zero;
            // Every pointer is reset once the DLL is released. Without this, a wrapper would pass
            // its zero check and jump to an address that no longer belongs to the library.
            ptr_felica_dispose_library = IntPtr.Zero;

            ptr_felica_get_version_information = IntPtr.Zero;
            ptr_felica_get_version_number = IntPtr.Zero;
            ptr_felica_get_copyright_information = IntPtr.Zero;
            ptr_felica_get_last_error_type = IntPtr.Zero;
            ptr_felica_get_last_error_types = IntPtr.Zero;
            ptr_felica_get_error_type_list = IntPtr.Zero;
            ptr_felica_get_error_types_list = IntPtr.Zero;
            ptr_felica_clear_error_type_list = IntPtr.Zero;
            ptr_felica_clear_error_types_list = IntPtr.Zero;
            ptr_felica_set_reader_writer_control_library = IntPtr.Zero;

            ptr_felica_open_reader_writer = IntPtr.Zero;
            ptr_felica_open_reader_writer_without_encryption = IntPtr.Zero;
            ptr_felica_open_reader_writer_auto = IntPtr.Zero;
            ptr_felica_set_reader_writer_mode_list = IntPtr.Zero;
            ptr_felica_set_reader_writer_mode_list_2 = IntPtr.Zero;
            ptr_felica_get_reader_writer_mode = IntPtr.Zero;
            ptr_felica_reader_writer_is_alive = IntPtr.Zero;
            ptr_felica_reader_writer_is_open = IntPtr.Zero;
            ptr_felica_reconnect_reader_writer = IntPtr.Zero;
            ptr_felica_close_reader_writer = IntPtr.Zero;
            ptr_felica_set_time_out = IntPtr.Zero;
            ptr_felica_get_time_out = IntPtr.Zero;
            ptr_felica_set_retry_count = IntPtr.Zero;
            ptr_felica_get_retry_count = IntPtr.Zero;
            ptr_felica_set_check_idm_flag = IntPtr.Zero;

            ptr_felica_set_call_back_parameters = IntPtr.Zero;
            ptr_felica_start_polling = IntPtr.Zero;
            ptr_felica_stop_polling = IntPtr.Zero;
            ptr_felica_polling_and_get_card_information = IntPtr.Zero;
            ptr_felica_get_number_of_cards = IntPtr.Zero;
            ptr_felica_get_last_card_information = IntPtr.Zero;
            ptr_felica_polling_and_request_service = IntPtr.Zero;
            ptr_felica_polling_and_request_system_code = IntPtr.Zero;
            ptr_felica_polling_and_search_service_code = IntPtr.Zero;
            ptr_felica_polling_and_search_service_code_2 = IntPtr.Zero;

            ptr_felica_read_block_without_encryption = IntPtr.Zero;
            ptr_felica_polling_and_read_block_without_encryption = IntPtr.Zero;
            ptr_felica_polling_and_read_service_without_encryption = IntPtr.Zero;

            ptr_felica_write_block_without_encryption = IntPtr.Zero;
            ptr_felica_polling_and_write_block_without_encryption = IntPtr.Zero;
            ptr_felica_polling_and_write_service_without_encryption = IntPtr.Zero;

            ptr_felica_dumb = IntPtr.Zero;

            //------------------------------------------------------------------------------
            //   RW API Interfaces.
            //------------------------------------------------------------------------------
            ptr_felica_rw_initialize_library = IntPtr.Zero;
            // The rw_ pointers are cleared in the same groups in which LoadDll set them.
            ptr_felica_rw_dispose_library = IntPtr.Zero;

            ptr_felica_rw_get_version_information = IntPtr.Zero;
            ptr_felica_rw_get_copyright_information = IntPtr.Zero;
            ptr_felica_rw_get_version_number = IntPtr.Zero;
            ptr_felica_rw_get_last_error_type = IntPtr.Zero;
            ptr_felica_rw_get_error_type_list = IntPtr.Zero;
            ptr_felica_rw_clear_error_type_list = IntPtr.Zero;
            ptr_felica_rw_set_plugins_home_directory = IntPtr.Zero;
            ptr_felica_rw_set_plugins_home_directory_and_set_registry = IntPtr.Zero;
            ptr_felica_rw_exchange_registry_key = IntPtr.Zero;
            ptr_felica_rw_initialize_plugins = IntPtr.Zero;
            ptr_felica_rw_get_active_plugin_list = IntPtr.Zero;
            ptr_felica_rw_open_communications_port = IntPtr.Zero;
            ptr_felica_rw_close_communications_port = IntPtr.Zero;

            ptr_felica_rw_set_reader_writer_encryption_mode = IntPtr.Zero;
            ptr_felica_rw_set_reader_writer_access_key = IntPtr.Zero;
            ptr_felica_rw_set_time_out = IntPtr.Zero;
            ptr_felica_rw_get_time_out = IntPtr.Zero;
            ptr_felica_rw_attention = IntPtr.Zero;
            ptr_felica_rw_authentication_1 = IntPtr.Zero;
            ptr_felica_rw_authentication_2 = IntPtr.Zero;
            ptr_felica_rw_disconnect = IntPtr.Zero;
            ptr_felica_rw_self_diagnosis = IntPtr.Zero;
            ptr_felica_rw_check_firmware_version = IntPtr.Zero;

            ptr_felica_rw_polling = IntPtr.Zero;
            ptr_felica_rw_get_last_card_information = IntPtr.Zero;
            ptr_felica_rw_request_system_code = IntPtr.Zero;
            ptr_felica_rw_request_service = IntPtr.Zero;
            ptr_felica_rw_search_service_code = IntPtr.Zero;
            ptr_felica_rw_request_response = IntPtr.Zero;

            ptr_felica_rw_read_block_without_encryption = IntPtr.Zero;
            ptr_felica_rw_write_block_without_encryption = IntPtr.Zero;
            ptr_felica_rw_activate_2 = IntPtr.Zero;
            ptr_felica_rw_push = IntPtr.Zero;
            ptr_felica_rw_request_block_information = IntPtr.Zero;
            ptr_felica_rw_dumb = IntPtr.Zero;

            ptr_felica_rw_generate_random_number = IntPtr.Zero;
            ptr_felica_rw_get_sequence_number = IntPtr.Zero;
            ptr_felica_get_sequence_number = IntPtr.Zero;
            ptr_felica_rw_request_block_information_ex = IntPtr.Zero;
            ptr_felica_rw_get_container_issue_information = IntPtr.Zero;
            ptr_felica_rw_communicate_thru = IntPtr.Zero;

            ptr_felica_set_plug_and_play_call_back_parameters = IntPtr.Zero;
            ptr_felica_start_plug_and_play_watch = IntPtr.Zero;
            ptr_felica_stop_plug_and_play_watch = IntPtr.Zero;

            ptr_felica_set_open_shared_mode = IntPtr.Zero;
            ptr_felica_set_lock_timeout = IntPtr.Zero;
            ptr_felica_get_lock_timeout = IntPtr.Zero;
            ptr_felica_set_polling_timeout = IntPtr.Zero;
            ptr_felica_get_polling_timeout = IntPtr.Zero;
            ptr_felica_transaction_lock = IntPtr.Zero;
            ptr_felica_transaction_unlock = IntPtr.Zero;
            ptr_felica_get_device_information = IntPtr.Zero;
            ptr_felica_get_open_process_count = IntPtr.Zero;

            ptr_felica_rw_set_plug_and_play_call_back_parameters = IntPtr.Zero;
            ptr_felica_rw_start_plug_and_play_watch = IntPtr.Zero;
            ptr_felica_rw_stop_plug_and_play_watch = IntPtr.Zero;

            ptr_felica_rw_set_open_shared_mode = IntPtr.Zero;
            ptr_felica_rw_set_lock_timeout = IntPtr.Zero;
            ptr_felica_rw_get_lock_timeout = IntPtr.Zero;
            ptr_felica_rw_set_polling_timeout = IntPtr.Zero;
            ptr_felica_rw_get_polling_timeout = IntPtr.Zero;
            ptr_felica_rw_transaction_lock = IntPtr.Zero;
            ptr_felica_rw_transaction_ulock = IntPtr.Zero;
            ptr_felica_rw_get_device_information = IntPtr.Zero;
            ptr_felica_rw_get_open_process_count = IntPtr.Zero;

            // FreeDll always reports true; the result of Win32.FreeLibrary is not consulted.
            return true;
        }

        /// <summary>
        /// initialize_library
        /// </summary>
        /// <returns>int</returns>
        public int initialize_library()
        {
            // Every wrapper begins by testing its pointer field. The field is IntPtr.Zero when
            // LoadDll never ran, when GetProcAddress found no export of that name, or after
            // FreeDll reset it.
            if (ptr_felica_initialize_library == IntPtr.Zero)
            {
                // 999004 is the single code used for a missing export throughout the class. Only
                // InitializeLibrary and DisposeLibrary catch it; everywhere else it reaches the
                // caller.
                throw new FeliCaProxyServiceException(999004, "initialize_library not found.");
            }

            // A delegate is built from the pointer on every call rather than stored, so FreeDll
            // leaves nothing to invalidate but the zeroed field.
            felica_initialize_library call_felica_initialize_library = (felica_initialize_library)
            Marshal.GetDelegateForFunctionPointer(ptr_felica_initialize_library, typeof(felica_initialize_library));

            // The native true or false is flattened to 1 or 0. Callers test for 0 to detect
            // failure and fetch the reason separately through get_last_error_types.
            if (call_felica_initialize_library() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// dispose_library
        /// </summary>
        /// <returns>int</returns>
        public int dispose_library()
        {
            // Same pointer check as initialize_library. DisposeLibrary catches the exception
            // raised here, so a DLL without this export still shuts down quietly.
            if (ptr_felica_dispose_library == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "dispose_library not found.");
            }

            felica_dispose_library call_felica_dispose_library = (felica_dispose_library)
            Marshal.GetDelegateForFunctionPointer(ptr_felica_dispose_library, typeof(felica_dispose_library));

            if (call_felica_dispose_library() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// get_version_information
        /// </summary>
        /// <param name="version_information">version_information</param>
        /// <returns>int</returns>
        public int get_version_information([Out] byte[] version_information)
        {
            if (ptr_felica_get_version_information == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "get_version_information not found.");
            }

            felica_get_version_information call_felica_get_version_information = (felica_get_version_information)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_get_version_information, typeof(felica_get_version_information));

            // version_information is handed straight through, and the caller's buffer receives the
            // text in place.
            if (call_felica_get_version_information(version_information) == false)
            { 
                return 0; 
            }

            return 1;
        }

        /// <summary>
        /// get_version_number
        /// </summary>
        /// <param name="version_number">version_number</param>
        /// <returns>int</returns>
        public int get_version_number([Out] uint[] version_number)
        {
            if (ptr_felica_get_version_number == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "version_number not found.");
            }

            felica_get_version_number call_felica_get_version_number = (felica_get_version_number)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_get_version_number, typeof(felica_get_version_number));

            // Element 0 of the caller's uint array receives the version number.
            if (call_felica_get_version_number(version_number) == false)
            { 
                return 0; 
            }

            return 1;
        }

        /// <summary>
        /// get_copyright_information
        /// </summary>
        /// <param name="copyright_information">copyright_information</param>
        /// <returns>int</returns>
        public int get_copyright_information([Out] byte[] copyright_information)
        {
            if (ptr_felica_get_copyright_information == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "get_copyright_information not found.");
            }

            felica_get_copyright_information call_felica_get_copyright_information = (felica_get_copyright_information)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_get_copyright_information, typeof(felica_get_copyright_information));

            // As with get_version_information, the text lands in the caller-supplied byte array.
            if (call_felica_get_copyright_information(copyright_information) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// get_last_error_type
        /// </summary>
        /// <param name="error_type">error_type</param>
        /// <returns>int</returns>
        public int get_last_error_type([Out] int[] error_type)
        {
            if (ptr_felica_get_last_error_type == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "get_last_error_type not found.");
            }

            felica_get_last_error_type call_felica_get_last_error_type = (felica_get_last_error_type)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_get_last_error_type, typeof(felica_get_last_error_type));

            // The code is written to element 0 of error_type.
            if (call_felica_get_last_error_type(error_type) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// get_last_error_types
        /// </summary>
        /// <param name="error_type">error_type</param>
        /// <param name="rw_error_type">rw_error_type</param>
        /// <returns>int</returns>
        public int get_last_error_types([Out] int[] error_type, [Out] int[] rw_error_type)
        {
            if (ptr_felica_get_last_error_types == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "get_last_error_types not found.");
            }

            felica_get_last_error_types call_felica_get_last_error_types = (felica_get_last_error_types)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_get_last_error_types, typeof(felica_get_last_error_types));

            // Every PascalCase failure path ends in this call, either directly or through
            // GetLastErrorTypes, with felicaError and rwError as the two outputs.
            if (call_felica_get_last_error_types(error_type, rw_error_type) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// get_error_type_list
        /// </summary>
        /// <param name="all_error_type">all_error_type</param>
        /// <returns>int</returns>
        public int get_error_type_list(ref structure_all_felica_error_type all_error_type)
        {
            if (ptr_felica_get_error_type_list == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "get_error_type_list not found.");
            }

            felica_get_error_type_list call_felica_get_error_type_list = (felica_get_error_type_list)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_get_error_type_list, typeof(felica_get_error_type_list));

            // The struct goes by ref, so the native writes go straight into the caller's variable.
            if (call_felica_get_error_type_list(ref all_error_type) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// get_error_types_list
        /// </summary>
        /// <param name="all_error_type">all_error_type</param>
        /// <param name="all_rw_error_type">all_rw_error_type</param>
        /// <returns>int</returns>
        public int get_error_types_list(ref structure_all_felica_error_type all_error_type, ref structure_all_rw_error_type all_rw_error_type)
        {
            if (ptr_felica_get_error_types_list == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "get_error_types_list not found.");
            }

            felica_get_error_types_list call_felica_get_error_types_list = (felica_get_error_types_list)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_get_error_types_list, typeof(felica_get_error_types_list));

            // One call fills both structures, the FeliCa-layer list first and the reader/writer
            // list second.
            if (call_felica_get_error_types_list(ref all_error_type, ref all_rw_error_type) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// clear_error_type_list
        /// </summary>
        /// <returns>int</returns>
        public int clear_error_type_list()
        {
            if (ptr_felica_clear_error_type_list == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "clear_error_type_list not found.");
            }

            felica_clear_error_type_list call_felica_clear_error_type_list = (felica_clear_error_type_list)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_clear_error_type_list, typeof(felica_clear_error_type_list));

            // No arguments; only success is reported back.
            if (call_felica_clear_error_type_list() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// clear_error_types_list
        /// </summary>
        /// <returns>int</returns>
        public int clear_error_types_list()
        {
            if (ptr_felica_clear_error_types_list == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "clear_error_types_list not found.");
            }

            felica_clear_error_types_list call_felica_clear_error_types_list = (felica_clear_error_types_list)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_clear_error_types_list, typeof(felica_clear_error_types_list));

            // Two-layer counterpart of clear_error_type_list, bound to a different export.
            if (call_felica_clear_error_types_list() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// set_reader_writer_control_library
        /// </summary>
        /// <param name="library_file_name">library_file_name</param>
        /// <returns>int</returns>
        public int set_reader_writer_control_library([In] byte[] library_file_name)
        {
            if (ptr_felica_set_reader_writer_control_library == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "set_reader_writer_control_library not found.");
            }

            felica_set_reader_writer_control_library call_felica_set_reader_writer_control_library = (felica_set_reader_writer_control_library)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_set_reader_writer_control_library, typeof(felica_set_reader_writer_control_library));

            // The library_file_name bytes are forwarded without conversion.
            if (call_felica_set_reader_writer_control_library(library_file_name) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// open_reader_writer
        /// </summary>
        /// <param name="reader_writer_mode">reader_writer_mode</param>
        /// <returns>int</returns>
        public int open_reader_writer(ref structure_reader_writer_mode reader_writer_mode)
        {
            if (ptr_felica_open_reader_writer == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "open_reader_writer not found.");
            }

            felica_open_reader_writer call_felica_open_reader_writer = (felica_open_reader_writer)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_open_reader_writer, typeof(felica_open_reader_writer));

            // The mode structure goes by ref, so any fields the native side updates are visible to
            // the caller afterwards.
            if (call_felica_open_reader_writer(ref reader_writer_mode) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// open_reader_writer_without_encryption
        /// </summary>
        /// <param name="reader_writer_mode_without_encryption">reader_writer_mode_without_encryption</param>
        /// <returns>int</returns>
        public int open_reader_writer_without_encryption(ref structure_reader_writer_mode_without_encryption reader_writer_mode_without_encryption)
        {
            if (ptr_felica_open_reader_writer_without_encryption == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "open_reader_writer_without_encryption not found.");
            }

            felica_open_reader_writer_without_encryption call_felica_open_reader_writer_without_encryption = (felica_open_reader_writer_without_encryption)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_open_reader_writer_without_encryption, typeof(felica_open_reader_writer_without_encryption));

            // Separate export with its own mode structure type for the unencrypted open.
            if (call_felica_open_reader_writer_without_encryption(ref reader_writer_mode_without_encryption) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// open_reader_writer_auto
        /// </summary>
        /// <returns>int</returns>
        public int open_reader_writer_auto()
        {
            if (ptr_felica_open_reader_writer_auto == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "open_reader_writer_auto not found.");
            }

            felica_open_reader_writer_auto call_felica_open_reader_writer_auto = (felica_open_reader_writer_auto)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_open_reader_writer_auto, typeof(felica_open_reader_writer_auto));

            // OpenReaderWriterAuto calls this under thisLock and records the error codes on a 0
            // result.
            if (call_felica_open_reader_writer_auto() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// set_reader_writer_mode_list
        /// </summary>
        /// <param name="reader_writer_mode_list">reader_writer_mode_list</param>
        /// <returns>int</returns>
        public int set_reader_writer_mode_list(ref structure_reader_writer_mode_list reader_writer_mode_list)
        {
            if (ptr_felica_set_reader_writer_mode_list == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "set_reader_writer_mode_list not found.");
            }

            felica_set_reader_writer_mode_list call_felica_set_reader_writer_mode_list = (felica_set_reader_writer_mode_list)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_set_reader_writer_mode_list, typeof(felica_set_reader_writer_mode_list));

            // The mode list structure is passed by ref in place.
            if (call_felica_set_reader_writer_mode_list(ref reader_writer_mode_list) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// set_reader_writer_mode_list_2
        /// </summary>
        /// <param name="reader_writer_mode_list">reader_writer_mode_list</param>
        /// <returns>int</returns>
        public int set_reader_writer_mode_list_2(ref structure_reader_writer_mode_list_2 reader_writer_mode_list)
        {
            if (ptr_felica_set_reader_writer_mode_list_2 == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "set_reader_writer_mode_list_2 not found.");
            }

            felica_set_reader_writer_mode_list_2 call_felica_set_reader_writer_mode_list_2 = (felica_set_reader_writer_mode_list_2)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_set_reader_writer_mode_list_2, typeof(felica_set_reader_writer_mode_list_2));

            // Same flow as set_reader_writer_mode_list, with the _2 structure and export.
            if (call_felica_set_reader_writer_mode_list_2(ref reader_writer_mode_list) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// get_reader_writer_mode
        /// </summary>
        /// <param name="reader_writer_mode">reader_writer_mode</param>
        /// <returns>int</returns>
        public int get_reader_writer_mode(ref structure_reader_writer_mode reader_writer_mode)
        {
            if (ptr_felica_get_reader_writer_mode == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "get_reader_writer_mode not found.");
            }

            felica_get_reader_writer_mode call_felica_get_reader_writer_mode = (felica_get_reader_writer_mode)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_get_reader_writer_mode, typeof(felica_get_reader_writer_mode));

            // Reads the current mode into the caller's structure.
            if (call_felica_get_reader_writer_mode(ref reader_writer_mode) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// reader_writer_is_alive
        /// </summary>
        /// <param name="alive_flag">alive_flag</param>
        /// <returns>int</returns>
        public int reader_writer_is_alive([Out] int[] alive_flag)
        {
            if (ptr_felica_reader_writer_is_alive == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "reader_writer_is_alive not found.");
            }

            felica_reader_writer_is_alive call_felica_reader_writer_is_alive = (felica_reader_writer_is_alive)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_reader_writer_is_alive, typeof(felica_reader_writer_is_alive));

            // alive_flag element 0 receives the state; this method's return value only reports
            // whether the query ran.
            if (call_felica_reader_writer_is_alive(alive_flag) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// reader_writer_is_open
        /// </summary>
        /// <param name="open_flag">open_flag</param>
        /// <returns>int</returns>
        public int reader_writer_is_open([Out] int[] open_flag)
        {
            if (ptr_felica_reader_writer_is_open == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "reader_writer_is_open not found.");
            }

            felica_reader_writer_is_open call_felica_reader_writer_is_open = (felica_reader_writer_is_open)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_reader_writer_is_open, typeof(felica_reader_writer_is_open));

            // open_flag element 0 receives the state that IsRwOpen later tests.
            if (call_felica_reader_writer_is_open(open_flag) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// reconnect_reader_writer
        /// </summary>
        /// <returns>int</returns>
        public int reconnect_reader_writer()
        {
            if (ptr_felica_reconnect_reader_writer == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "reconnect_reader_writer not found.");
            }

            felica_reconnect_reader_writer call_felica_reconnect_reader_writer = (felica_reconnect_reader_writer)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_reconnect_reader_writer, typeof(felica_reconnect_reader_writer));

            // Reconnect forwards no arguments.
            if (call_felica_reconnect_reader_writer() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// close_reader_writer
        /// </summary>
        /// <returns>int</returns>
        public int close_reader_writer()
        {
            if (ptr_felica_close_reader_writer == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "close_reader_writer not found.");
            }

            felica_close_reader_writer call_felica_close_reader_writer = (felica_close_reader_writer)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_close_reader_writer, typeof(felica_close_reader_writer));

            // CloseReaderWriter calls this under thisLock and records the error codes on failure.
            if (call_felica_close_reader_writer() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// set_time_out
        /// </summary>
        /// <param name="time_out">time_out</param>
        /// <returns>int</returns>
        public int set_time_out(uint time_out)
        {
            if (ptr_felica_set_time_out == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "set_time_out not found.");
            }

            felica_set_time_out call_felica_set_time_out = (felica_set_time_out)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_set_time_out, typeof(felica_set_time_out));

            // time_out is passed by value unchanged.
            if (call_felica_set_time_out(time_out) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// get_time_out
        /// </summary>
        /// <param name="time_out">time_out</param>
        /// <returns>int</returns>
        public int get_time_out([Out] uint[] time_out)
        {
            if (ptr_felica_get_time_out == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "get_time_out not found.");
            }

            felica_get_time_out call_felica_get_time_out = (felica_get_time_out)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_get_time_out, typeof(felica_get_time_out));

            // The caller's uint array receives the stored time-out in element 0.
            if (call_felica_get_time_out(time_out) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// set_retry_count
        /// </summary>
        /// <param name="retry_count">retry_count</param>
        /// <returns>int</returns>
        public int set_retry_count(uint retry_count)
        {
            if (ptr_felica_set_retry_count == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "set_retry_count not found.");
            }

            felica_set_retry_count call_felica_set_retry_count = (felica_set_retry_count)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_set_retry_count, typeof(felica_set_retry_count));

            // retry_count goes by value; no managed-side limit applies.
            if (call_felica_set_retry_count(retry_count) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// get_retry_count
        /// </summary>
        /// <param name="retry_count">retry_count</param>
        /// <returns>int</returns>
        public int get_retry_count([Out] uint[] retry_count)
        {
            if (ptr_felica_get_retry_count == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "get_retry_count not found.");
            }

            felica_get_retry_count call_felica_get_retry_count = (felica_get_retry_count)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_get_retry_count, typeof(felica_get_retry_count));

            // Retry count read back into element 0.
            if (call_felica_get_retry_count(retry_count) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// set_check_idm_flag
        /// </summary>
        /// <param name="check_idm_flag">check_idm_flag</param>
        /// <returns>int</returns>
        public int set_check_idm_flag(int check_idm_flag)
        {
            if (ptr_felica_set_check_idm_flag == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "set_check_idm_flag not found.");
            }

            felica_set_check_idm_flag call_felica_set_check_idm_flag = (felica_set_check_idm_flag)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_set_check_idm_flag, typeof(felica_set_check_idm_flag));

            // The flag is forwarded as a 32-bit int.
            if (call_felica_set_check_idm_flag(check_idm_flag) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// set_call_back_parameters
        /// </summary>
        /// <param name="call_back_parameters">call_back_parameters</param>
        /// <returns>int</returns>
        public int set_call_back_parameters(ref structure_call_back_parameters call_back_parameters)
        {
            if (ptr_felica_set_call_back_parameters == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "set_call_back_parameters not found.");
            }

            felica_set_call_back_parameters call_felica_set_call_back_parameters = (felica_set_call_back_parameters)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_set_call_back_parameters, typeof(felica_set_call_back_parameters));

            // The callback structure is passed by ref in place.
            if (call_felica_set_call_back_parameters(ref call_back_parameters) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// start_polling
        /// </summary>
        /// <param name="polling">polling</param>
        /// <returns>int</returns>
        public int start_polling(ref structure_polling polling)
        {
            if (ptr_felica_start_polling == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "start_polling not found.");
            }

            felica_start_polling call_felica_start_polling = (felica_start_polling)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_start_polling, typeof(felica_start_polling));

            // The polling structure goes by ref and may be updated by the library.
            if (call_felica_start_polling(ref polling) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// stop_polling
        /// </summary>
        /// <returns>int</returns>
        public int stop_polling()
        {
            if (ptr_felica_stop_polling == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "stop_polling not found.");
            }

            felica_stop_polling call_felica_stop_polling = (felica_stop_polling)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_stop_polling, typeof(felica_stop_polling));

            // Stop takes no arguments.
            if (call_felica_stop_polling() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// polling_and_get_card_information
        /// </summary>
        /// <param name="polling">polling</param>
        /// <param name="number_of_cards">number_of_cards</param>
        /// <param name="card_information">card_information</param>
        /// <returns>int</returns>
        public int polling_and_get_card_information(ref structure_polling polling, [Out] byte[] number_of_cards, ref structure_card_information card_information)
        {
            if (ptr_felica_polling_and_get_card_information == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "polling_and_get_card_information not found.");
            }

            felica_polling_and_get_card_information call_felica_polling_and_get_card_information = (felica_polling_and_get_card_information)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_polling_and_get_card_information, typeof(felica_polling_and_get_card_information));

            // number_of_cards needs no ref because it is an array whose element 0 is filled in
            // place; card_information is a struct, so it needs ref for the native writes to reach
            // the caller.
            if (call_felica_polling_and_get_card_information(ref polling, number_of_cards, ref card_information) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// get_number_of_cards
        /// </summary>
        /// <param name="number_of_cards">number_of_cards</param>
        /// <returns>int</returns>
        public int get_number_of_cards([Out] byte[] number_of_cards)
        {
            if (ptr_felica_get_number_of_cards == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "get_number_of_cards not found.");
            }

            felica_get_number_of_cards call_felica_get_number_of_cards = (felica_get_number_of_cards)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_get_number_of_cards, typeof(felica_get_number_of_cards));

            // The count lands in element 0 of the caller's byte array.
            if (call_felica_get_number_of_cards(number_of_cards) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// get_last_card_information
        /// </summary>
        /// <param name="card_index">card_index</param>
        /// <param name="card_information">card_information</param>
        /// <returns>int</returns>
        public int get_last_card_information(byte card_index, ref structure_card_information card_information)
        {
            if (ptr_felica_get_last_card_information == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "get_last_card_information not found.");
            }

            felica_get_last_card_information call_felica_get_last_card_information = (felica_get_last_card_information)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_get_last_card_information, typeof(felica_get_last_card_information));

            // card_index crosses as a byte, and the selected record goes into card_information.
            if (call_felica_get_last_card_information(card_index, ref card_information) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// polling_and_request_service
        /// </summary>
        /// <param name="polling">polling</param>
        /// <param name="input_request_service">input_request_service</param>
        /// <param name="card_information">card_information</param>
        /// <param name="output_request_service">output_request_service</param>
        /// <returns>int</returns>
        public int polling_and_request_service(ref structure_polling polling, ref input_structure_request_service input_request_service, ref structure_card_information card_information, ref output_structure_request_service output_request_service)
        {
            if (ptr_felica_polling_and_request_service == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "polling_and_request_service not found.");
            }

            felica_polling_and_request_service call_felica_polling_and_request_service = (felica_polling_and_request_service)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_polling_and_request_service, typeof(felica_polling_and_request_service));

            // All four arguments go by ref in the fixed polling, input, card, output order.
            if (call_felica_polling_and_request_service(ref polling,
                                            ref input_request_service, 
                                            ref card_information,
                                            ref output_request_service) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// polling_and_request_system_code
        /// </summary>
        /// <param name="polling">polling</param>
        /// <param name="input_request_system_code">input_request_system_code</param>
        /// <param name="card_information">card_information</param>
        /// <param name="output_request_system_code">output_request_system_code</param>
        /// <returns>int</returns>
        public int polling_and_request_system_code(ref structure_polling polling, ref input_structure_request_system_code input_request_system_code, ref structure_card_information card_information, ref output_structure_request_system_code output_request_system_code)
        {
            if (ptr_felica_polling_and_request_system_code == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "polling_and_request_system_code not found.");
            }

            felica_polling_and_request_system_code call_felica_polling_and_request_system_code = (felica_polling_and_request_system_code)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_polling_and_request_system_code, typeof(felica_polling_and_request_system_code));

            // Same four-argument flow, with the system-code structure types.
            if (call_felica_polling_and_request_system_code(ref polling,
                                                    ref input_request_system_code,
                                                    ref card_information,
                                                    ref output_request_system_code) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// polling_and_search_service_code
        /// </summary>
        /// <param name="polling">polling</param>
        /// <param name="input_search_service_code">input_search_service_code</param>
        /// <param name="card_information">card_information</param>
        /// <param name="output_search_service_code">output_search_service_code</param>
        /// <returns>int</returns>
        public int polling_and_search_service_code(ref structure_polling polling, ref input_structure_search_service_code input_search_service_code, ref structure_card_information card_information, ref output_structure_search_service_code output_search_service_code)
        {
            if (ptr_felica_polling_and_search_service_code == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "polling_and_search_service_code not found.");
            }

            felica_polling_and_search_service_code call_felica_polling_and_search_service_code = (felica_polling_and_search_service_code)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_polling_and_search_service_code, typeof(felica_polling_and_search_service_code));

            // Search call in the same four-argument order.
            if (call_felica_polling_and_search_service_code(ref polling,
                                                    ref input_search_service_code,
                                                    ref card_information,
                                                    ref output_search_service_code) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// polling_and_search_service_code_2
        /// </summary>
        /// <param name="polling">polling</param>
        /// <param name="input_search_service_code_2">input_search_service_code_2</param>
        /// <param name="card_information">card_information</param>
        /// <param name="output_search_service_code">output_search_service_code</param>
        /// <returns>int</returns>
        public int polling_and_search_service_code_2(ref structure_polling polling, ref input_structure_search_service_code_2 input_search_service_code_2, ref structure_card_information card_information, ref output_structure_search_service_code output_search_service_code)
        {
            if (ptr_felica_polling_and_search_service_code_2 == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "polling_and_search_service_code_2 not found.");
            }

            felica_polling_and_search_service_code_2 call_felica_polling_and_search_service_code_2 = (felica_polling_and_search_service_code_2)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_polling_and_search_service_code_2, typeof(felica_polling_and_search_service_code_2));

            // The _2 export differs only in its input structure type; the output structure type is
            // shared with polling_and_search_service_code.
            if (call_felica_polling_and_search_service_code_2(ref polling,
                                                    ref input_search_service_code_2,
                                                    ref card_information,
                                                    ref output_search_service_code) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// read_block_without_encryption
        /// </summary>
        /// <param name="input_read_block_without_encryption">input_read_block_without_encryption</param>
        /// <param name="output_read_block_without_encryption">output_read_block_without_encryption</param>
        /// <returns>int</returns>
        public int read_block_without_encryption(ref input_structure_read_block_without_encryption input_read_block_without_encryption, ref output_structure_read_block_without_encryption output_read_block_without_encryption)
        {
            if (ptr_felica_read_block_without_encryption == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "read_block_without_encryption not found.");
            }

            felica_read_block_without_encryption call_felica_read_block_without_encryption = (felica_read_block_without_encryption)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_read_block_without_encryption, typeof(felica_read_block_without_encryption));

            // Only input and output structures go down, with no polling settings.
            if (call_felica_read_block_without_encryption(ref input_read_block_without_encryption, 
                                                  ref output_read_block_without_encryption) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// polling_and_read_block_without_encryption
        /// </summary>
        /// <param name="polling">polling</param>
        /// <param name="input_read_block_without_encryption">input_read_block_without_encryption</param>
        /// <param name="card_information">card_information</param>
        /// <param name="output_read_block_without_encryption">output_read_block_without_encryption</param>
        /// <returns>int</returns>
        public int polling_and_read_block_without_encryption(ref structure_polling polling, ref input_structure_read_block_without_encryption input_read_block_without_encryption, ref structure_card_information card_information, ref output_structure_read_block_without_encryption output_read_block_without_encryption)
        {
            if (ptr_felica_polling_and_read_block_without_encryption == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "polling_and_read_block_without_encryption not found.");
            }

            felica_polling_and_read_block_without_encryption call_felica_polling_and_read_block_without_encryption = (felica_polling_and_read_block_without_encryption)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_polling_and_read_block_without_encryption, typeof(felica_polling_and_read_block_without_encryption));

            // Polling read, four structures by ref.
            if (call_felica_polling_and_read_block_without_encryption(ref polling,
                                                              ref input_read_block_without_encryption,
                                                              ref card_information,
                                                              ref output_read_block_without_encryption) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// polling_and_read_service_without_encryption
        /// </summary>
        /// <param name="polling">polling</param>
        /// <param name="input_read_block_without_encryption">input_read_block_without_encryption</param>
        /// <param name="card_information">card_information</param>
        /// <param name="output_read_block_without_encryption">output_read_block_without_encryption</param>
        /// <returns>int</returns>
        public int polling_and_read_service_without_encryption(ref structure_polling polling, ref input_structure_read_block_without_encryption input_read_block_without_encryption, ref structure_card_information card_information, ref output_structure_read_block_without_encryption output_read_block_without_encryption)
        {
            if (ptr_felica_polling_and_read_service_without_encryption == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "polling_and_read_service_without_encryption not found.");
            }

            felica_polling_and_read_service_without_encryption call_felica_polling_and_read_service_without_encryption = (felica_polling_and_read_service_without_encryption)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_polling_and_read_service_without_encryption, typeof(felica_polling_and_read_service_without_encryption));

            // Service read reusing the read-block input and output structures.
            if (call_felica_polling_and_read_service_without_encryption (ref polling,
                                                                      ref input_read_block_without_encryption, 
                                                                      ref card_information, 
                                                                      ref output_read_block_without_encryption) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// write_block_without_encryption
        /// </summary>
        /// <param name="input_write_block_without_encryption">input_write_block_without_encryption</param>
        /// <param name="output_write_block_without_encryption">output_write_block_without_encryption</param>
        /// <returns>int</returns>
        public int write_block_without_encryption(ref input_structure_write_block_without_encryption input_write_block_without_encryption, ref output_structure_write_block_without_encryption output_write_block_without_encryption)
        {
            if (ptr_felica_write_block_without_encryption == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "write_block_without_encryption not found.");
            }

            felica_write_block_without_encryption call_felica_write_block_without_encryption = (felica_write_block_without_encryption)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_write_block_without_encryption, typeof(felica_write_block_without_encryption));

            // Plain write with input and output structures by ref.
            if (call_felica_write_block_without_encryption(ref input_write_block_without_encryption, 
                                                   ref output_write_block_without_encryption) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// polling_and_write_block_without_encryption
        /// </summary>
        /// <param name="polling">polling</param>
        /// <param name="input_write_block_without_encryption">input_write_block_without_encryption</param>
        /// <param name="card_information">card_information</param>
        /// <param name="output_write_block_without_encryption">output_write_block_without_encryption</param>
        /// <returns>int</returns>
        public int polling_and_write_block_without_encryption(ref structure_polling polling, ref input_structure_write_block_without_encryption input_write_block_without_encryption, ref structure_card_information card_information, ref output_structure_write_block_without_encryption output_write_block_without_encryption)
        {
            if (ptr_felica_polling_and_write_block_without_encryption == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "polling_and_write_block_without_encryption not found.");
            }

            felica_polling_and_write_block_without_encryption call_felica_polling_and_write_block_without_encryption = (felica_polling_and_write_block_without_encryption)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_polling_and_write_block_without_encryption, typeof(felica_polling_and_write_block_without_encryption));

            // Polling write in the shared four-argument order.
            if (call_felica_polling_and_write_block_without_encryption(ref polling,
                                                              ref input_write_block_without_encryption,
                                                              ref card_information,
                                                              ref output_write_block_without_encryption) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// polling_and_write_service_without_encryption
        /// </summary>
        /// <param name="polling">polling</param>
        /// <param name="input_write_block_without_encryption">input_write_block_without_encryption</param>
        /// <param name="card_information">card_information</param>
        /// <param name="output_write_block_without_encryption">output_write_block_without_encryption</param>
        /// <returns>int</returns>
        public int polling_and_write_service_without_encryption(ref structure_polling polling, ref input_structure_write_block_without_encryption input_write_block_without_encryption, ref structure_card_information card_information, ref output_structure_write_block_without_encryption output_write_block_without_encryption)
        {
            if (ptr_felica_polling_and_write_service_without_encryption == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "polling_and_write_service_without_encryption not found.");
            }

            felica_polling_and_write_service_without_encryption call_felica_polling_and_write_service_without_encryption = (felica_polling_and_write_service_without_encryption)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_polling_and_write_service_without_encryption, typeof(felica_polling_and_write_service_without_encryption));

            // Service write reusing the write-block structures.
            if (call_felica_polling_and_write_service_without_encryption(ref polling,
                                                              ref input_write_block_without_encryption,
                                                              ref card_information,
                                                              ref output_write_block_without_encryption) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// dumb
        /// </summary>
        /// <param name="input_dumb">input_dumb</param>
        /// <param name="output_dumb">output_dumb</param>
        /// <returns>int</returns>
        public int dumb(ref input_structure_dumb input_dumb, ref output_structure_dumb output_dumb)
        {
            if (ptr_felica_dumb == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "dumb not found.");
            }

            felica_dumb call_felica_dumb = (felica_dumb)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_dumb, typeof(felica_dumb));

            // Both dumb structures go by ref; the output structure receives the response.
            if (call_felica_dumb(ref input_dumb, ref output_dumb) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_initialize_library
        /// </summary>
        /// <returns>int</returns>
        public int rw_initialize_library()
        {
            if (ptr_felica_rw_initialize_library == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_initialize_library not found.");
            }

            felica_rw_initialize_library call_felica_rw_initialize_library = (felica_rw_initialize_library)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_initialize_library, typeof(felica_rw_initialize_library));

            // Separate export from initialize_library. GetInstance's startup path goes only
            // through initialize_library.
            if (call_felica_rw_initialize_library() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_dispose_library
        /// </summary>
        /// <returns>int</returns>
        public int rw_dispose_library()
        {
            if (ptr_felica_rw_dispose_library == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_dispose_library not found.");
            }

            felica_rw_dispose_library call_felica_rw_dispose_library = (felica_rw_dispose_library)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_dispose_library, typeof(felica_rw_dispose_library));

            // rw_ counterpart of dispose_library, with the same 1 or 0 result.
            if (call_felica_rw_dispose_library() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_get_version_information
        /// </summary>
        /// <param name="version_information">version_information</param>
        /// <returns>int</returns>
        public int rw_get_version_information([Out] byte[] version_information)
        {
            if (ptr_felica_rw_get_version_information == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_get_version_information not found.");
            }

            felica_rw_get_version_information call_felica_rw_get_version_information = (felica_rw_get_version_information)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_get_version_information, typeof(felica_rw_get_version_information));

            // Text lands in the caller's byte array.
            if (call_felica_rw_get_version_information(version_information) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_get_copyright_information
        /// </summary>
        /// <param name="copyright_information">copyright_information</param>
        /// <returns>int</returns>
        public int rw_get_copyright_information([Out] byte[] copyright_information)
        {
            if (ptr_felica_rw_get_copyright_information == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_get_copyright_information not found.");
            }

            felica_rw_get_copyright_information call_felica_rw_get_copyright_information = (felica_rw_get_copyright_information)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_get_copyright_information, typeof(felica_rw_get_copyright_information));

            // Same pinned-output flow as rw_get_version_information.
            if (call_felica_rw_get_copyright_information(copyright_information) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_get_version_number
        /// </summary>
        /// <param name="version_number">version_number</param>
        /// <returns>int</returns>
        public int rw_get_version_number([Out] uint[] version_number)
        {
            if (ptr_felica_rw_get_version_number == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_get_version_number not found.");
            }

            felica_rw_get_version_number call_felica_rw_get_version_number = (felica_rw_get_version_number)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_get_version_number, typeof(felica_rw_get_version_number));

            // Element 0 of the uint array receives the version number.
            if (call_felica_rw_get_version_number( version_number) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_get_last_error_type
        /// </summary>
        /// <param name="error_type">error_type</param>
        /// <returns>int</returns>
        public int rw_get_last_error_type([Out] int[] error_type)
        {
            if (ptr_felica_rw_get_last_error_type == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_get_last_error_type not found.");
            }

            felica_rw_get_last_error_type call_felica_rw_get_last_error_type = (felica_rw_get_last_error_type)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_get_last_error_type, typeof(felica_rw_get_last_error_type));

            // One rw_-layer code written into element 0.
            if (call_felica_rw_get_last_error_type(error_type) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_get_error_type_list
        /// </summary>
        /// <param name="number_of_error_types">number_of_error_types</param>
        /// <param name="all_error_type">all_error_type</param>
        /// <returns>int</returns>
        public int rw_get_error_type_list([Out] byte[] number_of_error_types, [Out] int[] all_error_type)
        {
            if (ptr_felica_rw_get_error_type_list == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_get_error_type_list not found.");
            }

            felica_rw_get_error_type_list call_felica_rw_get_error_type_list = (felica_rw_get_error_type_list)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_get_error_type_list, typeof(felica_rw_get_error_type_list));

            // Both arrays are forwarded as given: number_of_error_types for the count and
            // all_error_type for the codes.
            if (call_felica_rw_get_error_type_list(number_of_error_types, all_error_type) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_clear_error_type_list
        /// </summary>
        /// <returns>int</returns>
        public int rw_clear_error_type_list()
        {
            if (ptr_felica_rw_clear_error_type_list == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_clear_error_type_list not found.");
            }

            felica_rw_clear_error_type_list call_felica_rw_clear_error_type_list = (felica_rw_clear_error_type_list)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_clear_error_type_list, typeof(felica_rw_clear_error_type_list));

            // Clears the rw_ list; no arguments.
            if (call_felica_rw_clear_error_type_list() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_set_plugins_home_directory
        /// </summary>
        /// <param name="plugins_home_directory">plugins_home_directory</param>
        /// <returns>int</returns>
        public int rw_set_plugins_home_directory([In] byte[] plugins_home_directory)
        {
            if (ptr_felica_rw_set_plugins_home_directory == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_set_plugins_home_directory not found.");
            }

            felica_rw_set_plugins_home_directory call_felica_rw_set_plugins_home_directory = (felica_rw_set_plugins_home_directory)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_set_plugins_home_directory, typeof(felica_rw_set_plugins_home_directory));

            // Directory bytes forwarded unchanged.
            if (call_felica_rw_set_plugins_home_directory(plugins_home_directory) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_set_plugins_home_directory_and_set_registry
        /// </summary>
        /// <param name="plugins_home_directory">plugins_home_directory</param>
        /// <returns>int</returns>
        public int rw_set_plugins_home_directory_and_set_registry([In] byte[] plugins_home_directory)
        {
            if (ptr_felica_rw_set_plugins_home_directory_and_set_registry == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_set_plugins_home_directory_and_set_registry not found.");
            }

            felica_rw_set_plugins_home_directory_and_set_registry call_felica_rw_set_plugins_home_directory_and_set_registry = (felica_rw_set_plugins_home_directory_and_set_registry)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_set_plugins_home_directory_and_set_registry, typeof(felica_rw_set_plugins_home_directory_and_set_registry));

            // Same input as rw_set_plugins_home_directory, sent to the export that also carries
            // set_registry in its name.
            if (call_felica_rw_set_plugins_home_directory_and_set_registry(plugins_home_directory) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_exchange_registry_key
        /// </summary>
        /// <param name="key_path">key_path</param>
        /// <param name="value_entry">value_entry</param>
        /// <returns>int</returns>
        public int rw_exchange_registry_key([In] byte[] key_path, [In] byte[] value_entry)
        {
            if (ptr_felica_rw_exchange_registry_key == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_exchange_registry_key not found.");
            }

            felica_rw_exchange_registry_key call_felica_rw_exchange_registry_key = (felica_rw_exchange_registry_key)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_exchange_registry_key, typeof(felica_rw_exchange_registry_key));

            // key_path and value_entry are passed through in that order.
            if (call_felica_rw_exchange_registry_key(key_path, value_entry) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_initialize_plugins
        /// </summary>
        /// <returns>int</returns>
        public int rw_initialize_plugins()
        {
            if (ptr_felica_rw_initialize_plugins == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_initialize_plugins not found.");
            }

            felica_rw_initialize_plugins call_felica_rw_initialize_plugins = (felica_rw_initialize_plugins)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_initialize_plugins, typeof(felica_rw_initialize_plugins));

            // No arguments; success only.
            if (call_felica_rw_initialize_plugins() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_get_active_plugin_list
        /// </summary>
        /// <param name="active_plugin_list">active_plugin_list</param>
        /// <returns>int</returns>
        public int rw_get_active_plugin_list([Out] byte[] active_plugin_list)
        {
            if (ptr_felica_rw_get_active_plugin_list == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_get_active_plugin_list not found.");
            }

            felica_rw_get_active_plugin_list call_felica_rw_get_active_plugin_list = (felica_rw_get_active_plugin_list)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_get_active_plugin_list, typeof(felica_rw_get_active_plugin_list));

            // The plugin list is written into the caller's buffer.
            if (call_felica_rw_get_active_plugin_list(active_plugin_list) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_open_communications_port
        /// </summary>
        /// <param name="port_name">port_name</param>
        /// <param name="baud_rate">baud_rate</param>
        /// <returns>int</returns>
        public int rw_open_communications_port(byte[] port_name, uint baud_rate)
        {
            if (ptr_felica_rw_open_communications_port == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_open_communications_port not found.");
            }

            felica_rw_open_communications_port call_felica_rw_open_communications_port = (felica_rw_open_communications_port)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_open_communications_port, typeof(felica_rw_open_communications_port));

            // port_name carries no In attribute on this public wrapper, but the delegate it calls
            // declares one, and the delegate signature is what governs marshaling.
            if (call_felica_rw_open_communications_port( port_name, baud_rate) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_close_communications_port
        /// </summary>
        /// <returns>int</returns>
        public int rw_close_communications_port()
        {
            if (ptr_felica_rw_close_communications_port == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_close_communications_port not found.");
            }

            felica_rw_close_communications_port call_felica_rw_close_communications_port = (felica_rw_close_communications_port)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_close_communications_port, typeof(felica_rw_close_communications_port));
            
            // Close takes no arguments.
            if (call_felica_rw_close_communications_port() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_set_reader_writer_encryption_mode
        /// </summary>
        /// <param name="reader_writer_encryption_mode">reader_writer_encryption_mode</param>
        /// <returns>int</returns>
        public int rw_set_reader_writer_encryption_mode(byte reader_writer_encryption_mode)
        {
            if (ptr_felica_rw_set_reader_writer_encryption_mode == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_set_reader_writer_encryption_mode not found.");
            }

            felica_rw_set_reader_writer_encryption_mode call_felica_rw_set_reader_writer_encryption_mode = (felica_rw_set_reader_writer_encryption_mode)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_set_reader_writer_encryption_mode, typeof(felica_rw_set_reader_writer_encryption_mode));

            // Mode byte forwarded by value.
            if (call_felica_rw_set_reader_writer_encryption_mode( reader_writer_encryption_mode) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_set_reader_writer_access_key
        /// </summary>
        /// <param name="kar">kar</param>
        /// <param name="kbr">kbr</param>
        /// <param name="random_number">random_number</param>
        /// <returns>int</returns>
        public int rw_set_reader_writer_access_key([In] byte[] kar, [In] byte[] kbr, [In] byte[] random_number)
        {
            if (ptr_felica_rw_set_reader_writer_access_key == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "ptr_felica_rw_set_reader_writer_access_key not found.");
            }

            felica_rw_set_reader_writer_access_key call_felica_rw_set_reader_writer_access_key = (felica_rw_set_reader_writer_access_key)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_set_reader_writer_access_key, typeof(felica_rw_set_reader_writer_access_key));

            // The three key arrays are forwarded as-is; their lengths are not checked here.
            if (call_felica_rw_set_reader_writer_access_key( kar, kbr, random_number) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_set_time_out
        /// </summary>
        /// <param name="time_out">time_out</param>
        /// <returns>int</returns>
        public int rw_set_time_out(uint time_out)
        {
            if (ptr_felica_rw_set_time_out == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_set_time_out not found.");
            }

            felica_rw_set_time_out call_felica_rw_set_time_out = (felica_rw_set_time_out)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_set_time_out, typeof(felica_rw_set_time_out));

            // rw_ time-out passed by value.
            if (call_felica_rw_set_time_out( time_out) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_get_time_out
        /// </summary>
        /// <param name="time_out">time_out</param>
        /// <returns>int</returns>
        public int rw_get_time_out([Out] uint[] time_out)
        {
            if (ptr_felica_rw_get_time_out == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_get_time_out not found.");
            }

            felica_rw_get_time_out call_felica_rw_get_time_out = (felica_rw_get_time_out)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_get_time_out, typeof(felica_rw_get_time_out));

            // rw_ time-out read back into element 0.
            if (call_felica_rw_get_time_out( time_out) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_attention
        /// </summary>
        /// <param name="equipment_number">equipment_number</param>
        /// <param name="system_parameters">system_parameters</param>
        /// <param name="access_key_version">access_key_version</param>
        /// <returns>int</returns>
        public int rw_attention([In] byte[] equipment_number, [Out] byte[] system_parameters, [Out] byte[] access_key_version)
        {
            if (ptr_felica_rw_attention == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_attention not found.");
            }

            felica_rw_attention call_felica_rw_attention = (felica_rw_attention)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_attention, typeof(felica_rw_attention));

            // equipment_number goes in; system_parameters and access_key_version are filled in
            // place.
            if (call_felica_rw_attention( equipment_number, system_parameters, access_key_version) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_authentication_1
        /// </summary>
        /// <param name="equipment_number">equipment_number</param>
        /// <param name="triple_des_encrypt_rar_by_kar_kbr">triple_des_encrypt_rar_by_kar_kbr</param>
        /// <param name="triple_des_encrypt_rar_by_kbr_kcr">triple_des_encrypt_rar_by_kbr_kcr</param>
        /// <param name="triple_des_encrypt_rbr_by_kbr_kcr">triple_des_encrypt_rbr_by_kbr_kcr</param>
        /// <returns>int</returns>
        public int rw_authentication_1([In] byte[] equipment_number, [In] byte[] triple_des_encrypt_rar_by_kar_kbr, [Out] byte[] triple_des_encrypt_rar_by_kbr_kcr, [Out] byte[] triple_des_encrypt_rbr_by_kbr_kcr)
        {
            if (ptr_felica_rw_authentication_1 == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_authentication_1 not found.");
            }

            felica_rw_authentication_1 call_felica_rw_authentication_1 = (felica_rw_authentication_1)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_authentication_1, typeof(felica_rw_authentication_1));

            // The two inputs and two outputs are passed in the delegate's positional order.
            if (call_felica_rw_authentication_1( equipment_number, triple_des_encrypt_rar_by_kar_kbr, triple_des_encrypt_rar_by_kbr_kcr, triple_des_encrypt_rbr_by_kbr_kcr) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_authentication_2
        /// </summary>
        /// <param name="equipment_number">equipment_number</param>
        /// <param name="triple_des_encrypt_rbr_by_kar_kbr">triple_des_encrypt_rbr_by_kar_kbr</param>
        /// <param name="result_code">result_code</param>
        /// <returns>int</returns>
        public int rw_authentication_2([In] byte[] equipment_number, [In] byte[] triple_des_encrypt_rbr_by_kar_kbr, [Out] byte[] result_code)
        {
            if (ptr_felica_rw_authentication_2 == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_authentication_2 not found.");
            }

            felica_rw_authentication_2 call_felica_rw_authentication_2 = (felica_rw_authentication_2)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_authentication_2, typeof(felica_rw_authentication_2));

            // result_code receives the outcome in place; a 1 from this wrapper only means the
            // native call completed.
            if (call_felica_rw_authentication_2( equipment_number, triple_des_encrypt_rbr_by_kar_kbr, result_code) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_disconnect
        /// </summary>
        /// <returns>int</returns>
        public int rw_disconnect()
        {
            if (ptr_felica_rw_disconnect == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_disconnect not found.");
            }

            felica_rw_disconnect call_felica_rw_disconnect = (felica_rw_disconnect)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_disconnect, typeof(felica_rw_disconnect));

            // Disconnect forwards nothing.
            if (call_felica_rw_disconnect() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_self_diagnosis
        /// </summary>
        /// <param name="diagnosis_number">diagnosis_number</param>
        /// <param name="parameters_length">parameters_length</param>
        /// <param name="parameters">parameters</param>
        /// <param name="result_length">result_length</param>
        /// <param name="result">result</param>
        /// <returns>int</returns>
        public int rw_self_diagnosis(byte diagnosis_number, byte parameters_length, [In] byte[] parameters, [Out] byte[] result_length, [Out] byte[] result)
        {
            if (ptr_felica_rw_self_diagnosis == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_self_diagnosis not found.");
            }

            felica_rw_self_diagnosis call_felica_rw_self_diagnosis = (felica_rw_self_diagnosis)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_self_diagnosis, typeof(felica_rw_self_diagnosis));

            // parameters_length is supplied separately from the parameters array. Nothing ties it
            // to the array's Length, so the two must agree.
            if (call_felica_rw_self_diagnosis( diagnosis_number, parameters_length, parameters, result_length, result) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_check_firmware_version
        /// </summary>
        /// <param name="module_number">module_number</param>
        /// <param name="module_version">module_version</param>
        /// <returns>int</returns>
        public int rw_check_firmware_version(byte module_number, [Out] byte[] module_version)
        {
            if (ptr_felica_rw_check_firmware_version == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_check_firmware_version not found.");
            }

            felica_rw_check_firmware_version call_felica_rw_check_firmware_version = (felica_rw_check_firmware_version)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_check_firmware_version, typeof(felica_rw_check_firmware_version));

            // module_number by value, module_version filled in place.
            if (call_felica_rw_check_firmware_version(module_number, module_version) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_polling
        /// </summary>
        /// <param name="system_code">system_code</param>
        /// <param name="time_slot">time_slot</param>
        /// <param name="number_of_cards">number_of_cards</param>
        /// <param name="card_idm">card_idm</param>
        /// <param name="card_pmm">card_pmm</param>
        /// <returns>int</returns>
        public int rw_polling([In] byte[] system_code, byte time_slot, [Out] byte[] number_of_cards, [Out] byte[] card_idm, [Out] byte[] card_pmm)
        {
            if (ptr_felica_rw_polling == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_polling not found.");
            }

            felica_rw_polling call_felica_rw_polling = (felica_rw_polling)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_polling, typeof(felica_rw_polling));

            // RwPolling passes the class's shared buffers for the three outputs, so a successful
            // call here overwrites cardIDm and cardPMm.
            if (call_felica_rw_polling( system_code, time_slot, number_of_cards, card_idm, card_pmm) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_get_last_card_information
        /// </summary>
        /// <param name="card_index">card_index</param>
        /// <param name="card_idm">card_idm</param>
        /// <param name="card_pmm">card_pmm</param>
        /// <returns>int</returns>
        public int rw_get_last_card_information(byte card_index, [Out] byte[] card_idm, [Out] byte[] card_pmm)
        {
            if (ptr_felica_rw_get_last_card_information == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_get_last_card_information not found.");
            }

            felica_rw_get_last_card_information call_felica_rw_get_last_card_information = (felica_rw_get_last_card_information)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_get_last_card_information, typeof(felica_rw_get_last_card_information));

            // Caller-supplied IDm and PMm arrays receive the selected card's values.
            if (call_felica_rw_get_last_card_information(card_index, card_idm, card_pmm) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_request_system_code
        /// </summary>
        /// <param name="card_idm">card_idm</param>
        /// <param name="number_of_system_codes">number_of_system_codes</param>
        /// <param name="system_code_list">system_code_list</param>
        /// <returns>int</returns>
        public int rw_request_system_code([In] byte[] card_idm, [Out] byte[] number_of_system_codes, [Out] byte[] system_code_list)
        {
            if (ptr_felica_rw_request_system_code == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_request_system_code not found.");
            }

            felica_rw_request_system_code call_felica_rw_request_system_code = (felica_rw_request_system_code)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_request_system_code, typeof(felica_rw_request_system_code));

            // Count and code list arrive in two separate output arrays.
            if (call_felica_rw_request_system_code( card_idm, number_of_system_codes, system_code_list) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_request_service
        /// </summary>
        /// <param name="card_idm">card_idm</param>
        /// <param name="number_of_services">number_of_services</param>
        /// <param name="service_code_list">service_code_list</param>
        /// <param name="result_number_of_services">result_number_of_services</param>
        /// <param name="service_key_version_list">service_key_version_list</param>
        /// <returns>int</returns>
        public int rw_request_service([In] byte[] card_idm, byte number_of_services, [In] byte[] service_code_list, [Out] byte[] result_number_of_services, [Out] byte[] service_key_version_list)
        {
            if (ptr_felica_rw_request_service == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_request_service not found.");
            }

            felica_rw_request_service call_felica_rw_request_service = (felica_rw_request_service)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_request_service, typeof(felica_rw_request_service));

            // number_of_services is passed separately from service_code_list; the wrapper does not
            // compare it with the array length.
            if (call_felica_rw_request_service( card_idm, number_of_services, service_code_list, result_number_of_services, service_key_version_list) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_search_service_code
        /// </summary>
        /// <param name="card_idm">card_idm</param>
        /// <param name="area_service_index">area_service_index</param>
        /// <param name="area_service_code">area_service_code</param>
        /// <param name="end_service_code">end_service_code</param>
        /// <returns>int</returns>
        public int rw_search_service_code([In] byte[] card_idm, uint area_service_index, [Out] byte[] area_service_code, [Out] byte[] end_service_code)
        {
            if (ptr_felica_rw_search_service_code == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_search_service_code not found.");
            }

            felica_rw_search_service_code call_felica_rw_search_service_code = (felica_rw_search_service_code)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_search_service_code, typeof(felica_rw_search_service_code));

            // area_service_index by value; both code outputs filled in place.
            if (call_felica_rw_search_service_code( card_idm, area_service_index, area_service_code, end_service_code) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_request_response
        /// </summary>
        /// <param name="card_idm">card_idm</param>
        /// <param name="mode">mode</param>
        /// <returns>int</returns>
        public int rw_request_response([In] byte[] card_idm, [Out] byte[] mode)
        {
            if (ptr_felica_rw_request_response == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_request_response not found.");
            }

            felica_rw_request_response call_felica_rw_request_response = (felica_rw_request_response)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_request_response, typeof(felica_rw_request_response));

            // mode receives the reply in place.
            if (call_felica_rw_request_response( card_idm, mode) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_read_block_without_encryption
        /// </summary>
        /// <param name="card_idm">card_idm</param>
        /// <param name="number_of_services">number_of_services</param>
        /// <param name="service_code_list">service_code_list</param>
        /// <param name="number_of_blocks">number_of_blocks</param>
        /// <param name="block_list">block_list</param>
        /// <param name="status_flag_1">status_flag_1</param>
        /// <param name="status_flag_2">status_flag_2</param>
        /// <param name="result_number_of_blocks">result_number_of_blocks</param>
        /// <param name="block_data">block_data</param>
        /// <returns>int</returns>
        public int rw_read_block_without_encryption([In] byte[] card_idm, byte number_of_services, [In] byte[] service_code_list, byte number_of_blocks, [In] byte[] block_list, [Out] byte[] status_flag_1, [Out] byte[] status_flag_2, [Out] byte[] result_number_of_blocks, [Out] byte[] block_data)
        {
            if (ptr_felica_rw_read_block_without_encryption == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_read_block_without_encryption not found.");
            }

            felica_rw_read_block_without_encryption call_felica_rw_read_block_without_encryption = (felica_rw_read_block_without_encryption)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_read_block_without_encryption, typeof(felica_rw_read_block_without_encryption));

            // Arguments are forwarded in the delegate's positional order; status_flag_1,
            // status_flag_2, result_number_of_blocks and block_data are all filled in place.
            if (call_felica_rw_read_block_without_encryption(card_idm,
                                                     number_of_services,
                                                     service_code_list,
                                                     number_of_blocks,
                                                     block_list,
                                                     status_flag_1,
                                                     status_flag_2,
                                                     result_number_of_blocks,
                                                     block_data) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_write_block_without_encryption
        /// </summary>
        /// <param name="card_idm">card_idm</param>
        /// <param name="number_of_services">number_of_services</param>
        /// <param name="service_code_list">service_code_list</param>
        /// <param name="number_of_blocks">number_of_blocks</param>
        /// <param name="block_list">block_list</param>
        /// <param name="block_data">block_data</param>
        /// <param name="status_flag_1">status_flag_1</param>
        /// <param name="status_flag_2">status_flag_2</param>
        /// <returns>int</returns>
        public int rw_write_block_without_encryption([In] byte[] card_idm, byte number_of_services, [In] byte[] service_code_list, byte number_of_blocks, [In] byte[] block_list, [In] byte[] block_data, [Out] byte[] status_flag_1, [Out] byte[] status_flag_2)
        {
            if (ptr_felica_rw_write_block_without_encryption == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_write_block_without_encryption not found.");
            }

            felica_rw_write_block_without_encryption call_felica_rw_write_block_without_encryption = (felica_rw_write_block_without_encryption)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_write_block_without_encryption, typeof(felica_rw_write_block_without_encryption));

            // block_data is an input here. Only the two status flags come back.
            if (call_felica_rw_write_block_without_encryption( card_idm,
                                                      number_of_services,
                                                      service_code_list,
                                                      number_of_blocks,
                                                      block_list,
                                                      block_data,
                                                      status_flag_1,
                                                      status_flag_2) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_activate_2
        /// </summary>
        /// <param name="card_idm">card_idm</param>
        /// <param name="action_flag">action_flag</param>
        /// <param name="status">status</param>
        /// <returns>int</returns>
        public int rw_activate_2([In] byte[] card_idm, [In] byte[] action_flag, [Out] byte[] status)
        {
            if (ptr_felica_rw_activate_2 == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_activate_2 not found.");
            }

            felica_rw_activate_2 call_felica_rw_activate_2 = (felica_rw_activate_2)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_activate_2, typeof(felica_rw_activate_2));

            // Two inputs and one output forwarded unchanged.
            if (call_felica_rw_activate_2(card_idm, action_flag, status) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_push
        /// </summary>
        /// <param name="card_idm">card_idm</param>
        /// <param name="send_data_length">send_data_length</param>
        /// <param name="send_data">send_data</param>
        /// <returns>int</returns>
        public int rw_push([In] byte[] card_idm, byte send_data_length, [In] byte[] send_data)
        {
            if (ptr_felica_rw_push == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_push not found.");
            }

            felica_rw_push call_felica_rw_push = (felica_rw_push)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_push, typeof(felica_rw_push));

            // send_data_length is passed independently of send_data.Length.
            if (call_felica_rw_push( card_idm, send_data_length, send_data) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_request_block_information
        /// </summary>
        /// <param name="card_idm">card_idm</param>
        /// <param name="number_of_area_services">number_of_area_services</param>
        /// <param name="area_service_code_list">area_service_code_list</param>
        /// <param name="result_number_of_blocks_list">result_number_of_blocks_list</param>
        /// <returns>int</returns>
        public int rw_request_block_information([In] byte[] card_idm, byte number_of_area_services, [In] byte[] area_service_code_list, [Out] byte[] result_number_of_blocks_list)
        {
            if (ptr_felica_rw_request_block_information == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_request_block_information not found.");
            }

            felica_rw_request_block_information call_felica_rw_request_block_information = (felica_rw_request_block_information)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_request_block_information, typeof(felica_rw_request_block_information));

            // The count byte and the area/service code list go in; the block counts come back in
            // one array.
            if (call_felica_rw_request_block_information( card_idm, number_of_area_services, area_service_code_list, result_number_of_blocks_list) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_dumb
        /// </summary>
        /// <param name="dumb_time_out">dumb_time_out</param>
        /// <param name="dumb_retry_count">dumb_retry_count</param>
        /// <param name="card_command_packet_data">card_command_packet_data</param>
        /// <param name="card_command_packet_length">card_command_packet_length</param>
        /// <param name="card_response_packet_data">card_response_packet_data</param>
        /// <param name="card_response_packet_length">card_response_packet_length</param>
        /// <returns>int</returns>
        public int rw_dumb(uint dumb_time_out, uint dumb_retry_count, [In] byte[] card_command_packet_data, byte card_command_packet_length, [Out] byte[] card_response_packet_data, [Out] byte[] card_response_packet_length)
        {
            if (ptr_felica_rw_dumb == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_dumb not found.");
            }

            felica_rw_dumb call_felica_rw_dumb = (felica_rw_dumb)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_dumb, typeof(felica_rw_dumb));

            // The six arguments pass through unchanged. Callers such as PollingAndSystemCode read
            // the response size from element 0 of card_response_packet_length.
            if (call_felica_rw_dumb( dumb_time_out,
             dumb_retry_count,
             card_command_packet_data,
             card_command_packet_length,
             card_response_packet_data,
             card_response_packet_length) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_generate_random_number
        /// </summary>
        /// <param name="random_number">random_number</param>
        /// <returns>int</returns>
        public int rw_generate_random_number([Out] byte[] random_number)
        {
            if (ptr_felica_rw_generate_random_number == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_generate_random_number not found.");
            }

            felica_rw_generate_random_number call_felica_rw_generate_random_number = (felica_rw_generate_random_number)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_generate_random_number, typeof(felica_rw_generate_random_number));

            // random_number is filled in place.
            if (call_felica_rw_generate_random_number(random_number) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_get_sequence_number
        /// </summary>
        /// <param name="seq_number">seq_number</param>
        /// <returns>int</returns>
        public int rw_get_sequence_number([Out] byte[] seq_number)
        {
            if (ptr_felica_rw_get_sequence_number == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_get_sequence_number not found.");
            }

            felica_rw_get_sequence_number call_felica_rw_get_sequence_number = (felica_rw_get_sequence_number)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_get_sequence_number, typeof(felica_rw_get_sequence_number));

            // seq_number is filled in place.
            if (call_felica_rw_get_sequence_number(seq_number) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// get_sequence_number
        /// </summary>
        /// <param name="output_sequence_number">output_sequence_number</param>
        /// <returns>int</returns>
        public int get_sequence_number(ref output_structure_sequence_number output_sequence_number)
        {
            if (ptr_felica_get_sequence_number == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "get_sequence_number not found.");
            }

            felica_get_sequence_number call_felica_get_sequence_number = (felica_get_sequence_number)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_get_sequence_number, typeof(felica_get_sequence_number));

            // The output structure goes by ref.
            if (call_felica_get_sequence_number( ref output_sequence_number) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_request_block_information_ex
        /// </summary>
        /// <param name="idm">idm</param>
        /// <param name="number_of_area_service">number_of_area_service</param>
        /// <param name="area_service_code_list">area_service_code_list</param>
        /// <param name="result_blocks_list">result_blocks_list</param>
        /// <param name="status_1">status_1</param>
        /// <param name="status_2">status_2</param>
        /// <returns>int</returns>
        public int rw_request_block_information_ex([In] byte[] idm, byte number_of_area_service, [In] byte[] area_service_code_list, [Out] byte[] result_blocks_list, [Out] byte[] status_1, [Out] byte[] status_2)
        {
            if (ptr_felica_rw_request_block_information_ex == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_request_block_information_ex not found.");
            }

            felica_rw_request_block_information_ex call_felica_rw_request_block_information_ex = (felica_rw_request_block_information_ex)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_request_block_information_ex, typeof(felica_rw_request_block_information_ex));

            // The two status arrays come after the result list, in the same order as the delegate.
            if (call_felica_rw_request_block_information_ex( idm, number_of_area_service, area_service_code_list, result_blocks_list, status_1, status_2) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_get_container_issue_information
        /// </summary>
        /// <param name="idm">idm</param>
        /// <param name="container_issue_information">container_issue_information</param>
        /// <returns>int</returns>
        public int rw_get_container_issue_information([In] byte[] idm, [Out] byte[] container_issue_information)
        {
            if (ptr_felica_rw_get_container_issue_information == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_get_container_issue_information not found.");
            }

            felica_rw_get_container_issue_information call_felica_rw_get_container_issue_information = (felica_rw_get_container_issue_information)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_get_container_issue_information, typeof(felica_rw_get_container_issue_information));
            
            // idm in, issue information out.
            if (call_felica_rw_get_container_issue_information( idm, container_issue_information) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_communicate_thru
        /// </summary>
        /// <param name="receive_timeout">receive_timeout</param>
        /// <param name="retry_count">retry_count</param>
        /// <param name="card_command_packet_data">card_command_packet_data</param>
        /// <param name="card_command_packet_length">card_command_packet_length</param>
        /// <param name="card_response_packet_data">card_response_packet_data</param>
        /// <param name="card_response_packet_length">card_response_packet_length</param>
        /// <returns>int</returns>
        public int rw_communicate_thru(uint receive_timeout, uint retry_count, [In] byte[] card_command_packet_data, byte card_command_packet_length, [Out] byte[] card_response_packet_data, [Out] byte[] card_response_packet_length)
        {
            if (ptr_felica_rw_communicate_thru == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_communicate_thru not found.");
            }

            felica_rw_communicate_thru call_felica_rw_communicate_thru = (felica_rw_communicate_thru)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_communicate_thru, typeof(felica_rw_communicate_thru));

            // Same argument flow as rw_dumb, bound to the rw_communicate_thru export;
            // RwCommunicateThru wraps it under thisLock.
            if (call_felica_rw_communicate_thru( receive_timeout,
                                     retry_count,
                                     card_command_packet_data,
                                     card_command_packet_length,
                                     card_response_packet_data,
                                     card_response_packet_length) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// set_plug_and_play_call_back_parameters
        /// </summary>
        /// <param name="handle">handle</param>
        /// <param name="message_of_rw_find">message_of_rw_find</param>
        /// <param name="message_of_rw_loss">message_of_rw_loss</param>
        /// <param name="port_name">port_name</param>
        /// <param name="reconnect_flag">reconnect_flag</param>
        /// <returns>int</returns>
        public int set_plug_and_play_call_back_parameters(int handle, [In] byte[] message_of_rw_find, [In] byte[] message_of_rw_loss, [In] byte[] port_name, int reconnect_flag)
        {
            if (ptr_felica_set_plug_and_play_call_back_parameters == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "set_plug_and_play_call_back_parameters not found.");
            }

            felica_set_plug_and_play_call_back_parameters call_felica_set_plug_and_play_call_back_parameters = (felica_set_plug_and_play_call_back_parameters)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_set_plug_and_play_call_back_parameters, typeof(felica_set_plug_and_play_call_back_parameters));

            // The int parameter named handle shadows the class's IntPtr handle field inside this
            // method, so the value forwarded is the caller's, not the DLL module handle.
            if (call_felica_set_plug_and_play_call_back_parameters( handle, message_of_rw_find, message_of_rw_loss, port_name, reconnect_flag) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// start_plug_and_play_watch
        /// </summary>
        /// <returns>int</returns>
        public int start_plug_and_play_watch()
        {
            if (ptr_felica_start_plug_and_play_watch == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "start_plug_and_play_watch not found.");
            }

            felica_start_plug_and_play_watch call_felica_start_plug_and_play_watch = (felica_start_plug_and_play_watch)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_start_plug_and_play_watch, typeof(felica_start_plug_and_play_watch));

            // Start of the watch takes no arguments.
            if (call_felica_start_plug_and_play_watch() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// stop_plug_and_play_watch
        /// </summary>
        /// <returns>int</returns>
        public int stop_plug_and_play_watch()
        {
            if (ptr_felica_stop_plug_and_play_watch == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "stop_plug_and_play_watch not found.");
            }

            felica_stop_plug_and_play_watch call_felica_stop_plug_and_play_watch = (felica_stop_plug_and_play_watch)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_stop_plug_and_play_watch, typeof(felica_stop_plug_and_play_watch));

            // Stop of the watch takes no arguments.
            if (call_felica_stop_plug_and_play_watch() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// set_open_shared_mode
        /// </summary>
        /// <param name="open_shared_mode">open_shared_mode</param>
        /// <returns>int</returns>
        public int set_open_shared_mode(byte open_shared_mode)
        {
            if (ptr_felica_set_open_shared_mode == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "set_open_shared_mode not found.");
            }

            felica_set_open_shared_mode call_felica_set_open_shared_mode = (felica_set_open_shared_mode)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_set_open_shared_mode, typeof(felica_set_open_shared_mode));

            // Mode byte forwarded by value.
            if (call_felica_set_open_shared_mode( open_shared_mode) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// set_lock_timeout
        /// </summary>
        /// <param name="lock_timeout">lock_timeout</param>
        /// <returns>int</returns>
        public int set_lock_timeout(uint lock_timeout)
        {
            if (ptr_felica_set_lock_timeout == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "set_lock_timeout not found.");
            }

            felica_set_lock_timeout call_felica_set_lock_timeout = (felica_set_lock_timeout)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_set_lock_timeout, typeof(felica_set_lock_timeout));

            // Lock timeout passed by value.
            if (call_felica_set_lock_timeout( lock_timeout) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// get_lock_timeout
        /// </summary>
        /// <param name="lock_timeout">lock_timeout</param>
        /// <returns>int</returns>
        public int get_lock_timeout([Out] uint[] lock_timeout)
        {
            if (ptr_felica_get_lock_timeout == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "get_lock_timeout not found.");
            }

            felica_get_lock_timeout call_felica_get_lock_timeout = (felica_get_lock_timeout)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_get_lock_timeout, typeof(felica_get_lock_timeout));

            // Lock timeout read back into element 0.
            if (call_felica_get_lock_timeout( lock_timeout) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// set_polling_timeout
        /// </summary>
        /// <param name="polling_timeout">polling_timeout</param>
        /// <returns>int</returns>
        public int set_polling_timeout(uint polling_timeout)
        {
            if (ptr_felica_set_polling_timeout == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "set_polling_timeout not found.");
            }

            felica_set_polling_timeout call_felica_set_polling_timeout = (felica_set_polling_timeout)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_set_polling_timeout, typeof(felica_set_polling_timeout));

            // Polling timeout passed by value.
            if (call_felica_set_polling_timeout( polling_timeout) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// get_polling_timeout
        /// </summary>
        /// <param name="polling_timeout">polling_timeout</param>
        /// <returns>int</returns>
        public int get_polling_timeout([Out] uint[] polling_timeout)
        {
            if (ptr_felica_get_polling_timeout == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "get_polling_timeout not found.");
            }

            felica_get_polling_timeout call_felica_get_polling_timeout = (felica_get_polling_timeout)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_get_polling_timeout, typeof(felica_get_polling_timeout));

            // Polling timeout read back into element 0.
            if (call_felica_get_polling_timeout( polling_timeout) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// transaction_lock
        /// </summary>
        /// <returns>int</returns>
        public int transaction_lock()
        {
            if (ptr_felica_transaction_lock == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "transaction_lock not found.");
            }

            felica_transaction_lock call_felica_transaction_lock = (felica_transaction_lock)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_transaction_lock, typeof(felica_transaction_lock));

            // Lock and unlock are independent calls. A caller that takes the lock through here is
            // responsible for the matching transaction_unlock.
            if (call_felica_transaction_lock() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// transaction_unlock
        /// </summary>
        /// <returns>int</returns>
        public int transaction_unlock()
        {
            if (ptr_felica_transaction_unlock == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "transaction_unlock not found.");
            }

            felica_transaction_unlock call_felica_transaction_unlock = (felica_transaction_unlock)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_transaction_unlock, typeof(felica_transaction_unlock));

            // Unlock forwards no arguments.
            if (call_felica_transaction_unlock() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// get_device_information
        /// </summary>
        /// <param name="device_info_type">device_info_type</param>
        /// <param name="device_info_connect">device_info_connect</param>
        /// <returns>int</returns>
        public int get_device_information(byte[] device_info_type, byte[] device_info_connect)
        {
            if (ptr_felica_get_device_information == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "get_device_information not found.");
            }

            felica_get_device_information call_felica_get_device_information  = (felica_get_device_information)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_get_device_information, typeof(felica_get_device_information));

            // Both arrays are passed as they are, with no length check.
            if (call_felica_get_device_information(device_info_type, device_info_connect) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// get_open_process_count
        /// </summary>
        /// <param name="open_process_count">open_process_count</param>
        /// <returns>int</returns>
        public int get_open_process_count([Out] uint[] open_process_count)
        {
            if (ptr_felica_get_open_process_count == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "get_open_process_count not found.");
            }

            felica_get_open_process_count call_felica_get_open_process_count  = (felica_get_open_process_count)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_get_open_process_count, typeof(felica_get_open_process_count));

            // The count lands in element 0.
            if (call_felica_get_open_process_count(open_process_count) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_set_plug_and_play_call_back_parameters
        /// </summary>
        /// <param name="handle">handle</param>
        /// <param name="message_of_rw_find">message_of_rw_find</param>
        /// <param name="message_of_rw_loss">message_of_rw_loss</param>
        /// <param name="port_name">port_name</param>
        /// <param name="reconnect_flag">reconnect_flag</param>
        /// <returns>int</returns>
        public int rw_set_plug_and_play_call_back_parameters(int handle, [In] byte[] message_of_rw_find, [In] byte[] message_of_rw_loss, [In] byte[] port_name, int reconnect_flag)
        {
            if (ptr_felica_rw_set_plug_and_play_call_back_parameters == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_set_plug_and_play_call_back_parameters not found.");
            }

            felica_rw_set_plug_and_play_call_back_parameters call_felica_rw_set_plug_and_play_call_back_parameters = (felica_rw_set_plug_and_play_call_back_parameters)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_set_plug_and_play_call_back_parameters, typeof(felica_rw_set_plug_and_play_call_back_parameters));

            // Here too the handle parameter hides the module handle field.
            if (call_felica_rw_set_plug_and_play_call_back_parameters(handle, message_of_rw_find, message_of_rw_loss, port_name, reconnect_flag) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_start_plug_and_play_watch
        /// </summary>
        /// <returns>int</returns>
        public int rw_start_plug_and_play_watch()
        {
            if (ptr_felica_rw_start_plug_and_play_watch == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_start_plug_and_play_watch not found.");
            }

            felica_rw_start_plug_and_play_watch call_felica_rw_start_plug_and_play_watch = (felica_rw_start_plug_and_play_watch)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_start_plug_and_play_watch, typeof(felica_rw_start_plug_and_play_watch));

            // rw_ watch start, no arguments.
            if (call_felica_rw_start_plug_and_play_watch() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_stop_plug_and_play_watch
        /// </summary>
        /// <returns>int</returns>
        public int rw_stop_plug_and_play_watch()
        {
            if (ptr_felica_rw_stop_plug_and_play_watch == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_stop_plug_and_play_watch not found.");
            }

            felica_rw_stop_plug_and_play_watch call_felica_rw_stop_plug_and_play_watch = (felica_rw_stop_plug_and_play_watch)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_stop_plug_and_play_watch, typeof(felica_rw_stop_plug_and_play_watch));

            // rw_ watch stop, no arguments.
            if (call_felica_rw_stop_plug_and_play_watch() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_set_open_shared_mode
        /// </summary>
        /// <param name="open_shared_mode">open_shared_mode</param>
        /// <returns>int</returns>
        public int rw_set_open_shared_mode(byte open_shared_mode)
        {
            if (ptr_felica_rw_set_open_shared_mode == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_set_open_shared_mode not found.");
            }

            felica_rw_set_open_shared_mode call_felica_rw_set_open_shared_mode = (felica_rw_set_open_shared_mode)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_set_open_shared_mode, typeof(felica_rw_set_open_shared_mode));

            // Mode byte forwarded by value.
            if (call_felica_rw_set_open_shared_mode(open_shared_mode) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_set_lock_timeout
        /// </summary>
        /// <param name="lock_timeout">lock_timeout</param>
        /// <returns>int</returns>
        public int rw_set_lock_timeout(uint lock_timeout)
        {
            if (ptr_felica_rw_set_lock_timeout == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_set_lock_timeout not found.");
            }

            felica_rw_set_lock_timeout call_felica_rw_set_lock_timeout = (felica_rw_set_lock_timeout)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_set_lock_timeout, typeof(felica_rw_set_lock_timeout));

            // rw_ lock timeout by value.
            if (call_felica_rw_set_lock_timeout(lock_timeout) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_get_lock_timeout
        /// </summary>
        /// <param name="lock_timeout">lock_timeout</param>
        /// <returns>int</returns>
        public int rw_get_lock_timeout([Out] uint[] lock_timeout)
        {
            if (ptr_felica_rw_get_lock_timeout == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_get_lock_timeout not found.");
            }

            felica_rw_get_lock_timeout call_felica_rw_get_lock_timeout = (felica_rw_get_lock_timeout)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_get_lock_timeout, typeof(felica_rw_get_lock_timeout));

            // rw_ lock timeout read back into element 0.
            if (call_felica_rw_get_lock_timeout( lock_timeout) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_set_polling_timeout
        /// </summary>
        /// <param name="polling_timeout">polling_timeout</param>
        /// <returns>int</returns>
        public int rw_set_polling_timeout(uint polling_timeout)
        {
            if (ptr_felica_rw_set_polling_timeout == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_set_polling_timeout not found.");
            }

            felica_rw_set_polling_timeout call_felica_rw_set_polling_timeout = (felica_rw_set_polling_timeout)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_set_polling_timeout, typeof(felica_rw_set_polling_timeout));

            // rw_ polling timeout by value.
            if (call_felica_rw_set_polling_timeout( polling_timeout) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_get_polling_timeout
        /// </summary>
        /// <param name="polling_timeout">polling_timeout</param>
        /// <returns>int</returns>
        public int rw_get_polling_timeout([Out] uint[] polling_timeout)
        {
            if (ptr_felica_rw_get_polling_timeout == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_get_polling_timeout not found.");
            }

            felica_rw_get_polling_timeout call_felica_rw_get_polling_timeout = (felica_rw_get_polling_timeout)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_get_polling_timeout, typeof(felica_rw_get_polling_timeout));

            // rw_ polling timeout read back into element 0.
            if (call_felica_rw_get_polling_timeout(polling_timeout) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_transaction_lock
        /// </summary>
        /// <returns>int</returns>
        public int rw_transaction_lock()
        {
            if (ptr_felica_rw_transaction_lock == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_transaction_lock not found.");
            }

            felica_rw_transaction_lock call_felica_rw_transaction_lock = (felica_rw_transaction_lock)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_transaction_lock, typeof(felica_rw_transaction_lock));

            // rw_ lock; callers pair it with rw_transaction_ulock themselves.
            if (call_felica_rw_transaction_lock() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_transaction_ulock
        /// </summary>
        /// <returns>int</returns>
        public int rw_transaction_ulock()
        {
            if (ptr_felica_rw_transaction_ulock == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_transaction_ulock not found.");
            }

            felica_rw_transaction_ulock call_felica_rw_transaction_ulock = (felica_rw_transaction_ulock)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_transaction_ulock, typeof(felica_rw_transaction_ulock));

            // Forwards to the export spelled rw_transaction_ulock.
            if (call_felica_rw_transaction_ulock() == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_get_device_information
        /// </summary>
        /// <param name="device_info_type">device_info_type</param>
        /// <param name="device_info_connect">device_info_connect</param>
        /// <returns>int</returns>
        public int rw_get_device_information(byte[] device_info_type, byte[] device_info_connect)
        {
            if (ptr_felica_rw_get_device_information == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_get_device_information not found.");
            }

            felica_rw_get_device_information call_felica_rw_get_device_information = (felica_rw_get_device_information)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_get_device_information, typeof(felica_rw_get_device_information));

            // Both arrays go through without attributes, pinned as blittable arrays.
            if (call_felica_rw_get_device_information(device_info_type, device_info_connect) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// rw_get_open_process_count
        /// </summary>
        /// <param name="open_process_count">open_process_count</param>
        /// <returns>int</returns>
        public int rw_get_open_process_count([Out] uint[] open_process_count)
        {
            if (ptr_felica_rw_get_open_process_count == IntPtr.Zero)
            {
                throw new FeliCaProxyServiceException(999004, "rw_get_open_process_count not found.");
            }

            felica_rw_get_open_process_count call_felica_rw_get_open_process_count = (felica_rw_get_open_process_count)
                Marshal.GetDelegateForFunctionPointer(ptr_felica_rw_get_open_process_count, typeof(felica_rw_get_open_process_count));

            // Last wrapper; the count arrives in element 0.
            if (call_felica_rw_get_open_process_count(open_process_count) == false)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// singleton
        /// </summary>
        private static FeliCaApi myInstance;

        /// <summary>
        /// GetInstance
        /// </summary>
        /// <returns>FeliCaApi</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static FeliCaApi GetInstance()
        {
            // The Synchronized attribute makes this static method hold a type-wide lock for its
            // whole run, so two threads cannot both build instances at the same moment.
            if (myInstance == null)
            {
                // The constructor fills the error table before any DLL work happens.
                FeliCaApi instance = new FeliCaApi();

                // The && short-circuits, so InitializeLibrary runs only after LoadLibrary has
                // bound the exports; otherwise initialize_library would find a zero pointer.
                if (instance.LoadLibrary() && instance.InitializeLibrary())
                {
                    // Only an instance that both loaded and initialized is cached.
                    myInstance = instance;
                }
                // The new instance is returned whether or not it was cached. After a failure, the
                // next GetInstance call starts over with another new instance.
                return instance;
            }
            // Later calls get the cached instance without repeating load or initialize.
            return myInstance;
        }

        /// <summary>
        /// ReleaseInstance
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static void ReleaseInstance()
        {
            // Does nothing when no instance is cached.
            if (myInstance != null)
            {
                // The order matters: dispose_library has to run while the DLL is still mapped, and
                // FreeLibrary then unloads it and zeroes every pointer.
                myInstance.DisposeLibrary();
                myInstance.FreeLibrary();
                // Clearing the field lets the next GetInstance build and initialize a new
                // instance.
                myInstance = null;
            }
        }


        /// <summary>
        /// Lock
        /// </summary>
        private object thisLock = new object();

        /// <summary>
        /// LoadLibrary
        /// </summary>
        /// <returns>bool</returns>
        public Boolean LoadLibrary()
        {
            // The per-instance lock serializes LoadDll with every other locked method on this
            // instance. Monitor locks are re-entrant, so nested calls from the same thread do not
            // block.
            lock (thisLock)
            {
                if (LoadDll() == false)
                {
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// FreeLibrary
        /// </summary>
        /// <returns>bool</returns>
        public Boolean FreeLibrary()
        {
            // FreeDll runs under the same lock, so a locked wrapper cannot be halfway through a
            // call when the pointers are cleared.
            lock (thisLock)
            {
                if (FreeDll() == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// InitializeLibrary
        /// </summary>
        /// <returns>bool</returns>
        public Boolean InitializeLibrary()
        {
            // ret stays false. The try block returns directly on both outcomes, so the final
            // return is reached only after the catch.
            bool ret = false;
            lock (thisLock)
            {
                try
                {
                    // A 0 means the native initialize reported failure; the error codes are then
                    // captured while the lock is still held.
                    if (initialize_library() == 0)
                    {
                        // GetLastErrorTypes takes thisLock again; the same thread already holds
                        // it, so this does not deadlock.
                        GetLastErrorTypes(felicaError, rwError);
                        return false;
                    }
                    return true;
                }
                catch (FeliCaProxyServiceException)
                {
                    // Reaching here means initialize_library threw 999004 because the export was
                    // missing, and that is turned into a plain false.
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// DisposeLibrary
        /// </summary>
        public void DisposeLibrary()
        {
            lock (thisLock)
            {
                try
                {
                    // The native result is ignored. A missing dispose_library export is swallowed,
                    // so ReleaseInstance can still free the DLL.
                    dispose_library();
                }
                catch (FeliCaProxyServiceException)
                {
                }
            }
        }

        /// <summary>
        /// OpenReaderWriterAuto
        /// </summary>
        /// <returns>bool</returns>
        public Boolean OpenReaderWriterAuto()
        {
            lock (thisLock)
            {
                // On failure, the error codes are fetched through the raw get_last_error_types
                // rather than GetLastErrorTypes. Both fill felicaError and rwError; the raw call
                // only skips the second lock.
                if (open_reader_writer_auto() == 0)
                {
                    // If get_last_error_types is itself missing, this throws 999004 out of the
                    // method instead of returning false.
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// CloseReaderWriter
        /// </summary>
        /// <returns>bool</returns>
        public Boolean CloseReaderWriter()
        {
            lock (thisLock)
            {
                if (close_reader_writer() == 0)
                {
                    // Here the locked GetLastErrorTypes helper records the codes instead of the
                    // raw call.
                    GetLastErrorTypes(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// GetVersionInformation
        /// </summary>
        /// <param name="info">info</param>
        /// <returns>bool</returns>
        public Boolean GetVersionInformation(ref byte[] info)
        {
            lock (thisLock)
            {
                // info is passed by ref, but only the array's contents are written; the caller's
                // array reference is never replaced.
                if (get_version_information(info) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// GetVersionNumber
        /// </summary>
        /// <param name="number">number</param>
        /// <returns>bool</returns>
        public Boolean GetVersionNumber(uint[] number)
        {
            lock (thisLock)
            {
                // Unlike GetVersionInformation, the array is not passed by ref here; element 0 is
                // still filled in place.
                if (get_version_number(number) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// GetCopyrightInformation
        /// </summary>
        /// <param name="info">info</param>
        /// <returns>bool</returns>
        public Boolean GetCopyrightInformation(ref byte[] info)
        {
            lock (thisLock)
            {
                if (get_copyright_information(info) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// GetLastErrorType
        /// </summary>
        /// <param name="error_type">error_type</param>
        /// <returns>bool</returns>
        public Boolean GetLastErrorType(ref int[] error_type)
        {
            lock (thisLock)
            {
                // error_type receives one code. If the query itself fails, the pair of codes goes
                // to the shared arrays instead.
                if (get_last_error_type(error_type) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// GetErrorTypeList
        /// </summary>
        /// <param name="all_felica_error_type">all_felica_error_type</param>
        /// <returns>bool</returns>
        public Boolean GetErrorTypeList(ref structure_all_felica_error_type all_felica_error_type)
        {
            lock (thisLock)
            {
                // The caller's structure is filled in place through the chained ref.
                if (get_error_type_list(ref all_felica_error_type) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// GetErrorTypesList
        /// </summary>
        /// <param name="all_felica_error_type">all_felica_error_type</param>
        /// <param name="all_rw_error_type">all_rw_error_type</param>
        /// <returns>bool</returns>
        public Boolean GetErrorTypesList(ref structure_all_felica_error_type all_felica_error_type, ref structure_all_rw_error_type all_rw_error_type)
        {
            lock (thisLock)
            {
                // Both structures are forwarded by ref and filled in one native call.
                if (get_error_types_list(ref all_felica_error_type, ref all_rw_error_type) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ClearErrorTypeList
        /// </summary>
        /// <returns>bool</returns>
        public Boolean ClearErrorTypeList()
        {
            lock (thisLock)
            {
                // A failed clear leaves the previous codes replaced by the new failure's codes.
                if (clear_error_type_list() == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ClearErrorTypesList
        /// </summary>
        /// <returns>bool</returns>
        public Boolean ClearErrorTypesList()
        {
            lock (thisLock)
            {
                // Two-layer clear, with the same failure bookkeeping.
                if (clear_error_types_list() == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ReaderWriterIsAlive
        /// </summary>
        /// <param name="alive_flag">alive_flag</param>
        /// <returns>bool</returns>
        public Boolean ReaderWriterIsAlive(ref int[] alive_flag)
        {
            lock (thisLock)
            {
                // alive_flag element 0 holds the state after success.
                if (reader_writer_is_alive(alive_flag) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ReconnectReaderWriter
        /// </summary>
        /// <returns>bool</returns>
        public Boolean ReconnectReaderWriter()
        {
            lock (thisLock)
            {
                // Reconnect failure records the codes like the other wrappers.
                if (reconnect_reader_writer() == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// GetDeviceInformation
        /// </summary>
        /// <param name="device_info_type">device_info_type</param>
        /// <param name="device_info_connect">device_info_connect</param>
        /// <returns>bool</returns>
        public Boolean GetDeviceInformation(ref byte[] device_info_type, ref byte[] device_info_connect)
        {
            lock (thisLock)
            {
                // Both arrays are handed to the native call by their current references; ref on
                // these parameters has no effect on what is written.
                if (get_device_information(device_info_type, device_info_connect) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// SetTimeOut
        /// </summary>
        /// <param name="time_out">time_out</param>
        /// <returns>bool</returns>
        public Boolean SetTimeOut(uint time_out)
        {
            lock (thisLock)
            {
                // time_out is forwarded by value.
                if (set_time_out(time_out) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// GetTimeOut
        /// </summary>
        /// <param name="time_out">time_out</param>
        /// <returns>bool</returns>
        public Boolean GetTimeOut(ref uint[] time_out)
        {
            lock (thisLock)
            {
                // The time-out arrives in element 0 of the caller's array.
                if (get_time_out(time_out) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// SetRetryCount
        /// </summary>
        /// <param name="retry_count">retry_count</param>
        /// <returns>bool</returns>
        public Boolean SetRetryCount(uint retry_count)
        {
            lock (thisLock)
            {
                // retry_count is forwarded by value.
                if (set_retry_count(retry_count) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// GetRetryCount
        /// </summary>
        /// <param name="retry_count">retry_count</param>
        /// <returns>bool</returns>
        public Boolean GetRetryCount(ref uint[] retry_count)
        {
            lock (thisLock)
            {
                // The retry count arrives in element 0.
                if (get_retry_count(retry_count) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// SetCheckIDmFlag
        /// </summary>
        /// <param name="check_idm_flag">check_idm_flag</param>
        /// <returns>bool</returns>
        public Boolean SetCheckIDmFlag(int check_idm_flag)
        {
            lock (thisLock)
            {
                // Flag forwarded as an int.
                if (set_check_idm_flag(check_idm_flag) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// PollingAndGetCardInformation
        /// </summary>
        /// <param name="polling">polling</param>
        /// <param name="number_of_cards">number_of_cards</param>
        /// <param name="card_information">card_information</param>
        /// <returns>bool</returns>
        public Boolean PollingAndGetCardInformation(ref structure_polling polling, ref byte[] number_of_cards, ref structure_card_information card_information)
        {
            lock (thisLock)
            {
                // number_of_cards is ref here, but the raw wrapper receives the array itself, so
                // element 0 of the caller's array is what changes.
                if (polling_and_get_card_information(ref polling, number_of_cards, ref card_information) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// PollingAndRequestService
        /// </summary>
        /// <param name="polling">polling</param>
        /// <param name="input_request_service">input_request_service</param>
        /// <param name="card_information">card_information</param>
        /// <param name="output_request_service">output_request_service</param>
        /// <returns>bool</returns>
        public Boolean PollingAndRequestService(ref structure_polling polling, ref input_structure_request_service input_request_service, ref structure_card_information card_information, ref output_structure_request_service output_request_service )
        {
            lock (thisLock)
            {
                // The four structures are passed on in the shared polling, input, card, output
                // order.
                if (polling_and_request_service(ref polling,
                                                               ref input_request_service,
                                                               ref card_information,
                                                               ref output_request_service) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// PollingAndRequestSystemCode
        /// </summary>
        /// <param name="polling">polling</param>
        /// <param name="input_request_system_code">input_request_system_code</param>
        /// <param name="card_information">card_information</param>
        /// <param name="output_request_system_code">output_request_system_code</param>
        /// <returns>bool</returns>
        public Boolean PollingAndRequestSystemCode(ref structure_polling polling, ref input_structure_request_system_code input_request_system_code, ref structure_card_information card_information, ref output_structure_request_system_code output_request_system_code)
        {
            lock (thisLock)
            {
                // Same four-structure flow with the system-code types.
                if (polling_and_request_system_code(ref polling,
                                                              ref input_request_system_code,
                                                              ref card_information,
                                                              ref output_request_system_code) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ReadBlockWithoutEncryption
        /// </summary>
        /// <param name="input_read_block_without_encryption">input_read_block_without_encryption</param>
        /// <param name="output_read_block_without_encryption">output_read_block_without_encryption</param>
        /// <returns>bool</returns>
        public Boolean ReadBlockWithoutEncryption(ref input_structure_read_block_without_encryption input_read_block_without_encryption, ref output_structure_read_block_without_encryption output_read_block_without_encryption)
        {
            lock (thisLock)
            {
                // Plain read without polling settings.
                if (read_block_without_encryption(ref input_read_block_without_encryption, ref output_read_block_without_encryption) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// PollingAndReadBlockWithoutEncryption
        /// </summary>
        /// <param name="polling">polling</param>
        /// <param name="input_read_block_without_encryption">input_read_block_without_encryption</param>
        /// <param name="card_information">card_information</param>
        /// <param name="output_read_block_without_encryption">output_read_block_without_encryption</param>
        /// <returns>bool</returns>
        public Boolean PollingAndReadBlockWithoutEncryption(ref structure_polling polling, ref input_structure_read_block_without_encryption input_read_block_without_encryption, ref structure_card_information card_information, ref output_structure_read_block_without_encryption output_read_block_without_encryption)
        {
            lock (thisLock)
            {
                // Polling read; card_information and the output structure are updated in place.
                if (polling_and_read_block_without_encryption(ref polling,
                                                              ref input_read_block_without_encryption,
                                                              ref card_information,
                                                              ref output_read_block_without_encryption) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// PollingAndReadServiceWithoutEncryption
        /// </summary>
        /// <param name="polling">polling</param>
        /// <param name="input_read_block_without_encryption">input_read_block_without_encryption</param>
        /// <param name="card_information">card_information</param>
        /// <param name="output_read_block_without_encryption">output_read_block_without_encryption</param>
        /// <returns>bool</returns>
        public Boolean PollingAndReadServiceWithoutEncryption(ref structure_polling polling, ref input_structure_read_block_without_encryption input_read_block_without_encryption, ref structure_card_information card_information, ref output_structure_read_block_without_encryption output_read_block_without_encryption)
        {
            lock (thisLock)
            {
                // Service read reusing the read-block structures.
                if (polling_and_read_service_without_encryption(ref polling, 
                                                                ref input_read_block_without_encryption, 
                                                                ref card_information, 
                                                                ref output_read_block_without_encryption) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// WriteBlockWithoutEncryption
        /// </summary>
        /// <param name="input_write_block_without_encryption">input_write_block_without_encryption</param>
        /// <param name="output_write_block_without_encryption">output_write_block_without_encryption</param>
        /// <returns>bool</returns>
        public Boolean WriteBlockWithoutEncryption(ref input_structure_write_block_without_encryption input_write_block_without_encryption, ref output_structure_write_block_without_encryption output_write_block_without_encryption)
        {
            lock (thisLock)
            {
                // Plain write, with the output structure updated in place.
                if (write_block_without_encryption(ref input_write_block_without_encryption, ref output_write_block_without_encryption) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// PollingAndWriteBlockWithoutEncryption
        /// </summary>
        /// <param name="polling">polling</param>
        /// <param name="input_write_block_without_encryption">input_write_block_without_encryption</param>
        /// <param name="card_information">card_information</param>
        /// <param name="output_write_block_without_encryption">output_write_block_without_encryption</param>
        /// <returns>bool</returns>
        public Boolean PollingAndWriteBlockWithoutEncryption(ref structure_polling polling, ref input_structure_write_block_without_encryption input_write_block_without_encryption, ref structure_card_information card_information, ref output_structure_write_block_without_encryption output_write_block_without_encryption)
        {
            lock (thisLock)
            {
                // Polling write in the shared four-argument order.
                if (polling_and_write_block_without_encryption(ref polling,
                                                               ref input_write_block_without_encryption,
                                                               ref card_information,
                                                               ref output_write_block_without_encryption) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// PollingAndWriteServiceWithoutEncryption
        /// </summary>
        /// <param name="polling">polling</param>
        /// <param name="input_write_block_without_encryption">input_write_block_without_encryption</param>
        /// <param name="card_information">card_information</param>
        /// <param name="output_write_block_without_encryption">output_write_block_without_encryption</param>
        /// <returns>bool</returns>
        public Boolean PollingAndWriteServiceWithoutEncryption(ref structure_polling polling, ref input_structure_write_block_without_encryption input_write_block_without_encryption, ref structure_card_information card_information, ref output_structure_write_block_without_encryption output_write_block_without_encryption)
        {
            lock (thisLock)
            {
                // Service write reusing the write-block structures.
                if (polling_and_write_service_without_encryption(ref polling,
                                                                 ref input_write_block_without_encryption,
                                                                 ref card_information,
                                                                 ref output_write_block_without_encryption) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Dumb
        /// </summary>
        /// <param name="input_dumb">input_dumb</param>
        /// <param name="output_dumb">output_dumb</param>
        /// <returns>bool</returns>
        public Boolean Dumb(ref input_structure_dumb input_dumb, ref output_structure_dumb output_dumb)
        {
            lock (thisLock)
            {
                // Structure-based dumb exchange under thisLock.
                if (dumb(ref input_dumb, ref output_dumb) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// RwGetVersionInformation
        /// </summary>
        /// <param name="info">info</param>
        /// <returns>bool</returns>
        public Boolean RwGetVersionInformation(ref byte[] info)
        {
            lock (thisLock)
            {
                // rw_ version text into the caller's array.
                if (rw_get_version_information(info) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// RwGetCopyrightInformation
        /// </summary>
        /// <param name="info">info</param>
        /// <returns>bool</returns>
        public Boolean RwGetCopyrightInformation(ref byte[] info)
        {
            lock (thisLock)
            {
                if (rw_get_copyright_information(info) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// RwGetVersionNumber
        /// </summary>
        /// <param name="number">number</param>
        /// <returns>bool</returns>
        public Boolean RwGetVersionNumber(ref uint[] number)
        {
            lock (thisLock)
            {
                // rw_ version number into element 0.
                if (rw_get_version_number(number) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// RwGetLastCardInformation
        /// </summary>
        /// <param name="card_index">card_index</param>
        /// <param name="card_idm">card_idm</param>
        /// <param name="card_pmm">card_pmm</param>
        /// <returns>bool</returns>
        public Boolean RwGetLastCardInformation(byte card_index, ref byte[] card_idm, ref byte[] card_pmm)
        {
            lock (thisLock)
            {
                // card_idm and card_pmm are the caller's arrays here, unlike RwPolling, which
                // writes into the class's shared buffers.
                if (rw_get_last_card_information(card_index, card_idm, card_pmm) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// RwCommunicateThru
        /// </summary>
        /// <param name="receive_timeout">receive_timeout</param>
        /// <param name="retry_count">retry_count</param>
        /// <param name="card_command_packet_data">card_command_packet_data</param>
        /// <param name="card_command_packet_length">card_command_packet_length</param>
        /// <param name="card_response_packet_data">card_response_packet_data</param>
        /// <param name="card_response_packet_length">card_response_packet_length</param>
        /// <returns>bool</returns>
        public Boolean RwCommunicateThru(uint receive_timeout, uint retry_count, byte[] card_command_packet_data, byte card_command_packet_length, ref byte[] card_response_packet_data, ref byte[] card_response_packet_length)
        {
            lock (thisLock)
            {
                // Response data and length arrive in the caller's arrays; the ref keywords only
                // let the wrapper pass them on.
                if (rw_communicate_thru( receive_timeout,
                                         retry_count,
                                         card_command_packet_data,
                                         card_command_packet_length,
                                         card_response_packet_data,
                                         card_response_packet_length) == 0)
                {
                    get_last_error_types(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// RwPolling
        /// </summary>
        /// <param name="systemCode">systemCode</param>
        /// <param name="timeSlot">timeSlot</param>
        /// <returns>bool</returns>
        public Boolean RwPolling(byte[] systemCode, byte timeSlot)
        {
            lock (thisLock)
            {
                // Results go into the shared fields ucaNumberOfCards, cardIDm and cardPMm. The
                // CardIDm and CardPMm getters hand out these same arrays, so any reference
                // obtained earlier shows the new values after this call.
                if (rw_polling(systemCode, timeSlot, ucaNumberOfCards, cardIDm, cardPMm) == 0)
                {
                    this.GetLastErrorTypes(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// RwRequestService
        /// </summary>
        /// <param name="idm">idm</param>
        /// <param name="number_of_services">number_of_services</param>
        /// <param name="service_code_list">service_code_list</param>
        /// <param name="result_number_of_services">result_number_of_services</param>
        /// <param name="service_key_version_list">service_key_version_list</param>
        /// <returns>bool</returns>
        public Boolean RwRequestService(byte[] idm, byte number_of_services, byte[] service_code_list, ref byte[] result_number_of_services, ref byte[] service_key_version_list)
        {
            // This wrapper runs without taking thisLock. Its failure path still calls
            // GetLastErrorTypes, which does lock.
            if (rw_request_service(idm, number_of_services, service_code_list, result_number_of_services, service_key_version_list) == 0)
            {
                GetLastErrorTypes(felicaError, rwError);
                return false;
            }

            return true;
        }

        /// <summary>
        /// RwRequestResponse
        /// </summary>
        /// <param name="idm">idm</param>
        /// <param name="mode">mode</param>
        /// <returns>bool</returns>
        public Boolean RwRequestResponse(byte[] idm, byte[] mode)
        {
            // Also runs outside thisLock; mode receives the result in place.
            if (rw_request_response(idm, mode) == 0)
            {
                GetLastErrorTypes(felicaError, rwError);
                return false;
            }
            return true;
        }

        /// <summary>
        /// RwReadBlockWithoutEncryption
        /// </summary>
        /// <param name="ucaCardIDm">ucaCardIDm</param>
        /// <param name="ucNumberOfServices">ucNumberOfServices</param>
        /// <param name="ucaServiceCodeList">ucaServiceCodeList</param>
        /// <param name="iNumberOfBlocks">iNumberOfBlocks</param>
        /// <param name="ucaBlockList">ucaBlockList</param>
        /// <param name="ucaStatusFlag1">ucaStatusFlag1</param>
        /// <param name="ucaStatusFlag2">ucaStatusFlag2</param>
        /// <param name="iResultNumberOfBlocks">iResultNumberOfBlocks</param>
        /// <param name="ucaBlockData">ucaBlockData</param>
        /// <returns>bool</returns>
        public Boolean RwReadBlockWithoutEncryption(byte[] ucaCardIDm, byte ucNumberOfServices, byte[] ucaServiceCodeList, int iNumberOfBlocks, byte[] ucaBlockList, byte[] ucaStatusFlag1, byte[] ucaStatusFlag2, ref int iResultNumberOfBlocks, byte[] ucaBlockData)
        {
            // The native call reports the block count in a one-byte array, so one is allocated
            // here and converted to int afterwards.
            byte[] ucaResultNumberOfBlocks = new byte[1];

            lock (thisLock)
            {
                // iNumberOfBlocks is cast to byte, which keeps only its low eight bits: 3 stays 3,
                // while 256 becomes 0 and 300 becomes 44.
                if (rw_read_block_without_encryption(ucaCardIDm, ucNumberOfServices, ucaServiceCodeList, (byte)iNumberOfBlocks, ucaBlockList, ucaStatusFlag1, ucaStatusFlag2, ucaResultNumberOfBlocks, ucaBlockData) == 0)
                {
                    GetLastErrorTypes(felicaError, rwError);
                    return false;
                }

                // A call can succeed natively yet report card-level trouble through the status
                // flags, and any nonzero byte in element 0 of either flag is treated as failure.
                // Both flag arrays must therefore have at least one element.
                if (ucaStatusFlag1[0] != 0 || ucaStatusFlag2[0] != 0)
                {
                    GetLastErrorTypes(felicaError, rwError);
                    return false;
                }

                // iResultNumberOfBlocks is written only on full success; on either failure path it
                // keeps the caller's value. For example, a native result byte of 2 sets it to 2.
                iResultNumberOfBlocks = ucaResultNumberOfBlocks[0];
            }
            return true;
        }

        /// <summary>
        /// RwWriteBlockWithoutEncryption
        /// </summary>
        /// <param name="ucaCardIDm">ucaCardIDm</param>
        /// <param name="ucNumberOfServices">ucNumberOfServices</param>
        /// <param name="ucaServiceCodeList">ucaServiceCodeList</param>
        /// <param name="iNumberOfBlocks">iNumberOfBlocks</param>
        /// <param name="ucaBlockList">ucaBlockList</param>
        /// <param name="ucaBlockData">ucaBlockData</param>
        /// <param name="ucaStatusFlag1">ucaStatusFlag1</param>
        /// <param name="ucaStatusFlag2">ucaStatusFlag2</param>
        /// <returns>bool</returns>
        public Boolean RwWriteBlockWithoutEncryption(byte[] ucaCardIDm, byte ucNumberOfServices, byte[] ucaServiceCodeList, int iNumberOfBlocks, byte[] ucaBlockList, byte[] ucaBlockData, byte[] ucaStatusFlag1, byte[] ucaStatusFlag2)
        {
            lock (thisLock)
            {
                // The block count is narrowed to a byte the same way as in the read wrapper.
                if (rw_write_block_without_encryption(ucaCardIDm, ucNumberOfServices, ucaServiceCodeList, (byte)iNumberOfBlocks, ucaBlockList, ucaBlockData, ucaStatusFlag1, ucaStatusFlag2) == 0)
                {
                    GetLastErrorTypes(felicaError, rwError);
                    return false;
                }

                // Only status flag 1 decides failure here. Status flag 2 is filled by the native
                // call but not tested.
                if (ucaStatusFlag1[0] != 0)
                {
                    GetLastErrorTypes(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// RwGetContainerIssueInformation
        /// </summary>
        /// <param name="ucaCardIDm">ucaCardIDm</param>
        /// <param name="ucaContainerIssueInformation">ucaContainerIssueInformation</param>
        /// <returns>bool</returns>
        public Boolean RwGetContainerIssueInformation(byte[] ucaCardIDm, byte[] ucaContainerIssueInformation)
        {
            lock (thisLock)
            {
                // Issue information is written into the caller's array.
                if (rw_get_container_issue_information(ucaCardIDm, ucaContainerIssueInformation) == 0)
                {
                    GetLastErrorTypes(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// RwPush
        /// </summary>
        /// <param name="ucaCardIDm">ucaCardIDm</param>
        /// <param name="sendDataLength">sendDataLength</param>
        /// <param name="sendData">sendData</param>
        /// <returns>bool</returns>
        public Boolean RwPush(byte[] ucaCardIDm, byte sendDataLength, byte[] sendData)
        {
            lock (thisLock)
            {
                // send_data_length is not checked against sendData.
                if (rw_push(ucaCardIDm, sendDataLength, sendData) == 0)
                {
                    GetLastErrorTypes(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// RwActivate2
        /// </summary>
        /// <param name="ucaCardIDm">ucaCardIDm</param>
        /// <param name="ucaActionFlag">ucaActionFlag</param>
        /// <param name="status">status</param>
        /// <returns>bool</returns>
        public Boolean RwActivate2(byte[] ucaCardIDm, byte[] ucaActionFlag, byte[] status)
        {
            lock (thisLock)
            {
                // status receives the outcome in place.
                if (rw_activate_2(ucaCardIDm, ucaActionFlag, status) == 0)
                {
                    GetLastErrorTypes(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ReaderWriterIsOpen
        /// </summary>
        /// <param name="open_flag">open_flag</param>
        /// <returns>bool</returns>
        public Boolean ReaderWriterIsOpen(int[] open_flag)
        {
            // The query itself runs without a lock; on failure the codes are fetched through the
            // locked helper.
            if (reader_writer_is_open(open_flag) == 0)
            {
                GetLastErrorTypes(felicaError, rwError);
                return false;
            }

            return true;
        }

        /// <summary>
        /// IsRwOpen
        /// </summary>
        /// <returns>bool</returns>
        public bool IsRwOpen()
        {
            // A new int array starts at 0, so if the query fails and writes nothing, the flag
            // still reads 0 and the method reports closed. A missing export still throws 999004.
            int[] openFlag = new int[1];
            ReaderWriterIsOpen(openFlag);
            // Any nonzero value counts as open.
            if (openFlag[0] == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// GetLastErrorTypes
        /// </summary>
        /// <param name="iaFeliCaErr">iaFeliCaErr</param>
        /// <param name="iaRwErr">iaRwErr</param>
        /// <returns>bool</returns>
        public Boolean GetLastErrorTypes(int[] iaFeliCaErr, int[] iaRwErr)
        {
            lock (thisLock)
            {
                // Returns false when even the error query fails; in that case the arrays keep
                // whatever values they held before.
                if (get_last_error_types(iaFeliCaErr, iaRwErr) == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// errTbl
        /// </summary>
        private Hashtable errTbl           = new Hashtable();

        /// <summary>
        /// FeliCaApi
        /// </summary>
        public FeliCaApi()
        {
            // The constructor fills the code-to-message table with Japanese text. Hashtable.Add
            // throws on a duplicate key, so every code added here must be distinct; the two ranges
            // used, 1000 to 1060 and 100 to 173, do not overlap.
            errTbl.Add(1000, "エラーは発生していません");
            errTbl.Add(1001, "未定義のエラーです");
            errTbl.Add(1002, "関数の引数が不正です");
            errTbl.Add(1003, "メモリの確保が出来ません");
            errTbl.Add(1004, "スレッドの生成に失敗しました");
            errTbl.Add(1005, "ライブラリが初期化されていません");
            errTbl.Add(1006, "ライブラリは既に初期化されています");
            errTbl.Add(1007, "不正なファイル名が指定されました");
            errTbl.Add(1008, "ファイルを見つけることが出来ません");
            errTbl.Add(1009, "ファイルをオープンすることが出来ません");
            errTbl.Add(1010, "ファイルがオープンされていません");
            errTbl.Add(1011, "ファイルは既にオープンされています");
            errTbl.Add(1012, "不正なディレクトリ名が指定されました");
            errTbl.Add(1013, "ディレクトリを見つけることが出来ません");
            errTbl.Add(1014, "ディレクトリをオープンすることが出来ません");
            errTbl.Add(1015, "ディレクトリがオープンされていません");
            errTbl.Add(1016, "ディレクトリは既にオープンされています");
            errTbl.Add(1017, "不正なポート名が指定されました");
            errTbl.Add(1018, "ポートを見つけることが出来ません");
            errTbl.Add(1019, "ポートをオープンすることが出来ません");
            errTbl.Add(1020, "ポートがオープンされていません");
            errTbl.Add(1021, "ポートは既にオープンされています");
            errTbl.Add(1022, "タイムアウトの値が不正です");
            errTbl.Add(1023, "ボーレートの値が不正です");
            errTbl.Add(1024, "リトライカウントの値が不正です");
            errTbl.Add(1025, "FeliCa リーダ・ライタコントロールライブラリを見つけることが出来ません");
            errTbl.Add(1026, "FeliCa リーダ・ライタコントロールライブラリのロードに失敗しました");
            errTbl.Add(1027, "リーダ・ライタのオープンに失敗しました");
            errTbl.Add(1028, "リーダ・ライタを自動認識できません");
            errTbl.Add(1029, "リーダ・ライタがオープンされていません");
            errTbl.Add(1030, "リーダ・ライタは既にオープンされています");
            errTbl.Add(1031, "リーダ・ライタとの再接続に失敗しました");
            errTbl.Add(1032, "カードがかざされたときに送信するメッセージの登録に失敗しました");
            errTbl.Add(1033, "カードを見失なったときに送信するメッセージの登録に失敗しました");
            errTbl.Add(1034, "コールバックパラメータが設定されていません");
            errTbl.Add(1035, "コールバックを行うための連続ポーリングが開始されていません");
            errTbl.Add(1036, "ポーリングに失敗しました");
            errTbl.Add(1037, "カードのモードの取得に失敗しました");
            errTbl.Add(1038, "カードのエリア・サービスキーバージョンの取得に失敗しました");
            errTbl.Add(1039, "カードとの相互認証に失敗しました");
            errTbl.Add(1040, "カードからのデータの読み込みに失敗しました");
            errTbl.Add(1041, "カードへのデータの書き込みに失敗しました");
            errTbl.Add(1042, "カードからの鍵のないサービスデータの読み込みに失敗しました");
            errTbl.Add(1043, "カードへの鍵のないサービスデータの書き込みに失敗しました");
            errTbl.Add(1044, "ダムコマンドの発行に失敗しました");
            errTbl.Add(1045, "アクセスキーの生成に失敗しました");
            errTbl.Add(1046, "まだ一度もポーリングが行われていません");
            errTbl.Add(1047, "カードの情報の取得に失敗しました");
            errTbl.Add(1048, "カードのインデックスが不正なためカードの情報を取得できませんでした");
            errTbl.Add(1049, "ポーリングの時に取得したカード IDm と関数引数のカード IDm が一致しなかったため処理を中断しました");
            errTbl.Add(1050, "相互認証が行われていません");
            errTbl.Add(1051, "鍵のないサービスへの読み書きに相互認証が必要なサービスが指定されました");
            errTbl.Add(1052, "ブロックリストを自動生成することが出来ないサービス (Cash Back and Decrement) が指定されました");
            errTbl.Add(1053, "FeliCa アクセスライブラリの API の呼び出しに失敗しました");
            errTbl.Add(1054, "鍵の変更に失敗しました");
            errTbl.Add(1055, "連続ポーリングはすでに起動しています");
            errTbl.Add(1056, "リーダライタが接続されたときに送信するメッセージ登録に失敗しました");
            errTbl.Add(1057, "リーダライタが抜かれたときに送信するメッセージ登録に失敗しました");
            errTbl.Add(1058, "プラグアンドプレイ監視は起動していません");
            errTbl.Add(1059, "プラグアンドプレイ監視はすでに起動しています");
            errTbl.Add(1060, "この OS では実装されていいない API です");
            // Second range, 100 to 173. The texts for 100 to 123 repeat those of 1000 to 1023
            // under the lower numbers.
            errTbl.Add(100, "エラーは発生していません");
            errTbl.Add(101, "未定義のエラーです");
            errTbl.Add(102, "関数の引数が不正です");
            errTbl.Add(103, "メモリの確保が出来ません");
            errTbl.Add(104, "スレッドの生成に失敗しました");
            errTbl.Add(105, "ライブラリが初期化されていません");
            errTbl.Add(106, "ライブラリは既に初期化されています");
            errTbl.Add(107, "不正なファイル名が指定されました");
            errTbl.Add(108, "ファイルを見つけることが出来ません");
            errTbl.Add(109, "ファイルをオープンすることが出来ません");
            errTbl.Add(110, "ファイルがオープンされていません");
            errTbl.Add(111, "ファイルは既にオープンされています");
            errTbl.Add(112, "不正なディレクトリ名が指定されました");
            errTbl.Add(113, "ディレクトリを見つけることが出来ません");
            errTbl.Add(114, "ディレクトリをオープンすることが出来ません");
            errTbl.Add(115, "ディレクトリがオープンされていません");
            errTbl.Add(116, "ディレクトリは既にオープンされています");
            errTbl.Add(117, "不正なポート名が指定されました");
            errTbl.Add(118, "ポートを見つけることが出来ません");
            errTbl.Add(119, "ポートをオープンすることが出来ません");
            errTbl.Add(120, "ポートがオープンされていません");
            errTbl.Add(121, "ポートは既にオープンされています");
            errTbl.Add(122, "タイムアウトの値が不正です");
            errTbl.Add(123, "ボーレートの値が不正です");
            errTbl.Add(124, "プラグインのホームディレクトリが設定されていません");
            errTbl.Add(125, "プラグインのホームディレクトリを見つけることが出来ません");
            errTbl.Add(126, "プラグインの初期化に失敗しました");
            errTbl.Add(127, "プラグインを見つけることが出来ません");
            errTbl.Add(128, "コマンド・プラグインを見つけることが出来ません");
            errTbl.Add(129, "デバイス・プラグインを見つけることが出来ません");
            errTbl.Add(130, "セキュリティ・プラグインを見つけることが出来ません");
            errTbl.Add(131, "テーブルへのアクセスに失敗しました");
            errTbl.Add(132, "コマンドが見つかりません");
            errTbl.Add(133, "スクリプトの実行に失敗しました");
            errTbl.Add(134, "ポートの初期化に失敗しました");
            errTbl.Add(135, "ポートのタイムアウトの設定に失敗しました");
            errTbl.Add(136, "ポートのデバイスコントロールの設定が不正です");
            errTbl.Add(137, "ポートのマスキングに失敗しました");
            errTbl.Add(138, "ポートのパージングに失敗しました");
            errTbl.Add(139, "平文データの取得に失敗しました");
            errTbl.Add(140, "平文データの保存に失敗しました");
            errTbl.Add(141, "暗号文データの取得に失敗しました");
            errTbl.Add(142, "暗号文データの保存に失敗しました");
            errTbl.Add(143, "認証に必要な乱数列がセットされていません");
            errTbl.Add(144, "トランザクション ID がセットされていません");
            errTbl.Add(145, "データを暗号化するために必要なトランザクションキーの取得に失敗しました");
            errTbl.Add(146, "データを暗号化するために必要なトランザクションキーが不正です");
            errTbl.Add(147, "コミュニケーション・パリティーのチェックで不整合が生じました");
            errTbl.Add(148, "リーダ・ライタから NAK を受信しました");
            errTbl.Add(149, "リーダ・ライタからシンタックスエラーと通知されました");
            errTbl.Add(150, "リーダ・ライタから不正なパケットを受信しました");
            errTbl.Add(151, "一回のセッションで通信出来るシーケンスの回数を越えました");
            errTbl.Add(152, "リーダ・ライタからの応答がありません");
            errTbl.Add(153, "リーダ・ライタへのデータの送信に失敗しました");
            errTbl.Add(154, "リーダ・ライタへのデータの送信でタイムアウトしました");
            errTbl.Add(155, "リーダ・ライタからのデータの受信に失敗しました");
            errTbl.Add(156, "リーダ・ライタからのデータの受信でタイムアウトしました");
            errTbl.Add(157, "カードを補足することが出来ませんでした");
            errTbl.Add(158, "カードのインデックスが不正なためカードの情報を取得できませんでした");
            errTbl.Add(159, "カードからエラーのステータスフラグを受信しました");
            errTbl.Add(160, "ダムコマンドに対しての応答がありません");
            errTbl.Add(161, "ユーザーキーの指定方法が正しくありません");
            errTbl.Add(162, "使用期限が切れています");
            errTbl.Add(163, "コールバックパラメータが設定されていません");
            errTbl.Add(164, "リーダライタが接続されたときに送信するメッセージ登録に失敗しました");
            errTbl.Add(165, "リーダライタが抜かれたときに送信するメッセージ登録に失敗しました");
            errTbl.Add(166, "プラグアンドプレイ監視は起動していません");
            errTbl.Add(167, "プラグアンドプレイ監視はすでに起動しています");
            errTbl.Add(168, "プラグアンドプレイ監視ウィンドウクラスの登録に失敗しました");
            errTbl.Add(169, "プラグアンドプレイ監視ウィンドウの作成に失敗しました");
            errTbl.Add(170, "GUID デバイス情報セットへのハンドルが取得できません");
            errTbl.Add(171, "GUID インターフェイスデータが取得できません");
            errTbl.Add(172, "GUID シンボリック名が取得できません");
            // Last entry; 173 and 1060 carry the same text.
            errTbl.Add(173, "この OS では実装されていいない API です");
        }

        /// <summary>
        /// GetLastErrorString
        /// </summary>
        /// <param name="iErrorNo">iErrorNo</param>
        /// <returns>string</returns>
        public string GetLastErrorString(int iErrorNo)
        {
            string sErrorMsg;

            lock (thisLock)
            {
                // Hashtable returns null for an absent key, and casting null to string is allowed,
                // so an unknown code yields null rather than an exception. The int argument is
                // boxed, matching the boxed int keys added in the constructor.
                sErrorMsg = (string)errTbl[iErrorNo];
            }

            return sErrorMsg;
        }

        /// <summary>
        /// GetLastErrorString
        /// </summary>
        /// <returns>string</returns>
        private string GetLastErrorString()
        {
            int[] iaFeliCaErr;
            int[] iaRwErr;
            string sErrorMsg;

            lock (thisLock)
            {
                // Fresh one-element arrays are used instead of felicaError and rwError, so
                // building a message does not disturb the shared codes. Their elements start at 0.
                iaFeliCaErr = new int[1];
                iaRwErr = new int[1];
                // The return value is ignored. If the query fails, both codes stay 0, for which
                // the table has no entry, so the message comes back null.
                GetLastErrorTypes(iaFeliCaErr, iaRwErr);

                try
                {
                    // When the FeliCa-layer code is 1000, the entry whose text says no error has
                    // occurred, that entry's text is returned; any other FeliCa code makes the
                    // method look up the reader/writer code instead. For example, codes 1000 and
                    // 152 give the text for 1000, while codes 1040 and 156 give the text for 156.
                    if (iaFeliCaErr[0] == 1000)
                    {
                        sErrorMsg = GetLastErrorString(iaFeliCaErr[0]);
                    }
                    else
                    {
                        sErrorMsg = GetLastErrorString(iaRwErr[0]);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception raised inside the try becomes the returned message text.
                    sErrorMsg = ex.ToString();
                }
            }

            return sErrorMsg;
        }

        /// <summary>
        /// felicaError
        /// </summary>
        public int[] felicaError = new int[1];

        /// <summary>
        /// rwError
        /// </summary>
        public int[] rwError = new int[1];

        #region システムコード・カードID

        /// <summary>
        /// systemCode
        /// </summary>
        private byte[] systemCode       = new byte[2];

        /// <summary>
        /// SystemCode
        /// </summary>
        public byte[] SystemCode
        {
            get
            {
                byte[] ret = null;
                lock (thisLock)
                {
                    // The getter hands out the internal array itself, not a copy. The lock only
                    // guards reading the field, so a caller writing into the returned array
                    // changes the stored system code directly.
                    ret = systemCode;
                }
                return ret;
            }
            set
            {
                lock (thisLock)
                {
                    // A null value, or one whose length is not exactly 2, is ignored silently;
                    // nothing tells the caller the assignment was dropped.
                    if (value == null || value.Length != systemCode.Length)
                    {
                        return;
                    }
                    // Bytes are copied into the existing array, so references handed out earlier
                    // by the getter see the new code.
                    Array.Copy(value, systemCode, systemCode.Length);
                }
            }
        }

        /// <summary>
        /// cardIDm
        /// </summary>
        private byte[] cardIDm          = new byte[8];

        /// <summary>
        /// CardIDm
        /// </summary>
        public byte[] CardIDm
        {
            get
            {
                byte[] ret = null;
                lock (thisLock)
                {
                    // Same as SystemCode: the live cardIDm array is returned, and it is also the
                    // buffer RwPolling writes into.
                    ret = cardIDm;
                }
                return ret;
            }
            set
            {
                lock (thisLock)
                {
                    // Exactly 8 bytes are required; anything else leaves the stored IDm unchanged.
                    if (value == null || value.Length != cardIDm.Length)
                    {
                        return;
                    }
                    // The copy length is the literal 8, which equals cardIDm.Length once the check
                    // above has passed.
                    Array.Copy(value, cardIDm, 8);
                }
            }
        }

        /// <summary>
        /// cardPMm
        /// </summary>
        private byte[] cardPMm = new byte[8];

        /// <summary>
        /// CardPMm
        /// </summary>
        public byte[] CardPMm
        {
            get
            {
                byte[] ret = null;
                lock (thisLock)
                {
                    // Returns the live cardPMm buffer, which RwPolling and PollingAndSystemCode
                    // both update.
                    ret = cardPMm;
                }
                return ret;
            }
            set
            {
                lock (thisLock)
                {
                    // Exactly 8 bytes are required; other lengths and null are dropped without
                    // notice.
                    if (value == null || value.Length != cardPMm.Length)
                    {
                        return;
                    }
                    // PollingAndSystemCode assigns through this setter, so the 8-byte PMm it
                    // extracts is copied into the same shared buffer that RwPolling writes.
                    Array.Copy(value, cardPMm, 8);
                }
            }
        }

        #endregion

        #region その他の変数

        /// <summary>
        /// ucaNumberOfCards
        /// </summary>
        public byte[] ucaNumberOfCards  = { 1 };

        /// <summary>
        /// statusFlag1
        /// </summary>
        private byte[] statusFlag1      = new byte[1];

        /// <summary>
        /// statusFlag2
        /// </summary>
        private byte[] statusFlag2      = new byte[1];

        #endregion

        /// <summary>
        /// RwDumb
        /// </summary>
        /// <param name="unTimeOut">unTimeOut</param>
        /// <param name="unRetryCount">unRetryCount</param>
        /// <param name="ucaPacketData">ucaPacketData</param>
        /// <param name="ucPacketLength">ucPacketLength</param>
        /// <param name="ucaResponsePacketData">ucaResponsePacketData</param>
        /// <param name="ucaResponsePacketLength">ucaResponsePacketLength</param>
        /// <returns>bool</returns>
        public Boolean RwDumb(ushort unTimeOut, ushort unRetryCount, byte[] ucaPacketData, byte ucPacketLength, ref byte[] ucaResponsePacketData, ref byte[] ucaResponsePacketLength)
        {
            lock (thisLock)
            {
                // unTimeOut and unRetryCount widen implicitly from ushort to uint, so the largest
                // time-out this path can express is 65535.
                if (rw_dumb(unTimeOut, unRetryCount, ucaPacketData, ucPacketLength, ucaResponsePacketData, ucaResponsePacketLength) == 0)
                {
                    // On native failure the codes land in felicaError and rwError before false is
                    // returned.
                    this.GetLastErrorTypes(felicaError, rwError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// PollingAndSystemCode
        /// </summary>
        /// <param name="system_code">system_code</param>
        /// <param name="return_system_code">return_system_code</param>
        /// <returns>bool</returns>
        public Boolean PollingAndSystemCode( byte[] system_code, ref byte[] return_system_code)
        {
            // This method locks on the object itself, not on thisLock. RwDumb then takes thisLock
            // inside, so the method holds both monitors while it talks to the reader.
            lock (this)
            {
                // A 256-byte command buffer, a 512-byte response buffer and a 10-byte length
                // array; only element 0 of the length array is read afterwards.
                byte[] ucaPacketData = new byte[256];
                byte ucPacketLength;
                byte ucPacketIndex = 0;
                // Fixed settings for this exchange: 5000 as the time-out and 0 retries, passed
                // down to rw_dumb unchanged.
                ushort unTimeOut = 5000;
                ushort unRetryCount = 0;
                byte[] ucaResponsePacketData = new byte[512];
                byte[] ucaResponsePacketLength = new byte[10];

                /* making mandatory data */
                ucaPacketData[ucPacketIndex++] = 0x00;
                // system_code must hold at least two bytes; they are placed at positions 1 and 2
                // of the command.
                ucaPacketData[ucPacketIndex++] = system_code[0];
                ucaPacketData[ucPacketIndex++] = system_code[1];
                ucaPacketData[ucPacketIndex++] = 0x01;
                // After this fifth write ucPacketIndex is 5, so the length computed next is 5 + 1
                // = 6.
                ucaPacketData[ucPacketIndex++] = 0x00;

                /* making packet */
                ucPacketLength = (byte)(ucPacketIndex + 1);

                /* communicating packet */
                if (RwDumb(unTimeOut, unRetryCount, ucaPacketData, ucPacketLength, ref ucaResponsePacketData, ref ucaResponsePacketLength) == false)
                {
                    // RwDumb has already recorded the error codes on native failure; they are
                    // fetched once more here.
                    this.GetLastErrorTypes(felicaError, rwError);
                    return false;
                }

                // The response length picks the source of the returned system code. With length 20
                // it comes from bytes 17 and 18 of the response; with length 18 the requested code
                // is echoed back; any other length is a failure. return_system_code must have at
                // least two elements.
                if (ucaResponsePacketLength[0] == 20)
                {
                    /* get system code */
                    return_system_code[0] = ucaResponsePacketData[17];
                    return_system_code[1] = ucaResponsePacketData[18];
                }
                else if (ucaResponsePacketLength[0] == 18)
                {
                    /* get system code */
                    return_system_code[0] = system_code[0];
                    return_system_code[1] = system_code[1];
                }
                else
                {
                    // An unexpected length fails without updating CardIDm or CardPMm.
                    this.GetLastErrorTypes(felicaError, rwError);
                    return false;
                }

                // Temporary 8-byte arrays hold the extracted values so the shared buffers change
                // only through the checked setters.
                byte[] tmp_cardIDm = new byte[8];
                byte[] tmp_cardPMm = new byte[8];

                // Byte 0 of the response is skipped. Bytes 1 to 8 become the IDm and bytes 9 to 16
                // the PMm, which both accepted lengths, 18 and 20, cover.
                Array.Copy(ucaResponsePacketData, 1, tmp_cardIDm, 0, 8);
                Array.Copy(ucaResponsePacketData, 9, tmp_cardPMm, 0, 8);

                // The property setters copy the 8 bytes into the shared buffers under thisLock;
                // the temporary arrays themselves are not kept.
                CardIDm = tmp_cardIDm;
                CardPMm = tmp_cardPMm;
            }
            // true means both the exchange and the length check passed and the IDm, PMm and
            // returned system code are all updated.
            return true;
        }
    }
}
