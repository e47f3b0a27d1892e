/*
 * Draws a live timecourse of Bluetooth LE advertisement signal strength, one subset per reported
 * device, on top of BasicAPTimecourse. The constructor and Recreate set titles, axis labels and
 * subset count, then call CreateChart. CreateChart builds the common chart, routes custom Y grid
 * numbers to the static Callback_PeCustomGridNumber and clears the data. For each sample,
 * UpdateData_Real writes one point per device into column m_nRealTimeCounter, refreshes legend
 * styles and colours through UpdateData_Labels_I, and moves the zoom window forward once time
 * passes its end.
 */
using System;
using System.Collections;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using Gigasoft.ProEssentials.EventArg;

using PelmeTec;
using CalvaTro;

namespace RaldaVan
{
  public class Scanner_BleDevicesTimecourses : BasicAPTimecourse
  {
    /// <summary>
    /// Makes labels DEVICE_1, DEVICE_2 and so on, one for each subset the chart currently has, then
    /// builds the chart at the end of construction.
    /// </summary>
    public Scanner_BleDevicesTimecourses () : base()
    {
      //Chart Title and Subtitle
      PeString.MainTitle = BRAVATIX_ChartTitle = "Timecourse of Bluetooth LE Adverstisements";
      PeString.SubTitle  = BRAVATIX_ChartSubtitle = "";

      //X axis Label
      PeString.XAxisLabel = BRAVATIX_XAxisLabel = "Current-Time (Hour:Min:Sec)";

      //Y axis Label
      PeString.YAxisLabel = BRAVATIX_YAxisLabel = "Signal Strength (dBm)";

      //Create arraylists of labels that will be used in the legend and color table
      BRAVATIX_NSubsets = 2;
      m_oListSubsetLabels = new ArrayList();
      SubsetLabels.Clear();
      for (int i=0; i<PeData.Subsets; i++) SubsetLabels.Add("DEVICE_" + (i+1).ToString());

      //Create chart
      CreateChart();
    }

    /// <summary>
    /// Only properties that carry a value are applied. Strings equal to DataGlobals.NOT_SET
    /// (ignoring case), integers equal to PROP_NOT_SPECIFIED_INTEGER and a ChartingMode of NoChange
    /// leave the current setting, and the chart is then rebuilt.
    /// </summary>
    public virtual void Recreate (InitialProperties props)
    {
      //let MODE be changed dynamically
      if ((CalvaTro.ChartingMode) CalvaTro.ChartingMode.NoChange != props.PropChartingMode) ThisChartingMode = props.PropChartingMode;

      if (!props.PropChartTitle.Equals(DataGlobals.NOT_SET, System.StringComparison.OrdinalIgnoreCase)) BRAVATIX_ChartTitle = props.PropChartTitle;
      if (!props.PropChartSubtitle.Equals(DataGlobals.NOT_SET, System.StringComparison.OrdinalIgnoreCase)) BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
      if (!props.PropXAxisLabel.Equals(DataGlobals.NOT_SET, System.StringComparison.OrdinalIgnoreCase)) BRAVATIX_XAxisLabel = props.PropXAxisLabel;
      if (!props.PropYAxisLabel.Equals(DataGlobals.NOT_SET, System.StringComparison.OrdinalIgnoreCase)) BRAVATIX_YAxisLabel = props.PropYAxisLabel;

      if (DataGlobals.PROP_NOT_SPECIFIED_INTEGER != props.PropNDataPoints) BRAVATIX_NDataPoints = props.PropNDataPoints;
      if (DataGlobals.PROP_NOT_SPECIFIED_INTEGER != props.PropNSubsets)    BRAVATIX_NSubsets    = props.PropNSubsets;

      CreateChart();
    }

    //-------------------> HELPER FUNCTIONS <---------------

    //Subset Colors can be changed at anytime.
    public void UpdateData_SubsetColors (ArrayList astrBssid)
    {
      // Colour i is looked up from BSSID i, so subset colours follow the order of the device list.
      for (int i=0; i<astrBssid.Count; i++) {
        PeColor.SubsetColors[i] = Helpers.GetColorAssociatedWithBssid(astrBssid[i].ToString());
      }
    }




