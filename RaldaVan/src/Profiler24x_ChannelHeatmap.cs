/*
 * Draws a channel waterfall heatmap in which each subset is one sweep row and each channel takes a
 * fixed run of POINTS_PER_CHANNEL data points. Both constructors and Recreate set the channel
 * count and MAX_FREQUENCIES, then call CreateChart, which scales X, places the channel-number
 * annotations and zeroes the data. On each refresh UpdateData_Real first calls UpdateData_CircQ_I,
 * which turns the current per-channel values from DataGlobals.BrizoBucketResults_Charts into one
 * row and appends it to CircQData. It then rebuilds the X, Y and Z arrays from every queued row
 * and sends them to the chart. The same call writes the best-channel elapsed time into the caption
 * of the form it is given.
 */
using System;
using CalvaTro;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using System.Windows.Forms;
using System.Drawing;

// ************************************************
namespace RaldaVan
{
  public class Profiler24x_ChannelHeatmap : BasicChannelHeatmap
  {

    // -----------------------------------------------------
      private const int PEP_XDATA = 2135 ;
      /// <summary>
      /// Property ids handed to Api.PEvset when UpdateData_Real pushes the flattened arrays;
      /// MyYData goes out under PEP_ZDATA and MyZData under PEP_YDATA.
      /// </summary>
      private const int PEP_YDATA = 2140 ;
      private const int PEP_ZDATA = 2900 ;

      // *************************************************
      public Profiler24x_ChannelHeatmap()
      {
          // The parameterless constructor runs the base parameterless constructor implicitly and
          // then applies SpecialTwoD here, while the other overload also hands its mode to the
          // base constructor.
          Constructor_I ( ChartingMode.SpecialTwoD ) ;
      }

      // *************************************************
      public Profiler24x_ChannelHeatmap(ChartingMode eChartingMode) : base ( eChartingMode )
      {
          Constructor_I ( eChartingMode ) ;
      }


      // *************************************************
      private void Constructor_I(ChartingMode eChartingMode)
      {
          ThisChartingMode = eChartingMode ;
          switch ( ThisChartingMode )
          {

              default :
                  break ;
          }

          // Each text goes both to the live chart strings and to the BRAVATIX_ fields, which
          // Recreate later overwrites one by one.
          PeString.MainTitle        = this.BRAVATIX_ChartTitle    = "Channel Waterfall View" ;
          PeString.SubTitle         = this.BRAVATIX_ChartSubtitle = "% Maximal Bandwidth" ;
          PeString.XAxisLabel       = this.BRAVATIX_XAxisLabel    = "Channel" ;
          PeString.YAxisLabel       = this.BRAVATIX_YAxisLabel    = "Sweep" ;

          // NCHANNELS and MAX_FREQUENCIES must be set before CreateChart, which scales X to
          // MAX_FREQUENCIES and labels NCHANNELS channels. One extra channel's worth of points is
          // reserved: 13 channels at 10 points per channel give (13+1)*10 = 140, and
          // UpdateData_CircQ_I never writes the last 10.
          NCHANNELS                 = (int) CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X ;
          MAX_FREQUENCIES           = (NCHANNELS + 1) * POINTS_PER_CHANNEL ;

          // One subset per sweep row, up to MyPesgo.MAX_SWEEPS rows, each row MAX_FREQUENCIES
          // points wide.
          BRAVATIX_NSubsets              = MyPesgo.MAX_SWEEPS ;
          BRAVATIX_NDataPoints           = (NCHANNELS + 1) * POINTS_PER_CHANNEL ;

          CreateChart () ;
      }

      // *************************************************
      virtual public void Recreate(InitialProperties props)
      {
          // Only properties the caller set are applied: the mode unless NoChange, text unless it
          // equals "<empty>" ignoring case, integers unless PROP_NOT_SPECIFIED_INTEGER. Equals is
          // called on each text property, so none may be null.
          if ( props.PropChartingMode  != ChartingMode.NoChange )
          {
              ThisChartingMode  = props.PropChartingMode ;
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
              // This sets MAX_FREQUENCIES directly; if PropNChannels is also given, the block
              // below recomputes both values, so the channel-based size wins.
              BRAVATIX_NDataPoints = MAX_FREQUENCIES = props.PropNDataPoints ;
          }

          if ( props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER )
          {
              BRAVATIX_NSubsets = props.PropNSubsets ;
          }

          if ( props.PropNChannels != DataGlobals.PROP_NOT_SPECIFIED_INTEGER )
          {
              // POINTS_PER_CHANNEL becomes 10 in Radio24x and 8 in Radio5x; any other radio mode
              // keeps the previous value. For example 19 channels in Radio5x give (19+1)*8 = 160
              // points.
              switch ( DataGlobals.CurrentRadioMode )
              {
                  case CalvaTro.RadioMode.Radio24x :
                      POINTS_PER_CHANNEL = 10 ;
                      break ;
                  case CalvaTro.RadioMode.Radio5x :
                      POINTS_PER_CHANNEL = 8 ;
                      break ;
              }
              NCHANNELS                 = props.PropNChannels ;

              MAX_FREQUENCIES           = (NCHANNELS + 1) * POINTS_PER_CHANNEL ;
              BRAVATIX_NDataPoints           = (NCHANNELS + 1) * POINTS_PER_CHANNEL ;
          }

          this.CreateChart () ;
      }

