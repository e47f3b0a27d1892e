/*
 * Checks a user-entered registration code against codes derived from machine serial numbers, and
 * records which serial and product matched. Callers read Instance once to build the shared
 * product-name and serial lists, then set SerialNumber or fill ListOfSerialNumbers, then call
 * AuthorizeSerialNumber_AES. With serials in the list, it tries every product and serial pair;
 * otherwise it checks the single SerialNumber. A code is derived by cleaning the serial, passing
 * it through CRijndael.EncryptString and AsciiToHexadecimal, cleaning again, and comparing 20 hex
 * digits case-insensitively with the cleaned user code. All state is static and each check
 * overwrites it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using CalvaTro;

namespace MyEncryption
{
    //**********************************************************************
    /// \class Authorizor
    /// \brief 
    /// Authorizor Class
    /// Static class with properties and methods to interface with the 
    /// low level aspects of the AES handling.
    //**********************************************************************
    public sealed class Authorizor
    {

        /// <summary>
        /// Marked volatile so the unlocked null check in Instance sees a fully constructed object.
        /// </summary>
        private static volatile Authorizor _Instance;
        /// <summary>
        /// Starts as None and changes only through the Value setter.
        /// </summary>
        private static AuthorizationResult m_Value = AuthorizationResult.None;
        private static string s_strUserRegistrationCode = "";
        private static string m_strSerialNumber = "";
        /// <summary>
        /// Null until Instance is first read. When it is non-empty, AuthorizeSerialNumber_AES
        /// switches to the multi-serial search.
        /// </summary>
        public static ArrayList m_astrListOfSerialNumbers = null;
        private static string s_strProductName = "";
        /// <summary>
        /// Written only on a successful AES match: the cleaned single serial, or the uncleaned list
        /// entry in the multi-serial path.
        /// </summary>
        private static string s_strTheMacAddressThatWorked = "";
        private static string s_strComputedRegistrationCodeWithHyphens = "";
        /// <summary>
        /// Null until the constructor runs, so the product-name lookups and the multi-serial search
        /// throw NullReferenceException if Instance has not been read first.
        /// </summary>
        private static ArrayList m_astrListOfProductNames = null;
        private static AuthorizorProductID m_eProductID = AuthorizorProductID.None;
        private static WhichAppIsRunning m_eWhichAppIsRunning = WhichAppIsRunning.Unknown;

        # region Properties
        public static WhichAppIsRunning TheRunningApp
        {
            set { m_eWhichAppIsRunning = value; }
            get { return m_eWhichAppIsRunning; }
        }
        
        /// <summary> Thread protection object for the singleton </summary> 
        private static object syncRoot = new Object();
        /// <summary>
        /// Double-checked locking. The outer check skips the lock once the object exists; the inner
        /// check stops two threads that both saw null from each running the constructor, which
        /// would recreate the static lists.
        /// </summary>
        public static Authorizor Instance
        {
            get
            {
                if (_Instance == null)
                {
                    lock (syncRoot)
                    {
                        if (_Instance == null)
                        {
                            _Instance = new Authorizor();
                        }
                    }
                }
                return _Instance;
            }
        }

        /// <summary>
        /// Private, so reading Instance is the only way to run it; it is the only place the
        /// product-name list is filled.
        /// </summary>
        private Authorizor()
        {
            m_astrListOfSerialNumbers = new ArrayList();
            m_astrListOfSerialNumbers.Clear();

            m_astrListOfProductNames = new ArrayList();
            m_astrListOfProductNames.Clear();
            // NOTE: Order cannot be changed because it matches order in telling one app from another!!!
            m_astrListOfProductNames.Add("RFEXPLORER");          // index=0
            m_astrListOfProductNames.Add("AIRSLEUTH-PRO");       // index=1
            m_astrListOfProductNames.Add("AIRSLEUTH-LITE");      // index=2
            m_astrListOfProductNames.Add("WIFISLEUTH");          // index=3
            m_astrListOfProductNames.Add("AIRHORN");             // 4
            m_astrListOfProductNames.Add("WIFIEAGLE");           // 5
            m_astrListOfProductNames.Add("WIFICOPPER");          // 6
            m_astrListOfProductNames.Add("AIRHORNDBX");          // 7
            m_astrListOfProductNames.Add("IMMITEST");            // 8
            m_astrListOfProductNames.Add("AIRQT");               // 9
            m_astrListOfProductNames.Add("WIFIGAUGE");           // 10
            m_astrListOfProductNames.Add("GENERICAPP");          // 11
            m_astrListOfProductNames.Add("PACCAPTRANSMITTER");   // 12
            m_astrListOfProductNames.Add("WIFIPROFILER");        // 13
            m_astrListOfProductNames.Add("WIFISCOPE");           // 14
            m_astrListOfProductNames.Add("VERALINK");            // 15

            m_astrListOfProductNames.Add("PAWS4400");            // 16
            m_astrListOfProductNames.Add("TOUCHSTONE");          // 17
            m_astrListOfProductNames.Add("TOUCHSTONEPRO");       // 18
            m_astrListOfProductNames.Add("CLEARWAVES");          // 19
            m_astrListOfProductNames.Add("WIFIBUILDER");          // 20
            

        }

        public static AuthorizationResult Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
        /// <summary>
        /// Holds the code as last stored by a check, which in the single-serial paths is the
        /// caller's text before cleaning.
        /// </summary>
        public static String UserRegistrationCode
        {
            get { return s_strUserRegistrationCode; }
            set { s_strUserRegistrationCode = value; }
        }
        public static String SerialNumber
        {
            get { return m_strSerialNumber; }
            set { m_strSerialNumber = value; }
        }
        public static String TheMacAddressThatWorked
        {
            get { return s_strTheMacAddressThatWorked; }
            set { s_strTheMacAddressThatWorked = value; }
        }
        /// <summary>
        /// Read-only and written only when an AES check succeeds, so it keeps the last successful
        /// code across later failed checks.
        /// </summary>
        public static String ComputedRegistrationCodeWithHyphens
        {
            get { return s_strComputedRegistrationCodeWithHyphens; }
        }

        /// <summary>
        /// Replacing the list through this setter changes which path AuthorizeSerialNumber_AES
        /// takes; a null list makes its Count check throw.
        /// </summary>
        public static ArrayList ListOfSerialNumbers
        {
            get { return m_astrListOfSerialNumbers; }
            set { m_astrListOfSerialNumbers = value; }
        }

        // used in multi-product or multi-serial number authorization checking
        public static String ProductName
        {
            get { return s_strProductName; }
            set { s_strProductName = value; }
        }
 
        public static AuthorizorProductID TheProductIdThatWorked
        {
            get { return m_eProductID; }
            set { m_eProductID = value; }
        }
        #endregion

        /// <summary>
        /// Parses the ID as an index into the product list: "7" gives AIRHORNDBX, while "21" or
        /// "-1" give NA. A non-numeric string throws FormatException, and null parses as 0.
        /// </summary>
        public static string GetProductNameFromID (string strProductID)
        {
            int iIndex = Convert.ToInt32(strProductID);
            if (iIndex >=0 && iIndex < m_astrListOfProductNames.Count)
                return m_astrListOfProductNames[iIndex].ToString().ToUpper();
            else
                return "NA";
        }

        /// <summary>
        /// Exact, case-sensitive match. The list position is cast straight to the enum, so
        /// "AIRHORN" at index 4 yields the ID whose value is 4. An unknown name yields None.
        /// </summary>
        public static AuthorizorProductID GetProductIdFromName (string strProductName)
        {
            int iIndex = 0;
            foreach (string strTemp in m_astrListOfProductNames)
            {
                if (strTemp.Equals(strProductName))
                    return (AuthorizorProductID)iIndex;
                else
                    iIndex++;
            }

            return AuthorizorProductID.None;
        }

        /// <summary>
        /// Most cases pass the same-named value through. TestRFExplorer, WifiExplorer and any
        /// unlisted value give None. WifiEagle and WifiCopper each return the other's product ID,
        /// so check each pair case by case before editing.
        /// </summary>
        public static AuthorizorProductID GetProductIdFromWhichAppIsRunning(WhichAppIsRunning eRunningApp)
        {
            // Product IDs must match GetProductIdFromWhichAppIsRunning code in KeyGenTool
            switch (eRunningApp)
            {
                case WhichAppIsRunning.AirHORN: 
                    return AuthorizorProductID.AirHorn;
                case WhichAppIsRunning.AirHornDbx:
                    return AuthorizorProductID.AirHornDbx;
                case WhichAppIsRunning.AirSleuthLite:
                    return AuthorizorProductID.AirSleuthLite;
                case WhichAppIsRunning.AirSleuthPro:
                    return AuthorizorProductID.AirSleuthPro;
                case WhichAppIsRunning.TestRFExplorer:
                    return AuthorizorProductID.None;
                case WhichAppIsRunning.WifiEagle:
                    return AuthorizorProductID.WifiCopper;
                case WhichAppIsRunning.WifiGauge:
                    return AuthorizorProductID.WifiGauge;
                case WhichAppIsRunning.WifiCopper:
                    return AuthorizorProductID.WifiEagle;
                case WhichAppIsRunning.IMMITest:
                    return AuthorizorProductID.IMMITest;
                case WhichAppIsRunning.GenericApp:
                    return AuthorizorProductID.GenericApp;
                case WhichAppIsRunning.AirQT:
                    return AuthorizorProductID.AirQT;
                case WhichAppIsRunning.WifiExplorer:
                    return AuthorizorProductID.None;
                case WhichAppIsRunning.WifiSleuth:
                    return AuthorizorProductID.WifiSleuth;
                case WhichAppIsRunning.PacCapTransmitter:
                    return AuthorizorProductID.PacCapTransmitter;
                case WhichAppIsRunning.VeraLink:
                    return AuthorizorProductID.VeraLink;   
                case WhichAppIsRunning.PAWS4400:
                    return AuthorizorProductID.PAWS4400;   
                case WhichAppIsRunning.Touchstone:
                    return AuthorizorProductID.Touchstone;   
                case WhichAppIsRunning.TouchstonePro:
                    return AuthorizorProductID.TouchstonePro;   
                case WhichAppIsRunning.WifiSurveyor:
                    return AuthorizorProductID.WifiSurveyor;   
                case WhichAppIsRunning.ClearWaves:
                    return AuthorizorProductID.ClearWaves;   
                
                case WhichAppIsRunning.WifiProfiler:
                    return AuthorizorProductID.WifiProfiler;   
                case WhichAppIsRunning.WifiScope:
                    return AuthorizorProductID.WifiScope;

                default:
                    return AuthorizorProductID.None;
            }
        }

        /// <summary>
        /// Builds a hyphen-grouped key from strTemp2, the hex form of the cleaned MAC, and always
        /// returns true. The hex string must be at least 20 characters, or the truncation step
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public static bool EncryptMacAddr(string strMacAddr, ref string strComputedLicenseKey)
        {
            CRijndael myCrypt = new CRijndael(Encryptor.PassPhrase, Encryptor.SaltValue);

            // remove extraneous characters.
            strMacAddr = myCrypt.RemoveExtraneousCharacters(strMacAddr);
            // encrypt the pass code.
            string strTemp = myCrypt.EncryptString(strMacAddr);
            // convert to a hexadecimal pass code so we can send it via http/email.
            string strTemp2 = myCrypt.AsciiToHexadecimal(strMacAddr);
            // remove unwanted characters.
            strTemp2 = myCrypt.RemoveExtraneousCharacters(strTemp2);
            // trucate it to just 20 hexadecimal digits.
            string strTemp3 = strTemp2.Remove(20, strTemp2.Length - 20);

            strComputedLicenseKey = strTemp2;

            // Positions step by 5 because each insert shifts later characters one place, so 12 hex
            // digits 0123456789AB become 0123-4567-89AB. The bound is the unhyphenated length, so
            // no hyphen lands at the end.
            for (int i = 4; i < strTemp2.Length; i += 5 )
            {
                strComputedLicenseKey = strComputedLicenseKey.Insert(i, "-");
            }

            return true;
        }

        public static bool AuthorizeSerialNumber_AES(string strUserRegistrationCode, 
            ref string strComputedRegistrationCodeWithHyphens)
        {
            // A non-empty serial list always takes the multi-serial path, and SerialNumber is then
            // ignored.
            if (m_astrListOfSerialNumbers.Count > 0)
            {
                return AuthorizeSerialNumber_AES_CheckMultipleMacAddresses(
                    strUserRegistrationCode, ref strComputedRegistrationCodeWithHyphens);
            }
            else
            {
                // Single-serial path: m_strSerialNumber must be set beforehand and is overwritten
                // here with its cleaned form.
                CRijndael myCrypt =
                    new CRijndael(Encryptor.PassPhrase, Encryptor.SaltValue);

                // remove extraneous characters.
                m_strSerialNumber =
                    myCrypt.RemoveExtraneousCharacters(m_strSerialNumber);
                // Stored before cleaning, so UserRegistrationCode keeps exactly what was passed
                // in.
                UserRegistrationCode = strUserRegistrationCode;
                strUserRegistrationCode =
                    myCrypt.RemoveExtraneousCharacters(strUserRegistrationCode);

                // encrypt the pass code.
                string strTemp =
                    myCrypt.EncryptString(m_strSerialNumber);
                // convert to a hexadecimal pass code so we can send it via http/email.
                string strTemp2 =
                    myCrypt.AsciiToHexadecimal(strTemp);
                // remove unwanted characters.
                strTemp2 =
                    myCrypt.RemoveExtraneousCharacters(strTemp2);
                // truncate it to just 20 hexadecimal digits.
                string strTemp3 =
                    strTemp2.Remove(20, strTemp2.Length - 20);

                // The ref output is filled whether or not the codes match.
                strComputedRegistrationCodeWithHyphens = strTemp2;

                // With 20 or more hex digits, the first 24 characters come out as five four-digit
                // groups, e.g. 0123456789ABCDEF0123... gives 0123-4567-89AB-CDEF-0123.
                for (int i = 4; i < strTemp2.Length; i += 5)
                {
                    strComputedRegistrationCodeWithHyphens =
                        strComputedRegistrationCodeWithHyphens.Insert(i, "-");
                }

                // Now, truncate up to 24 digits (5 hex digits and 4 hyphens)
                // this will be to be displayed later to the user.
                strComputedRegistrationCodeWithHyphens =
                    strComputedRegistrationCodeWithHyphens.Remove(24, strComputedRegistrationCodeWithHyphens.Length - 24);

                // The cleaned user code must equal the first 20 hex digits apart from letter case;
                // an entry that is longer or shorter fails.
                if (strUserRegistrationCode.ToString().Equals(strTemp3,
                    StringComparison.OrdinalIgnoreCase))
                {
                    // Only a match updates the recorded serial, code and product. ProductName must
                    // already be set, or the recorded product ID is None.
                    s_strTheMacAddressThatWorked = m_strSerialNumber;
                    s_strComputedRegistrationCodeWithHyphens = strComputedRegistrationCodeWithHyphens;
                    TheProductIdThatWorked = GetProductIdFromName(ProductName);
                    return true; // we do!
                }
                else
                {
                    return false; // we do not!
                }
            }
        }
        
        /// <summary>
        /// Tries each product name in list order against each serial in the list, and stops at the
        /// first pair whose last 20 hex digits match the cleaned user code.
        /// </summary>
        public static bool AuthorizeSerialNumber_AES_CheckMultipleMacAddresses(string strUserRegistrationCode, 
            ref string strComputedRegistrationCodeWithHyphens)
        {
            // Cleared first so that a failed search leaves None rather than an earlier result.
            TheProductIdThatWorked = AuthorizorProductID.None;

             // Find which product we are checking for
            foreach (string strProductName in m_astrListOfProductNames)
            { 
                CRijndael myCrypt =
                    new CRijndael(Encryptor.PassPhrase, Encryptor.SaltValue);
                // Each product name is set in turn, and on a match GetProductIdFromName turns the
                // current one into the recorded ID. After a failed search it holds the last list
                // entry, WIFIBUILDER.
                ProductName = strProductName;


                // For the first product this stores the raw code. From the second product on,
                // strUserRegistrationCode has already been cleaned, so the cleaned form is stored
                // instead.
                UserRegistrationCode = strUserRegistrationCode;
                strUserRegistrationCode =
                    myCrypt.RemoveExtraneousCharacters(strUserRegistrationCode);

                // Go through a loop, checking registration code against all MAC addresses
                foreach (string strTempSerialNumber in m_astrListOfSerialNumbers)
                {
                    // Overwritten with each serial tried, and left at the last one if nothing
                    // matches.
                    m_strSerialNumber = strTempSerialNumber;

                    // remove extraneous characters.
                    m_strSerialNumber = myCrypt.RemoveExtraneousCharacters(m_strSerialNumber);

                    // encrypt the pass code.
                    string strTemp = myCrypt.EncryptString(m_strSerialNumber);

                    // convert to a hexadecimal pass code so we can send it via http/email.
                    string strTemp2 = myCrypt.AsciiToHexadecimal(strTemp);

                    // remove unwanted characters.
                    strTemp2 = myCrypt.RemoveExtraneousCharacters(strTemp2);

                    // This will actually return what is to be displayed later to the user
                    // the truncated final registration code (last 20 hex digits)
                    string strTempDisplay = strTemp2.Substring(strTemp2.Length - 20, 20);

                    // but we want to return the 24 characters with the dashes in it, for display
                    strComputedRegistrationCodeWithHyphens = strTemp2;
                    // insert hyphens to form a more readable string, every four characters.
                    int iTemp = strTemp2.Length / 4;
                    // iTemp - 1 hyphens go in at positions 4, 9, 14 and so on. A 32-digit hex
                    // string has iTemp 8 and gains 7 hyphens, giving eight four-digit groups in 39
                    // characters.
                    int iStart = 4;
                    for (int i = 1; i < iTemp; i++)
                    {
                        strComputedRegistrationCodeWithHyphens =
                            strComputedRegistrationCodeWithHyphens.Insert(iStart, "-");
                        iStart += 5;
                    }

                    // Keeps the last five groups: groups AAAA to HHHH leave
                    // DDDD-EEEE-FFFF-GGGG-HHHH. This equals the 20 digits in strTempDisplay when
                    // the hex length is a multiple of 4. Fewer than 24 characters would throw.
                    strComputedRegistrationCodeWithHyphens = strComputedRegistrationCodeWithHyphens.Substring
                        (strComputedRegistrationCodeWithHyphens.Length - 24, 24);

                    // Unlike the single-serial path, the comparison uses the last 20 hex digits
                    // rather than the first.
                    if (strUserRegistrationCode.ToString().Equals(strTempDisplay,
                        StringComparison.OrdinalIgnoreCase))
                    {
                        // Records the uncleaned list entry rather than the cleaned
                        // m_strSerialNumber.
                        s_strTheMacAddressThatWorked = strTempSerialNumber;
                        s_strComputedRegistrationCodeWithHyphens = strComputedRegistrationCodeWithHyphens;
                        TheProductIdThatWorked = GetProductIdFromName (ProductName);
                        return true; // we do!
                    }
                }
            }
            // No pair matched. With a non-empty list, the ref output holds the code for the last
            // serial tried.
            return false;
        }

        /// <summary>
        /// Same single-serial check built on CTripleDES. It compares the first 20 hex digits but
        /// records nothing about a match and returns no hyphenated code.
        /// </summary>
        public static bool AuthorizeSerialNumber_DES3(string strUserRegistrationCode)
        {
            CTripleDES myCrypt =
                new CTripleDES(Encryptor.PassPhrase, Encryptor.SaltValue);

            // remove extraneous characters.
            m_strSerialNumber =
                myCrypt.RemoveExtraneousCharacters(m_strSerialNumber);
            // The raw code is stored before cleaning, as in the AES path.
            UserRegistrationCode = strUserRegistrationCode;
            UserRegistrationCode = strUserRegistrationCode;
            strUserRegistrationCode =
                myCrypt.RemoveExtraneousCharacters(strUserRegistrationCode);


            // encrypt the pass code.
            string strTemp =
                myCrypt.EncryptString(m_strSerialNumber);
            // convert to a hexadecimal pass code so we can send it via http/email.
            string strTemp2 =
                myCrypt.AsciiToHexadecimal(strTemp);
            // remove unwanted characters.
            strTemp2 =
                myCrypt.RemoveExtraneousCharacters(strTemp2);
            // truncate it to just 20 hexadecimal digits.
            string strTemp3 =
                strTemp2.Remove(20, strTemp2.Length - 20);

            if (strUserRegistrationCode.ToString().Equals(strTemp3,
                StringComparison.OrdinalIgnoreCase))
            {
                return true; // we do!
            }
            else
            {
                return false; // we do not!
            }
        }
    }
}
