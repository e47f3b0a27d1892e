using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using CalvaTro;
using OtherForms;
using MyEncryption;
using System.Security.Principal;

namespace EvvaVel
{
    public partial class RegistrationCode : System.ComponentModel.Component
    {
        /// <summary>
        /// Result of the last adapter lookup in PerformSecurityCheck. It is static and is assigned
        /// only for apps that have a case in the lookup switch, so Unknown and the test apps keep
        /// whatever an earlier call left, which is false at start.
        /// </summary>
        private static bool s_bFoundMacAddr = false;
        public static bool FoundMacAddr
        {
            get { return s_bFoundMacAddr; }
            set { s_bFoundMacAddr = value; }
        }

        /// <summary>
        /// Filled by reference by the IfxW32N55 EnumInfo_GetMacAddr* lookups. It becomes the MAC
        /// address that is authorized and passed to the registration dialogs, and it stays empty
        /// until a lookup writes it.
        /// </summary>
        private static string s_strMacAddr__PossibleDevice = "";
        public static string MacAddr__PossibleDevice
        {
            get { return s_strMacAddr__PossibleDevice; }
            set { s_strMacAddr__PossibleDevice = value; }
        }

        /// <summary>
        /// Set only after a successful authorization whose MAC address maps to a service name
        /// through IfxW32N55.GetServiceNameFromMacAddress; otherwise it stays empty.
        /// </summary>
        private static string s_strActiveServiceName = "";
        public static string ActiveServiceName
        {
            get { return s_strActiveServiceName; }
            set { s_strActiveServiceName = value; }
        }

        /// <summary>
        /// Filled only on a successful check for the apps on the IfxEagleEngine path: AirHORN,
        /// AirHornDbx, WifiCopper, WifiEagle, IMMITest, PacCapTransmitter, VeraLink and
        /// AirHORNCtrlDriver. The Sleuth apps leave it empty.
        /// </summary>
        private static string s_strActiveDeviceName = "";
        public static string ActiveDeviceName
        {
            get { return s_strActiveDeviceName; }
            set { s_strActiveDeviceName = value; }
        }

        /// <summary>
        /// Copied from Authorizor.TheMacAddressThatWorked once the service name lookup for that
        /// address has succeeded.
        /// </summary>
        private static string s_strActiveMACAddress = "";
        public static string ActiveMACAddress
        {
            get { return s_strActiveMACAddress; }
            set { s_strActiveMACAddress = value; }
        }
        /// <summary>
        /// Snapshot of MyEncryption.Authorizor.Value taken after the authorization step. It stays
        /// None until PerformSecurityCheck reaches that step, and later changes to Authorizor.Value
        /// do not show up here.
        /// </summary>
        private static AuthorizationResult m_Authorizor_Value_MainApplication = AuthorizationResult.None;
        public static AuthorizationResult Authorizor_Value_MainApplication
        {
            get { return m_Authorizor_Value_MainApplication; }
            set { m_Authorizor_Value_MainApplication = value; }
        }

        /// <summary>
        /// MAC addresses of the enumerated adapters, used as the serial numbers that a registration
        /// code is checked against. The list is created on the first CheckForRegistrationCode call
        /// and is never cleared, so each later call appends the adapters it finds again.
        /// </summary>
        private static System.Collections.ArrayList s_astrListOfSerialNumbers = null;
        private static System.Collections.ArrayList s_aaxxListOfMacAddresses = null;

        public RegistrationCode()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Registering with the container lets the container dispose this component, and through
        /// the designer Dispose its components, together with the container's other members.
        /// </summary>
        public RegistrationCode(System.ComponentModel.IContainer container)
        {
            container.Add(this);

            this.InitializeComponent();
        }

        //---------------------------
        public static string ComputeCustomerRegistrationCode(string strProductID, string strSerialNumber)
        {
            //--------------------------------------------------------------
            {
                Authorizor authorizorInstance = Authorizor.Instance;

                // ProductName is static on Authorizor, so this assignment also changes the product
                // name seen by any other code that reads it afterwards.
                Authorizor.ProductName = Authorizor.GetProductNameFromID(strProductID);

                // A product name shorter than three characters is treated as an unrecognized
                // product ID. The fixed all-X code is returned before any encryption is done.
                if (Authorizor.ProductName.Length < 3)
                {
                    return "XXXX-XXXX-XXXX-XXXX-XXXX";
                }
            }

            //--------------------------------------------------------------

            CRijndael myEncryptor = new CRijndael(Encryptor.PassPhrase, Encryptor.SaltValue);

            // The serial number passes through CRijndael.RemoveExtraneousCharacters before
            // encryption, so the code depends only on the characters that helper keeps.
            strSerialNumber = myEncryptor.RemoveExtraneousCharacters(strSerialNumber);

            string plainText = strSerialNumber;

            // Encryption uses the shared Encryptor.PassPhrase and Encryptor.SaltValue given to the
            // constructor. The result is turned into hex text and passed through the same
            // stripping helper again before grouping.
            string strEncrypted_serialnumber = myEncryptor.EncryptString(plainText);
            string strEncrypted_serialnumber_hex = myEncryptor.AsciiToHexadecimal(strEncrypted_serialnumber);

            strEncrypted_serialnumber_hex = myEncryptor.RemoveExtraneousCharacters(strEncrypted_serialnumber_hex);

            int iCount = 0;
            int iLoop = 0;
            int iIndex = 0;
            string strNewHexString = null;


            // Grouping works on a copy, and strEncrypted_serialnumber_hex keeps the ungrouped
            // length that the count below uses.
            strNewHexString = strEncrypted_serialnumber_hex;

            // A string of n characters gets n / 4 - 1 hyphens, one after each full group of four
            // except the last. For 40 characters, iCount is 10 and nine hyphens are inserted,
            // giving 49 characters. When n is not a multiple of four, the leftover characters stay
            // attached to the final group: 42 characters end in a group of six.
            iCount = (strEncrypted_serialnumber_hex.Length / 4);
            iIndex = 4;

            for (iLoop = 1; iLoop < iCount; iLoop++)
            {
                strNewHexString = strNewHexString.Insert(iIndex, "-");
                // Each insert shifts the rest of the text right by one, so the next insert point
                // is five characters further on (four characters plus the hyphen just added): 4,
                // 9, 14, 19 and so on.
                iIndex = iIndex + 5;
            }

            // Both branches keep 24 characters, which is five groups of four joined by four
            // hyphens. IDs 0 to 15 keep the last 24 characters, and IDs 16, 17, 18 and any other
            // ID keep the first 24. In the 49-character example, the last 24 characters start at
            // index 25, just after the hyphen at index 24, so both branches start on a group
            // boundary when the hex length is a multiple of four.
            switch (strProductID)
            {
                case "1":
                case "2":
                case "3":
                case "4":
                case "5":
                case "6":
                case "7":
                case "8":
                case "9":
                case "10":
                case "11":
                case "12":
                case "13":
                case "14":
                case "15":
                case "0":
                    // Here and in both Remove branches, a grouped string shorter than 24
                    // characters throws ArgumentOutOfRangeException. That happens when the hex
                    // text has fewer than 20 characters: 19 characters give only three hyphens and
                    // 22 characters in all.
                    strNewHexString = strNewHexString.Substring((strNewHexString.Length - 24), 24);
                    break;
                case "16":
                case "17":
                case "18":
                    // Remove keeps indexes 0 to 23 and drops everything after them; a string of
                    // exactly 24 characters loses nothing.
                    strNewHexString = strNewHexString.Remove(24, (strNewHexString.Length - 24));
                    break;
                default:
                    strNewHexString = strNewHexString.Remove(24, (strNewHexString.Length - 24));
                    break;
            }

            return strNewHexString;
        }

