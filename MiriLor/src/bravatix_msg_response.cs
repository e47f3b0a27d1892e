using System;
using System.Runtime.InteropServices;

namespace MiriLor
{
    /// <summary>
    /// Response header from the AP daemon, fields in network byte order on the wire; data_length payload bytes
    /// follow it. Packed, so no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct bravatix_msg_response
    {
        public ushort type;
        public ushort length;
        public int status;
        public int data_length;
        public ushort resp_type;
        public int resp_counter;
        public int magic_rand;
    }
}
