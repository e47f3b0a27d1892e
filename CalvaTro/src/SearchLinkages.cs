/*
 * Counts how many Windows service entries in the registry bind a given network device, and can
 * launch a helper program. LookupUnboundProtocols turns the device name into a "\Device\..." entry
 * and warns if the process lacks administrator rights. It then zeroes the static counter and hands
 * the Services key to Recursive_GetSubKeys_I. That method walks the subtree depth-first and adds
 * one to Count_FoundLinkages for each Linkage key whose Bind list holds the entry. Because every
 * level writes to that one static field, the total is only meaningful when the counter is reset
 * before each search.
 */
using System;
using System.Security.Principal;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using ComponentFactory.Krypton.Toolkit;

namespace CalvaTro
{
    public class SearchLinkages
    {
        // Member Variables (m_)
        static Int32 m_iCount_FoundLinkages = 0;

        // Properties

        public static Int32 Count_FoundLinkages
        {
            // The setter is public, so any caller can change the running total;
            // LookupUnboundProtocols zeroes it before each search.
            set { m_iCount_FoundLinkages = value; }
            get { return m_iCount_FoundLinkages; }
        }
        // Methods

        static private Int32 Recursive_GetSubKeys_I(RegistryKey SubKey, String strDeviceGuid)
        {
            // This is read before the try block, so a null SubKey throws here and the exception
            // lands in the caller's handler instead. The NDISUIO test below depends only on this
            // path, so every child of one key gets the same verdict.
            String strRegKeyPath = SubKey.Name.ToString();
            bool bIgnoreNdisUio = false;

            try
            {
                // Each child is first checked for being a Linkage key and then descended into,
                // which gives a depth-first walk of the whole subtree.
                foreach (String strSubKeyName in SubKey.GetSubKeyNames())
                {
                    switch (strRegKeyPath.ToUpper())
                    {
                        // Linkage children directly under the NDISUIO service key are not counted,
                        // though the walk still descends below that key.
                        case "HKEY_LOCAL_MACHINE\\SYSTEM\\CURRENTCONTROLSET\\SERVICES\\NDISUIO":
                            {
                                    bIgnoreNdisUio = true;
                                    break;
                            }
                        default:
                            {
                                bIgnoreNdisUio = false;
                                break;
                            }
                    }

                    // The name match ignores case, so a child named "LINKAGE" also qualifies.
                    if (false == bIgnoreNdisUio && strSubKeyName.Equals("Linkage", StringComparison.OrdinalIgnoreCase))
                    {
                        // This opens the key read-only. An exception thrown by the open
                        // falls to the outer handler, which ends the loop over this key's
                        // remaining children.
                        RegistryKey OurNewRegKey = SubKey.OpenSubKey("Linkage", false);
                        if (null != OurNewRegKey)
                        {
                            try
                            {
                                // Of this key's values, only the one named Bind (in any case) is
                                // examined.
                                foreach (String strChild in OurNewRegKey.GetValueNames())
                                {
                                    if (strChild.Equals("Bind", StringComparison.OrdinalIgnoreCase))
                                    {
                                        try
                                        {
                                            // Bind must come back as String[], i.e. a multi-string
                                            // value; any other type makes the cast throw, and the
                                            // handler just below logs it and moves on to the next
                                            // value name.
                                            String[] strValueDataArray = (String[])OurNewRegKey.GetValue(strChild);

                                            int i = 0;
                                            int iFoundAtIndex = -1;

                                            // Example: Bind {"\Device\{X}", "\Device\{Y}"}
                                            // searched for "\device\{y}" matches at index 1
                                            // because case is ignored. The index is only used to
                                            // tell found from not found.
                                            foreach (String strArrayValue in strValueDataArray)
                                            {
                                                if (strArrayValue.Equals(strDeviceGuid, StringComparison.OrdinalIgnoreCase))
                                                {
                                                    iFoundAtIndex = i;
                                                    break;
                                                }
                                                ++i;
                                            }

                                            if (-1 == iFoundAtIndex)
                                            {
                                                // This break leaves the loop over value names, not
                                                // just the array scan, so nothing more in this
                                                // Linkage key is examined.
                                                break;
                                            }
                                            // At most one is added per Linkage key, however many
                                            // times the entry appears in its Bind list, because
                                            // the scan stops at the first match.
                                            Count_FoundLinkages = Count_FoundLinkages + 1;
                                        }
                                        catch (Exception exception)
                                        {
                                            DataGlobals.DbgView_PrintFileAndLineNumber();
                                            DataGlobals.DbgView_Exception(exception.Message.ToString());
                                        }
                                    }
                                }
                            }
                            catch (InvalidCastException exception)
                            {
                                DataGlobals.DbgView_PrintFileAndLineNumber();
                                DataGlobals.DbgView_Exception(exception.Message.ToString());
                                // The continue also skips the recursion below for this child, so a
                                // Linkage key whose values fail to read is not descended into.
                                continue;
                            }
                            catch (System.Security.SecurityException exception)
                            {
                                DataGlobals.DbgView_PrintFileAndLineNumber();
                                DataGlobals.DbgView_Exception(exception.Message.ToString());
                                continue;
                            }
                            catch (Exception exception)
                            {
                                DataGlobals.DbgView_PrintFileAndLineNumber();
                                DataGlobals.DbgView_Exception(exception.Message.ToString());
                                continue;
                            }
                        }
                    }
                    // This runs for every child, Linkage keys included, so the walk covers the
                    // whole tree under the starting key. A child that OpenSubKey returns as null
                    // makes the inner call throw at its first line, and that exception is logged
                    // here.
                    try
                    {
                        RegistryKey SubKey2 = SubKey.OpenSubKey(strSubKeyName, false);
                        // The return value is discarded because results accumulate in the static
                        // counter.
                        Recursive_GetSubKeys_I(SubKey2, strDeviceGuid);
                    }
                    catch (InvalidCastException exception)
                    {
                        DataGlobals.DbgView_PrintFileAndLineNumber();
                        DataGlobals.DbgView_Exception(exception.Message.ToString());
                    }
                    catch (System.Security.SecurityException exception)
                    {
                        DataGlobals.DbgView_PrintFileAndLineNumber();
                        DataGlobals.DbgView_Exception(exception.Message.ToString());
                    }
                    catch (Exception exception)
                    {
                        DataGlobals.DbgView_PrintFileAndLineNumber();
                        DataGlobals.DbgView_Exception(exception.Message.ToString());
                    }
                }
            }
            catch (InvalidCastException exception)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber();
                DataGlobals.DbgView_Exception(exception.Message.ToString());
            }
            catch (System.Security.SecurityException exception)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber();
                DataGlobals.DbgView_Exception(exception.Message.ToString());
            }
            catch (Exception exception)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber();
                DataGlobals.DbgView_Exception(exception.Message.ToString());
            }
            // This is the shared running total for the whole search, not only the matches found
            // under this key.
            return Count_FoundLinkages;
        }

        /// <summary>
        /// Returns the number of Linkage keys under the Services key whose Bind list names the
        /// device; 0 means none was found.
        /// </summary>
        static public Int32 LookupUnboundProtocols(String strDeviceGuid)
        {
            String strBravatixEntry = "";

            // Input that already contains "DEVICE" in any case is used unchanged. For example,
            // "{X}" becomes "\Device\{X}", while "\device\{X}" is kept as given.
            if (false == strDeviceGuid.ToUpper().Contains("DEVICE"))
            {
                strBravatixEntry = "\\Device\\" + strDeviceGuid;  // adding these 8 ascii chars increases length by 16 bytes for 106 chars, so 122 chars result
            }
            else
            {
                strBravatixEntry = strDeviceGuid;
            }

            WindowsIdentity userIdentity = WindowsIdentity.GetCurrent();
            WindowsPrincipal userPrincipal = new WindowsPrincipal(userIdentity);
            bool bWasVisible;

            // Without administrator rights the user only gets a warning; the registry search still
            // runs afterwards.
            if (false == userPrincipal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                bWasVisible = false;
                // The splash form is hidden so that the message box is not covered by it, and it
                // is shown and refreshed again only if it was visible before.
                if (null != DataGlobals.CurrentSplashForm)
                {
                    bWasVisible = ((Form)DataGlobals.CurrentSplashForm).Visible;
                }
                if (bWasVisible)
                {
                    ((Form)DataGlobals.CurrentSplashForm).Visible = false;
                }
                KryptonMessageBox.Show("The application is not currently running with Administrative rights.", "ATTENTION", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (bWasVisible)
                {
                    ((Form)DataGlobals.CurrentSplashForm).Visible = true;
                    ((Form)DataGlobals.CurrentSplashForm).Refresh();
                }
            }
            
            RegistryKey LocalMachineRegKey = Registry.LocalMachine;
            // The key is opened read-only, and the result replaces the root key in the same
            // variable.
            LocalMachineRegKey = LocalMachineRegKey.OpenSubKey("SYSTEM\\CurrentControlSet\\Services", false);   // want to open as READ ONLY
            // This must be zeroed first because the recursion only ever adds to the static
            // counter; otherwise a second lookup would include the first one's total.
            Count_FoundLinkages = 0;
            Count_FoundLinkages = Recursive_GetSubKeys_I(LocalMachineRegKey, strBravatixEntry);
            return Count_FoundLinkages;
        }

        static public void UnbindNetworkComponentsFromBRAVATIXDevices()
        {
            ProcessStartInfo oProcessInfoExe = null;
            // The folder of the running executable becomes the helper's working directory.
            String strWorkingDirectory = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);

            oProcessInfoExe = new ProcessStartInfo();
            oProcessInfoExe.FileName = "LordaRio.exe";
            oProcessInfoExe.WorkingDirectory = strWorkingDirectory;
            oProcessInfoExe.CreateNoWindow = true;
            // The argument string starts with a space, so the command line has " none" after the
            // program name.
            oProcessInfoExe.Arguments = " none";
            oProcessInfoExe.WindowStyle = ProcessWindowStyle.Hidden;
            oProcessInfoExe.UseShellExecute = false;

            try
            {
                Process.Start(oProcessInfoExe);
                // Process.Start returns once the process is launched; the fixed 2-second sleep
                // gives the helper time to run, but its exit and result are never checked.
                System.Threading.Thread.Sleep(2000);
            }
            catch (Exception exception)
            {
                // A launch failure is logged, and then Trace.Assert(false) reports an assertion
                // failure through the trace listeners.
                DataGlobals.DbgView_PrintFileAndLineNumber();
                DataGlobals.DbgView_Exception(exception.Message.ToString());
                // Intent: This should never happen unless 1) the manual method for binding the adapter is hosed or 2) LordaRio.App.ini is FUBAR.
                System.Diagnostics.Trace.Assert(false);
            }
        }
        // Constructors
        public SearchLinkages() { }          // contructor
    } // EOF class SearchLinkages
} // CalvaTro
