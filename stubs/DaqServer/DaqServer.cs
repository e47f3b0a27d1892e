// Stand-in for DaqServer, the server that takes the data the diagnostic access point sends. No access point is
// here, so the one instance receives nothing.
namespace MiriLor
{
    public class DaqServer
    {
        private static DaqServer s_oInstance = null;
        private static readonly object s_oLock = new object();

        public static DaqServer Instance
        {
            get
            {
                lock (s_oLock)
                {
                    if (s_oInstance == null)
                    {
                        s_oInstance = new DaqServer();
                    }
                    return s_oInstance;
                }
            }
        }

        private DaqServer()
        {
        }
    }
}
