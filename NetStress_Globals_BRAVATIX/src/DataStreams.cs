using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CalvaTro;
using CalvaTro.Charts;

namespace NetStress_Globals_BRAVATIX
{
    /// <summary>
    /// NetStress's data streams: serves one TCP and one UDP port at the INI's server address and, as client, sends
    /// fixed-size blocks on MAX_DATA_STREAMS TCP and MAX_DATA_STREAMS UDP streams to it. Once a second it adds one
    /// sample (KB/s per stream) to DataGlobals' six holders: client sent and server received, TCP, UDP and Total.
    /// </summary>
    public class DataStreams
    {
        // Pace: a block of BLOCK_SIZE bytes, then PACE_MSECS of sleep, on each stream: at most ~800 KB/s a stream.
        private const int BLOCK_SIZE = 8192;
        private const int PACE_MSECS = 10;
        // A client stream that could not open waits this long before it tries again.
        private const int RETRY_MSECS = 1000;

        // Bytes since the last sample, per stream: client TCP, client UDP, server TCP, server UDP.
        private const int CLIENT_TCP = 0, CLIENT_UDP = 1, SERVER_TCP = 2, SERVER_UDP = 3;
        private long[][] m_aalBytes;
        private readonly ManualResetEvent m_evStop = new ManualResetEvent(false);
        private readonly List<Thread> m_aoThreads = new List<Thread>();
        private readonly List<Socket> m_aoSockets = new List<Socket>();

        /// <summary>
        /// Reads [Server] Address, TcpPort and UdpPort from the INI (a bare name is beside the exe) and starts the
        /// server, the client streams and the sampling.
        /// </summary>
        public void Start(string strIniFile)
        {
            DataGlobals oGlobals = DataGlobals.Instance;    // allocates the holders
            IniFile oIni = new IniFile(strIniFile);
            IPAddress oAddress = IPAddress.Parse(oIni.IniReadValue("Server", "Address"));
            IPEndPoint oTcpServer = new IPEndPoint(oAddress, int.Parse(oIni.IniReadValue("Server", "TcpPort")));
            IPEndPoint oUdpServer = new IPEndPoint(oAddress, int.Parse(oIni.IniReadValue("Server", "UdpPort")));
            int iStreams = DataGlobals.MAX_DATA_STREAMS;
            m_aalBytes = new long[4][];
            for (int k = 0; k < 4; k++)
            {
                m_aalBytes[k] = new long[iStreams];
            }
            m_evStop.Reset();

            StartThread_I(() => ServeTcp_I(oTcpServer));
            StartThread_I(() => ServeUdp_I(oUdpServer));
            for (int i = 0; i < iStreams; i++)
            {
                byte yStream = (byte)i;
                StartThread_I(() => SendStream_I(oTcpServer, ProtocolType.Tcp, yStream));
                StartThread_I(() => SendStream_I(oUdpServer, ProtocolType.Udp, yStream));
            }
            StartThread_I(Sample_I);
        }

        /// <summary>
        /// Ends every stream and the sampling: the sockets are closed, which ends their blocking calls.
        /// </summary>
        public void Stop()
        {
            m_evStop.Set();
            lock (m_aoSockets)
            {
                m_aoSockets.ForEach(s => s.Close());
                m_aoSockets.Clear();
            }
            m_aoThreads.ForEach(t => t.Join(2000));
            m_aoThreads.Clear();
        }

        private bool IsStopping
        {
            get { return m_evStop.WaitOne(0); }
        }

        private void StartThread_I(ThreadStart fnStart)
        {
            Thread thd = new Thread(fnStart) { IsBackground = true, Name = "NetStress" };
            m_aoThreads.Add(thd);
            thd.Start();
        }

        // A new socket that Stop closes; null once stopping.
        private Socket NewSocket_I(ProtocolType eProtocol)
        {
            return Track_I(new Socket(AddressFamily.InterNetwork, eProtocol == ProtocolType.Tcp ? SocketType.Stream : SocketType.Dgram, eProtocol));
        }

        private Socket Track_I(Socket oSocket)
        {
            lock (m_aoSockets)
            {
                if (IsStopping)
                {
                    oSocket.Close();
                    return null;
                }
                m_aoSockets.Add(oSocket);
            }
            return oSocket;
        }

        private void Close_I(Socket oSocket)
        {
            lock (m_aoSockets)
            {
                m_aoSockets.Remove(oSocket);
            }
            oSocket.Close();
        }

        #region Server

        // Accepts the client streams; each begins with its stream index, then counts what it receives.
        private void ServeTcp_I(IPEndPoint oServer)
        {
            try
            {
                Socket oListener = NewSocket_I(ProtocolType.Tcp);
                oListener.Bind(oServer);
                oListener.Listen(DataGlobals.MAX_DATA_STREAMS);
                Socket oAccepted;
                while ((oAccepted = Track_I(oListener.Accept())) != null)
                {
                    Socket oConnection = oAccepted;
                    new Thread(() => ReceiveTcp_I(oConnection)) { IsBackground = true, Name = "NetStress" }.Start();
                }
            }
            catch (Exception)
            {
                // The port could not be served, or Stop closed the listener.
            }
        }

