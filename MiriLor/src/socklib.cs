using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace raltatec
{
    /// <summary>
    /// Socket helpers: address check, client socket, byte order, struct marshalling and TCP send/receive
    /// bounded by a timeout.
    /// </summary>
    public static class socklib
    {
        private const int CONNECT_TIMEOUT_MSEC = 5000;

        /// <summary>
        /// True for a dotted IPv4 address of four numbers 0-255 ("10.0.0.1"); IPAddress.TryParse alone also
        /// takes "10" or "10.1".
        /// </summary>
        public static bool IsValidIPAddress(string strIpAddress)
        {
            IPAddress oAddr;
            return (strIpAddress != null) && (strIpAddress.Split('.').Length == 4) &&
                IPAddress.TryParse(strIpAddress, out oAddr) && (oAddr.AddressFamily == AddressFamily.InterNetwork);
        }

        /// <summary>
        /// Connects a TCP socket to strIpAddress:iPort; null (and the reason in soError) when the address is
        /// invalid or the connect fails or takes longer than CONNECT_TIMEOUT_MSEC.
        /// </summary>
        public static Socket CreateClientSocket(string strIpAddress, int iPort, ref SocketError soError)
        {
            if (!IsValidIPAddress(strIpAddress))
            {
                soError = SocketError.AddressNotAvailable;
                return null;
            }
            Socket soTcp = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                IAsyncResult ar = soTcp.BeginConnect(IPAddress.Parse(strIpAddress), iPort, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(CONNECT_TIMEOUT_MSEC))
                {
                    soError = SocketError.TimedOut;
                    soTcp.Close();
                    return null;
                }
                soTcp.EndConnect(ar);
                soTcp.NoDelay = true;
                soError = SocketError.Success;
                return soTcp;
            }
            catch (SocketException exc)
            {
                soError = exc.SocketErrorCode;
            }
            catch (ObjectDisposedException)
            {
                soError = SocketError.NotConnected;
            }
            soTcp.Close();
            return null;
        }

        #region Byte order
        public static int htonl(int iHost)
        {
            return IPAddress.HostToNetworkOrder(iHost);
        }

        public static short htons(short sHost)
        {
            return IPAddress.HostToNetworkOrder(sHost);
        }

        public static int ntohl(int iNet)
        {
            return IPAddress.NetworkToHostOrder(iNet);
        }

        public static short ntohs(short sNet)
        {
            return IPAddress.NetworkToHostOrder(sNet);
        }
        #endregion

        #region Struct marshalling
        /// <summary>
        /// The struct's bytes in its marshalled layout (Marshal.SizeOf bytes).
        /// </summary>
        public static byte[] StructureToByteArray<T>(T oStruct) where T : struct
        {
            int iSize = Marshal.SizeOf(typeof(T));
            byte[] axBytes = new byte[iSize];
            IntPtr ptr = Marshal.AllocHGlobal(iSize);
            try
            {
                Marshal.StructureToPtr(oStruct, ptr, false);
                Marshal.Copy(ptr, axBytes, 0, iSize);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            return axBytes;
        }

        /// <summary>
        /// Fills oStruct from the first Marshal.SizeOf bytes of axBytes; a shorter array leaves it unchanged.
        /// </summary>
        public static void ByteArrayToStructure<T>(byte[] axBytes, ref T oStruct) where T : struct
        {
            int iSize = Marshal.SizeOf(typeof(T));
            if (axBytes.Length < iSize)
            {
                return;
            }
            GCHandle hBytes = GCHandle.Alloc(axBytes, GCHandleType.Pinned);
            try
            {
                oStruct = (T)Marshal.PtrToStructure(hBytes.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                hBytes.Free();
            }
        }
        #endregion

        #region TCP send / receive
        /// <summary>
        /// Sends the first iLength bytes, looping over partial sends, within iTimeoutMSec in all; true when all
        /// went. iSent says how many did.
        /// </summary>
        public static bool SmartTcpSend(Socket soTcp, byte[] axBuffer, int iLength, int iTimeoutMSec, ref int iSent)
        {
            iSent = 0;
            DateTime dtEnd = DateTime.Now.AddMilliseconds(iTimeoutMSec);
            try
            {
                while (iSent < iLength)
                {
                    int iLeftMSec = (int)(dtEnd - DateTime.Now).TotalMilliseconds;
                    if ((iLeftMSec <= 0) || !soTcp.Poll(iLeftMSec * 1000, SelectMode.SelectWrite))
                    {
                        return false;
                    }
                    iSent += soTcp.Send(axBuffer, iSent, iLength - iSent, SocketFlags.None);
                }
            }
            catch (SocketException)
            {
                return false;
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Waits up to iTimeoutMSec for data, then reads what has arrived (at most the buffer's length) into
        /// axBuffer from offset 0; true when at least one byte came. False on timeout, error or a closed peer.
        /// </summary>
        public static bool SmartTcpReceive(Socket soTcp, byte[] axBuffer, int iTimeoutMSec, ref int iReceived)
        {
            iReceived = 0;
            try
            {
                if (!soTcp.Poll(iTimeoutMSec * 1000, SelectMode.SelectRead))
                {
                    return false;
                }
                iReceived = soTcp.Receive(axBuffer, 0, axBuffer.Length, SocketFlags.None);
            }
            catch (SocketException)
            {
                return false;
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
            return iReceived > 0;
        }
        #endregion
    }
}