    /// <summary>
    /// Rebuilds legend labels, line styles and colours from the device list and the grid control.
    /// The check and selection flags are indexed by SSID position, so the SSID list has to line up
    /// one-to-one with aoBssidInfos.
    /// </summary>
    protected void UpdateData_Labels_I (ArrayList aoBssidInfos, BluetoothGridCtrl gl)
    {
      ArrayList astrSsids = new ArrayList();  astrSsids.Clear();
      BLEDeviceInfo.BssidInfosToSsidList(aoBssidInfos, ref astrSsids);
      ArrayList astrBssids = new ArrayList(); astrBssids.Clear();
      BLEDeviceInfo.BssidInfosToBssidList(aoBssidInfos, ref astrBssids);

      ArrayList aoCheckStatus = new ArrayList();  aoCheckStatus.Clear();
      ArrayList aoSelected    = new ArrayList();  aoSelected.Clear();
      foreach (BLEDeviceInfo bssidInfo in aoBssidInfos) {
        if (BluetoothGridCtrl.IsCurrentlyChecked(bssidInfo, gl)) {
             aoCheckStatus.Add(true);
        } else { aoCheckStatus.Add(false); }

        if (BluetoothGridCtrl.IsBssidSelected(bssidInfo, gl)) {
             aoSelected.Add(true);
        } else { aoSelected.Add(false); }
      }


      // With no SSIDs, the labels, line types and colours keep their previous values.
      if (0 == astrSsids.Count) return;

      PeString.SubsetLabels.Clear();
      PeLegend.SubsetLineTypes.Clear();
      PeColor.SubsetColors.Clear();
      // A single device's name goes into the subtitle instead of a subset label.
      if (1 == astrSsids.Count) {
        PeString.SubTitle = "[" + astrSsids[0].ToString() + "]";
        PeFont.SubTitle.Font = "Courier New";
        PeFont.SubTitle.Bold = false;
        PeLegend.SubsetLineTypes[0] = LineType.Dot;
      } else {
        for (int i=0; i<astrSsids.Count; i++)
          PeString.SubsetLabels[i] = astrSsids[i].ToString();
      }


      for (int i=0; i<astrSsids.Count; i++) {
        // Unchecked devices are dotted and checked ones are thin solid; a device that is both
        // checked and selected is drawn extra-extra-thin solid.
        if (true == (bool)aoCheckStatus[i]) {
          PeLegend.SubsetLineTypes[i] = LineType.ThinSolid;
          if (true == (bool)aoSelected[i]) {
            PeLegend.SubsetLineTypes[i] = LineType.ExtraExtraThinSolid;
          }
        } else {
          PeLegend.SubsetLineTypes[i] = LineType.Dot;
        }
        PeLegend.Style = LegendStyle.OneLine;
      }

      // Each device is registered in the colour table before UpdateData_SubsetColors looks up its
      // colour.
      foreach (BLEDeviceInfo bssidInfo in aoBssidInfos) {
        BLEDeviceInfo.AddBssidToColorTable(bssidInfo);
      }

      UpdateData_SubsetColors(astrBssids);
    }


    public override bool UpdateData_Test ()
    {
      return base.UpdateData_Test ();
    }


    public override bool UpdateData_Zero ()
    {
      return base.UpdateData_Zero ();
    }





    public delegate void deltype_PeCustomGridNumber (object sender, CustomGridNumberEventArgs e);
    /// <summary>
    /// The host sets this to format custom Y grid numbers; while it is null, the chart event is
    /// ignored.
    /// </summary>
    public static deltype_PeCustomGridNumber Callback_PeCustomGridNumber;

