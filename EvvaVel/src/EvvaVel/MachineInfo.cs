/*
 * Reads identifying details of the local Windows machine. It uses WMI's win32_logicaldisk for a
 * volume serial number and free space, WMI classes for the MAC of the first IP-enabled adapter and
 * the first processor's ID, and the native GetAdaptersAddresses list for a named adapter's MAC.
 * All of these readers are static and share no state, so they can be called in any order without
 * creating a MachineInfo. The constructors and Dispose only manage the designer container.
 * GetFreeSpace is the one reader that catches errors, and it reports them through InternalErrorMB,
 * which ends the process; the others let WMI or interop exceptions reach the caller.
 */
using System;
using System.ComponentModel;
using System.Management;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;
using CalvaTro;
using ComponentFactory.Krypton.Toolkit;

namespace EvvaVel
{
	/// <summary>
	/// Summary description for MachineInfo.
	/// </summary>
	/// 
	public class MachineInfo : System.ComponentModel.Component
	{
		private System.ComponentModel.IContainer components;
		#region Get Volume serial number

		/// <summary>
		/// Managed mirror of one native adapter record, laid out sequentially so
		/// Marshal.PtrToStructure can copy a node out of the native buffer. Field order and sizes
		/// must follow the native layout, or every later field reads the wrong bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		public class IP_Adapter_Addresses
		{
			public uint Length;
			public uint IfIndex;

			/// <summary>
			/// Pointer to the next adapter record, or IntPtr.Zero after the last one;
			/// GetMacAddress2 follows it to walk the list.
			/// </summary>
			public IntPtr Next;
			public IntPtr AdapterName;
			public IntPtr FirstUnicastAddress;
			public IntPtr FirstAnycastAddress;
			public IntPtr FirstMulticastAddress;
			public IntPtr FirstDnsServerAddress;
			public IntPtr DnsSuffix;
			public IntPtr Description;
			public IntPtr FriendlyName;
			/// <summary>
			/// Fixed 8-byte inline array; GetMacAddress2 formats only its first six bytes.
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

        /// <summary>
        /// pOutBufLen is passed by ref so the native call can write a length back into the caller's
        /// variable.
        /// </summary>
        [DllImport("Iphlpapi.dll", EntryPoint = "GetAdaptersAddresses")]
        public static extern uint GetAdaptersAddresses(uint Family, uint flags, IntPtr Reserved, IntPtr PAdaptersAddresses, ref uint pOutBufLen);

		#endregion

		public MachineInfo()
		{
            // Required for Windows.Forms Class Composition Designer support
            InitializeComponent();
        }

        /// <summary>
        /// Adding the component to the container ties its disposal to the container's.
        /// </summary>
        public MachineInfo(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();
        }

		#region Get Volume serial number
        public static string GetVolumeSerial(string strDriveLetter)
        {
            // Null or empty falls back to drive C. A letter such as "D" builds the WMI path
            // win32_logicaldisk.deviceid="D:". There is no exception handling here, so a WMI
            // failure for a missing drive reaches the caller.
            if (strDriveLetter == "" || strDriveLetter == null) strDriveLetter = "C";
            ManagementObject mo = new ManagementObject("win32_logicaldisk.deviceid=\"" + strDriveLetter + ":\"");
            // Get loads the instance's properties before the indexer reads VolumeSerialNumber.
            mo.Get();
            string strSerNum = mo["VolumeSerialNumber"].ToString();
            return strSerNum;
        }

        public static ulong GetFreeSpace(string strDriveLetter)
        {
            try
            {
                if (strDriveLetter == "" || strDriveLetter == null) strDriveLetter = "C";

                ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"" + strDriveLetter + ":\"");
                disk.Get();
                ulong ulFreeSpace = Convert.ToUInt64(disk["FreeSpace"]);
                return ulFreeSpace;
            }
            catch (Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                // InternalErrorMB ends the process with exit code 1 once the user closes the box.
                InternalErrorMB("Error retrieving available disk space on drive " + strDriveLetter + ":");
                return 0;
            }
        }

