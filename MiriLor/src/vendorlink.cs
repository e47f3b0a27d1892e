/*
 * Provides two networking helpers: TxSyncClient, which sends one fixed-size bravatix_op_common
 * request over TCP and reads back a response header and optional payload, and AdapterMgr, which
 * lists local adapters with their MAC text and one IPv4 address. A TxSyncClient opens its socket
 * in the constructor and closes it at the end of its first exchange, so each request needs a new
 * instance. All instances share one lock and one magic value: the magic_rand of each response is
 * stored and stamped on the next request from any instance. AdapterMgr offers a listing built on
 * NetworkInterface and another built on the native adapter list plus the registry.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Timers;
using System.Net.NetworkInformation;
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Timers;
using System.Linq;
using ComponentFactory.Krypton.Toolkit;
using System;
using System.Windows.Forms;
using System.Net;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using System.Collections;
using System.Net.NetworkInformation;
using System.Linq;
using Microsoft.Win32;

using CalvaTro;
using PelmeTec;
using raltatec;
using ControlsBRAVATIX;
using System.Runtime.InteropServices;

using NetFwTypeLib;

namespace MiriLor
{
    /// <summary>
    /// Holds one TCP socket for a single request/response exchange; after the first SendReceive the
    /// socket is gone and later calls on the same instance return false.
    /// </summary>
    public class TxSyncClient
    {
        /// <summary>
        /// Default port, replaced by the constructor argument; only 7559 and 7562 get a socket in
        /// CreateOurSocket_I.
        /// </summary>
        private int m_iTcpPort = 7559;
        private const int SEGMENT_SIZE = 4096;

        /// <summary>
        /// Timeouts in milliseconds: the send uses SendTimeoutMSec, the response-header receive
        /// uses ReceiveTimeoutMSec and the payload receive uses ReceiveTimeoutMSec_Data.
        /// </summary>
        private int s_iSendTimeoutMSec = 10000;
        private int s_iReceiveTimeoutMSec = 15000;
        private int s_iReceiveTimeoutMSec_Data = 15000;

        /// <summary>
        /// Static, so the magic value from the last response received by any instance is what every
        /// instance sends next; it is 0 before the first response.
        /// </summary>
        private static int s_iLastMagicRand = 0;
        /// <summary>
        /// Static lock object: SendReceive holds it for a whole exchange, so exchanges from all
        /// instances run one at a time.
        /// </summary>
        private static object syncRoot = new Object();

        public int LastMagicRand
        {
            get { return s_iLastMagicRand; }
            set { s_iLastMagicRand = value; }
        }

        /// <summary>
        /// Null in demo mode, for ports other than 7559 and 7562, when socket creation fails, and
        /// after the first exchange.
        /// </summary>
        private Socket m_soTcp = null;
        private string m_strIpRemoteServer;

        /// <summary>
        /// Holds the marshalled request bytes; SendReceive_I replaces it on every call with the
        /// bytes of the struct being sent.
        /// </summary>
        public Byte[] TxBuffer
        {
            get { return this.s_axxTxBuffer; }
            set { this.s_axxTxBuffer = value; }
        }
        private Byte[] s_axxTxBuffer;

        /// <summary>
        /// Overwritten on every exchange with the marshalled size of bravatix_op_common, so only the
        /// request struct's bytes are sent.
        /// </summary>
        public volatile int m_iSegmentSize = SEGMENT_SIZE;
        /// <summary>
        /// Filled by socklib.CreateClientSocket through its ref argument when the socket is
        /// created.
        /// </summary>
        public SocketError LastSocketError;

        public int SendTimeoutMSec
        {
            get
            {
                return this.s_iSendTimeoutMSec;
            }
            set
            {
                this.s_iSendTimeoutMSec = value;
            }
        }
        public int ReceiveTimeoutMSec
        {
            get
            {
                return this.s_iReceiveTimeoutMSec;
            }
            set
            {
                this.s_iReceiveTimeoutMSec = value;
            }
        }
        public int ReceiveTimeoutMSec_Data
        {
            get
            {
                return this.s_iReceiveTimeoutMSec_Data;
            }
            set
            {
                this.s_iReceiveTimeoutMSec_Data = value;
            }
        }

        /// <summary>
        /// Header of the most recent response with every field already in host byte order; it keeps
        /// its default values until a response header is decoded.
        /// </summary>
        public bravatix_msg_response LastResponse;

        //*****************************************************
        //*** TxSyncClient ...
        //SEE: http://msdn.microsoft.com/en-us/library/system.net.sockets.socket.aspx
        //*****************************************************
        public TxSyncClient(string strRemoteIpAddress, int iTcpPort)
        {
            this.m_iTcpPort = iTcpPort;
            this.m_strIpRemoteServer = strRemoteIpAddress;

            LastResponse = new bravatix_msg_response();
            LastResponse = default(bravatix_msg_response);

            //SYNC: We NEED this to receive request status responses ...
            if (OpenwrtGlobals.RunInDemoMode == true)
            {
                // In demo mode no socket is opened, and SendReceive returns false without touching
                // the network.
                return;
            }

            // The result is not checked; any failure leaves m_soTcp null, which makes
            // SendReceive_I return false.
            CreateOurSocket_I();
        }


        private bool CreateOurSocket_I()
        {
            // Only ports 7559 and 7562 get a socket; any other port falls through to return false
            // with m_soTcp still null.
            switch (this.m_iTcpPort)
            {
                //*** DINTFSTATUS data collection ...
                case 7559:
                case 7562:
                    this.m_soTcp = null;
                    this.TxBuffer = new byte[SEGMENT_SIZE];
                    try
                    {
                        this.m_soTcp = socklib.CreateClientSocket(this.m_strIpRemoteServer, m_iTcpPort, ref this.LastSocketError);
                        // A null socket shows an error box but the method still returns true; the
                        // failure surfaces only when SendReceive_I finds m_soTcp null.
                        if (this.m_soTcp == null)
                        {
                            string strMsg = "*** ERROR[141]\nFailed to create client socket.\n";
                            ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show(strMsg, "Network Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    catch (System.Exception exc)
                    {
                        // Exceptions from socket creation are reported only through this false
                        // return.
                        return false;
                    }
                    return true;
            }
            return false;
        }


        //*****************************************************
        //*** SendReceive ...
        //Send this message and wait for the receive response ...
        //*****************************************************
        public bool SendReceive(bravatix_op_common msg, Byte[] ReceiveBuffer,
                            int iMaxSize, ref int iNBytesSent, ref int iNBytesReceived)
        {
            // Demo mode returns false before taking the lock, the same result as a missing socket.
            if (OpenwrtGlobals.RunInDemoMode == true)
            {
                return false;
            }

            bool bRetCode = false;
            // The lock spans the send, both receives and the socket close, so the magic value read
            // for this request and the one stored from its response cannot interleave with another
            // instance's exchange.
            lock (syncRoot)
            {
                bRetCode = false;
                bRetCode = SendReceive_I(msg, ReceiveBuffer, iMaxSize, ref iNBytesSent, ref iNBytesReceived);
            } //lock

            return bRetCode;
        } //SendReceive

        //*******************************
        //*** PRIVATE Overloaded version 
        //*******************************
        private bool SendReceive_I(bravatix_op_common msg, Byte[] ReceiveBuffer,
                            int iMaxSize, ref int iNBytesSent, ref int iNBytesReceived)
        {
            // Without a socket the method returns false and leaves the byte counts as the caller
            // passed them.
            if (this.m_soTcp == null)
            {
                return false;
            }

            // Request fields go out in network byte order; magic_rand carries the value saved from
            // the previous response, so the first exchange of the process sends 0.
            msg.magic_rand = socklib.htonl(this.LastMagicRand);
            msg.version = (ushort)socklib.htons(1000);

            this.m_iSegmentSize = Marshal.SizeOf(typeof(bravatix_op_common));
            this.TxBuffer = socklib.StructureToByteArray(msg);

            bool bSendRetCode = false;
            bSendRetCode = socklib.SmartTcpSend(this.m_soTcp, this.TxBuffer,
                                    this.m_iSegmentSize, this.SendTimeoutMSec, ref iNBytesSent);

            // A failed send is not final: if the remote host answers a 100 ms ping the method
            // still waits for a response, and only a failed ping returns false.
            if (bSendRetCode == false)
            {
                //*** TEST - try to PING remote IP address ...
                if (Pinger.PingTest(this.m_strIpRemoteServer, 100) == false)
                    return false;
            }

            bool bReceiveRetCode = false;
            // The first receive reads the response header into the caller's buffer.
            bReceiveRetCode = socklib.SmartTcpReceive(this.m_soTcp, ReceiveBuffer,
                                        this.ReceiveTimeoutMSec, ref iNBytesReceived);

            // When the header receive fails or yields no bytes, decoding is skipped but the socket
            // is still closed and the method returns true, so callers must also check
            // iNBytesReceived.
            if ((bReceiveRetCode == true) && (iNBytesReceived > 0))
            {
                //*** Decode the response here and save it ...
                bravatix_msg_response msg_response;
                msg_response = new bravatix_msg_response();
                msg_response = default(bravatix_msg_response);

                socklib.ByteArrayToStructure(ReceiveBuffer, ref msg_response);
                // Each multi-byte header field is converted from network to host order before it
                // is stored or compared; the 16-bit fields pass through ntohs as short and are
                // cast back to ushort.
                msg_response.type = (ushort)socklib.ntohs((short)msg_response.type);
                msg_response.length = (ushort)socklib.ntohs((short)msg_response.length);
                msg_response.status = (int)socklib.ntohl(msg_response.status);
                msg_response.data_length = (int)socklib.ntohl(msg_response.data_length);
                msg_response.resp_type = (ushort)socklib.ntohs((short)msg_response.resp_type);
                msg_response.resp_counter = (int)socklib.ntohl(msg_response.resp_counter);
                msg_response.magic_rand = (int)socklib.ntohl(msg_response.magic_rand);

                //*** Save ... 
                this.LastResponse.type = msg_response.type;
                this.LastResponse.length = msg_response.length;
                this.LastResponse.status = msg_response.status;
                this.LastResponse.data_length = msg_response.data_length;
                this.LastResponse.resp_type = msg_response.resp_type;
                this.LastResponse.resp_counter = msg_response.resp_counter;
                // The magic value saved just below in the static property is what the next request
                // from this or any other instance echoes back.
                this.LastResponse.magic_rand = msg_response.magic_rand;

                //*** IMPORTANT ***
                this.LastMagicRand = (int)msg_response.magic_rand;

                // From here iNBytesReceived counts payload bytes only; it ends at 0 when the
                // response has no payload or the payload is rejected as too large.
                iNBytesReceived = 0;
                if (msg_response.data_length > 0)
                {
                    // Strict comparison: with iMaxSize 4096 a data_length of 4095 is read, while
                    // 4096 goes to the error branch.
                    if (msg_response.data_length < iMaxSize)
                    {
                        // The payload is received into the same ReceiveBuffer that held the
                        // header; the decoded header remains available in LastResponse.
                        bReceiveRetCode = socklib.SmartTcpReceive(this.m_soTcp, ReceiveBuffer,
                                                    this.ReceiveTimeoutMSec_Data, ref iNBytesReceived);

                        // A failed or short payload read only shows a message; the method still
                        // returns true with the partial count in iNBytesReceived.
                        if (bReceiveRetCode == false ||
                                iNBytesReceived < msg_response.data_length)
                        {
                            string strMsg = string.Format("*** ERROR: SmartTcpReceive: Expected {0} bytes, only {1} were received...",
                                            msg_response.data_length, iNBytesReceived);
                            ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show(strMsg, "Network Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        // An oversized payload is not read at all; only the message is shown
                        // before the socket is closed.
                        string strMsg = string.Format("*** ERROR: TcpReceive: Data length ({0}) exceeds buffer size ({1}).",
                                                msg_response.data_length, iMaxSize);
                        ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show(strMsg, "Network Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            //*** CRITICAL: SINGLE-TRANSACTION ONLY ***
            //We CANNOT afford to have any ambiguity in the protocol...
            //The application layer MUST always wait for a command/response...

            m_soTcp.Close();
            // Nulling the socket after closing it makes every later SendReceive on this instance
            // return false, enforcing one exchange per instance.
            m_soTcp = null;

            // True means the exchange was attempted after a successful send or a reachable ping,
            // not that a response or payload arrived.
            return true;
        }//SendReceive_I
    }

    /// <summary>
    /// Plain holder for one adapter as reported by AdapterMgr: name, colon-separated MAC text, one
    /// IPv4 address as a string, and description.
    /// </summary>
    public class AdapterInfo
    {
        private string m_strFriendlyName;
        private string m_strPhysicalAddress;
        private string m_strIPAddress;
        private string m_strDescription;//v8.080


        public string FriendlyName
        {
            get { return this.m_strFriendlyName; }
            set { this.m_strFriendlyName = value; }
        }
        public string PhysicalAddress
        {
            get { return this.m_strPhysicalAddress; }
            set { this.m_strPhysicalAddress = value; }
        }
        public string IPAddress
        {
            get { return this.m_strIPAddress; }
            set { this.m_strIPAddress = value; }
        }
        public string Description
        {
            get { return this.m_strDescription; }
            set { this.m_strDescription = value; }
        }//v8.080
    }

    /// <summary>
    /// Enumerates local network adapters into a caller-supplied ArrayList of AdapterInfo; entries
    /// are appended, so the returned count includes anything already in the list.
    /// </summary>
    public class AdapterMgr
    {
        /// <summary>
        /// Native adapter enumeration used by GetListOfLocalAdapters_Version1; it writes the buffer
        /// size it needs back into pOutBufLen.
        /// </summary>
        [DllImport("Iphlpapi.dll")]
        public static extern uint GetAdaptersAddresses(uint Family, uint flags,
                                                    IntPtr Reserved, IntPtr PAdaptersAddresses, ref uint pOutBufLen);

        /// <summary>
        /// Declared as a class so Marshal.PtrToStructure can fill one reused instance from each
        /// native record; fields are read in their declared order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public class IP_Adapter_Addresses
        {
            public uint Length;
            public uint IfIndex;
            public IntPtr Next;
            public IntPtr AdapterName;
            public IntPtr FirstUnicastAddress;
            public IntPtr FirstAnycastAddress;
            public IntPtr FirstBroadcastAddress;
            public IntPtr FirstDnsServerAddress;
            public IntPtr DnsSuffix;
            public IntPtr Description;
            public IntPtr FriendlyName;
            /// <summary>
            /// Fixed 8-byte array; only its first six bytes are formatted and PhysicalAddressLength
            /// is not consulted.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] PhysicalAddress;
            public uint PhysicalAddressLength;
            public uint flags;
            public uint Mtu;
            public uint IfType;
            public uint OperStatus;
            public uint Ipv6IfIndex;
            public uint ZoneIndices;
            public IntPtr FirstPrefix;
        }

        #region *** v7.980 ***
        //Start ...
        //***************************************************************
        //*** GetListOfLocalAdapters_Version2 ...
        //***
        //*** RETURN: The number of usable (eth, wifi) adapters that were found...
        //***************************************************************
        public int GetListOfLocalAdapters_Version2(ArrayList aoListOfAdapters)
        {
            IPInterfaceProperties IPinterfaceProperties = null;
            IPv4InterfaceProperties IPv4Properties = null;
            // With no network available nothing is added and the existing count is returned.
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                NetworkInterface[] anicArr = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface nic in anicArr)
                {
                    try
                    {
                        IPinterfaceProperties = nic.GetIPProperties();
                        IPv4Properties = IPinterfaceProperties.GetIPv4Properties();
                        // Interfaces without IPv4 properties, or whose property lookup throws, are
                        // skipped.
                        if (IPv4Properties == null)
                            continue;
                    }
                    catch (Exception exc)
                    {
                        continue;
                    }

                    //*** Filter out the interfaces that we want ...
                    NetworkInterfaceType type = nic.NetworkInterfaceType;
                    // Only Ethernet and 802.11 wireless interfaces are listed; loopback, tunnel
                    // and other types are passed over.
                    if (type == NetworkInterfaceType.Ethernet ||
                        type == NetworkInterfaceType.Wireless80211)
                    {
                        PhysicalAddress PhysAddr  = nic.GetPhysicalAddress();
                        byte[] PhysAddrBytes = PhysAddr.GetAddressBytes();

                        //*** Make a string representation directly...
                        string strPhysAddr = string.Empty;
                        // Formats the first six bytes as uppercase hex pairs joined by colons, so
                        // bytes 00 1A 2B 3C 4D 5E become "00:1A:2B:3C:4D:5E".
                        for (int iLoop = 0; iLoop < 6; iLoop++)
                        {
                            strPhysAddr += string.Format("{0:X2}", PhysAddrBytes[iLoop]);
                            if ( iLoop < 5 )
                                strPhysAddr += ":";
                        }

                        AdapterInfo ainfo = new AdapterInfo();
                        ainfo.FriendlyName = nic.Name.ToString();
                        // Placeholder kept when the adapter has no IPv4 unicast address.
                        ainfo.IPAddress = "0.0.0.0";

                        if (IPinterfaceProperties.UnicastAddresses.Count > 0)
                        {
                            UnicastIPAddressInformationCollection UnicastIPAddressInformationCollection =
                                IPinterfaceProperties.UnicastAddresses;

                            // Only the first IPv4 unicast address is kept; IPv6 entries are passed
                            // over and later IPv4 entries are ignored.
                            foreach (IPAddressInformation UnicastIPAddressInformation in UnicastIPAddressInformationCollection)
                            {
                                IPAddress Addr = IPAddress.Parse(UnicastIPAddressInformation.Address.ToString());
                                if (Addr.AddressFamily == AddressFamily.InterNetwork)
                                {
                                    ainfo.IPAddress = UnicastIPAddressInformation.Address.ToString();
                                    break;
                                }
                            }
                        }
                        ainfo.PhysicalAddress = strPhysAddr.ToString();
                        ainfo.Description = nic.Description.ToString();//v8.080
                        aoListOfAdapters.Add(ainfo);
                    }
                }
            }

            return aoListOfAdapters.Count;
        }

        //***************************************************************
        //*** GetListOfLocalAdapters_Version1 ...
        //***
        //*** RETURN: The number of usable (eth, wifi) adapters that were found...
        //***************************************************************
        public int GetListOfLocalAdapters_Version1(ArrayList aoListOfAdapters)
        {
            // The first call uses a 100-byte buffer; a result of 111 triggers one retry with a
            // buffer of the size the first call wrote into size.
            uint size = 100;
            IntPtr ptr = Marshal.AllocHGlobal(100);
            uint ret = GetAdaptersAddresses(0, 0, IntPtr.Zero, ptr, ref size);
            if (ret == 111)
            {
                Marshal.FreeHGlobal(ptr);
                ptr = Marshal.AllocHGlobal((int)size);
                ret = GetAdaptersAddresses(0, 0, IntPtr.Zero, ptr, ref size);
            }
            IP_Adapter_Addresses a = new IP_Adapter_Addresses();

            IntPtr next = ptr;
            // Walks the native linked list through each record's Next pointer until it is zero.
            while (next != IntPtr.Zero)
            {
                Marshal.PtrToStructure(next, a);

                string AdapterName     = Marshal.PtrToStringAnsi(a.AdapterName);
                string FriendlyName    = Marshal.PtrToStringAuto(a.FriendlyName);
                string Description     = Marshal.PtrToStringAuto(a.Description);

                //*** Make a string representation directly...
                string strPhysAddr = string.Empty;
                for (int iLoop = 0; iLoop < 6; iLoop++)
                {
                    strPhysAddr += string.Format("{0:X2}", a.PhysicalAddress[iLoop]);
                    if (iLoop < 5)
                        strPhysAddr += ":";
                }

                RegistryKey RootKey = Registry.LocalMachine;
                // Each adapter's settings are looked up under the TCP/IP interfaces key by its
                // AdapterName; adapters with no matching subkey are skipped.
                RegistryKey interfaceKey = RootKey.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\Tcpip\Parameters\Interfaces");
                RegistryKey subKey = interfaceKey.OpenSubKey(AdapterName);
                if (subKey != null)
                {
                    AdapterInfo ainfo = new AdapterInfo();

                    //*** Try to get DHCP IP address first ...
                    string strDhcpIPAddress = (string)subKey.GetValue("DhcpIPAddress");
                    // A DHCP-assigned address is preferred; the static IPAddress value is read
                    // only when DhcpIPAddress is absent.
                    if (strDhcpIPAddress != null)
                    {
                        string strDhcpIP = (string)subKey.GetValue("DhcpIPAddress", subKey);

                        ainfo.FriendlyName = FriendlyName.ToString();
                        ainfo.IPAddress = strDhcpIP.ToString();
                        ainfo.PhysicalAddress = strPhysAddr.ToString();
                        ainfo.Description = Description.ToString();
                        aoListOfAdapters.Add(ainfo);
                    }
                    else
                    { //*** else try to get static IP address ###
                        // Static addresses are stored as a string array; only its first entry is
                        // used and an empty array adds no adapter.
                        string[] astrIPAddress = (string[])subKey.GetValue("IPAddress");
                        if (astrIPAddress != null)
                        {
                            string[] strIPs = (string[])subKey.GetValue("IPAddress", subKey);
                            if (strIPs != null)
                            {
                                //*** Use whatever is in the 0th address position ###
                                if (strIPs.Length > 0)
                                {
                                    ainfo.FriendlyName = FriendlyName.ToString();
                                    ainfo.IPAddress = strIPs[0].ToString();
                                    ainfo.PhysicalAddress = strPhysAddr.ToString();
                                    ainfo.Description = Description.ToString();
                                    aoListOfAdapters.Add(ainfo);
                                }
                            }
                        }
                    }
                }
                // The same IP_Adapter_Addresses instance is overwritten on the next pass, so only
                // strings copied out of it are kept.
                next = a.Next;
            }//while(next != IntPtr.Zero)...
            return aoListOfAdapters.Count;
        }

        /// <summary>
        /// Returns true when the first IPv4 address of any Ethernet or Wi-Fi adapter, as listed by
        /// GetListOfLocalAdapters_Version2, equals the given string.
        /// </summary>
        public static bool IsFoundAdapterWithMatchingIpAddress(string strIpAddrToMatch)
        {

            ArrayList LocalAdapters = new ArrayList();

            LocalAdapters.Clear();
            AdapterMgr AdapterConfiguration = new AdapterMgr();
            AdapterConfiguration.GetListOfLocalAdapters_Version2(LocalAdapters);
            foreach(AdapterInfo LocalAdapter in LocalAdapters)
            {
                if(LocalAdapter.IPAddress == strIpAddrToMatch)
                {
                    return true;
                }
            }
            return false;
        } //IsFoundAdapterWithMatchingIpAddress
        //End...

        #endregion
    }
}