        /// <summary>
        /// Runs the full startup licensing check for DataGlobals.ThisApp and returns true only
        /// through CompleteSecurityCheck. On most paths Callback_InitializationStatus receives 0 or
        /// 1 as the outcome. When frmSplash is not null, it is the form hidden while the demo-mode
        /// dialog is open; otherwise DataGlobals.CurrentSplashForm is used. The steps run in a
        /// fixed order because each one reads static state that the previous one wrote: demo
        /// policy, administrator warning, engine initialization, adapter lookup, authorization,
        /// then service and device setup.
        /// </summary>
        public bool PerformSecurityCheck(
    CalvaTro.deltype01 Callback_InitializationStatus,
    ComponentFactory.Krypton.Toolkit.KryptonForm frmSplash)
        {
            // Decides what a missing adapter leads to. When true, the user is offered demo mode;
            // when false, the per-app handling after the demo block runs. The switch below sets it
            // once for each app.
            bool bForceDemoMode = false;

            // Every listed app ends at the EvvaVelVstests label, the first groups by goto. A
            // value not listed here returns false at once, without a callback.
            switch (CalvaTro.DataGlobals.ThisApp)
            {
                case WhichAppIsRunning.AirHORN:
                case WhichAppIsRunning.AirHornDbx:
                case WhichAppIsRunning.WifiCopper:
                case WhichAppIsRunning.WifiEagle:
                case WhichAppIsRunning.IMMITest:
                case WhichAppIsRunning.PacCapTransmitter:
                case WhichAppIsRunning.VeraLink:
                case WhichAppIsRunning.AirHORNCtrlDriver:

                    if (DataGlobals.UsingNamedPipesIPC == true)
                    {
                        goto case WhichAppIsRunning.EvvaVelVstests;
                    }
                    goto case WhichAppIsRunning.EvvaVelVstests;

                case WhichAppIsRunning.AirSleuthLite:
                case WhichAppIsRunning.AirSleuthPro:
                case WhichAppIsRunning.WifiSleuth:

                    if (DataGlobals.UsingNamedPipesIPC == true)
                    {
                        goto case WhichAppIsRunning.EvvaVelVstests;
                    }
                    goto case WhichAppIsRunning.EvvaVelVstests;

                // Unknown is reported through Trace.Assert and then takes the same path as the
                // listed apps. Later switches treat it like the test apps, except that it
                // initializes IfxSleuthEngine.
                case WhichAppIsRunning.Unknown:
                    Trace.Assert(false);
                    goto case WhichAppIsRunning.EvvaVelVstests;

                // Every listed app arrives here, so the work below runs once per call, and ThisApp
                // decides each step.
                case WhichAppIsRunning.EvvaVelVstests:
                case WhichAppIsRunning.CalvaTroVstests:
                case WhichAppIsRunning.FirmwareTests:
                case WhichAppIsRunning.IfxW32N55Vstests:
                case WhichAppIsRunning.PacCapReceiver:
                    // Demo mode is forced for WifiEagle, the three Sleuth apps, Unknown and the
                    // five test apps. AirHORN, AirHornDbx, WifiCopper, AirHORNCtrlDriver,
                    // VeraLink, IMMITest and PacCapTransmitter leave it false. Every value that
                    // reaches this switch has a case, so the default matters only if the outer
                    // switch gains a case without a matching one here.
                    switch (CalvaTro.DataGlobals.ThisApp)
                    {
                        case WhichAppIsRunning.WifiCopper:
                            bForceDemoMode = false;
                            break;
                        case WhichAppIsRunning.AirHornDbx:
                            bForceDemoMode = false;
                            break;
                        case WhichAppIsRunning.AirHORN:
                            bForceDemoMode = false;
                            break;
                        case WhichAppIsRunning.WifiEagle:
                            bForceDemoMode = true;
                            break;
                        case WhichAppIsRunning.AirHORNCtrlDriver:
                            bForceDemoMode = false;
                            break;
                        case WhichAppIsRunning.VeraLink:
                            bForceDemoMode = false;
                            break;
                        case WhichAppIsRunning.IMMITest:
                            bForceDemoMode = false;
                            break;
                        case WhichAppIsRunning.PacCapTransmitter:
                            bForceDemoMode = false;
                            break;
                        case WhichAppIsRunning.AirSleuthPro:
                            bForceDemoMode = true;
                            break;
                        case WhichAppIsRunning.AirSleuthLite:
                            bForceDemoMode = true;
                            break;
                        case WhichAppIsRunning.WifiSleuth:
                            bForceDemoMode = true;
                            break;
                        case WhichAppIsRunning.Unknown:
                            bForceDemoMode = true;
                            break;
                        case WhichAppIsRunning.EvvaVelVstests:
                            bForceDemoMode = true;
                            break;
                        case WhichAppIsRunning.CalvaTroVstests:
                            bForceDemoMode = true;
                            break;
                        case WhichAppIsRunning.FirmwareTests:
                            bForceDemoMode = true;
                            break;
                        case WhichAppIsRunning.IfxW32N55Vstests:
                            bForceDemoMode = true;
                            break;
                        case WhichAppIsRunning.PacCapReceiver:
                            bForceDemoMode = true;
                            break;
                        default:
                            Trace.Assert(false);
                            bForceDemoMode = false;
                            return false;
                    }

                    // The administrator check only warns. The flow continues after the message box
                    // whether or not the process runs in the Administrator role.
                    WindowsIdentity identity = System.Security.Principal.WindowsIdentity.GetCurrent();
                    WindowsPrincipal principal = new WindowsPrincipal(identity);

                    if (principal.IsInRole(WindowsBuiltInRole.Administrator) == false)
                    {
                        // bVis records whether the splash form was showing. The form is hidden for
                        // the message box and restored afterwards only if it was visible; a null
                        // splash form leaves bVis false and nothing is hidden.
                        bool bVis = false;

                        if (DataGlobals.CurrentSplashForm != null)
                        {
                            bVis = ((Form)DataGlobals.CurrentSplashForm).Visible;
                        }

                        if (bVis == true)
                        {
                            ((Form)DataGlobals.CurrentSplashForm).Visible = false;
                        }

                        ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show("The application is not currently running with Administrative rights.",
                                                                                 "ATTENTION",
                                                                                 MessageBoxButtons.OK,
                                                                                 MessageBoxIcon.Exclamation);

                        if (bVis == true)
                        {
                            ((Form)DataGlobals.CurrentSplashForm).Visible = true;
                            ((Form)DataGlobals.CurrentSplashForm).Refresh();
                        }
                    }

                    // Initializes the engine each app talks to: IfxEagleEngine or IfxSleuthEngine
                    // in-process when named pipes are off, and IpcEagle or IpcSleuth when they are
                    // on. Every case then jumps to the AirHORN group. WifiSleuth, AirHORN,
                    // AirHornDbx, WifiCopper, VeraLink and AirHORNCtrlDriver enter that group
                    // directly and call no initializer here.
                    switch (CalvaTro.DataGlobals.ThisApp)
                    {
                        case WhichAppIsRunning.IMMITest:
                            if (DataGlobals.UsingNamedPipesIPC == false)
                            {
                                IfxEagleEngine.ThisInstance.ExecInitializer();
                                goto case WhichAppIsRunning.AirHORN;
                            }
                            else
                            {
                                IpcEagle.Initializer();
                                goto case WhichAppIsRunning.AirHORN;
                            }
                        case WhichAppIsRunning.PacCapTransmitter:
                            if (DataGlobals.UsingNamedPipesIPC == false)
                            {
                                IfxEagleEngine.ThisInstance.ExecInitializer();
                                goto case WhichAppIsRunning.AirHORN;
                            }
                            else
                            {
                                IpcEagle.Initializer();
                                goto case WhichAppIsRunning.AirHORN;
                            }
                        case WhichAppIsRunning.AirSleuthPro:
                        case WhichAppIsRunning.AirSleuthLite:
                            if (DataGlobals.UsingNamedPipesIPC == false)
                            {
                                IfxSleuthEngine.ThisInstance.ExecInitializer();
                                goto case WhichAppIsRunning.AirHORN;
                            }
                            else
                            {
                                IpcSleuth.Initializer();
                                goto case WhichAppIsRunning.AirHORN;
                            }
                        // Unknown initializes the in-process Sleuth engine without checking
                        // UsingNamedPipesIPC.
                        case WhichAppIsRunning.Unknown:
                            IfxSleuthEngine.ThisInstance.ExecInitializer();
                            goto case WhichAppIsRunning.AirHORN;
                        // The test apps are not expected here; after the assert they continue
                        // without initializing an engine.
                        case WhichAppIsRunning.EvvaVelVstests:
                        case WhichAppIsRunning.CalvaTroVstests:
                        case WhichAppIsRunning.FirmwareTests:
                        case WhichAppIsRunning.IfxW32N55Vstests:
                        case WhichAppIsRunning.PacCapReceiver:
                            Trace.Assert(false);
                            goto case WhichAppIsRunning.AirHORN;
                        case WhichAppIsRunning.WifiEagle:
                            if (DataGlobals.UsingNamedPipesIPC == false)
                            {
                                IfxEagleEngine.ThisInstance.ExecInitializer();
                                goto case WhichAppIsRunning.AirHORN;
                            }
                            else
                            {
                                IpcEagle.Initializer();
                                goto case WhichAppIsRunning.AirHORN;
                            }
                        case WhichAppIsRunning.AirHORN:
                        case WhichAppIsRunning.AirHornDbx:
                        case WhichAppIsRunning.WifiCopper:
                        case WhichAppIsRunning.WifiSleuth:
                        case WhichAppIsRunning.VeraLink:
                        case WhichAppIsRunning.AirHORNCtrlDriver:
                            // Dumps the enumeration info for every product app; Unknown and the
                            // test apps skip the dump.
                            switch (CalvaTro.DataGlobals.ThisApp)
                            {   
                                case WhichAppIsRunning.AirSleuthLite:
                                case WhichAppIsRunning.AirSleuthPro:
                                case WhichAppIsRunning.WifiSleuth:
                                case WhichAppIsRunning.AirHORN:
                                case WhichAppIsRunning.AirHornDbx:
                                case WhichAppIsRunning.WifiCopper:
                                case WhichAppIsRunning.WifiEagle:
                                case WhichAppIsRunning.IMMITest:
                                case WhichAppIsRunning.PacCapTransmitter:
                                case WhichAppIsRunning.VeraLink:
                                case WhichAppIsRunning.AirHORNCtrlDriver:
                                    IfxW32N55.ThisInstance.EnumInfo_Dump();
                                    break;
                            }
                            // Chooses the adapter lookup by product family: the Zydas lookup for
                            // the AirHORN, Eagle, PacCapTransmitter, VeraLink and
                            // AirHORNCtrlDriver apps, the 802.11 lookup for IMMITest, and the
                            // HomeRF lookup for the Sleuth apps. Unknown and the test apps have no
                            // case, so s_bFoundMacAddr and the MAC string keep their earlier
                            // values.
                            switch (CalvaTro.DataGlobals.ThisApp)
                            {
                                case WhichAppIsRunning.AirHORN:
                                case WhichAppIsRunning.WifiCopper:
                                case WhichAppIsRunning.WifiEagle:
                                case WhichAppIsRunning.AirHornDbx:
                                case WhichAppIsRunning.PacCapTransmitter:
                                case WhichAppIsRunning.VeraLink:
                                case WhichAppIsRunning.AirHORNCtrlDriver:
                                    s_bFoundMacAddr = IfxW32N55.ThisInstance.EnumInfo_GetMacAddrZydasDevice(ref s_strMacAddr__PossibleDevice);
                                    break;
                                case WhichAppIsRunning.IMMITest:
                                    s_bFoundMacAddr = IfxW32N55.ThisInstance.EnumInfo_GetMacAddr80211Device(ref s_strMacAddr__PossibleDevice);
                                    break;
                                case WhichAppIsRunning.AirSleuthPro:
                                case WhichAppIsRunning.AirSleuthLite:
                                case WhichAppIsRunning.WifiSleuth:
                                    s_bFoundMacAddr = IfxW32N55.ThisInstance.EnumInfo_GetMacAddrHomeRFDevice(ref s_strMacAddr__PossibleDevice);
                                    break;
                            }

                            // This is the case of no adapter found with demo forced. The demo
                            // dialog decides the outcome and this block returns on every path. As
                            // a result, the code after it sees either a found adapter or an app
                            // whose demo mode is not forced.
                            if (s_bFoundMacAddr == false)
                            {
                                if (bForceDemoMode == true)
                                {
                                    frmDemoMode frmDemoMode_Instance = new frmDemoMode();

                                    // The frmSplash parameter takes precedence, and
                                    // DataGlobals.CurrentSplashForm is used only when frmSplash is
                                    // null. Whichever one is used is hidden while the modal dialog
                                    // is open and shown and refreshed afterwards.
                                    if (frmSplash != null)
                                    {
                                        frmSplash.Visible = false;
                                    }
                                    else
                                    {
                                        if (CalvaTro.DataGlobals.CurrentSplashForm != null)
                                        {
                                            ((Form)CalvaTro.DataGlobals.CurrentSplashForm).Visible = false;
                                        }
                                    }

                                    frmDemoMode_Instance.ShowDialog();

                                    if (frmSplash != null)
                                    {
                                        frmSplash.Visible = true;
                                        frmSplash.Refresh();
                                    }
                                    else
                                    {
                                        if (CalvaTro.DataGlobals.CurrentSplashForm != null)
                                        {
                                            ((Form)CalvaTro.DataGlobals.CurrentSplashForm).Visible = true;
                                            ((Form)CalvaTro.DataGlobals.CurrentSplashForm).Refresh();
                                        }
                                    }

                                    // Only DialogResult.Yes accepts demo mode. Any other result,
                                    // including closing the dialog, ends the check with false.
                                    System.Windows.Forms.DialogResult dlgResult = frmDemoMode_Instance.DialogResult;

                                    if (dlgResult == System.Windows.Forms.DialogResult.Yes)
                                    {
                                        // Authorizor.Value and UserWishesToUseDemoMode are both
                                        // set before CompleteSecurityCheck runs. Because the demo
                                        // flag is true, CompleteSecurityCheck skips the product ID
                                        // mapping and reports success.
                                        MyEncryption.Authorizor.Value = AuthorizationResult.RunDemoMode;
                                        CalvaTro.ScannerControl.UserWishesToUseDemoMode = true;
                                        // The engine is told to run in demo mode for WifiEagle and
                                        // the Sleuth apps; the test apps and Unknown need nothing.
                                        // Every app whose bForceDemoMode is true has a case here,
                                        // so the default is reached only if that table changes.
                                        switch (CalvaTro.DataGlobals.ThisApp)
                                        {
                                            case WhichAppIsRunning.Unknown:
                                            case WhichAppIsRunning.EvvaVelVstests:
                                            case WhichAppIsRunning.CalvaTroVstests:
                                            case WhichAppIsRunning.FirmwareTests:
                                            case WhichAppIsRunning.IfxW32N55Vstests:
                                            case WhichAppIsRunning.PacCapReceiver:
                                                break;
                                            case WhichAppIsRunning.WifiEagle:
                                                if (DataGlobals.UsingNamedPipesIPC == false)
                                                {
                                                    IfxEagleEngine.EnableDemoMode(1);
                                                }
                                                else
                                                {
                                                    IpcEagle.EnableDemoMode(1);
                                                }
                                                break;
                                            case WhichAppIsRunning.WifiSleuth:
                                            case WhichAppIsRunning.AirSleuthLite:
                                            case WhichAppIsRunning.AirSleuthPro:
                                                if (DataGlobals.UsingNamedPipesIPC == false)
                                                {
                                                    IfxSleuthEngine.EnableDemoMode(1);
                                                }
                                                else
                                                {
                                                    IpcSleuth.EnableDemoMode(1);
                                                }
                                                break;
                                            default:
                                                Trace.Assert(false);
                                                return false;
                                        }
                                        // Returns CompleteSecurityCheck's result directly, so the
                                        // authorization steps after this block are skipped.
                                        return CompleteSecurityCheck(Callback_InitializationStatus);
                                    }
                                    else
                                    {
                                        // Declining demo mode reports 0 unless named pipes are in
                                        // use, and the method then returns false below.
                                        if (DataGlobals.UsingNamedPipesIPC == false)
                                        {
                                            Callback_InitializationStatus(0);
                                        }
                                    }
                                    return false;
                                }
                            }

                            // Reached only when no adapter was found and demo mode is not forced,
                            // which applies to AirHORN, AirHornDbx, WifiCopper, AirHORNCtrlDriver,
                            // VeraLink, IMMITest and PacCapTransmitter. IMMITest and
                            // PacCapTransmitter go straight to CompleteSecurityCheck without an
                            // adapter. The other apps in that first case group have demo forced
                            // and were handled above.
                            if ((s_bFoundMacAddr == false) && (bForceDemoMode == false))
                            {
                                switch (CalvaTro.DataGlobals.ThisApp)
                                {
                                    case WhichAppIsRunning.Unknown:
                                    case WhichAppIsRunning.EvvaVelVstests:
                                    case WhichAppIsRunning.CalvaTroVstests:
                                    case WhichAppIsRunning.FirmwareTests:
                                    case WhichAppIsRunning.IfxW32N55Vstests:
                                    case WhichAppIsRunning.AirSleuthLite:
                                    case WhichAppIsRunning.AirSleuthPro:
                                    case WhichAppIsRunning.WifiSleuth:
                                    case WhichAppIsRunning.WifiEagle:
                                    case WhichAppIsRunning.IMMITest:
                                    case WhichAppIsRunning.PacCapTransmitter:
                                    case WhichAppIsRunning.PacCapReceiver:
                                        return CompleteSecurityCheck(Callback_InitializationStatus);
                                    // AirHORN, WifiCopper and AirHornDbx show frmNoWirelessDevice,
                                    // while VeraLink and AirHORNCtrlDriver show
                                    // frmNoWirelessDevice3. Both groups report 0 and end the check
                                    // with false.
                                    case WhichAppIsRunning.AirHORN:
                                    case WhichAppIsRunning.WifiCopper:
                                    case WhichAppIsRunning.AirHornDbx:
                                        frmNoWirelessDevice frmNoWirelessDevice_instance = new frmNoWirelessDevice();

                                        frmNoWirelessDevice_instance.ShowDialog();
                                        if (DataGlobals.UsingNamedPipesIPC == false)
                                        {
                                            Callback_InitializationStatus(0);
                                        }
                                        return false;
                                    case WhichAppIsRunning.VeraLink:
                                    case WhichAppIsRunning.AirHORNCtrlDriver:
                                        frmNoWirelessDevice3 frmNoWirelessDevice3_instance = new frmNoWirelessDevice3();

                                        frmNoWirelessDevice3_instance.ShowDialog();
                                        if (DataGlobals.UsingNamedPipesIPC == false)
                                        {
                                            Callback_InitializationStatus(0);
                                        }
                                        return false;
                                    default:
                                        Trace.Assert(false);
                                        return false;
                                }
                            }

                            // From here on s_bFoundMacAddr is true, because every path without an
                            // adapter has already returned. bMacAddressVerified starts false, and
                            // only the Eagle and Sleuth cases of the success switch can set it to
                            // true.
                            bool bMacAddressVerified = false;

                            // Most apps start from Failed and let CheckForRegistrationCode update
                            // Authorizor.Value; its bool result is ignored and only the Value it
                            // leaves counts. VeraLink and AirHORNCtrlDriver are authorized
                            // directly under the VeraLink product ID. PacCapTransmitter and
                            // IMMITest are authorized under their own IDs. In all of these direct
                            // cases, the found MAC address is recorded as the one that worked.
                            switch (CalvaTro.DataGlobals.ThisApp)
                            {
                                case WhichAppIsRunning.Unknown:
                                case WhichAppIsRunning.AirSleuthLite:
                                case WhichAppIsRunning.WifiSleuth:
                                case WhichAppIsRunning.AirSleuthPro:
                                case WhichAppIsRunning.AirHORN:
                                case WhichAppIsRunning.WifiEagle:
                                case WhichAppIsRunning.WifiCopper:
                                case WhichAppIsRunning.AirHornDbx:
                                case WhichAppIsRunning.EvvaVelVstests:
                                case WhichAppIsRunning.CalvaTroVstests:
                                case WhichAppIsRunning.FirmwareTests:
                                case WhichAppIsRunning.IfxW32N55Vstests:
                                case WhichAppIsRunning.PacCapReceiver:
                                    MyEncryption.Authorizor.Value = AuthorizationResult.Failed;
                                    CheckForRegistrationCode(s_strMacAddr__PossibleDevice, Callback_InitializationStatus);
                                    break;
                                case WhichAppIsRunning.VeraLink:
                                case WhichAppIsRunning.AirHORNCtrlDriver:
                                    MyEncryption.Authorizor.Value = AuthorizationResult.Success;
                                    MyEncryption.Authorizor.TheMacAddressThatWorked = s_strMacAddr__PossibleDevice;
                                    MyEncryption.Authorizor.TheProductIdThatWorked = AuthorizorProductID.VeraLink;
                                    break;
                                case WhichAppIsRunning.PacCapTransmitter:
                                    MyEncryption.Authorizor.Value = AuthorizationResult.Success;
                                    MyEncryption.Authorizor.TheMacAddressThatWorked = s_strMacAddr__PossibleDevice;
                                    MyEncryption.Authorizor.TheProductIdThatWorked = AuthorizorProductID.PacCapTransmitter;

                                    break;
                                case WhichAppIsRunning.IMMITest:
                                    MyEncryption.Authorizor.Value = AuthorizationResult.Success;
                                    MyEncryption.Authorizor.TheMacAddressThatWorked = s_strMacAddr__PossibleDevice;
                                    MyEncryption.Authorizor.TheProductIdThatWorked = AuthorizorProductID.IMMITest;
                                    break;
                                default:
                                    Trace.Assert(false);
                                    return false;
                            }

                            // Stores the outcome for later readers, and the switch below acts on
                            // this copy.
                            Authorizor_Value_MainApplication = MyEncryption.Authorizor.Value;

                            // Success continues into MAC verification and service setup, while
                            // Failed and ExitApplication stop the check. RunDemoMode turns on the
                            // engine's demo mode. None and any other value go on to
                            // CompleteSecurityCheck, any other value first showing an Internal
                            // Error box.
                            switch (Authorizor_Value_MainApplication)
                            {
                                case AuthorizationResult.Success:
                                    // Verifies the authorized MAC address against the hardware
                                    // through the engine; the named-pipe calls return an int,
                                    // where 0 means not verified. Unknown and the test apps have
                                    // no verification, so bMacAddressVerified stays false and they
                                    // end at the verify dialog below.
                                    switch (CalvaTro.DataGlobals.ThisApp)
                                    {
                                        case WhichAppIsRunning.AirHORNCtrlDriver:
                                        case WhichAppIsRunning.AirHORN:
                                        case WhichAppIsRunning.AirHornDbx:
                                        case WhichAppIsRunning.WifiCopper:
                                        case WhichAppIsRunning.WifiEagle:
                                        case WhichAppIsRunning.IMMITest:
                                        case WhichAppIsRunning.PacCapTransmitter:
                                        case WhichAppIsRunning.VeraLink:
                                            if (DataGlobals.UsingNamedPipesIPC == false)
                                            {
                                                bMacAddressVerified = IfxEagleEngine.ThisInstance.VerifyPhysicalMacAddress(
                                                    MyEncryption.Authorizor.TheMacAddressThatWorked.ToString());
                                            }
                                            else
                                            {
                                                if (IpcEagle.VerifyPhysicalMacAddress(Authorizor.TheMacAddressThatWorked.ToString()) == 0)
                                                {
                                                    bMacAddressVerified = false;
                                                }
                                                else
                                                {
                                                    bMacAddressVerified = true;
                                                }
                                            }
                                            break;
                                        case WhichAppIsRunning.AirSleuthPro:
                                        case WhichAppIsRunning.AirSleuthLite:
                                        case WhichAppIsRunning.WifiSleuth:
                                            if (DataGlobals.UsingNamedPipesIPC == false)
                                            {
                                                bMacAddressVerified = IfxSleuthEngine.ThisInstance.VerifyPhysicalMacAddress(
                                                    MyEncryption.Authorizor.TheMacAddressThatWorked.ToString());
                                            }
                                            else
                                            {
                                                if (IpcSleuth.VerifyPhysicalMacAddress(Authorizor.TheMacAddressThatWorked.ToString()) == 0)
                                                {
                                                    bMacAddressVerified = false;
                                                }
                                                else
                                                {
                                                    bMacAddressVerified = true;
                                                }
                                            }
                                            break;
                                        case WhichAppIsRunning.Unknown:
                                        case WhichAppIsRunning.EvvaVelVstests:
                                        case WhichAppIsRunning.CalvaTroVstests:
                                        case WhichAppIsRunning.FirmwareTests:
                                        case WhichAppIsRunning.IfxW32N55Vstests:
                                        case WhichAppIsRunning.PacCapReceiver:
                                            break;
                                        default:
                                            Trace.Assert(false);
                                            return false;
                                    }

                                    // An unverified address opens frmVerifyMacAddress showing that
                                    // address, and the check fails.
                                    if (bMacAddressVerified == false)
                                    {
                                        frmVerifyMacAddress frmVerifyMacAddr_instance = new frmVerifyMacAddress(Authorizor.TheMacAddressThatWorked.ToString());
                                        frmVerifyMacAddr_instance.ShowDialog();
                                        if (DataGlobals.UsingNamedPipesIPC == false)
                                        {
                                            Callback_InitializationStatus(0);
                                        }
                                        return false;
                                    }

                                    string strServiceName = "";

                                    // The service name is looked up from the authorized MAC
                                    // address. If the lookup fails, a message box announces that
                                    // the app will exit and the check fails.
                                    if (IfxW32N55.GetServiceNameFromMacAddress(Authorizor.TheMacAddressThatWorked, ref strServiceName) == false)
                                    {
                                        string strMsg = "Could not retrieve a valid ServiceName for this MAC address: " + Authorizor.TheMacAddressThatWorked.ToString();

                                        ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show(
                                        strMsg +
                                        "\nThe application will now exit...",
                                        "Invalid ServiceName", MessageBoxButtons.OK, MessageBoxIcon.Error);

                                        if (DataGlobals.UsingNamedPipesIPC == false)
                                        {
                                            Callback_InitializationStatus(0);
                                        }
                                        return false;
                                    }

                                    // These statics are set before the device step because the
                                    // device name and connection name lookups below read
                                    // ActiveMACAddress and ActiveServiceName.
                                    ActiveServiceName = strServiceName;
                                    ActiveMACAddress = MyEncryption.Authorizor.TheMacAddressThatWorked;

                                    string strDeviceName;
                                    strDeviceName = "";

                                    // Eagle-path apps fetch the device name and push the MAC,
                                    // service, device and connection names into ToggleWZCService,
                                    // logging each one. Sleuth apps only hand the service name to
                                    // their engine.
                                    switch (CalvaTro.DataGlobals.ThisApp)
                                    {
                                        case WhichAppIsRunning.Unknown:
                                        case WhichAppIsRunning.EvvaVelVstests:
                                        case WhichAppIsRunning.CalvaTroVstests:
                                        case WhichAppIsRunning.FirmwareTests:
                                        case WhichAppIsRunning.IfxW32N55Vstests:
                                        case WhichAppIsRunning.PacCapReceiver:
                                            break;
                                        case WhichAppIsRunning.AirHORNCtrlDriver:
                                        case WhichAppIsRunning.AirHORN:
                                        case WhichAppIsRunning.AirHornDbx:
                                        case WhichAppIsRunning.WifiCopper:
                                        case WhichAppIsRunning.WifiEagle:
                                        case WhichAppIsRunning.IMMITest:
                                        case WhichAppIsRunning.PacCapTransmitter:
                                        case WhichAppIsRunning.VeraLink:
                                            // strDeviceName starts empty and keeps whatever the
                                            // lookup leaves in it; the lookup's return value is
                                            // not checked.
                                            IfxW32N55.ThisInstance.EnumInfo_GetDeviceNameAirHORNDevice(ActiveMACAddress, ref strDeviceName);

                                            ActiveDeviceName = strDeviceName;

                                            if (DataGlobals.UsingNamedPipesIPC == false)
                                            {
                                                IfxEagleEngine.SetActiveServiceName(strServiceName);
                                            }
                                            else
                                            {
                                                IpcEagle.SetActiveServiceName(strServiceName);
                                            }

                                            ToggleWZCService.ActiveDeviceName = ActiveDeviceName;
                                            DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "PerformSecurityCheck: ActiveDeviceName = " + ToggleWZCService.ActiveDeviceName.ToString());
                                            // The connection name is derived from the MAC address
                                            // first. An empty result falls back to the name
                                            // derived from the service name.
                                            ToggleWZCService.ActiveConnectionName = ToggleWZCService.ConvertMacAddressToConnectionName(ActiveMACAddress);

                                            if (ToggleWZCService.ActiveConnectionName.Length < 1)
                                            {
                                                ToggleWZCService.ActiveConnectionName = ToggleWZCService.ConvertServiceNameToConnectionName(ActiveServiceName);
                                            }

                                            DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "PerformSecurityCheck: ActiveConnectionName = " + ToggleWZCService.ActiveConnectionName.ToString());
                                            ToggleWZCService.ActiveMacAddress = ActiveMACAddress;
                                            DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "PerformSecurityCheck: ActiveMacAddress = " + ToggleWZCService.ActiveMacAddress.ToString());
                                            ToggleWZCService.ActiveServiceName = ActiveServiceName;
                                            DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "PerformSecurityCheck: ActiveServiceName = " + ToggleWZCService.ActiveServiceName.ToString());

                                            break;
                                        case WhichAppIsRunning.AirSleuthPro:
                                        case WhichAppIsRunning.AirSleuthLite:
                                        case WhichAppIsRunning.WifiSleuth:
                                            if (DataGlobals.UsingNamedPipesIPC == false)
                                            {
                                                IfxSleuthEngine.SetActiveServiceName(strServiceName);
                                            }
                                            else
                                            {
                                                IpcSleuth.SetActiveServiceName(strServiceName);
                                            }
                                            break;
                                        default:
                                            Trace.Assert(false);
                                            return false;
                                    }
                                    break;
                                // An invalid code shows a message box and ends with false.
                                // ExitApplication below ends the same way without a message.
                                case AuthorizationResult.Failed:
                                    ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show("Invalid Registration Code -- the application will now exit...", "Invalid Registration Code", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    if (DataGlobals.UsingNamedPipesIPC == false)
                                    {
                                        Callback_InitializationStatus(0);
                                    }
                                    return false;
                                case AuthorizationResult.ExitApplication:
                                    if (DataGlobals.UsingNamedPipesIPC == false)
                                    {
                                        Callback_InitializationStatus(0);
                                    }
                                    return false;
                                // RunDemoMode here comes from the registration step, not from the
                                // demo dialog above, which returns on its own. The flag is set so
                                // that CompleteSecurityCheck skips the product ID mapping.
                                // AirHORN, AirHornDbx, WifiCopper and the other apps without a
                                // case reach the default and return false without reporting 0.
                                case AuthorizationResult.RunDemoMode:
                                    CalvaTro.ScannerControl.UserWishesToUseDemoMode = true;
                                    switch (CalvaTro.DataGlobals.ThisApp)
                                    {
                                        case WhichAppIsRunning.Unknown:
                                        case WhichAppIsRunning.EvvaVelVstests:
                                        case WhichAppIsRunning.CalvaTroVstests:
                                        case WhichAppIsRunning.FirmwareTests:
                                        case WhichAppIsRunning.IfxW32N55Vstests:
                                        case WhichAppIsRunning.PacCapReceiver:
                                            break;
                                        case WhichAppIsRunning.WifiEagle:
                                            if (DataGlobals.UsingNamedPipesIPC == false)
                                            {
                                                IfxEagleEngine.EnableDemoMode(1);
                                            }
                                            else
                                            {
                                                IpcEagle.EnableDemoMode(1);
                                            }
                                            break;

                                        case WhichAppIsRunning.WifiSleuth:
                                        case WhichAppIsRunning.AirSleuthLite:
                                        case WhichAppIsRunning.AirSleuthPro:
                                            if (DataGlobals.UsingNamedPipesIPC == false)
                                            {
                                                IfxSleuthEngine.EnableDemoMode(1);
                                            }
                                            else
                                            {
                                                IpcSleuth.EnableDemoMode(1);
                                            }
                                            break;
                                        default:
                                            Trace.Assert(false);
                                            return false;
                                    }
                                    break;
                                case AuthorizationResult.None:
                                    break;
                                default:
                                    ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show("Internal Error");
                                    break;
                            }

