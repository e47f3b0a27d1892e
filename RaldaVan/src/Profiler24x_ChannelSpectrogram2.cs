/*
 * Draws a three-dimensional channel spectrogram in which each subset is one Wi-Fi channel and each
 * data point one sweep, with the level on Y set to 0..100 by the constructor. CreateChart runs the
 * common setup and saves the chart into m_MemoryStream before zeroing the data. Each
 * UpdateData_Real call loads that saved chart back, fills the X, Y and Z arrays from the rows in
 * CircQData, pushes them with Api.PEvset, reapplies the Y scaling and saves the chart to the
 * stream again. The stream is thus the state the next update starts from. Recreate changes titles,
 * sizes and subset labels, then rebuilds through CreateChart.
 */
using System;
using System.Windows.Forms;
using CalvaTro;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums ;

// ************************************************
namespace RaldaVan {
  public class Profiler24x_ChannelSpectrogram2 : BasicChannelSpectrogram
  {

          /// <summary>
          /// Holds 19 channel numbers used as subset labels in Radio5x; Recreate reads one entry
          /// per subset, so that branch needs COUNT_WIFICHANNELS_24X_5X to be at most 19.
          /// </summary>
          static private int[] s_aiAvailabelChannels_5x = { 36, 40, 44, 48, 52,
                                                            56, 60, 64,

                                                            100, 104, 108, 112,
                                                            116, 120, 124, 128,
                                                            132, 136, 140 } ;

          /// <summary>
          /// Property ids handed to Api.PEvset for the X, Y and Z arrays.
          /// </summary>
          private const int PEP_XDATA = 2135 ;
          private const int PEP_YDATA = 2140 ;
          private const int PEP_ZDATA = 2900 ;

      //***********************************************
      public Profiler24x_ChannelSpectrogram2 ()
      {
          PeString.MainTitle        = this.BRAVATIX_ChartTitle    = "Channel Spectrogram View" ;
          PeString.SubTitle         = this.BRAVATIX_ChartSubtitle = "% Maximal Bandwidth" ;
          BRAVATIX_YAxisLabel    = "% Maximal Bandwidth" ;
          // Subsets are channels and points are sweeps here, the reverse of
          // Profiler24x_ChannelHeatmap, where subsets are sweeps.
          BRAVATIX_NSubsets      = (int) CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X ;
          BRAVATIX_NDataPoints   = MyPe3do.MAX_SWEEPS ;

          double dMinY = 0 ;
          double dMaxY = 100 ;
          // MinYCoordinate is set first because the MaxYCoordinate setter passes it to
          // SetYScalingMode and commits the properties at once.
          MinYCoordinate      = dMinY ;
          MaxYCoordinate      = dMaxY ;

          CreateChart () ;
      }

      //***********************************************
      virtual public void Recreate(InitialProperties props)
      {
          // Same selective update as the other Recreate methods: "<empty>" text and
          // PROP_NOT_SPECIFIED_INTEGER values leave settings alone, and text properties must not
          // be null because Equals is called on them.
          if ( props.PropChartingMode != ChartingMode.NoChange )
          {
              ThisChartingMode = props.PropChartingMode ;
          }

          if ( props.PropChartTitle.Equals ( "<empty>", StringComparison.OrdinalIgnoreCase) != true)
          {
              BRAVATIX_ChartTitle = props.PropChartTitle ;
          }

          if ( props.PropChartSubtitle.Equals ( "<empty>", StringComparison.OrdinalIgnoreCase) != true)
          {
              BRAVATIX_ChartSubtitle = props.PropChartSubtitle ;
          }

          if ( props.PropXAxisLabel.Equals ( "<empty>", StringComparison.OrdinalIgnoreCase) != true)
          {
              BRAVATIX_XAxisLabel = props.PropXAxisLabel ;
          }

          if ( props.PropYAxisLabel.Equals ( "<empty>", StringComparison.OrdinalIgnoreCase) != true)
          {
              BRAVATIX_YAxisLabel = props.PropYAxisLabel ;
          }

          if ( props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER )
          {
              BRAVATIX_NDataPoints = props.PropNDataPoints ;
          }

          if ( props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER )
          {
              BRAVATIX_NSubsets = props.PropNSubsets ;

              // Labels are rebuilt only when the subset count equals COUNT_WIFICHANNELS_24X_5X:
              // outside Radio5x they read 1, 2, 3 and so on, in Radio5x they come from the table;
              // other counts keep the existing labels.
              if ( BRAVATIX_NSubsets == CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X && DataGlobals.CurrentRadioMode != RadioMode.Radio5x )
              {
                  SubsetLabels.Clear () ;
                  for ( int i=0 ; i<BRAVATIX_NSubsets ; i++ )
                  {
                      SubsetLabels.Add ( (i+1).ToString() ) ;
                  }
              }
              else if ( BRAVATIX_NSubsets == CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X )
              {
                  SubsetLabels.Clear () ;
                  for ( int i=0 ; i<BRAVATIX_NSubsets ; i++ )
                  {
                      SubsetLabels.Add ( s_aiAvailabelChannels_5x[i].ToString() ) ;
                  }
              }
          }

          this.CreateChart () ;
      }

      //***********************************************
      override public double MaxYCoordinate
      {
          get {return m_dMaxYCoordinate ; }
          set {
              m_dMaxYCoordinate   = value ;
              // A positive maximum fixes both bounds with MinMax; zero or a negative value
              // switches to ManualScaleControl.Min and passes the maximum along unchanged.
              if ( m_dMaxYCoordinate > 0 )
              {
                  pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, m_dMaxYCoordinate );
              }
              else
              {
                  pecommon.SetYScalingMode(ManualScaleControl.Min, MinYCoordinate, m_dMaxYCoordinate );
              }
              PeGrid.Option.CustomGridNumbersY = true ;
              this.CommitProperties () ;
          }
      }