      // *************************************************
      protected bool UpdateData_CircQ_I ()
      {
          try
          {
              // nMaxBombs points at each edge of every channel's run are forced to zero. With 10
              // points per channel, j = 0, 1, 8 and 9 are zeroed and j = 2..7 carry the value, so
              // channel 3 (p = 2) fills indices 22..27.
              int nMaxBombs  = 2 ;
              int nChan ;
              float []   NewData      = new float [MAX_FREQUENCIES] ;

              // The loop count comes from the chart's point count, but only channel numbers p+1
              // within 1..NCHANNELS are written; the final reserved block and any slots not
              // reached keep the array's default 0.
              for ( int p=0 ; p<PeData.Points / POINTS_PER_CHANNEL ; p++ )
              {
                  nChan = DataGlobals.BrizoBucketResults_Charts.Current ( p ) ;

                  int nCurrentChannelIndex = p + 1 ;
                  if ( nCurrentChannelIndex >= 1 && nCurrentChannelIndex <= NCHANNELS )
                  {
                      for (int j=0 ; j < POINTS_PER_CHANNEL ; j++)
                      {
                          NewData [ ( (nCurrentChannelIndex-1) * POINTS_PER_CHANNEL) + j ] = (float) nChan ;

                          // Ignore frequencies in the "dead zone"
                          if ( j <=(nMaxBombs-1) || j >= POINTS_PER_CHANNEL-nMaxBombs )
                          {
                              NewData [ ( (nCurrentChannelIndex-1) * POINTS_PER_CHANNEL) + j ] = 0 ;
                          }
                      }
                  }
              }

              // Each call appends one fresh row; any exception is logged and reported as false,
              // and UpdateData_Real then stops without touching the chart.
              this.CircQData.Add ( NewData ) ;
          }
          catch (Exception ex)
          {
              DataGlobals.DbgView_PrintFileAndLineNumber ( "" ) ;
              DataGlobals.DbgView_Exception ( ex.Message.ToString () ) ;
              return ( false ) ;
          }

          return ( true ) ;
      }


