/*
 * Owns a zero-filled unmanaged block sized for count elements of a marshaled type, for passing
 * pointers into native structures. `CopyByte` and `GetByte` clamp to the block size, and `Dispose`
 * frees the block once and resets the pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace FeliCaProxyService.Utils
{
    class IntPtrMemory : IDisposable
    {
        private IntPtr ptr;
        private int size;

        public IntPtr Ptr
        {
            get { return ptr; }
        }

        public IntPtrMemory(Type type, int count)
        {
            // The count is raised to at least one, so UInt16 with count 3 gives 6 bytes and count
            // 0 still gives 2.
            size = Marshal.SizeOf(type) * Math.Max(count, 1);
            ptr = Marshal.AllocHGlobal(size);
            Marshal.Copy(new byte[size], 0, ptr, size);
        }

        public void CopyByte(byte[] data)
        {
            // Data longer than the block is truncated; shorter data leaves the rest of the block
            // unchanged.
            Marshal.Copy(data, 0, ptr, Math.Min(data.Length, size));
        }

        public byte[] GetByte(int count)
        {
            byte[] data = new byte[count];
            // Asking for more bytes than the block holds returns an array whose extra tail stays
            // zero.
            Marshal.Copy(ptr, data, 0, Math.Min(count, size));
            return data;
        }

        public void Dispose()
        {
            if (ptr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptr);
                ptr = IntPtr.Zero;
            }
        }
    }
}