      //***********************************************
      override public bool  UpdateData_Real ()
      {
          // Any of three missing pieces ends the update with false before the chart is touched: no
          // CircQData, a disposed control, or no stream saved by CreateChart.
          if ( null == CircQData )
          {
              return false ;
          }

          try
          {
              if ( IsDisposed == true )
              {
                  return false ;
              }

              if ( null == m_MemoryStream )
              {
                  return false ;
              }

              // The chart is restored from the stream saved by CreateChart or the previous update,
              // and the scrollbar height and rotation are then reapplied from this object's
              // fields.
              PeFunction.LoadObjectFromStream ( m_MemoryStream ) ;
              m_MemoryStream.Flush () ;

              PeUserInterface.Scrollbar.ViewingHeight       = ViewingHeight ;      // Y is scaled for the rectangle, bit size Y might not be square yet
              PeUserInterface.Scrollbar.DegreeOfRotation    = DegreeOfRotation ;      // Y is scaled for the rectangle, bit size Y might not be square yet
              PeUserInterface.Scrollbar.HorzScrollBar       = true ;
              PeUserInterface.Scrollbar.VertScrollBar       = true ;

              // One slot per channel; only the first PeData.Subsets values of each row are
              // plotted.
              float [] NewData = new Single[ ( int) CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X ] ;

              Object[] objDataSamples = CircQData.GetSamplesInOrder () ;
              if (objDataSamples[0] != null)
                  ((float[])objDataSamples[0]).CopyTo( NewData, 0 ) ;

              // Rows are read until the first null, so slots for sweeps not yet queued keep their
              // earlier values.
              for ( int i=0 ; i<MyPe3do.MAX_SWEEPS ; i++ )
              {
                  if ( null == objDataSamples[i] )
                      break ;

                  ((float[])objDataSamples[i]).CopyTo( NewData, 0 ) ;

                  // Each channel's sweeps fill one run of MAX_SWEEPS entries back to front: with
                  // MAX_SWEEPS 200, row 0 of channel j = 2 goes to index 2*200 + 199 = 599 with X
                  // 1 and Z 3, and row 199 to index 400.
                  for ( int j = 0 ; j < PeData.Subsets ; j++ )
                  {
                      // Just reverse the order of the 200 scans (X values)
                      int nReversedOrderIndex = MyPe3do.MAX_SWEEPS - 1 - i ; // X data is the series of 200 scans, Z data is the Wi-Fi Channel number

                      int nIndex              = j * MyPe3do.MAX_SWEEPS + nReversedOrderIndex ; // Z data is the Wi-Fi Channel number
                      MyXData[nIndex]         = i + 1 ;
                      MyZData[nIndex]         = j + 1 ;
                      MyYData[nIndex]         = NewData [ j ];
                  }
              }

              // Tell Pego about the new data
              Api.PEvset ( PeSpecial.HObject, PEP_XDATA, MyXData, PeData.Subsets * PeData.Points  ) ;
              // Counts are PeData.Subsets * PeData.Points, so the flat arrays must hold at least
              // that many entries.
              Api.PEvset ( PeSpecial.HObject, PEP_YDATA, MyYData, PeData.Subsets * PeData.Points ) ;
              Api.PEvset ( PeSpecial.HObject, PEP_ZDATA, MyZData, PeData.Subsets * PeData.Points ) ;

              // Y scaling is set again after the push, with the same positive-maximum rule as the
              // MaxYCoordinate setter.
              if ( MaxYCoordinate > 0 )
              {
                  pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, m_dMaxYCoordinate );
              }
              else
              {
                  pecommon.SetYScalingMode(ManualScaleControl.Min, MinYCoordinate, m_dMaxYCoordinate );
              }

              // Since I just updated the graph data the range of ours points may be different than last time - so update them.
              PeGrid.Option.CustomGridNumbersX    = true ;
              PeGrid.Option.CustomGridNumbersY    = true ;

              // and save the image again
              m_MemoryStream     = PeFunction.SaveObjectToStream () ;

              try
              {
                  // A failed image reset is only logged, so the method still returns true once the
                  // data has been sent and saved.
                  PeFunction.ReinitializeResetImage () ;
              }
              catch (Exception ex)
              {
                  DataGlobals.DbgView_PrintFileAndLineNumber ( "" ) ;
                  DataGlobals.DbgView_Exception ( ex.Message.ToString () ) ;
              }
          }
          catch (Exception ex)
          {
              DataGlobals.DbgView_PrintFileAndLineNumber ( "" ) ;
              DataGlobals.DbgView_Exception ( ex.Message.ToString () ) ;
              return ( false ) ;
          }

          return ( true ) ;
      }

      //***********************************************
      public void  CreateChart ()
      {
          if ( IsDisposed == true )
          {
              return ;
          }

          CreateChartCommon_I () ;

          // The stream is captured after common setup and before UpdateData_Zero(0);
          // UpdateData_Real refuses to run until this has set m_MemoryStream.
          m_MemoryStream = PeFunction.SaveObjectToStream () ;
          UpdateData_Zero ( 0 ) ;

          try
          {
              PeFunction.ReinitializeResetImage () ;
          }
          catch(Exception ex)
          {
              DataGlobals.DbgView_PrintFileAndLineNumber ( "" ) ;
              DataGlobals.DbgView_Exception ( ex.Message.ToString () ) ;
          }
      }
  }
}