      // *************************************************
      public bool UpdateData_Real(Form frmBestChannel)
      {
         float []   NewData      = new float [MAX_FREQUENCIES] ;
         Object[]  objDataSamples = null ;
         float []   TempData = new float [MAX_FREQUENCIES] ;

          try
          {
              if ( IsDisposed == true )
              {
                  return false ;
              }

              // The new row is queued before the queue is read, so the freshly sampled values are
              // part of this redraw.
              if ( UpdateData_CircQ_I() == false )
              {
                  return false ;
              }

              double dMinX  = PeGrid.Configure.ManualMinX ;
              // dRangeX is the X width of one point. With ManualMinX 0, ManualMaxX 140,
              // MAX_FREQUENCIES 140 and 10 points per channel, it is 1 and point k = 10 lands at
              // 10*1.01 + 10*0.9 = 19.1.
              double dRangeX  = (PeGrid.Configure.ManualMaxX - dMinX) / MAX_FREQUENCIES ;

              // A null first element makes the CopyTo below throw, which the catch turns into
              // false.
              objDataSamples = CircQData.GetSamplesInOrder () ;
              ((float[])objDataSamples[0]).CopyTo( NewData, 0 ) ;

              int nIndex = 0 ;
              int j ;
              for ( j=0 ; j<(int) PeData.Subsets ; j++ )
              {
                  // Rows are copied until the first empty slot, so when fewer rows are queued than
                  // there are subsets, the later entries of the flat arrays keep what they held
                  // before.
                  if ( null == objDataSamples[j] )
                      break ;

                  ((float[])objDataSamples[j]).CopyTo( NewData, 0 ) ;
                  // NewData is passed by ref with the slider factor and 255, so the plotted values
                  // are whatever this call leaves in it.
                  PeCommon.RescaleScanRowForHeatmapChartF ( this.ThisChartingMode, HeatmapSliderScalingFactor, (float) 255.0, ref NewData, MAX_FREQUENCIES ) ;

                  int k ;
                  for ( k=0 ; k<MAX_FREQUENCIES ; k++ )
                  {
                      MyXData [ nIndex ] = (float) (dMinX + (k)*(dRangeX*1.01)) + POINTS_PER_CHANNEL * 0.9f ;
                      // Entries are flattened row by row at j * MAX_FREQUENCIES + k; Z holds the
                      // 1-based row number and Y the rescaled level.
                      MyZData [ nIndex ] = j + 1 ;

                      MyYData [ nIndex ] = (float) NewData [k] ;

                      nIndex ++ ;
                  }
              }

              // Tell Pego about the new data
              Api.PEvset ( PeSpecial.HObject, PEP_XDATA, MyXData, (int) (PeData.Subsets * MAX_FREQUENCIES) ) ;
              // The counts cover every subset even when the loop stopped early; the row numbers
              // reach the chart under PEP_YDATA, the axis labelled Sweep.
              Api.PEvset ( PeSpecial.HObject, PEP_ZDATA, MyYData, (int) (PeData.Subsets * MAX_FREQUENCIES) ) ;
              Api.PEvset ( PeSpecial.HObject, PEP_YDATA, MyZData, (int) (PeData.Subsets * MAX_FREQUENCIES) ) ;


              UInt32 nHrs = 0 ;
              UInt32 nMins = 0 ;
              UInt32 nSecs = 0 ;
              Helpers.ConvertMSecs_To_HoursMinsSecs ( DataGlobals.BestChannelElapsedTimeMSecs, ref nHrs, ref nMins, ref nSecs ) ;

              string strTime = "Elapsed Time: " + nHrs.ToString () + " hrs, " + nMins.ToString () + " mins, " + nSecs + " secs" ;
              // Only the caption depends on the form; a null form still gets a full data update.
              if ( null != frmBestChannel )
              {
                  frmBestChannel.Text    = "Best Wi-Fi Channel:   " + strTime ;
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

      // *************************************************
      override public void DrawChannelAnnotations(int iNChannels)
      {
          double dMinY = PeGrid.Configure.ManualMinY ;
          double dMaxY = PeGrid.Configure.ManualMaxY ;
          double dMinX = PeGrid.Configure.ManualMinX ;
          double dMaxX = PeGrid.Configure.ManualMaxX ;

          PeFont.GraphAnnotationTextSize = 90;
          // Label positions come from the manual X range, truncated to int. With X from 0 to 140
          // and 13 channels the first label sits at 14 (10.2 percent) and each segment is 140 /
          // 12.74 = 10.99, truncated to 10.
          int nLeftOffset     = (int) (dMinX + ((dMaxX-dMinX) * 0.102)) ;
          int nSegmentSize    = (int) ((dMaxX-dMinX) / ( (iNChannels) * 0.98)) ;

          // The Radio5x shrink comes before the 11-channel branch, which recomputes the offset
          // from scratch and so discards it.
          if ( RadioMode.Radio5x == DataGlobals.CurrentRadioMode )
          {
              nLeftOffset = (int) ( nLeftOffset * 0.8 ) ;
          }

          if ( iNChannels == 11 ) // For dual plot
          {
              nLeftOffset     = (int) (dMinX + ((dMaxX-dMinX) * 0.118)) ;
              nSegmentSize    = (int) ((dMaxX-dMinX) / ( (iNChannels) * 0.9959)) ;
          }

          // Clear the annotations
          for ( int p=0; p <CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X  ; p++)
          {
              // Every slot up to COUNT_WIFICHANNELS_24X_5X is first reset to black with empty
              // text, so labels left from a larger channel count disappear.
              PeAnnotation.Graph.X[p]       = (double) (nLeftOffset + p * nSegmentSize);
              PeAnnotation.Graph.Y[p]       = (double) ( -8 ) ;  // Bottom
              PeAnnotation.Graph.Type[p]    = Convert.ToInt32(GraphAnnotationType.NoSymbol)    ;
              PeAnnotation.Graph.Color[p]   = Color.Black ;
              PeAnnotation.Graph.Text[p]    = "" ;
          }

          for ( int p=0; p <iNChannels  ; p++)
          {
              // The first iNChannels slots are relabelled in white: Radio5x uses the base class's
              // 5x channel table, other modes number channels from 1.
              PeAnnotation.Graph.X[p]       = (double) (nLeftOffset + p * nSegmentSize);
              PeAnnotation.Graph.Y[p]       = (double) ( -8 ) ;  // Bottom
              PeAnnotation.Graph.Type[p]    = Convert.ToInt32(GraphAnnotationType.NoSymbol)    ;
              PeAnnotation.Graph.Color[p]   = Color.FromArgb ( 255, 255, 255)  ; // WHITE
              if ( RadioMode.Radio5x == DataGlobals.CurrentRadioMode )
              {
                  PeAnnotation.Graph.Text[p]    = BasicChannelHeatmap.s_aiAvailabelChannels_5x[p].ToString() ;
              }
              else
              {
                  PeAnnotation.Graph.Text[p]    = (p+1).ToString() ;
              }
          }
      }

      //***********************************************
      public void CreateChart ()
      {
          // After disposal this returns silently; otherwise common setup, X scale, annotations and
          // UpdateData_Zero run in that order.
          if ( IsDisposed == true )
          {
              return ;
          }

          CreateChartCommon_I  () ;

          // Point and label positions elsewhere are computed from ManualMinX and ManualMaxX, read
          // after this MinMax scale over 0..MAX_FREQUENCIES is set.
          pecommon.SetXScalingMode(ManualScaleControl.MinMax, 0, MAX_FREQUENCIES);

          for ( int i=0 ; i < NCHANNELS ; i++ )
          {
             PeAnnotation.Graph.Text[i] = "" ;
          }
          this.DrawChannelAnnotations ( NCHANNELS ) ;

          UpdateData_Zero () ;
      }

  }
}
