/*
 * Draws a high-low-close chart of per-channel statistics: subset 0 holds lows, subset 1 highs,
 * subset 2 averages, with one point per channel. UpdateData_Real reads Lowest, Highest and Average
 * for each channel from DataGlobals.BrizoBucketResults_Charts, clamps them to 1..100 and pushes
 * the X and Y arrays with Api.PEvset. UpdateData_Test fills the same layout with synthetic values
 * and UpdateData_Zero clears it. CreateChart applies the plotting style and a fixed 0..100 Y
 * range, then zeroes the data; the constructor and Recreate both end by calling it. All arrays are
 * flattened as subset * PeData.Points + point.
 */
using System;
using CalvaTro;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using System.Drawing;


// ************************************************
namespace RaldaVan
{

  public class Profiler24x_HiLoClose : MyPego
  {
      // *************************************************
      protected  System.Random     Rand_Num       = new System.Random ( (int) DateTime.Now.Ticks ) ;
      /// <summary>
      /// Phase input for the sine term in UpdateData_Test; nothing shown changes it, so with 1 that
      /// term is sin(0.075) * 30, about 2.25, on every call.
      /// </summary>
      protected  int               m_nSinCounter  = 1 ;

      /// <summary>
      /// Property ids for Api.PEvset; this chart sends only X and Y arrays.
      /// </summary>
      private const int PEP_XDATA = 2135 ;
      private const int PEP_YDATA = 2140 ;

      // *************************************************
      static private int[] s_aiAvailabelChannels_5x = { 36, 40, 44, 48, 52,
                                                        56, 60, 64,

                                                        100, 104, 108, 112,
                                                        116, 120, 124, 128,
                                                        132, 136, 140 } ;

      // *************************************************
      /// <summary>
      /// Default Constructor.
      /// </summary>
      public Profiler24x_HiLoClose ()
      {
          BRAVATIX_ChartTitle    = "Channel Statistical View (High,Low,Average)" ;
          BRAVATIX_ChartSubtitle = "% Maximal Bandwidth" ;
          BRAVATIX_NSubsets      = 3 ; // stiched highs, lows, averages
          BRAVATIX_NDataPoints   = CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X ;
          BRAVATIX_XAxisLabel    = "Channel" ;
          BRAVATIX_YAxisLabel    = "% Maximal Bandwidth" ;

          // Colors follow subset order lows, highs, averages and are set before CreateChart builds
          // the chart.
          PeColor.SubsetColors[0] = Color.FromArgb ( 100, 150, 200 ) ;
          PeColor.SubsetColors[1] = Color.FromArgb ( 0,   198, 198 ) ;
          PeColor.SubsetColors[2] = Color.FromArgb ( 198, 0,   0 ) ;
          CreateChart () ;
      }

      // *************************************************
      virtual public void Recreate(InitialProperties props)
      {
          // Applies only what the caller set, as in the other Recreate methods: text equal to
          // "<empty>" and integers equal to PROP_NOT_SPECIFIED_INTEGER are skipped, and a null
          // text property makes Equals throw.
          if ( props.PropChartingMode  != ChartingMode.NoChange )
          {
              ThisChartingMode  = props.PropChartingMode ;
          }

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
              // The count goes straight to PeData.Points too, so the label loops already see it.
              // Labels are rebuilt only when it equals COUNT_WIFICHANNELS_24X_5X: 1, 2, 3 and so
              // on outside Radio5x, the table values in Radio5x; other counts keep the old labels.
              BRAVATIX_NDataPoints = PeData.Points = props.PropNDataPoints ;

              if ( BRAVATIX_NDataPoints == CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X && DataGlobals.CurrentRadioMode != RadioMode.Radio5x )
              {
                  PointLabels.Clear () ;
                  for ( int i=0 ; i<PeData.Points ; i++ )
                  {
                      PointLabels.Add ( (i+1).ToString() ) ;
                  }
              }
              else if ( BRAVATIX_NDataPoints == CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X )
              {
                  PointLabels.Clear () ;
                  for ( int i=0 ; i<PeData.Points ; i++ )
                  {
                      PointLabels.Add ( s_aiAvailabelChannels_5x [ i ].ToString() ) ;
                  }
              }
          }

          if ( props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER )
          {
              // The subset count is stored unchecked; UpdateData_Real fills only subsets 0 to 2,
              // and UpdateData_Test writes Y only in the first three subsets' ranges.
              BRAVATIX_NSubsets = props.PropNSubsets ;
          }
          this.CreateChart () ;
      }