    /// <summary>
    /// Adds one sample per device at time dOleDateTime. Returns false if the chart is disposed or
    /// any step throws.
    /// </summary>
    public bool UpdateData_Real (ArrayList aoBssidInfos, double dOleDateTime, BluetoothGridCtrl gl)
    {
      double  x = dOleDateTime;

      //Overflow check
      try {
        if (IsDisposed) {
          return false;
        }

        // The subset count only grows here, when more devices are reported than the chart holds.
        if (aoBssidInfos.Count > PeData.Subsets) {
          PeData.Subsets = aoBssidInfos.Count;
        }
        // At least BRAVATIX_NSubsets subsets are kept even when fewer devices are reported.
        ReDimension(Math.Max(aoBssidInfos.Count, BRAVATIX_NSubsets), MAX_DATA_POINTS);

        //Values can be anything greater than base.
        float[] speedP = new float[aoBssidInfos.Count];
        // dBm is shifted by 100 and clamped to 1..100: -60 dBm plots as 40, -105 dBm as 1 and +5
        // dBm as 100.
        for (int i=0; i<aoBssidInfos.Count; i++) {
          speedP[i] = Convert.ToInt32(((BLEDeviceInfo)aoBssidInfos[i]).Signal_dBm.ToString());
          speedP[i] = speedP[i] + 100;
          if (speedP[i] > 100) speedP[i] = 100;
          if (speedP[i] <   1) speedP[i] = 1;
        }

        // Once the write position reaches 1999, it moves back by 250, so that sample lands in
        // column 1749. The two PEvset calls pass newly allocated zero-filled arrays of 250 values
        // per device.
        if (m_nRealTimeCounter >= 1999) {
          m_nRealTimeCounter -= 250;
          int countValues2Move = 250 * aoBssidInfos.Count;
          double[] srcX4Shift = new double[countValues2Move];
          double[] dstX4Shift = new double[countValues2Move];
          Api.PEvset (PeSpecial.HObject, 3276, srcX4Shift, 250);
          Api.PEvset (PeSpecial.HObject, 3659, dstX4Shift, 250);
        }

        // Device i is always written to subset i, so each line follows one device only while the
        // list order stays the same between calls.
        for (int i=0; i<aoBssidInfos.Count; i++) {
          PeData.Xii[i, m_nRealTimeCounter] = x;
          PeData.Y[i, m_nRealTimeCounter]   = speedP[i];
        }
        UpdateData_Labels_I(aoBssidInfos, gl);

        m_nRealTimeCounter++;
        // Once time passes the zoom end, the window steps forward by m_dZoomSmallInterval and
        // keeps its width m_dZoomInterval. The manual X range starts at subset 0's time in column
        // 1.
        if (x > m_dZoomEnd) {
          m_dZoomEnd   += m_dZoomSmallInterval;
          m_dZoomStart  = m_dZoomEnd - m_dZoomInterval;
          PeGrid.Zoom.MinX = m_dZoomStart;
          PeGrid.Zoom.MaxX = m_dZoomEnd;
          PeGrid.Configure.ManualMinX  = PeData.Xii[0, 1];
          PeGrid.Configure.ManualMaxX  = m_dZoomEnd;
        }

      } catch (Exception) {
        return false;
      }
      return true;
    }


    private void PEChart_PeCustomGridNumber (object sender, CustomGridNumberEventArgs e)
    {
      if (Callback_PeCustomGridNumber != null) {
        Callback_PeCustomGridNumber.Invoke(sender, e);
      }
    }




    /// <summary>
    /// Does nothing once disposed. Otherwise it builds the common chart, turns on custom Y grid
    /// numbers raised through PEChart_PeCustomGridNumber, applies the DarkInset style and clears
    /// the data with UpdateData_Zero.
    /// </summary>
    public void CreateChart ()
    {
      if (IsDisposed) return;
      CreateChartCommon_I();

      PeGrid.WorkingAxis = 0;  //optional - 0 is default
      PeGrid.Option.CustomGridNumbersY = true;

      this.PeCustomGridNumber +=new Gigasoft.ProEssentials.Pesgo.CustomGridNumberEventHandler(PEChart_PeCustomGridNumber);

      PeColor.QuickStyle = QuickStyle.DarkInset;

      UpdateData_Zero();
    }
  }
}