        public static string GetMACAddress()
        {
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = mc.GetInstances();

            String MacAddress = String.Empty;
            foreach (ManagementObject mo in moc)
            {
                // After a MAC is taken, later adapters are still enumerated and disposed but no
                // longer read.
                if (MacAddress == String.Empty)  // only return MAC Address from first card 
                {
                    if ((bool)mo["IPEnabled"] == true) MacAddress = mo["MacAddress"].ToString();
                }
                mo.Dispose();
            }

            // Colons are stripped, so 00:1A:2B:3C:4D:5E comes back as 001A2B3C4D5E. With no
            // IP-enabled adapter the result is an empty string.
            MacAddress = MacAddress.Replace(":", "");

            return MacAddress;
        }

        public static string GetCPUId()
        {
            string cpuInfo = string.Empty;
            ManagementClass mc = new ManagementClass("Win32_Processor");
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                // Only the first processor instance's ProcessorId is kept.
                if (cpuInfo == String.Empty)
                {
                    cpuInfo = mo.Properties["ProcessorId"].Value.ToString();
                }
            }
            return cpuInfo;
        }

        public static void InternalErrorMB(string strErrMsg)
        {
            string strFinalMessage = "*** ERROR: " + strErrMsg;

            KryptonMessageBox.Show(strFinalMessage, "Internal Error", 
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Exit code 1 terminates the whole process, so callers never regain control.
            Environment.Exit(1);
        }

        /// <summary>
        /// Returns the MAC of the adapter whose AdapterName equals strWhichAdapter ignoring case,
        /// or "Unknown" when no record matches.
        /// </summary>
        public static string GetMacAddress2(string strWhichAdapter)
        {
            IntPtr buffer = new IntPtr();
            uint buflen = 100;
            buffer = Marshal.AllocHGlobal(100);
            // First attempt uses a 100-byte buffer with family and flags both 0; the return code
            // decides whether to retry.
            uint ret = GetAdaptersAddresses(0, 0, IntPtr.Zero, buffer, ref buflen);

            // On a return of 111 the small buffer is freed and replaced by one of the size written
            // back into buflen, and the call is repeated.
            if (ret == 111)
            {
                Marshal.FreeHGlobal(buffer);
                buffer = Marshal.AllocHGlobal((int)buflen);
                ret = GetAdaptersAddresses(0, 0, IntPtr.Zero, buffer, ref buflen);
            }

            // A single managed object is reused: each PtrToStructure overwrites it with the
            // current node.
            IP_Adapter_Addresses pAddresses = new IP_Adapter_Addresses();
            IntPtr pCurrAddresses = buffer;
            while (pCurrAddresses != IntPtr.Zero)
            {
                Marshal.PtrToStructure(pCurrAddresses, pAddresses);

                string s = Marshal.PtrToStringAnsi(pAddresses.AdapterName);
                string s2 = Marshal.PtrToStringAuto(pAddresses.FriendlyName);

                string strMac = string.Empty;

                if (s.ToUpper().Equals(strWhichAdapter.ToUpper(), System.StringComparison.OrdinalIgnoreCase))
                {
                    // spit out the MAC
                    for (int i = 0; i < 6; i++)
                    {
                        // Each byte becomes two uppercase hex digits with colons between them,
                        // e.g. bytes 0, 26, 43 give "00:1A:2B".
                        strMac += string.Format("{0:X2}", pAddresses.PhysicalAddress[i]);
                        if (i < 5) strMac += ":";
                    }
                    // The buffer is released before either return, because the MAC string is
                    // already built from the managed copy.
                    Marshal.FreeHGlobal(buffer);
                    return strMac;
                }

                pCurrAddresses = pAddresses.Next;
            }

            Marshal.FreeHGlobal(buffer);
            return "Unknown";
        }

        /// <summary>
        /// Matches Process.ProcessName ignoring case; that name carries no .exe extension, so pass
        /// a name like "notepad". Returns true at the first match.
        /// </summary>
        public static bool IsProcessRunning(string name)
        {
            //create the process array
            Process[] arrayProcesses = System.Diagnostics.Process.GetProcesses();
            //iterate through each process in the process array
            foreach (Process proc in arrayProcesses)
            {
                //see if the current running process equals the process we want to check for
                if (proc.ProcessName.Equals(name, System.StringComparison.OrdinalIgnoreCase))
                    return true; //the process was found
            }

            return false; //the process was NOT found
        }

		#endregion
        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is created in InitializeComponent and is released only on managed
            // disposal.
            if( disposing && (components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }


        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();    
        }
        #endregion
    }
}
