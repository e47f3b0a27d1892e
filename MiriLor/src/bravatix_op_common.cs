using System;
using System.Runtime.InteropServices;

namespace MiriLor
{
    /// <summary>
    /// Request header sent to the AP daemon, fields in network byte order; packed, so no padding goes on the
    /// wire.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct bravatix_op_common
    {
        public int magic_rand;
        public ushort version;
    }
}