      //***********************************************
      override public bool UpdateData_Test ()
      {
         try
         {
              if ( IsDisposed == true )
              {
                  return false ;
              }

              // Every X is its point index. The Y values ignore nSubset, so they are recomputed on
              // each outer pass and the last draw is sent, needing room for three subsets in
              // MyYData. The average runs from about 52.25 to 67.25, with the low at 0.9 and the
              // high at 1.1 times it.
              for ( int nSubset=0 ; nSubset<PeData.Subsets ; nSubset++ )
              {
                  for ( int p=0 ; p<PeData.Points ; p++ )
                  {
                      MyXData [ nSubset * PeData.Points + p ]  = (float) p ;
                      MyYData [ 2 * PeData.Points + p ]     =  (float) (50.0 + (Math.Sin ( m_nSinCounter * 0.075 ) ) * 30.0 + (Rand_Num.NextDouble () * 15.0 ) ) ;
                      MyYData [ 0 * PeData.Points + p ]     =  MyYData [ 2 * PeData.Points + p ] * .9f ;
                      MyYData [ 1 * PeData.Points + p ]     =  MyYData [ 2 * PeData.Points + p ] * 1.1f ;
                  }
              }

              // Tell Pego about the new data
              Api.PEvset ( PeSpecial.HObject, PEP_XDATA, MyXData, PeData.Subsets * PeData.Points  ) ;
              Api.PEvset ( PeSpecial.HObject, PEP_YDATA, MyYData, PeData.Subsets * PeData.Points ) ;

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
      override public bool UpdateData_Zero ()
      {
         try
         {
              if ( IsDisposed == true )
              {
                  return false ;
              }

              // Zeroes Subsets * Points entries of both arrays and sends them, leaving an empty
              // chart; CreateChart calls this last.
              for ( int nSubset=0 ; nSubset<PeData.Subsets ; nSubset++ )
              {
                  for ( int p=0 ; p<PeData.Points ; p++ )
                  {
                      MyXData [ nSubset * PeData.Points + p ]  = 0.0f ;
                      MyYData [ nSubset * PeData.Points + p ]  =  0.0f ;
                  }
              }

              // Tell Pego about the new data
              Api.PEvset ( PeSpecial.HObject, PEP_XDATA, MyXData, PeData.Subsets * PeData.Points  ) ;
              Api.PEvset ( PeSpecial.HObject, PEP_YDATA, MyYData, PeData.Subsets * PeData.Points ) ;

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
      override public bool UpdateData_Real(float [] NewData)
      {
          // The passed row is ignored; data always comes from
          // DataGlobals.BrizoBucketResults_Charts.
          return UpdateData_Real () ;
      }

      //***********************************************
      override public bool UpdateData_Real()
      {
          try
          {
              if ( IsDisposed == true )
              {
                  return false ;
              }

              // Returns false, leaving the chart as it was, when there are no results, fewer
              // channels than COUNT_WIFICHANNELS_24X_5X or no samples yet. The channel check keeps
              // Lowest(p), Highest(p) and Average(p) in range while PeData.Points does not exceed
              // that count.
              if ( DataGlobals.BrizoBucketResults_Charts == null || DataGlobals.BrizoBucketResults_Charts.NumberOfChannels < CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X || DataGlobals.BrizoBucketResults_Charts.TotalSamples < 1 )
              {
                  return false ;
              }

              // Each Subset is one range of data. I.e. the same colored thing (bars, data points, etc.)
              for ( int nSubset = 0 ; nSubset < PeData.Subsets ; nSubset++ )
              {
                  // Each Points is the offset into each subset range. Not so much used on these bar graphs. They will almost always be 0,1, and 2
                  for ( int p = 0 ; p < PeData.Points ; p++ )
                  {
                      float fLowVal ;
                      float fHighVal ;
                      float fAvgVal ;
                      fLowVal = fHighVal = fAvgVal = 0.0f ;
                      int nOffset  = nSubset * PeData.Points + p  ;
                      // The subset number picks the statistic; subsets above 2 fall to default and
                      // keep their earlier entries.
                      switch ( nSubset )
                      {
                          case 0 : // Lows
                              MyXData [ nOffset ] = p ;

                              fLowVal = (float) DataGlobals.BrizoBucketResults_Charts.Lowest(p) ;
                              // Each value is clamped to 1..100: an average of 0.4 plots as 1, 130
                              // as 100, and 55.5 stays as it is.
                              fLowVal = Math.Max ( fLowVal, 1 ) ;
                              fLowVal = Math.Min ( fLowVal, 100 ) ;
                              MyYData [ nOffset ] = fLowVal ;
                              break ;

                          case 1 : // Highs
                              MyXData [ nSubset * PeData.Points + p ] = p ;

                              fHighVal = (float) DataGlobals.BrizoBucketResults_Charts.Highest(p) ;
                              fHighVal = Math.Max ( fHighVal, 1 ) ;
                              fHighVal = Math.Min ( fHighVal, 100 ) ;
                              MyYData [ nOffset ] = fHighVal ;
                              break ;

                          case 2 : // Avgs
                              MyXData [ nSubset * PeData.Points + p ] = p ;

                              fAvgVal = (float) DataGlobals.BrizoBucketResults_Charts.Average(p) ;
                              fAvgVal = Math.Max ( fAvgVal, 1 ) ;
                              fAvgVal = Math.Min ( fAvgVal, 100 ) ;
                              MyYData [ nOffset ] = fAvgVal ;
                              break ;

                          default :
                              break ;
                      }
                  }
              }

              // Tell Pego about the new data
              Api.PEvset ( PeSpecial.HObject, PEP_XDATA, MyXData, PeData.Subsets * PeData.Points  ) ;
              Api.PEvset ( PeSpecial.HObject, PEP_YDATA, MyYData, PeData.Subsets * PeData.Points ) ;
          }
          catch (Exception ex)
          {
              DataGlobals.DbgView_PrintFileAndLineNumber ( "" ) ;
              DataGlobals.DbgView_Exception ( ex.Message.ToString () ) ;
              return ( false ) ;
          }

          return true;
      }

      //***********************************************
      public void CreateChart ()
      {
          if ( IsDisposed == true )
          {
              return ;
          }

          CreateChartCommon_I  () ;

          Annotations      TheseAnnotations            = new Annotations ( this ) ;
          // Bar annotations left by earlier builds are removed before the style is applied.
          TheseAnnotations.RemoveAllBarAnnotations () ;

          // simplify the view to minimize overlap
          PeUserInterface.Allow.FocalRect          = false ;

          // Several settings below are assigned more than once and the later assignment holds: the
          // plot method ends as SpecificPlotMode with HighLowClose, not Bar.
          PePlot.Method                               = GraphPlottingMethod.Bar ;
          PeGrid.LineControl                          = GridLineControl.None ;
          PePlot.Allow.Ribbon                         = true ;
          PeUserInterface.Allow.Zooming               = AllowZooming.HorzAndVert ;
          PeUserInterface.Allow.ZoomStyle             = ZoomStyle.FramedRect ;

          pecommon.SetQuickStyle ( PeCommon.BackgroundStyle.SimpleBars ) ;
          pecommon.PlotOptions ( true ) ;
          pecommon.SetFonts () ;
          pecommon.SetLegendStyle ( LegendStyle.OneLine ) ;

          // again no panning
          pecommon.SetCursorPrompting ( false, CursorPromptLocation.ToolTip ) ;
          // This call comes after the zooming properties above, so whatever it sets is applied
          // last.
          pecommon.SetUserInterfaceAllow ( PeCommon.ZoomMode.AllowNone ) ;

          PeLegend.SimplePoint = true;
          PeLegend.SimpleLine     = true ;
          PeLegend.Style       = Gigasoft.ProEssentials.Enums.LegendStyle.OneLine ;

          // and AGAIN, the data to minimize the resulting squashed look
          PePlot.Allow.StackedData = true ;
          PePlot.Method = GraphPlottingMethod.SpecificPlotMode  ;
          PePlot.SpecificPlotMode = SpecificPlotMode.HighLowClose ;
          PePlot.Option.SpecificPlotModeColor = true ;

          // consequently, rescale the graph y-plane because we're getting one range of percentages, and not the combination of the three percentages
          PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax ;
          // The fixed 0..100 range matches the 1..100 clamp in UpdateData_Real, so no bar leaves
          // the plot.
          PeGrid.Configure.ManualMinY = 0 ;
          PeGrid.Configure.ManualMaxY = 100.0 ;

          // The chart starts empty; real values appear only once UpdateData_Real finds samples.
          UpdateData_Zero () ;
      }
  }
}
