using System;
using CalvaTro.Charts;
using System.Windows.Forms;
using System.Collections;

namespace CalvaTro
{
    /// <summary>
    /// Callback_WmCopyData, Callback_WmCopyData2 and Callback_WmCopyData3 have the same signatures
    /// as deltype07, deltype08 and deltype09 in DataGlobal.cs, so these methods can be passed as
    /// those delegates.
    /// </summary>
    internal interface IScannerCallbacks
    {
        // any type of Wifi Scanning (WifiEagle, WifiGauge, AirSleuth, WifiProfiler)
        void Callback_BssidListScanCompleted(ArrayList aoBssidInfos);
        void Callback_BssidListScanCompleted2(ArrayList aoBssidInfos, Int64 lParam1, Int64 lParam2);
        void Callback_WmCopyData(InteropDataType eInteropDataType, float[] afScannedFrequencies, int[] aiSignalStrengths, int iNElems);
        void Callback_WmCopyData2(InteropDataType eInteropDataType, int[] aiChannelValues, int iNElems); // currently used by Eagle only for Service Graph/Optimal DataType_BestChannelResults
        void Callback_WmCopyData3(InteropDataType eInteropDataType, int iValue); // currently used by Scout only for current/max dwell time used in AirScout

        //RF Explorer realtime scan completion
        void Callback_WmCopyData4(InteropDataType eInteropDataType, BestChannelResults[] aoBestChannelResults, int iNElems); // currently used by PRO & Mobile edition for BSSID bests


        // only AirSleuth scanning (all modes)
        void Callback_SleuthScanCompleted();

        // any apps using 'splash/CommonSplash', ie. 'data player & net player'
        void Callback_ExitApp();

        // any logging implementations
        void Callback_StopLogging();
    } // EOF Interface IScannerCallbacks
}
