using System;
using System.Reflection;

namespace CalvaTro
{
    /// <summary>
    /// Identifies the running assembly; ModuleName tags the log lines that DebugLogger writes.
    /// </summary>
    public sealed class ThisAssembly
    {
        private static readonly ThisAssembly s_oInstance = new ThisAssembly();

        private ThisAssembly()
        {
        }

        public static ThisAssembly Instance
        {
            get { return s_oInstance; }
        }

        public static string ModuleName
        {
            get { return Assembly.GetExecutingAssembly().GetName().Name; }
        }
    }
}