                            // Every outcome that does not return earlier, including None and the
                            // Internal Error default, ends in CompleteSecurityCheck, which makes
                            // the final decision.
                            return CompleteSecurityCheck(Callback_InitializationStatus);
                        default:
                            {
                                Trace.Assert(false);
                                return false;
                            }
                    }
                default:
                    Trace.Assert(false);
                    return false;
            }
        }

        /// <summary>
        /// Finishes a check. Outside demo mode it maps Authorizor.TheProductIdThatWorked to
        /// Authorizor.TheRunningApp, so AirHORNCtrlDriver, which is authorized under the VeraLink
        /// ID, runs as VeraLink. An ID without a case shows the invalid-code message and returns
        /// false. Otherwise the method reports 1 through the callback unless named pipes are in
        /// use, and returns true.
        /// </summary>
        private bool CompleteSecurityCheck(CalvaTro.deltype01 Callback_InitializationStatus)
        {
            if (CalvaTro.ScannerControl.UserWishesToUseDemoMode == false)
            {
                switch (MyEncryption.Authorizor.TheProductIdThatWorked)
                {
                    case AuthorizorProductID.AirHorn:
                        MyEncryption.Authorizor.TheRunningApp = WhichAppIsRunning.AirHORN;
                        break;
                    case AuthorizorProductID.VeraLink:
                        MyEncryption.Authorizor.TheRunningApp = WhichAppIsRunning.VeraLink;
                        break;
                    case AuthorizorProductID.AirHornDbx:
                        MyEncryption.Authorizor.TheRunningApp = WhichAppIsRunning.AirHornDbx;
                        break;
                    case AuthorizorProductID.WifiCopper:
                        MyEncryption.Authorizor.TheRunningApp = WhichAppIsRunning.WifiCopper;
                        break;
                    case AuthorizorProductID.WifiEagle:
                        MyEncryption.Authorizor.TheRunningApp = WhichAppIsRunning.WifiEagle;
                        break;
                    case AuthorizorProductID.IMMITest:
                        MyEncryption.Authorizor.TheRunningApp = WhichAppIsRunning.IMMITest;
                        break;
                    case AuthorizorProductID.PacCapTransmitter:
                        MyEncryption.Authorizor.TheRunningApp = WhichAppIsRunning.PacCapTransmitter;
                        break;
                    case AuthorizorProductID.AirSleuthPro:
                        MyEncryption.Authorizor.TheRunningApp = WhichAppIsRunning.AirSleuthPro;
                        break;
                    case AuthorizorProductID.AirSleuthLite:
                        MyEncryption.Authorizor.TheRunningApp = WhichAppIsRunning.AirSleuthLite;
                        break;
                    case AuthorizorProductID.WifiSleuth:
                        MyEncryption.Authorizor.TheRunningApp = WhichAppIsRunning.WifiSleuth;
                        break;
                    default:
                        ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show("Invalid Registration Code -- the application will now exit...", "Invalid Registration Code", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        if (DataGlobals.UsingNamedPipesIPC == false)
                        {
                            Callback_InitializationStatus(0);
                        }
                        return false;
                }
            }

            if (DataGlobals.UsingNamedPipesIPC == false)
            {
                Callback_InitializationStatus(1);
            }
            return true;
        }


        //-----------------------------------------------------------------------

        /// <summary>
        /// IDDS_ComputeRegistrationCodeUsingAESEncryption,
        /// </summary>
        /// <param name="strMacAddr_PossibleDevice"></param>
        /// <param name="Callback_InitializationStatus"></param>
        /// <returns></returns>
        public bool CheckForRegistrationCode(string strMacAddr_PossibleDevice, CalvaTro.deltype01 Callback_InitializationStatus)
        {
            // Collects adapter MAC addresses as serial numbers and tries the code saved in
            // RegistrationCode.txt against each one. Only when none matches does it show the app's
            // registration dialog. The outcome is left in MyEncryption.Authorizor.Value and, on
            // success, written back to the file and pushed into the engine. The bool result
            // reports that the step finished, not that authorization succeeded: the no-adapter
            // path returns true even when the user declined.
            string strErrorMsg = "";

            // Both lists are created on first use and survive later calls.
            if (s_astrListOfSerialNumbers == null)
            {
                s_astrListOfSerialNumbers = new System.Collections.ArrayList();
                s_astrListOfSerialNumbers.Clear();
            }

            if (s_aaxxListOfMacAddresses == null)
            {
                s_aaxxListOfMacAddresses = new System.Collections.ArrayList();
                s_aaxxListOfMacAddresses.Clear();
            }

            // Starts from Failed, so any path below that does not set Success or RunDemoMode
            // leaves the check failed.
            MyEncryption.Authorizor.Value = AuthorizationResult.Failed;

            System.Collections.ArrayList My80211ClsList = new System.Collections.ArrayList();
            My80211ClsList.Clear();

            // Enumeration tries EnumTest_NANMP50SYS first. When that returns less than 1, it
            // clears the list and falls back to EnumTest_NANSP50SYS.
            int iResult = IfxW32N55.EnumTest_NANMP50SYS(My80211ClsList, ref strErrorMsg);
            if (iResult < 1)
            {
                My80211ClsList.Clear();
                iResult = IfxW32N55.EnumTest_NANSP50SYS(My80211ClsList, ref strErrorMsg);

                // If neither enumeration finds an adapter, frmNoWirelessDevice is shown: OK
                // switches to demo mode, and any other result reports 0, here regardless of
                // UsingNamedPipesIPC. Either way the method returns true without reading the file
                // or showing the registration dialog.
                if (iResult < 1)
                {
                    frmNoWirelessDevice frmNoWirelessDevice_instance = new frmNoWirelessDevice();
                    System.Windows.Forms.DialogResult dlgResult = frmNoWirelessDevice_instance.ShowDialog();
                    if (dlgResult == System.Windows.Forms.DialogResult.OK)
                    {
                        MyEncryption.Authorizor.Value = AuthorizationResult.RunDemoMode;
                    }
                    else
                    {
                        Callback_InitializationStatus(0);
                    }
                    return true;
                }
            }
            else
            {
                // With DebugLogFile on, a successful first enumeration is followed by the second
                // one on the same list. Its result replaces iResult, which is not read again.
                if (CalvaTro.DataGlobals.DebugLogFile == true)
                {
                    iResult = IfxW32N55.EnumTest_NANSP50SYS(My80211ClsList, ref strErrorMsg);
                }
            }

            // Each found adapter adds its CurrentMacAddress as a serial number, and the whole
            // accumulated list is then appended to Authorizor.ListOfSerialNumbers.
            foreach (MyAdapterInfo found80211 in My80211ClsList)
            {
                s_astrListOfSerialNumbers.Add(found80211.CurrentMacAddress);
            }

            MyEncryption.Authorizor.ListOfSerialNumbers.AddRange(s_astrListOfSerialNumbers);

            {
                {
                    {
                        string strReg = "";

                        try
                        {
                            strReg = "";

                            // The stored code lives in RegistrationCode.txt in the executable's
                            // directory. The same path is rebuilt below when a newly entered code
                            // is saved.
                            string strappname = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                            strappname = strappname + @"\RegistrationCode.txt";

                            if (System.IO.File.Exists(strappname) == true)
                            {
                                strReg = System.IO.File.ReadAllText(strappname);

                                // Each MAC address is tried in turn as Authorizor.SerialNumber.
                                // The first one whose check passes and whose authorized product ID
                                // matches ThisApp's product ID wins. A passing check for another
                                // product sets Failed, and the loop moves on to the next address.
                                foreach (string strRemove in s_astrListOfSerialNumbers)
                                {
                                    Authorizor.SerialNumber = strRemove;

                                    string strRetVal = "";

                                    // The check fills strRetVal, which is handed to the engine's
                                    // SetComputedEncryptedCipher below along with the stored code.
                                    bool bValidCheck = Authorizor.AuthorizeSerialNumber_AES_CheckMultipleMacAddresses(strReg, ref strRetVal);

                                    if (bValidCheck == true)
                                    {
                                        if (Authorizor.TheProductIdThatWorked == MyEncryption.Authorizor.GetProductIdFromWhichAppIsRunning(CalvaTro.DataGlobals.ThisApp))
                                        {
                                            switch (CalvaTro.DataGlobals.ThisApp)
                                            {
                                                case WhichAppIsRunning.AirHORN:
                                                case WhichAppIsRunning.WifiEagle:
                                                case WhichAppIsRunning.WifiCopper:
                                                case WhichAppIsRunning.AirHornDbx:
                                                    // The Eagle engine, used by AirHORN, WifiEagle,
                                                    // WifiCopper and AirHornDbx, receives the cipher and
                                                    // the stored code either in-process or through
                                                    // IpcEagle. Value becomes Success between the two
                                                    // calls.
                                                    if (DataGlobals.UsingNamedPipesIPC == false)
                                                    {
                                                        IfxEagleEngine.ThisInstance.CallSetComputedEncryptedCipher(strRetVal);

                                                        MyEncryption.Authorizor.Value = AuthorizationResult.Success;

                                                        IfxEagleEngine.ThisInstance.CallSetUserRegistrationCode(strReg);
                                                    }
                                                    else
                                                    {
                                                        IpcEagle.SetComputedEncryptedCipher(strRetVal);
                                                        MyEncryption.Authorizor.Value = AuthorizationResult.Success;
                                                        IpcEagle.SetUserRegistrationCode(strReg);
                                                    }
                                                    break;
                                                case WhichAppIsRunning.AirSleuthLite:
                                                case WhichAppIsRunning.AirSleuthPro:
                                                case WhichAppIsRunning.WifiSleuth:
                                                    if (DataGlobals.UsingNamedPipesIPC == false)
                                                    {
                                                        IfxSleuthEngine.ThisInstance.CallSetComputedEncryptedCipher(strRetVal);

                                                        MyEncryption.Authorizor.Value = AuthorizationResult.Success;

                                                        IfxSleuthEngine.ThisInstance.CallSetUserRegistrationCode(strReg);
                                                    }
                                                    else
                                                    {
                                                        IpcSleuth.SetComputedEncryptedCipher(strRetVal);
                                                        MyEncryption.Authorizor.Value = AuthorizationResult.Success;
                                                        IpcSleuth.SetUserRegistrationCode(strReg);
                                                    }
                                                    break;
                                                // Apps without an engine case here, including
                                                // AirHORNCtrlDriver, VeraLink, IMMITest and
                                                // PacCapTransmitter, return false with Value still
                                                // Failed.
                                                case WhichAppIsRunning.AirHORNCtrlDriver:
                                                case WhichAppIsRunning.VeraLink:
                                                default:
                                                    Trace.Assert(false);
                                                    return false;
                                            }
                                            // A matching stored code skips the registration dialog
                                            // and the file rewrite entirely.
                                            return true;
                                        }
                                        else
                                        {
                                            MyEncryption.Authorizor.Value = AuthorizationResult.Failed;
                                        }
                                    }
                                    else
                                    {
                                        MyEncryption.Authorizor.Value = AuthorizationResult.Failed;
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure reading the file or checking the code is only logged, and
                            // the method continues to the registration dialog as if no stored code
                            // had matched.
                            DataGlobals.DbgView_PrintFileAndLineNumber("");
                            DataGlobals.DbgView_Exception(e.Message.ToString());
                        }

                        // No stored code matched, so the app's registration form is shown modally
                        // with the candidate MAC address and the collected serial numbers. Its
                        // outcome is read afterwards only through Authorizor.Value and related
                        // Authorizor members. PacCapTransmitter, Unknown, the test apps, VeraLink
                        // and AirHORNCtrlDriver have no form and return false here.
                        switch (CalvaTro.DataGlobals.ThisApp)
                        {
                            case WhichAppIsRunning.AirHORN:
                                MyEncryption.frmMain_AirHORN frmMain_AirHorn_instance = new MyEncryption.frmMain_AirHORN(strMacAddr_PossibleDevice);
                                frmMain_AirHorn_instance.ListOfSerialNumbers.AddRange(s_astrListOfSerialNumbers);
                                frmMain_AirHorn_instance.ShowDialog();
                                break;
                            case WhichAppIsRunning.AirHornDbx:
                                MyEncryption.frmMain_AirHornDbx frmMainAirHornDbx_instance = new MyEncryption.frmMain_AirHornDbx(strMacAddr_PossibleDevice);
                                frmMainAirHornDbx_instance.ListOfSerialNumbers.AddRange(s_astrListOfSerialNumbers);
                                frmMainAirHornDbx_instance.ShowDialog();
                                break;
                            case WhichAppIsRunning.WifiCopper:
                                MyEncryption.frmMain_WifiCopper frmMainWifiCopper_instance = new MyEncryption.frmMain_WifiCopper(strMacAddr_PossibleDevice);
                                frmMainWifiCopper_instance.ListOfSerialNumbers.AddRange(s_astrListOfSerialNumbers);
                                frmMainWifiCopper_instance.ShowDialog();
                                break;
                            case WhichAppIsRunning.WifiEagle:
                                MyEncryption.frmMain_WifiEagle frmMainWifiEagle_instance = new MyEncryption.frmMain_WifiEagle(strMacAddr_PossibleDevice);
                                frmMainWifiEagle_instance.ListOfSerialNumbers.AddRange(s_astrListOfSerialNumbers);
                                frmMainWifiEagle_instance.ShowDialog();
                                break;
                            case WhichAppIsRunning.IMMITest:
                                MyEncryption.frmMain_IMMITest frmMainIMMITest_instance = new MyEncryption.frmMain_IMMITest(strMacAddr_PossibleDevice);
                                frmMainIMMITest_instance.ListOfSerialNumbers.AddRange(s_astrListOfSerialNumbers);
                                frmMainIMMITest_instance.ShowDialog();
                                break;
                            case WhichAppIsRunning.AirSleuthLite:
                            case WhichAppIsRunning.AirSleuthPro:
                            case WhichAppIsRunning.WifiSleuth:
                                MyEncryption.frmMain_Sleuth frmMainSleuth_instance = new MyEncryption.frmMain_Sleuth(strMacAddr_PossibleDevice);
                                frmMainSleuth_instance.ListOfSerialNumbers.AddRange(s_astrListOfSerialNumbers);
                                frmMainSleuth_instance.ShowDialog();
                                break;
                            default:
                                Trace.Assert(false);
                                return false;
                        }

                        // A Success is downgraded to Failed unless the product ID that worked is
                        // the one for ThisApp, so a code for another product does not unlock this
                        // app.
                        if (MyEncryption.Authorizor.Value == AuthorizationResult.Success)
                        {
                            switch (CalvaTro.DataGlobals.ThisApp)
                            {
                                case WhichAppIsRunning.AirHORN:
                                    if (MyEncryption.Authorizor.TheProductIdThatWorked != AuthorizorProductID.AirHorn)
                                    {
                                        MyEncryption.Authorizor.Value = AuthorizationResult.Failed;
                                    }
                                    break;
                                case WhichAppIsRunning.AirHornDbx:
                                    if (MyEncryption.Authorizor.TheProductIdThatWorked != AuthorizorProductID.AirHornDbx)
                                    {
                                        MyEncryption.Authorizor.Value = AuthorizationResult.Failed;
                                    }
                                    break;
                                case WhichAppIsRunning.WifiCopper:
                                    if (MyEncryption.Authorizor.TheProductIdThatWorked != AuthorizorProductID.WifiCopper)
                                    {
                                        MyEncryption.Authorizor.Value = AuthorizationResult.Failed;
                                    }
                                    break;
                                case WhichAppIsRunning.WifiEagle:
                                    if (MyEncryption.Authorizor.TheProductIdThatWorked != AuthorizorProductID.WifiEagle)
                                    {
                                        MyEncryption.Authorizor.Value = AuthorizationResult.Failed;
                                    }
                                    break;
                                case WhichAppIsRunning.IMMITest:
                                    if (MyEncryption.Authorizor.TheProductIdThatWorked != AuthorizorProductID.IMMITest)
                                    {
                                        MyEncryption.Authorizor.Value = AuthorizationResult.Failed;
                                    }
                                    break;
                                case WhichAppIsRunning.PacCapTransmitter:
                                    if (MyEncryption.Authorizor.TheProductIdThatWorked != AuthorizorProductID.PacCapTransmitter)
                                    {
                                        MyEncryption.Authorizor.Value = AuthorizationResult.Failed;
                                    }
                                    break;
                                case WhichAppIsRunning.AirSleuthLite:
                                    if (MyEncryption.Authorizor.TheProductIdThatWorked != AuthorizorProductID.AirSleuthLite)
                                    {
                                        MyEncryption.Authorizor.Value = AuthorizationResult.Failed;
                                    }
                                    break;
                                case WhichAppIsRunning.AirSleuthPro:
                                    if (MyEncryption.Authorizor.TheProductIdThatWorked != AuthorizorProductID.AirSleuthPro)
                                    {
                                        MyEncryption.Authorizor.Value = AuthorizationResult.Failed;
                                    }
                                    break;
                                case WhichAppIsRunning.WifiSleuth:
                                    if (MyEncryption.Authorizor.TheProductIdThatWorked != AuthorizorProductID.WifiSleuth)
                                    {
                                        MyEncryption.Authorizor.Value = AuthorizationResult.Failed;
                                    }
                                    break;
                                default:
                                    Trace.Assert(false);
                                    return false;
                            }
                        }

                        // On success the entered code replaces RegistrationCode.txt, so the next
                        // start finds it in the stored-code loop above. The engine then receives
                        // the code and the hyphenated computed code.
                        if (MyEncryption.Authorizor.Value == AuthorizationResult.Success)
                        {
                            // These values are read from Authorizor after the registration form
                            // has closed.
                            string plainText_ActualRegistrationCode = MyEncryption.Authorizor.UserRegistrationCode;
                            string strActualMacAddress = MyEncryption.Authorizor.TheMacAddressThatWorked;

                            string strComputedRegistrationCodeWithDashes = MyEncryption.Authorizor.ComputedRegistrationCodeWithHyphens;

                            try
                            {
                                string strappname = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                                strappname = strappname + @"\RegistrationCode.txt";

                                if (System.IO.File.Exists(strappname) == true)
                                {
                                    System.IO.FileInfo finfo = new System.IO.FileInfo(strappname);
                                    // The existing file is deleted first, and WriteAllText then
                                    // creates it anew.
                                    finfo.Delete();
                                }

                                System.IO.File.WriteAllText(strappname, plainText_ActualRegistrationCode);

                                switch (CalvaTro.DataGlobals.ThisApp)
                                {
                                    case WhichAppIsRunning.AirHORN:
                                    case WhichAppIsRunning.WifiEagle:
                                    case WhichAppIsRunning.WifiCopper:
                                    case WhichAppIsRunning.AirHornDbx:
                                        if (DataGlobals.UsingNamedPipesIPC == false)
                                        {
                                            IfxEagleEngine.ThisInstance.CallSetUserRegistrationCode(plainText_ActualRegistrationCode);
                                            IfxEagleEngine.ThisInstance.CallSetComputedEncryptedCipher(strComputedRegistrationCodeWithDashes);
                                        }
                                        else
                                        {
                                            IpcEagle.SetUserRegistrationCode(plainText_ActualRegistrationCode);
                                            IpcEagle.SetComputedEncryptedCipher(strComputedRegistrationCodeWithDashes);
                                        }
                                        break;
                                    case WhichAppIsRunning.AirSleuthLite:
                                    case WhichAppIsRunning.AirSleuthPro:
                                    case WhichAppIsRunning.WifiSleuth:
                                        if (DataGlobals.UsingNamedPipesIPC == false)
                                        {
                                            IfxSleuthEngine.ThisInstance.CallSetUserRegistrationCode(plainText_ActualRegistrationCode);
                                            IfxSleuthEngine.ThisInstance.CallSetComputedEncryptedCipher(strComputedRegistrationCodeWithDashes);
                                        }
                                        else
                                        {
                                            IpcSleuth.SetUserRegistrationCode(plainText_ActualRegistrationCode);
                                            IpcSleuth.SetComputedEncryptedCipher(strComputedRegistrationCodeWithDashes);
                                        }
                                        break;
                                    // IMMITest reaches this default after the file has already
                                    // been written, and returns false with Value still Success.
                                    default:
                                        Trace.Assert(false);
                                        return false;
                                }
                            }
                            catch (Exception e)
                            {
                                // A failure while writing or handing the code to the engine is
                                // only logged; the method still returns true with Value left at
                                // Success.
                                DataGlobals.DbgView_PrintFileAndLineNumber("");
                                DataGlobals.DbgView_Exception(e.Message.ToString());
                            }
                            return true;
                        }
                        else
                        {
                            // A declined, failed or mismatched registration returns false, and
                            // Authorizor.Value tells the caller which outcome applies.
                            return false;
                        }
                    }
                }
            }
        }
    }
}