        private void ReceiveTcp_I(Socket oConnection)
        {
            byte[] ayBuffer = new byte[BLOCK_SIZE];
            try
            {
                int iStream = (oConnection.Receive(ayBuffer, 1, SocketFlags.None) == 1) ? ayBuffer[0] : -1;
                int iRead;
                while (iStream >= 0 && iStream < m_aalBytes[SERVER_TCP].Length && (iRead = oConnection.Receive(ayBuffer)) > 0)
                {
                    Interlocked.Add(ref m_aalBytes[SERVER_TCP][iStream], iRead);
                }
            }
            catch (Exception)
            {
            }
            Close_I(oConnection);
        }

        // A datagram of one byte opens a stream and is answered; a block counts for the stream in its first byte.
        private void ServeUdp_I(IPEndPoint oServer)
        {
            byte[] ayBuffer = new byte[BLOCK_SIZE];
            try
            {
                Socket oSocket = NewSocket_I(ProtocolType.Udp);
                oSocket.Bind(oServer);
                while (true)
                {
                    EndPoint oFrom = new IPEndPoint(IPAddress.Any, 0);
                    try
                    {
                        int iRead = oSocket.ReceiveFrom(ayBuffer, ref oFrom);
                        if (iRead == 1)
                        {
                            oSocket.SendTo(ayBuffer, 1, SocketFlags.None, oFrom);
                        }
                        else if (iRead > 1 && ayBuffer[0] < m_aalBytes[SERVER_UDP].Length)
                        {
                            Interlocked.Add(ref m_aalBytes[SERVER_UDP][ayBuffer[0]], iRead);
                        }
                    }
                    catch (SocketException) when (!IsStopping)
                    {
                        // A client's stream went away (ICMP unreachable); the others go on.
                    }
                }
            }
            catch (Exception)
            {
                // The port could not be served, or Stop closed the socket.
            }
        }

        #endregion

        #region Client

        // One client stream: opens (TCP: connects and sends its index; UDP: its index answered by the server), then
        // sends paced blocks until the server goes or Stop; a stream that does not open sends nothing and retries.
        private void SendStream_I(IPEndPoint oServer, ProtocolType eProtocol, byte yStream)
        {
            byte[] ayBlock = new byte[BLOCK_SIZE];
            ayBlock[0] = yStream;
            int iCounter = (eProtocol == ProtocolType.Tcp) ? CLIENT_TCP : CLIENT_UDP;
            while (!IsStopping)
            {
                Socket oSocket = NewSocket_I(eProtocol);
                if (oSocket == null)
                {
                    return;
                }
                try
                {
                    oSocket.Connect(oServer);
                    oSocket.Send(ayBlock, 1, SocketFlags.None);
                    if (eProtocol == ProtocolType.Udp)
                    {
                        oSocket.ReceiveTimeout = RETRY_MSECS;
                        oSocket.Receive(new byte[1]);
                    }
                    while (!m_evStop.WaitOne(PACE_MSECS))
                    {
                        Interlocked.Add(ref m_aalBytes[iCounter][yStream], oSocket.Send(ayBlock));
                    }
                }
                catch (Exception)
                {
                    // Nothing answers at the server address, or the server went: this stream counts nothing.
                }
                Close_I(oSocket);
                m_evStop.WaitOne(RETRY_MSECS);
            }
        }

        #endregion

        // Once a second: the bytes since the last sample, in KB/s, into the six holders (Total = TCP + UDP).
        private void Sample_I()
        {
            Stopwatch oWatch = Stopwatch.StartNew();
            while (!m_evStop.WaitOne(1000))
            {
                float fSecs = (float)oWatch.Elapsed.TotalSeconds;
                oWatch.Restart();
                float[][] aafKBps = new float[4][];
                for (int k = 0; k < 4; k++)
                {
                    aafKBps[k] = new float[m_aalBytes[k].Length];
                    for (int i = 0; i < aafKBps[k].Length; i++)
                    {
                        aafKBps[k][i] = Interlocked.Exchange(ref m_aalBytes[k][i], 0) / 1024f / fSecs;
                    }
                }
                DataGlobals.ClientTCPDataStreamResults.AddSample(aafKBps[CLIENT_TCP]);
                DataGlobals.ClientUDPDataStreamResults.AddSample(aafKBps[CLIENT_UDP]);
                DataGlobals.ClientTotalDataStreamResults.AddSample(Sum_I(aafKBps[CLIENT_TCP], aafKBps[CLIENT_UDP]));
                DataGlobals.ServerTCPDataStreamResults.AddSample(aafKBps[SERVER_TCP]);
                DataGlobals.ServerUDPDataStreamResults.AddSample(aafKBps[SERVER_UDP]);
                DataGlobals.ServerTotalDataStreamResults.AddSample(Sum_I(aafKBps[SERVER_TCP], aafKBps[SERVER_UDP]));
            }
        }

        private static float[] Sum_I(float[] afTcp, float[] afUdp)
        {
            float[] afTotal = new float[afTcp.Length];
            for (int i = 0; i < afTotal.Length; i++)
            {
                afTotal[i] = afTcp[i] + afUdp[i];
            }
            return afTotal;
        }
    }
}
