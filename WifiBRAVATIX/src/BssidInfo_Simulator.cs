/*
 * Models one simulated access point whose readings are all kept as strings, and lets its signal
 * drift from one scan to the next. UpdateSignal_dBm takes a random step whose size grows as the
 * signal weakens. FriendlyQuality maps the dBm value to a label, and Frequency maps the channel
 * number to a 2.4 GHz frequency in MHz. Both UpdateSignal_dBm and FriendlyQuality need
 * m_strSignal_dBm to hold an integer, or Convert.ToInt32 throws.
 */
using System;
using CalvaTro;

namespace WifiBRAVATIX
{
    public class BssidInfo_Simulator
    {
        /// <summary>
        /// Shared by all instances, and each constructor replaces it, so every simulated access
        /// point draws from the generator created last.
        /// </summary>
        private static Random Rand_Num;
        public String m_strSsid = "";
        public String m_strBssid = "";
        public String m_strSignal_dBm = "";
        public String m_strNetworkType = "";
        public String m_strEncryptionStatus = "";
        public String m_strChannel = "";

        public BssidInfo_Simulator(String strSsid, String strBssid, String strSignal_dBm, String strNetworkType,
            String strEncryptionStatus, String strChannel)
        {
            m_strSsid = strSsid;
            m_strBssid = strBssid;
            m_strSignal_dBm = strSignal_dBm;
            m_strNetworkType = strNetworkType;
            m_strEncryptionStatus = strEncryptionStatus;
            m_strChannel = strChannel;
            Rand_Num = new Random((int)DateTime.Now.Ticks); //seed the random number
        }

        private bool IsEven(int integer)
        {
            return (integer % 2 == 0);
        }
        public void UpdateSignal_dBm()
        {
            int iRandomChange = 0;
            int rand_val = 0;

            int iDataElement = 0;

            // Works on the magnitude, so "-63" becomes 63 and stays positive until it is negated
            // again below.
            iDataElement = Convert.ToInt32(m_strSignal_dBm) * -1;
            // The step bound is the magnitude divided by 20. For 63 this gives 3, so the step is
            // 0, 1 or 2. Any magnitude under 40 gives 1, and modulo 1 is always 0, so signals
            // stronger than -40 dBm never move.
            int iChangeRange = iDataElement / 20;
            if (iChangeRange < 1)
                iChangeRange = 1;
            iRandomChange = Rand_Num.Next(0, 100) % iChangeRange;
            // rand_val falls in 1..99. An odd value shrinks the magnitude, making the signal
            // stronger, and an even value grows it.
            rand_val = Rand_Num.Next(1, 100) % 100;
            if (IsEven(rand_val) == false)
            {
                iDataElement = iDataElement - iRandomChange;
            }
            else
            {
                iDataElement = iDataElement + iRandomChange;
            }

            // Keeps the magnitude within 0..100, so the stored signal stays between 0 and -100
            // dBm.
            if (iDataElement < 0)
                iDataElement = 0;
            if (iDataElement > 100)
                iDataElement = 100;

            iDataElement = iDataElement * -1;
            m_strSignal_dBm = iDataElement.ToString();
        }

        /// <summary>
        /// converts the signal in dBm to a string representation that Displays to the
        /// user friendly wording.
        /// </summary>
        /// <value>a human readable string of the signal's current condition.</value>
        public String FriendlyQuality
        {
            get
            {
                int iSignal = Convert.ToInt32(m_strSignal_dBm);
                // The comparisons are strict, so -57 reads "Very Good" and -90 reads "Poor".
                if (iSignal > -57)
                    return "Excellent";
                else if (iSignal > -67)
                    return "Very Good";
                else if (iSignal > -71)
                    return "Good";
                else if (iSignal > -81)
                    return "Low";
                else if (iSignal > -90)
                    return "Very Low";
                else
                    return "Poor";

            }
        }

        /// <summary>
        /// Converts String m_strChannel to Radio frequency String via table lookup.
        /// </summary>
        /// <value>Frequency as an expression of string</value>
        public String Frequency
        {
            get
            {
                // Channels 1 to 13 are spaced 5 MHz apart starting at 2412, and channel 14 is
                // 2484. Any other string, including 5 GHz channels, falls through to "Unknown".
                switch (m_strChannel)
                {
                    case "1":
                        return "2412";

                    case "2":
                        return "2417";

                    case "3":
                        return "2422";

                    case "4":
                        return "2427";

                    case "5":
                        return "2432";

                    case "6":
                        return "2437";

                    case "7":
                        return "2442";

                    case "8":
                        return "2447";

                    case "9":
                        return "2452";

                    case "10":
                        return "2457";

                    case "11":
                        return "2462";

                    case "12":
                        return "2467";

                    case "13":
                        return "2472";

                    case "14":
                        return "2484";
                }
                return "Unknown";
            }
        } /// public String Frequency
    } /// public class BssidInfo_Simulator
}
