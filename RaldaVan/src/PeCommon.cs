using System;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using System.Drawing;
using System.Windows.Forms;

namespace RaldaVan
{
    //************************************************************************
    public class PeCommon
    {
        //**********************************************
        public enum ZoomMode
        {
            AllowROI = 101,
            AllowFullScreenZoom = 102,
            AllowNone = 103
        }
        //**********************************************
        public enum DefaultFontSize
        {
            Small = 101,
            Medium = 102,
            Large = 103
        }
        //**********************************************
        public enum AxisScalingMode
        {
            Manual = 101,
            FixedMax = 102,
            FixedMin = 103,
            FixedMinMax = 104
        }

        public enum BackgroundStyle
        {
            Chart112 = 101,                   
            SimpleBars = 102                
        }

        public const int PEGAT_ARROW_W			   	=98;
        public const int PEGAT_THICKSOLIDLINE      	=44;	//	solid Line, thick width
        public const int PEGAT_EXTRATHICKSOLID     	=89;	//	solid Line, extreme thickness
        public const int PEGAT_LINECONTINUE		   	=45;	//	line that continues when hovering over item
        public const int PEGAT_ARROW_E			   	=94;
        public const int PEGAT_THINSOLIDLINE       	=38;	//	default, no need to use this set
        public const int PEGAT_MEDIUMSOLIDLINE     	=43;	//	solid Line, medium width
        public const int PEGAT_DOTSOLID			   	=14;
        public const int PEGAT_SQUARESOLID		   	=16;

        Pesgo m_pesgo;
        Pego m_pego;
        Pe3do m_pe3do;
        Pepco m_pepco;

        /// <summary>
        /// The heatmap value range is 0..60. All rescaling modes clamp their output to these
        /// bounds.
        /// </summary>
        public const int MAX_VAL_HEATMAP = 60;
        public const int MIN_VAL_HEATMAP = 0;
        public const double SCALE_VAL_HEATMAP = 4d;

        /// <summary>
        /// These defaults match DefaultFontSize.Small and are used by the constructors that take no
        /// size.
        /// </summary>
        FontSize m_eDefaultFontSize = FontSize.Small;               // pesgo.PeFont.Fixed- fonts are fixed points font sizes
        float    m_fGlobalImageFontSize = 0.8f;                     // Global image font size that works well relative to the vertical and horizontal size range of our images

        //**********************************************
        public PeCommon(Pesgo pesgo)
        {
            m_pesgo = pesgo;
            m_pego = null;
            m_pe3do = null;
            m_pepco = null;
            Initialize_I();
        }
        public PeCommon(Pesgo pesgo, DefaultFontSize eDefaultFontSize)
        {
            m_pesgo = pesgo;
            m_pego = null;
            m_pe3do = null;
            m_pepco = null;
            // An unknown enum value falls through to default and keeps the field initialisers,
            // which are Small at 0.8.
            switch (eDefaultFontSize)
            {
                case DefaultFontSize.Small:
                    m_eDefaultFontSize = FontSize.Small;              // pesgo.PeFont.Fixed- fonts are fixed points font sizes
                    m_fGlobalImageFontSize = 0.8f;                    // Global image font size that works well relative to the vertical and horizontal size range of our images
                    break;
                case DefaultFontSize.Medium:
                    m_eDefaultFontSize = FontSize.Medium;                   
                    m_fGlobalImageFontSize = 0.9f;                          
                    break;
                case DefaultFontSize.Large:
                    m_eDefaultFontSize = FontSize.Large;                  
                    m_fGlobalImageFontSize = 1.5f;                       
                    break;
                default:    // Do NOTHING
                    break;
            }
            Initialize_I();
        }

        //**********************************************
        public PeCommon(Pego pego)
        {
            m_pesgo = null;
            m_pego = pego;
            m_pe3do = null;
            m_pepco = null;
            Initialize_I();
        }
        public PeCommon(Pego pego, DefaultFontSize eDefaultFontSize)
        {
            m_pesgo = null;
            m_pego = pego;
            m_pe3do = null;
            m_pepco = null;
            switch (eDefaultFontSize)
            {
                case DefaultFontSize.Small:
                    m_eDefaultFontSize = FontSize.Small;              // pesgo.PeFont.Fixed- fonts are fixed points font sizes
                    m_fGlobalImageFontSize = 0.8f;                    // Global image font size that works well relative to the vertical and horizontal size range of our images
                    break;
                case DefaultFontSize.Medium:
                    m_eDefaultFontSize = FontSize.Medium;                    // pesgo.PeFont.Fixed- fonts are fixed points font sizes
                    m_fGlobalImageFontSize = 0.9f;                           // Global image font size that works well relative to the vertical and horizontal size range of our images
                    break;
                case DefaultFontSize.Large:
                    m_eDefaultFontSize = FontSize.Large;                  // pesgo.PeFont.Fixed- fonts are fixed points font sizes
                    m_fGlobalImageFontSize = 1.5f;                        // Global image font size that works well relative to the vertical and horizontal size range of our images
                    break;
                default:    // Do NOTHING
                    break;
            }
            Initialize_I();
        }
        //**********************************************
        public PeCommon(Pe3do pe3do)
        {
            m_pesgo = null;
            m_pego = null;
            m_pe3do = pe3do;
            m_pepco = null;
            Initialize_I();
        }
        public PeCommon(Pe3do pe3do, DefaultFontSize eDefaultFontSize)
        {
            m_pesgo = null;
            m_pego = null;
            m_pe3do = pe3do;
            m_pepco = null;
            switch (eDefaultFontSize)
            {
                case DefaultFontSize.Small:
                    m_eDefaultFontSize = FontSize.Small;              // pesgo.PeFont.Fixed- fonts are fixed points font sizes
                    m_fGlobalImageFontSize = 0.8f;                    // Global image font size that works well relative to the vertical and horizontal size range of our images
                    break;
                case DefaultFontSize.Medium:
                    m_eDefaultFontSize = FontSize.Medium;                    // pesgo.PeFont.Fixed- fonts are fixed points font sizes
                    m_fGlobalImageFontSize = 0.9f;                           // Global image font size that works well relative to the vertical and horizontal size range of our images
                    break;
                case DefaultFontSize.Large:
                    m_eDefaultFontSize = FontSize.Large;                  // pesgo.PeFont.Fixed- fonts are fixed points font sizes
                    m_fGlobalImageFontSize = 1.5f;                        // Global image font size that works well relative to the vertical and horizontal size range of our images
                    break;
                default:    // Do NOTHING
                    break;
            }
            Initialize_I();
        }
        //**********************************************
        public PeCommon(Pepco pepco)
        {
            m_pesgo = null;
            m_pego = null;
            m_pe3do = null;
            m_pepco = pepco;
            Initialize_I();
        }
        public PeCommon(Pepco pepco, DefaultFontSize eDefaultFontSize)
        {
            m_pesgo = null;
            m_pego = null;
            m_pe3do = null;
            m_pepco = pepco;
            switch (eDefaultFontSize)
            {
                case DefaultFontSize.Small:
                    m_eDefaultFontSize = FontSize.Small;              // pesgo.PeFont.Fixed- fonts are fixed points font sizes
                    m_fGlobalImageFontSize = 0.8f;                    // Global image font size that works well relative to the vertical and horizontal size range of our images
                    break;
                case DefaultFontSize.Medium:
                    m_eDefaultFontSize = FontSize.Medium;                    // pesgo.PeFont.Fixed- fonts are fixed points font sizes
                    m_fGlobalImageFontSize = 0.9f;                           // Global image font size that works well relative to the vertical and horizontal size range of our images
                    break;
                case DefaultFontSize.Large:
                    m_eDefaultFontSize = FontSize.Large;                  // pesgo.PeFont.Fixed- fonts are fixed points font sizes
                    m_fGlobalImageFontSize = 1.5f;                        // Global image font size that works well relative to the vertical and horizontal size range of our images
                    break;
                default:    // Do NOTHING
                    break;
            }
            Initialize_I();
        }

        //**********************************************
        void Initialize_I()
        {
            // Only the first non-null control is configured. Each constructor sets exactly one
            // field, so exactly one branch runs per instance.
            if (m_pesgo != null)
            {
                m_pesgo.PeConfigure.PrepareImages = true;
                m_pesgo.PeConfigure.CacheBmp = true;                              // Maintain the bitmap in background; used for speed when customizing annotation

                // When off, the image is only resized when all customizations are complete. 
                // It is highly recommended to set this up to eliminate client issues.
                m_pesgo.PeSpecial.AutoImageReset = true;

                m_pesgo.PeAnnotation.Show = true;                               // Show the annotation customization menu items
                m_pesgo.PeUserInterface.Dialog.RandomPointsToExport = true;     // Show Random Points in ExportData

                // 0 no shadows, 1 shadows, 2 3D
                m_pesgo.PePlot.DataShadows = DataShadows.Shadows;

                m_pesgo.PeUserInterface.Menu.AnnotationControl = true;

                m_pesgo.PeAnnotation.Show = true;

                // set graph annotation text size 
                m_pesgo.PeFont.GraphAnnotationTextSize = 120; // 12 pt

                // A very high threshold keeps the hourglass cursor from appearing for any ordinary
                // data size.
                m_pesgo.PeUserInterface.Cursor.HourGlassThreshold = 1000000;
            }
            else if (m_pe3do != null)
            {
                m_pe3do.PeConfigure.PrepareImages = true;
                m_pe3do.PeConfigure.CacheBmp = true;                              // Maintain the bitmap in background; used for speed when customizing annotation


                // A 3do doesn't support annotations and the following are non-essential.
                m_pe3do.PeAnnotation.Show = true;                                   // Show the annotation customization menu items

                // Display the annotation pop-up menu
                m_pe3do.PeUserInterface.Menu.AnnotationControl = true;

                // set the annotation mode
                m_pe3do.PeAnnotation.Show = true;

                // set graph annotation text size 
                m_pe3do.PeFont.GraphAnnotationTextSize = 120; // 12 pt
    }
            else if (m_pego != null)
            {
                //
                // Do not set AutoImageReset to true as values do not change in the Line
                // when scaling occurs.  However increasing the range of the Y axis will
                // cause values in the bar format to change as the GraphPlottingMethod is placed
                // into Bar mode.  
                //

                m_pego.PeConfigure.PrepareImages = true;
                m_pego.PeConfigure.CacheBmp = true;                              // Maintain the bitmap in background; used for speed when customizing annotation

                m_pego.PeAnnotation.Show = true;                               // Show the annotation customization menu items

                m_pego.PePlot.DataShadows = DataShadows.Shadows;            // 0 no shadows, 1 shadows, 2 3D

                // Display the annotation pop-up menu
                m_pego.PeUserInterface.Menu.AnnotationControl = true;

                // set the annotation mode
                m_pego.PeAnnotation.Show = true;

                // set graph annotation text size 
                m_pego.PeFont.GraphAnnotationTextSize = 120; // 12 pt

                m_pego.PeUserInterface.Cursor.HourGlassThreshold = 1000000;
            }
            else if (m_pepco != null)
            {
                m_pepco.PeConfigure.PrepareImages = true;
                m_pepco.PeConfigure.CacheBmp = true;                              // Maintain the bitmap in background; used for speed when customizing annotation
                m_pepco.PePlot.DataShadows = DataShadows.Shadows;            // 0 no shadows, 1 shadows, 2 3D
            }
        }


        //**********************************************
        public void PlotOptions(bool bAllowBarGraphs)
        {
            if (m_pesgo != null)
            {
                if (bAllowBarGraphs == false)
                {
                    m_pesgo.PePlot.Allow.Bar = false;
                }
                else
                {
                    // Bar graphs
                    m_pesgo.PePlot.Allow.Bar = true;
                    // Gradient bars are only set when bars are allowed. LineShadows is applied in
                    // both cases.
                    m_pesgo.PePlot.Option.GradientBars = 8;
                }
                m_pesgo.PePlot.Option.LineShadows = true;
            }
            else if (m_pe3do != null)
            {
                // do nothing
            }
            else if (m_pego != null)
            {
                if (bAllowBarGraphs == false)
                {
                    m_pego.PePlot.Allow.Bar = false;
                    m_pego.PePlot.Allow.StackedData = false;
                }
                else
                {
                    // Bar graphs
                    m_pego.PePlot.Allow.Bar = true;
                    m_pego.PePlot.Allow.StackedData = true;
                    m_pego.PePlot.Option.GradientBars = 8;
                    // Allowing bars on a pego also switches the plotting method to Bar, not just
                    // permits it.
                    m_pego.PePlot.Method = GraphPlottingMethod.Bar;
                }
                m_pego.PePlot.Option.LineShadows = true;
            }
            else if (m_pepco != null)
            {
                // do nothing
            }
        }

        //**********************************************
        public void SetDefaultFontSize(DefaultFontSize eDefaultFontSize)
        {
            // This only stores the size. It reaches a control only when SetFonts runs afterwards,
            // so call it before SetFonts.
            switch (eDefaultFontSize)
            {
                case DefaultFontSize.Small:
                    m_eDefaultFontSize = FontSize.Small;              // pesgo.PeFont.Fixed- fonts are fixed points font sizes
                    m_fGlobalImageFontSize = 0.8f;                    // Global image font size that works well relative to the vertical and horizontal size range of our images
                    break;
                case DefaultFontSize.Medium:
                    m_eDefaultFontSize = FontSize.Medium;                 // pesgo.PeFont.Fixed- fonts are fixed points font sizes
                    m_fGlobalImageFontSize = 0.9f;                        // Global image font size that works well relative to the vertical and horizontal size range of our images
                    break;
                case DefaultFontSize.Large:
                    m_eDefaultFontSize = FontSize.Large;              // pesgo.PeFont.Fixed- fonts are fixed points font sizes
                    m_fGlobalImageFontSize = 1.5f;                    // Global image font size that works well relative to the vertical and horizontal size range of our images
                    break;
                default:    // Do NOTHING
                    break;
            }
        }

        
        //**********************************************
        public void SetFonts()
        {
            if (m_pesgo != null)
            {
                m_pesgo.PeFont.MainTitle.Font = "Arial";
                m_pesgo.PeFont.SubTitle.Font = "Arial";
                m_pesgo.PeFont.SizeTitleCntl = 1.1f;
                m_pesgo.PeFont.SizeMultiSubTitleCntl = 1.1f;
                m_pesgo.PeFont.SizeMultiBottomTitleCntl = 1.1f;
                // FontSize and SizeGlobalCntl come from the values chosen at construction or by
                // SetDefaultFontSize, so change those first.
                m_pesgo.PeFont.FontSize = m_eDefaultFontSize;                    // Example of resizing the fonts in one Control- the fonts all stay consistanly proportional
                m_pesgo.PeFont.SizeGlobalCntl = m_fGlobalImageFontSize;  // Global image font size that works well relative to the vertical and horizontal size range of our images

                m_pesgo.PeFont.Fixed = true;                             // pesgo.PeFont.Fixed- fonts are fixed points font sizes
                m_pesgo.PeFont.MainTitle.Bold = false;
                m_pesgo.PeFont.SubTitle.Bold = false;
                m_pesgo.PeFont.Label.Bold = false;

                // more graph colors
                m_pesgo.PeColor.XAxis = Color.White;
                m_pesgo.PeColor.YAxis = Color.White;

                // text shadows off
                m_pesgo.PeConfigure.TextShadows = TextShadows.NoShadows;



            }
            else if (m_pe3do != null)
            {
                m_pe3do.PeFont.MainTitle.Font = "Arial";
                m_pe3do.PeFont.SubTitle.Font = "Arial";
                m_pe3do.PeFont.SizeTitleCntl = 1.1f;
                m_pe3do.PeFont.SizeMultiSubTitleCntl = 1.1f;
                m_pe3do.PeFont.SizeMultiBottomTitleCntl = 1.1f;
                m_pe3do.PeFont.FontSize = m_eDefaultFontSize;                    // Example of resizing the fonts in one Control- the fonts all stay consistanly proportional
                m_pe3do.PeFont.SizeGlobalCntl = m_fGlobalImageFontSize;  // Global image font size that works well relative to the vertical and horizontal size range of our images

                m_pe3do.PeFont.Fixed = true;                             // pesgo.PeFont.Fixed- fonts are fixed points font sizes
                m_pe3do.PeFont.MainTitle.Bold = false;
                m_pe3do.PeFont.SubTitle.Bold = false;
                m_pe3do.PeFont.Label.Bold = false;

                // more graph colors
                m_pe3do.PeColor.XAxis = Color.White;
                m_pe3do.PeColor.YAxis = Color.White;

                // set text shadows off
                m_pe3do.PeConfigure.TextShadows = TextShadows.NoShadows;
            }
            else if (m_pego != null)
            {
                m_pego.PeFont.MainTitle.Font = "Arial";
                m_pego.PeFont.SubTitle.Font = "Arial";
                m_pego.PeFont.SizeTitleCntl = 1.1f;
                m_pego.PeFont.SizeMultiSubTitleCntl = 1.1f;
                m_pego.PeFont.SizeMultiBottomTitleCntl = 1.1f;
                m_pego.PeFont.FontSize = m_eDefaultFontSize;                    // Example of resizing the fonts in one Control- the fonts all stay consistanly proportional
                m_pego.PeFont.SizeGlobalCntl = m_fGlobalImageFontSize;  // Global image font size that works well relative to the vertical and horizontal size range of our images

                m_pego.PeFont.Fixed = true;                             // pesgo.PeFont.Fixed- fonts are fixed points font sizes
                m_pego.PeFont.MainTitle.Bold = false;
                m_pego.PeFont.SubTitle.Bold = false;
                m_pego.PeFont.Label.Bold = false;

                // more graph colors
                m_pego.PeColor.XAxis = Color.White;
                m_pego.PeColor.YAxis = Color.White;

                m_pego.PeConfigure.TextShadows = TextShadows.NoShadows;
            }
            else if (m_pepco != null)
            {
                // Only the global size and text shadows are set for pepco. The title, bold and
                // axis-colour settings are not applied to it.
                m_pepco.PeFont.SizeGlobalCntl = m_fGlobalImageFontSize;  // Global image font size that works well relative to the vertical and horizontal size range of our images

                // set text shadows off
                m_pepco.PeConfigure.TextShadows = TextShadows.NoShadows;
            }
        }        // End SetFonts

        public void SetDesk(Color clrStartGradient, Color clrEndGradient)
        {
            if (m_pesgo != null)
            {
                // QuickStyle is cleared first so that a preset style does not replace the custom
                // desk gradient.
                m_pesgo.PeColor.QuickStyle = QuickStyle.NotQuickStyled;
                m_pesgo.PeColor.BitmapGradientMode = true;                    // matches desk color


                // set to empty when a gradient is desired
                m_pesgo.PeColor.Desk = Color.Empty;
                m_pesgo.PeColor.DeskGradientStart = clrStartGradient;         // matches desk color
                m_pesgo.PeColor.DeskGradientEnd = clrEndGradient;
                m_pesgo.PeColor.DeskGradientStyle = GradientStyle.Vertical;
            }
            else if (m_pe3do != null)
            {
                m_pe3do.PeColor.QuickStyle = QuickStyle.NotQuickStyled;
                m_pe3do.PeColor.BitmapGradientMode = true;                    // matches desk color


                // set to empty when a gradient is desired
                m_pe3do.PeColor.Desk = Color.Empty;
                m_pe3do.PeColor.DeskGradientStart = clrStartGradient;         // matches desk color
                m_pe3do.PeColor.DeskGradientEnd = clrEndGradient;
                m_pe3do.PeColor.DeskGradientStyle = GradientStyle.Vertical;
            }
            else if (m_pego != null)
            {
                m_pego.PeColor.QuickStyle = QuickStyle.NotQuickStyled;
                m_pego.PeColor.BitmapGradientMode = true;                    // matches desk color


                // set to empty when a gradient is desired
                m_pego.PeColor.Desk = Color.Empty;
                m_pego.PeColor.DeskGradientStart = clrStartGradient;         // matches desk color
                m_pego.PeColor.DeskGradientEnd = clrEndGradient;
                m_pego.PeColor.DeskGradientStyle = GradientStyle.Vertical;
            }
            else if (m_pepco != null)
            {
                m_pepco.PeColor.QuickStyle = QuickStyle.NotQuickStyled;
                m_pepco.PeColor.BitmapGradientMode = true;                    // matches desk color


                // set to empty when a gradient is desired
                m_pepco.PeColor.Desk = Color.Empty;
                m_pepco.PeColor.DeskGradientStart = clrStartGradient;         // matches desk color
                m_pepco.PeColor.DeskGradientEnd = clrEndGradient;
                m_pepco.PeColor.DeskGradientStyle = GradientStyle.Vertical;
            }


        }// End SetDesk

        public void SetQuickStyle(BackgroundStyle eWhichChartStyle)
        {
            switch (eWhichChartStyle)               // ColorIdeas.pdf
            {
                // For backgrounds on the chart, like in ColorExpert,  see page 13 and 14 of ColorIdeas.pdf
                case BackgroundStyle.Chart112:   // No bitmap gradients


                    // show horizonal and vertical grids
                    if (m_pesgo != null)
                    {
                        // Both background styles turn off bitmap gradients, so this undoes the
                        // BitmapGradientMode set by SetDesk.
                        m_pesgo.PeColor.BitmapGradientMode = false;
                        m_pesgo.PeColor.QuickStyle = QuickStyle.DarkNoBorder;                        // Grayscale6 can be used as well as others.  See pdf
                        m_pesgo.PeGrid.LineControl = GridLineControl.Both;
                        m_pesgo.PeGrid.Option.YAxisLongTicks = true;
                    }
                    else if (m_pe3do != null)
                    {
                        m_pe3do.PeColor.BitmapGradientMode = false;
                        m_pe3do.PeColor.QuickStyle = QuickStyle.DarkNoBorder;                        // Grayscale6 can be used as well as others.  See pdf
                        m_pe3do.PeGrid.LineControl = GridLineControl.Both;
                        m_pe3do.PeGrid.Option.YAxisLongTicks = true;
                    }
                    else if (m_pego != null)
                    {
                        m_pego.PeColor.BitmapGradientMode = false;
                        m_pego.PeColor.QuickStyle = QuickStyle.DarkNoBorder;                        // Grayscale6 can be used as well as others.  See pdf
                        m_pego.PeGrid.LineControl = GridLineControl.Both;
                        m_pego.PeGrid.Option.YAxisLongTicks = true;
                    }
                    else if (m_pepco != null)
                    {
                        m_pepco.PeColor.BitmapGradientMode = false;
                        m_pepco.PeColor.QuickStyle = QuickStyle.DarkNoBorder;                        // Grayscale6 can be used as well as others.  See pdf
                    }

                    break;
                case BackgroundStyle.SimpleBars:

                    if (m_pesgo != null)
                    {
                        // Members to apply BarChart background see page 14 in ColorIdeas.pdf
                        m_pesgo.PeColor.BitmapGradientMode = false;

                        // this was in color expert for profiling - works better
                        m_pesgo.PeColor.QuickStyle = QuickStyle.DarkNoBorder;   // Grayscale6 can be used as well as others.  See pdf
                    
                        // don't show horizonal grids but mark Y values
                        m_pesgo.PeGrid.LineControl = GridLineControl.YAxis;    // See page 14
                        m_pesgo.PeGrid.Option.YAxisLongTicks = false;

                    }
                    else if (m_pe3do != null)
                    {
                        // Members to apply BarChart background see page 14 in ColorIdeas.pdf
                        m_pe3do.PeColor.BitmapGradientMode = false;

                        // this was in color expert for profiling - works better
                        m_pe3do.PeColor.QuickStyle = QuickStyle.DarkNoBorder;   // Grayscale6 can be used as well as others.  See pdf
                    
                        // don't show horizonal grids but mark Y values
                        m_pe3do.PeGrid.LineControl = GridLineControl.YAxis;    // See page 14
                        m_pe3do.PeGrid.Option.YAxisLongTicks = false;
                    }
                    else if (m_pego != null)
                    {
                        // Members to apply BarChart background see page 14 in ColorIdeas.pdf
                        m_pego.PeColor.BitmapGradientMode = false;

                        // this was in color expert for profiling - works better
                        m_pego.PeColor.QuickStyle = QuickStyle.DarkNoBorder;   // Grayscale6 can be used as well as others.  See pdf
                    
                        // don't show horizonal grids but mark Y values
                        m_pego.PeGrid.LineControl = GridLineControl.YAxis;    // See page 14
                        m_pego.PeGrid.Option.YAxisLongTicks = false;
                    }
                    else if (m_pepco != null)
                    {
                        m_pepco.PeColor.BitmapGradientMode = false;
                        m_pepco.PeColor.QuickStyle = QuickStyle.DarkNoBorder;                        // Grayscale6 can be used as well as others.  See pdf
                    }

                    break;


                default:
                    break;
            }
        }

        //***********************************************
        /// <summary>
        /// Set the Y axis scaling mode- pass these into (eScaleControl)
        /// ManualScaleControl.None- Manual
        /// ManualScaleControl.Max- FixedMax
        /// ManualScaleControl.Min- FixedMin
        /// ManualScaleControl.MinMax- FixedMinMax
        /// </summary>
        /// <param name="eScaleControl"></param>
        /// <param name="dMin"></param>
        /// <param name="dMax"></param>
        public void SetYScalingMode(ManualScaleControl eScaleControl, double dMin, double dMax)
        {
            if (m_pesgo != null)
            {
                switch (eScaleControl)
                {
                    //
                    // We allow zooming via mouse for all options
                    // The option are ManualScaleControl.None - No Automation at all. all values Manually set
                    // Then there are scripted versions where some values are still Manual the others are AutoScaled by ProEssentials. 
                    //

                    case ManualScaleControl.None:
                        m_pesgo.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.None;
                        break;
                    case ManualScaleControl.Max:
                        m_pesgo.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Max;
                        m_pesgo.PeGrid.Configure.ManualMaxY = dMax;
                        break;
                    case ManualScaleControl.Min:
                        m_pesgo.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Min;
                        m_pesgo.PeGrid.Configure.ManualMinY = dMin;             // Raise the Y-axis or thin lines fall through 
                        break;
                    case ManualScaleControl.MinMax:
                        // On pesgo and pe3do the MinMax case is ignored unless dMin < dMax, so an
                        // empty or inverted range leaves the previous scaling in place. The pego
                        // branch below has no such check.
                        if (dMin < dMax)
                        {
                            m_pesgo.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
                            m_pesgo.PeGrid.Configure.ManualMinY = dMin;             // Raise the Y-axis or thin lines fall through 
                            m_pesgo.PeGrid.Configure.ManualMaxY = dMax;
                        }
                        break;
                    default:
                        break; // do nothing
                }
            }
            else if (m_pe3do != null)
            {
                switch (eScaleControl)
                {
                    case ManualScaleControl.None:
                        m_pe3do.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.None;
                        break;
                    case ManualScaleControl.Max:
                        m_pe3do.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Max;
                        m_pe3do.PeGrid.Configure.ManualMaxY = dMax;
                        break;
                    case ManualScaleControl.Min:
                        m_pe3do.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Min;
                        m_pe3do.PeGrid.Configure.ManualMinY = dMin;             // Raise the Y-axis or thin lines fall through 
                        break;
                    case ManualScaleControl.MinMax:
                        if (dMin < dMax)
                        {
                            m_pe3do.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
                            m_pe3do.PeGrid.Configure.ManualMinY = dMin;             // Raise the Y-axis or thin lines fall through 
                            m_pe3do.PeGrid.Configure.ManualMaxY = dMax;
                        }
                        break;
                    default:
                        break; // do nothing
                }
            }
            else if (m_pego != null)
            {
                switch (eScaleControl)
                {
                    //
                    // We allow zooming via mouse for all options
                    // The option are ManualScaleControl.None - No Automation at all. all values Manually set
                    // Then there are scripted versions where some values are still Manual the others are AutoScaled by ProEssentials. 
                    //

                    case ManualScaleControl.None:
                        m_pego.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.None;
                        break;
                    case ManualScaleControl.Max:
                        m_pego.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Max;
                        m_pego.PeGrid.Configure.ManualMaxY = dMax;
                        break;
                    case ManualScaleControl.Min:
                        m_pego.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Min;
                        m_pego.PeGrid.Configure.ManualMinY = dMin;             // Raise the Y-axis or thin lines fall through 
                        break;
                    case ManualScaleControl.MinMax:
                        // Unlike the pesgo branch, this case sets MinMax even when dMin >= dMax.
                        m_pego.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
                        m_pego.PeGrid.Configure.ManualMinY = dMin;             // Raise the Y-axis or thin lines fall through 
                        m_pego.PeGrid.Configure.ManualMaxY = dMax;
                        break;
                    default:
                        break; // do nothing
                }

            }
            else if (m_pepco != null)
            {
                switch (eScaleControl)
                {
                    case ManualScaleControl.None:
                        break;
                    case ManualScaleControl.Max:
                        break;
                    case ManualScaleControl.Min:
                        break;
                    case ManualScaleControl.MinMax:
                        break;
                    default:
                        break; // do nothing
                }

            }
        }

        //***********************************************
        /// <summary>
        /// Set the X axis scaling mode- pass these into (eScaleControl)
        /// ManualScaleControl.None- Manual
        /// ManualScaleControl.Max- FixedMax
        /// ManualScaleControl.Min- FixedMin
        /// ManualScaleControl.MinMax- FixedMinMax
        /// </summary>
        /// <param name="eScaleControl"></param>
        /// <param name="dMin"></param>
        /// <param name="dMax"></param>
        public void SetXScalingMode(ManualScaleControl eScaleControl, double dMin, double dMax)
        {
            if ((m_pesgo != null) && (m_pesgo.PeData != null))
            {
                // dStep spreads the X range evenly over the point count, e.g. min 0, max 100, 50
                // points gives a step of 2. With zero points this is a double division by zero,
                // which yields infinity or NaN rather than throwing. On the pesgo branch the
                // value is not used afterwards.
                double dStep = (dMax - dMin) / m_pesgo.PeData.Points;

                switch (eScaleControl)
                {
                    //
                    // We allow zooming via mouse for all options
                    // The option are ManualScaleControl.None - No Automation at all. all values Manually set
                    // Then there are scripted versions where some values are still Manual the others are AutoScaled by ProEssentials. 
                    //

                    case ManualScaleControl.None:
                        m_pesgo.PeGrid.Configure.ManualScaleControlX = ManualScaleControl.None;
                        break;
                    case ManualScaleControl.Max:
                        m_pesgo.PeGrid.Configure.ManualScaleControlX = ManualScaleControl.Max;
                        m_pesgo.PeGrid.Configure.ManualMaxX = dMax;
                        break;
                    case ManualScaleControl.Min:
                        m_pesgo.PeGrid.Configure.ManualScaleControlX = ManualScaleControl.Min;
                        m_pesgo.PeGrid.Configure.ManualMinX = dMin;             // Raise the X-axis or thin lines fall through 
                        break;
                    case ManualScaleControl.MinMax:
                        m_pesgo.PeGrid.Configure.ManualScaleControlX = ManualScaleControl.MinMax;
                        m_pesgo.PeGrid.Configure.ManualMinX = dMin;             // Raise the X-axis or thin lines fall through 
                        m_pesgo.PeGrid.Configure.ManualMaxX = dMax;
                        break;
                    default:
                        break; // do nothing
                }
            }
            else if (m_pe3do != null)
            {
                // dStep uses the same formula as the pesgo branch. Here it drives the X values
                // written into the data arrays below.
                double dStep = (dMax - dMin) / m_pe3do.PeData.Points;

                switch (eScaleControl)
                {
                    //
                    // We allow zooming via mouse for all options
                    // The option are ManualScaleControl.None - No Automation at all. all values Manually set
                    // Then there are scripted versions where some values are still Manual the others are AutoScaled by ProEssentials. 
                    //

                    case ManualScaleControl.None:
                        m_pe3do.PeGrid.Configure.ManualScaleControlX = ManualScaleControl.None;
                        break;
                    case ManualScaleControl.Max:
                        m_pe3do.PeGrid.Configure.ManualScaleControlX = ManualScaleControl.Max;
                        m_pe3do.PeGrid.Configure.ManualMaxX = dMax;
                        break;
                    case ManualScaleControl.Min:
                        m_pe3do.PeGrid.Configure.ManualScaleControlX = ManualScaleControl.Min;
                        m_pe3do.PeGrid.Configure.ManualMinX = dMin;             // Raise the X-axis or thin lines fall through 
                        break;
                    case ManualScaleControl.MinMax:
                        m_pe3do.PeGrid.Configure.ManualScaleControlX = ManualScaleControl.MinMax;
                        m_pe3do.PeGrid.Configure.ManualMinX = dMin;             // Raise the X-axis or thin lines fall through 
                        m_pe3do.PeGrid.Configure.ManualMaxX = dMax;
                        break;
                    default:
                        break; // do nothing
                }

                //
                // update array
                //
                for (int j = 0; j < m_pe3do.PeData.Subsets; j++)
                {
                    // Every subset gets X values dMin, dMin + dStep, and so on, and all Y values
                    // are reset to 0. Any Y data already in the control is lost whenever X scaling
                    // is set on a 3D chart.
                    for (int i = 0; i < m_pe3do.PeData.Points; i++)
                    {
                        // The last X value written is dMin + dStep * (Points - 1), which is one
                        // step short of dMax. For example, 0..100 over 50 points ends at 98.
                        m_pe3do.PeData.X[j, i] = (float)(dMin + (dStep * i));
                        m_pe3do.PeData.Y[j, i] = 0.0f;
                    }
                }
            }
        }		// End SetXScalingMode

        //***********************************************
        /// <summary>
        /// Set the Z axis scaling mode- pass these into (eScaleControl)
        /// ManualScaleControl.None- Manual
        /// ManualScaleControl.Max- FixedMax
        /// ManualScaleControl.Min- FixedMin
        /// ManualScaleControl.MinMax- FixedMinMax
        /// </summary>
        public void SetZScalingMode(ManualScaleControl eScaleControl, double dMin, double dMax)
        {
            // Check Sanity
            if (dMax < 1.0d)
                return;
            if (dMin >= dMax)
                return;


            if (m_pesgo != null)
            {
                switch (eScaleControl)
                {
                    //
                    // We allow zooming via mouse for all options
                    // The option are ManualScaleControl.None - No Automation at all. all values Manually set
                    // Then there are scripted versions where some values are still Manual the others are AutoScaled by ProEssentials. 
                    //

                    case ManualScaleControl.None:
                        m_pesgo.PeGrid.Configure.ManualScaleControlZ = ManualScaleControl.None;
                        break;
                    case ManualScaleControl.Max:
                        m_pesgo.PeGrid.Configure.ManualScaleControlZ = ManualScaleControl.Max;
                        m_pesgo.PeGrid.Configure.ManualMaxZ = dMax;
                        break;
                    case ManualScaleControl.Min:
                        m_pesgo.PeGrid.Configure.ManualScaleControlZ = ManualScaleControl.Min;
                        m_pesgo.PeGrid.Configure.ManualMinZ = dMin;
                        break;
                    case ManualScaleControl.MinMax:
                        m_pesgo.PeGrid.Configure.ManualScaleControlZ = ManualScaleControl.MinMax;
                        m_pesgo.PeGrid.Configure.ManualMinZ = dMin;
                        m_pesgo.PeGrid.Configure.ManualMaxZ = dMax;
                        break;
                    default:
                        break; // do nothing
                }
            }
            else if (m_pe3do != null)
            {
                switch (eScaleControl)
                {
                    //
                    // We allow zooming via mouse for all options
                    // The option are ManualScaleControl.None - No Automation at all. all values Manually set
                    // Then there are scripted versions where some values are still Manual the others are AutoScaled by ProEssentials. 
                    //

                    case ManualScaleControl.None:
                        m_pe3do.PeGrid.Configure.ManualScaleControlZ = ManualScaleControl.None;
                        break;
                    case ManualScaleControl.Max:
                        m_pe3do.PeGrid.Configure.ManualScaleControlZ = ManualScaleControl.Max;
                        m_pe3do.PeGrid.Configure.ManualMaxZ = dMax;
                        break;
                    case ManualScaleControl.Min:
                        m_pe3do.PeGrid.Configure.ManualScaleControlZ = ManualScaleControl.Min;
                        m_pe3do.PeGrid.Configure.ManualMinZ = dMin;
                        break;
                    case ManualScaleControl.MinMax:
                        m_pe3do.PeGrid.Configure.ManualScaleControlZ = ManualScaleControl.MinMax;
                        m_pe3do.PeGrid.Configure.ManualMinZ = dMin;
                        m_pe3do.PeGrid.Configure.ManualMaxZ = dMax;
                        break;
                    default:
                        break; // do nothing
                }
            }
            else if (m_pego != null)
            {
                switch (eScaleControl)
                {
                    case ManualScaleControl.None:
                        break;
                    case ManualScaleControl.Max:
                        break;
                    case ManualScaleControl.Min:
                        break;
                    case ManualScaleControl.MinMax:
                        break;
                    default:
                        break; // do nothing
                }
            }
            else if (m_pepco != null)
            {
                switch (eScaleControl)
                {
                    case ManualScaleControl.None:
                        break;
                    case ManualScaleControl.Max:
                        break;
                    case ManualScaleControl.Min:
                        break;
                    case ManualScaleControl.MinMax:
                        break;
                    default:
                        break; // do nothing
                }

            }
        }
        //***********************************************
        /// <summary>
        /// enable/disable the cursor tracking prompt
        /// </summary>
        /// <param name="bEnabled"></param>
        /// <param name="eLocation"></param>
        public void SetCursorPrompting(bool bEnabled, CursorPromptLocation eLocation)
        {
            if (m_pesgo != null)
            {
                m_pesgo.PeUserInterface.Cursor.PromptTracking = bEnabled;                           // Prompt on

                // The prompt style is always XYValues. Only tracking on/off and location come from
                // the caller.
                m_pesgo.PeUserInterface.Cursor.PromptStyle = CursorPromptStyle.XYValues;      // Style used for all Pro* controls
                m_pesgo.PeUserInterface.Cursor.PromptLocation = eLocation;
            }
            else if (m_pe3do != null)
            {

            }
            else if (m_pego != null)
            {
                m_pego.PeUserInterface.Cursor.PromptTracking = bEnabled;                           // Prompt on

                m_pego.PeUserInterface.Cursor.PromptStyle = CursorPromptStyle.XYValues;      // Style used for all Pro* controls
                m_pego.PeUserInterface.Cursor.PromptLocation = eLocation;
            }
            else if (m_pepco != null)
            {
            }
        }

        //***********************************************
        /// <summary>
        /// toggle the legend mode
        /// LegendStyle.NoLegend  
        /// LegendStyle.LegendLabelsFirstSubsetOnly  
        /// LegendStyle.LegendLabelsAndColor  
        /// LegendStyle.LegendPatternAndColor 
        /// </summary>
        /// <param name="eLegendStyle"></param>
        public void SetLegendStyle(LegendStyle eLegendStyle)
        {
            if (m_pesgo != null)
            {
                m_pesgo.PeLegend.Style = eLegendStyle;
                m_pesgo.PeLegend.SimplePoint = true;                // Use Simple Points and Lines in Legend
                m_pesgo.PeLegend.SimpleLine = true;                 // Use Simple Points and Lines in Legend
            }
            else if (m_pe3do != null)
            {
                // The 3D chart keeps its existing legend style; eLegendStyle is not applied here.
                m_pe3do.PeLegend.SimplePoint = true;                // Use Simple Points and Lines in Legend
                m_pe3do.PeLegend.SimpleLine = true;                 // Use Simple Points and Lines in Legend
            }
            else if (m_pego != null)
            {
                m_pego.PeLegend.Style = eLegendStyle;
                m_pego.PeLegend.SimplePoint = true;                // Use Simple Points and Lines in Legend
                m_pego.PeLegend.SimpleLine = true;                 // Use Simple Points and Lines in Legend
            }
            else if (m_pepco != null)
            {
                m_pepco.PeLegend.Style = eLegendStyle;
                m_pepco.PeLegend.SimplePoint = true;                // Use Simple Points and Lines in Legend
                m_pepco.PeLegend.SimpleLine = true;                 // Use Simple Points and Lines in Legend
            }
        }

        //************************************************
        public void SetUserInterfaceAllow(ZoomMode eZoomMode)
        {
            // many controls use get (), several controls user set ()
            // The mouse wheel is used to step though subset on PlotScatter even when
            // zooming is set to None.
            // so Data (PeData objects can also use get() or set() methods
            //
            // note that in some ProEssentials controls its possible to set properties directly but over on a container
            // this is how QuickStyle() is always implemented.
            //
            if (m_pesgo != null)
            {
                m_pesgo.PeUserInterface.Allow.CoordinatePrompting = false;           // Turn off the cordinate prompt box 
                m_pesgo.PeUserInterface.Allow.Exporting = true;                      // Enable the main menu export option
                m_pesgo.PeUserInterface.Allow.UserInterface = AllowUserInterface.PopupMenu;  // enable right click popup menu
                m_pesgo.PeUserInterface.Dialog.Axis = false;                         // Turn off access to the axis dialog
                m_pesgo.PeUserInterface.Dialog.Style = false;                        // Turn off access to the style dialog
                m_pesgo.PeUserInterface.Dialog.Subsets = false;                      // Turn off access to the subsets dialog
                m_pesgo.PeUserInterface.Allow.FocalRect = false;                     // Turn off pop up window when Data pt highlighted
                m_pesgo.PeUserInterface.Allow.Popup = false;                         // Turn off the popup window that is in the upper-left corner
                m_pesgo.PeUserInterface.Allow.Customization = false;                 // Turn off access to the customization dialog

                switch (eZoomMode)
                {
                    case ZoomMode.AllowNone:
                        m_pesgo.PeUserInterface.Allow.Maximization = false;          // Turn off maximization when double clicked.   
                        m_pesgo.PeUserInterface.Allow.Zooming = AllowZooming.None;   // no mouse Region zooming
                        break;
                    case ZoomMode.AllowFullScreenZoom:
                        // Full-screen mode turns mouse region zooming off but enables maximization
                        // and horizontal scroll zoom.
                        m_pesgo.PeUserInterface.Allow.Maximization = true;           // pesgo.PeUserInterface.Allow.Maximization is only used when pesgo.PeUserInterface.Allow.Zooming
                        m_pesgo.PeUserInterface.Allow.Zooming = AllowZooming.None;   // is set to (AllowZooming.None)
                        m_pesgo.PeUserInterface.Scrollbar.ScrollingHorzZoom = true;	// allows the user to increase the horizontal magnification in the display window by clicking and dragging across the horizontal axis of the graph. Right clicking will cause the program to zoom back out to the normal view.
                        break;
                    case ZoomMode.AllowROI:
                        m_pesgo.PeUserInterface.Allow.Maximization = false;          // pesgo.PeUserInterface.Allow.Maximization is only used when pesgo.PeUserInterface.Allow.Zooming
                        // ROI mode allows rubber-band zooming in both directions, driven only by
                        // the mouse, with maximization off.
                        m_pesgo.PeUserInterface.Allow.Zooming = AllowZooming.HorzAndVert;     // is set to (AllowZooming.None)
                        m_pesgo.PeUserInterface.Allow.ZoomStyle = ZoomStyle.RubberBand;
                        m_pesgo.PeUserInterface.Allow.ZoomInterfaceOnly = ZoomInterfaceOnly.Mouse;
                        break;
                    default:
                        break;
                }

            }
            else if (m_pe3do != null)
            {
                m_pe3do.PeUserInterface.Allow.Exporting = true;                      // Enable the main menu export option
                m_pe3do.PeUserInterface.Allow.UserInterface = AllowUserInterface.PopupMenu;  // enable right click popup menu
                m_pe3do.PeUserInterface.Dialog.Style = false;                        // Turn off access to the style dialog
                m_pe3do.PeUserInterface.Allow.FocalRect = false;                     // Turn off pop up window when Data pt highlighted
                m_pe3do.PeUserInterface.Allow.Popup = false;                         // Turn off the popup window that is in the upper-left corner
                m_pe3do.PeUserInterface.Allow.Customization = false;                 // Turn off access to the customization dialog

                switch (eZoomMode)
                {
                    // On pe3do and pepco the zoom mode only switches maximization. AllowROI and
                    // AllowNone behave the same there.
                    case ZoomMode.AllowNone:
                        m_pe3do.PeUserInterface.Allow.Maximization = false;          // Turn off maximization when double clicked.   
                        break;
                    case ZoomMode.AllowFullScreenZoom:
                        m_pe3do.PeUserInterface.Allow.Maximization = true;           // pesgo.PeUserInterface.Allow.Maximization is only used when pesgo.PeUserInterface.Allow.Zooming
                        break;
                    case ZoomMode.AllowROI:
                        m_pe3do.PeUserInterface.Allow.Maximization = false;          // pesgo.PeUserInterface.Allow.Maximization is only used when pesgo.PeUserInterface.Allow.Zooming
                        break;
                    default:
                        break;
                }
            }
            else if (m_pego != null)
            {
                m_pego.PeUserInterface.Allow.CoordinatePrompting = false;           // Turn off the cordinate prompt box 
                m_pego.PeUserInterface.Allow.Exporting = true;                      // Enable the main menu export option
                m_pego.PeUserInterface.Allow.UserInterface = AllowUserInterface.PopupMenu;  // enable right click popup menu
                m_pego.PeUserInterface.Dialog.Axis = false;                         // Turn off access to the axis dialog
                m_pego.PeUserInterface.Dialog.Style = false;                        // Turn off access to the style dialog
                m_pego.PeUserInterface.Dialog.Subsets = false;                      // Turn off access to the subsets dialog
                m_pego.PeUserInterface.Allow.FocalRect = false;                     // Turn off pop up window when Data pt highlighted
                m_pego.PeUserInterface.Allow.Popup = false;                         // Turn off the popup window that is in the upper-left corner
                m_pego.PeUserInterface.Allow.Customization = false;                 // Turn off access to the customization dialog
                switch (eZoomMode)
                {
                    case ZoomMode.AllowNone:
                        m_pego.PeUserInterface.Allow.Maximization = false;          // Turn off maximization when double clicked.   
                        m_pego.PeUserInterface.Allow.Zooming = AllowZooming.None;   // no mouse Region zooming
                        break;
                    case ZoomMode.AllowFullScreenZoom:
                        m_pego.PeUserInterface.Allow.Maximization = true;           // pesgo.PeUserInterface.Allow.Maximization is only used when pesgo.PeUserInterface.Allow.Zooming
                        m_pego.PeUserInterface.Allow.Zooming = AllowZooming.None;   // is set to (AllowZooming.None)
                        break;
                    case ZoomMode.AllowROI:
                        m_pego.PeUserInterface.Allow.Maximization = false;          // pesgo.PeUserInterface.Allow.Maximization is only used when pesgo.PeUserInterface.Allow.Zooming
                        m_pego.PeUserInterface.Allow.Zooming = AllowZooming.HorzAndVert;     // is set to (AllowZooming.None)
                        m_pego.PeUserInterface.Allow.ZoomStyle = ZoomStyle.RubberBand;
                        m_pego.PeUserInterface.Allow.ZoomInterfaceOnly = ZoomInterfaceOnly.Mouse;
                        break;
                    default:
                        break;
                }
            }
            else if (m_pepco != null)
            {
                m_pepco.PeUserInterface.Allow.Exporting = true;                      // Enable the main menu export option
                m_pepco.PeUserInterface.Allow.UserInterface = AllowUserInterface.PopupMenu;  // enable right click popup menu
                m_pepco.PeUserInterface.Dialog.Style = false;                        // Turn off access to the style dialog
                m_pepco.PeUserInterface.Allow.FocalRect = false;                     // Turn off pop up window when Data pt highlighted
                m_pepco.PeUserInterface.Allow.Popup = false;                         // Turn off the popup window that is in the upper-left corner
                m_pepco.PeUserInterface.Allow.Customization = false;                 // Turn off access to the customization dialog

                switch (eZoomMode)
                {
                    case ZoomMode.AllowNone:
                        m_pepco.PeUserInterface.Allow.Maximization = false;          // Turn off maximization when double clicked.   
                        break;
                    case ZoomMode.AllowFullScreenZoom:
                        m_pepco.PeUserInterface.Allow.Maximization = true;           // pesgo.PeUserInterface.Allow.Maximization is only used when pesgo.PeUserInterface.Allow.Zooming
                        break;
                    case ZoomMode.AllowROI:
                        m_pepco.PeUserInterface.Allow.Maximization = false;          // pesgo.PeUserInterface.Allow.Maximization is only used when pesgo.PeUserInterface.Allow.Zooming
                        break;
                    default:
                        break;
                }
            }
        }		// End SetUserInterfaceAllow()

        //******************************************************************
        public static void ConvertCoordinates_PixelToGraph(Pego pego, Point mousePt, ref double fChartXPos, ref double fChartYPos)
        {
            // Given a mouse coordinate mousePt return the ProEssentials data space coordinates (XData, YData)
            fChartXPos = 0;
            fChartYPos = 0;
            // These are our mouse coordinates
            int iXCoordAbs, iXCoordRel, iYCoordRel;
            // Absolute X is passed as 0 and the mouse X goes in as the relative coordinate.
            iXCoordAbs = 0;    // Since we are dealing with pixel coordinates we always use absolute. Use x=0 vs mousePt.X to correct for this
            iXCoordRel = mousePt.X;
            iYCoordRel = mousePt.Y;
            // The last argument false selects pixel-to-graph. The X and Y results come back
            // through the ref parameters, which were reset to 0 first.
            pego.PeFunction.ConvPixelToGraph(ref iXCoordAbs, ref iXCoordRel, ref iYCoordRel, ref fChartXPos, ref fChartYPos, false, false, false);
            // A little detail: this function expects pixel coords with respect to the black data area of the control
            // so you would need to subtract the rectangle (0, 0, LDC3.pego.ClientRectangle.X, LDC3.pego.ClientRectangle.Y)
            // so just subtract LDC3.pego.ClientRectangle.X, LDC3.pego.ClientRectangle.Y
        }

        //******************************************************************
        public static void ConvertCoordinates_GraphToPixel(Pego pego, ref Point mousePt, double fChartXPos, double fChartYPos)
        {
            // The graph X and Y are truncated to int here before the call. The final true argument
            // asks for the reverse graph-to-pixel conversion, which overwrites these ints with
            // pixels.
            int iXCoordAbs = 0, iXCoordRel = (int)fChartXPos, iYCoordRel = (int)(fChartYPos);
            // The pego version returns early when the chart is hidden, leaving mousePt unchanged.
            // The pesgo version below has no such check.
            if (!pego.Visible)
                return;

            pego.PeFunction.ConvPixelToGraph(ref iXCoordAbs, ref iXCoordRel, ref iYCoordRel, ref fChartXPos, ref fChartYPos, false, false, true);
            mousePt.X = iXCoordRel; mousePt.Y = iYCoordRel;
            // A little detail: this function expects pixel coords with respect to the black data area of the control
            // so you would need to subtract the rectangle (0, 0, LDC3.pego.ClientRectangle.X, LDC3.pego.ClientRectangle.Y)
            // so just subtract LDC3.pego.ClientRectangle.X, LDC3.pego.ClientRectangle.Y
        }

        //*************************************************************************
        public static void ConvertCoordinates_PixelToGraph(Pesgo pesgo, Point mousePt, ref double fChartXPos, ref double fChartYPos)
        {
            // Given a mouse coordinate mousePt return the ProEssentials data space coordinates (XData, YData)
            fChartXPos = 0;
            fChartYPos = 0;
            // These are our mouse coordinates
            int iXCoordAbs, iXCoordRel, iYCoordRel;
            iXCoordAbs = 0;    // Since we are dealing with pixel coordinates we always use absolute. Use x=0 vs mousePt.X to correct for this
            iXCoordRel = mousePt.X;
            iYCoordRel = mousePt.Y;
            // Same call as the pego overload. The final false argument selects pixel-to-graph
            // conversion.
            pesgo.PeFunction.ConvPixelToGraph(ref iXCoordAbs, ref iXCoordRel, ref iYCoordRel, ref fChartXPos, ref fChartYPos, false, false, false);
            // A little detail: this function expects pixel coords with respect to the black data area of the control
            // so you would need to subtract the rectangle (0, 0, LDC3.pego.ClientRectangle.X, LDC3.pego.ClientRectangle.Y)
            // so just subtract LDC3.pego.ClientRectangle.X, LDC3.pego.ClientRectangle.Y
        }

        //*************************************************************************
        public static void ConvertCoordinates_GraphToPixel(Pesgo pesgo, ref Point mousePt, double fChartXPos, double fChartYPos)
        {
            // As in the pego overload, the ints are seeded from the truncated graph values and
            // replaced by the converted pixel position.
            int iXCoordAbs = 0, iXCoordRel = (int)fChartXPos, iYCoordRel = (int)(fChartYPos);
            pesgo.PeFunction.ConvPixelToGraph(ref iXCoordAbs, ref iXCoordRel, ref iYCoordRel, ref fChartXPos, ref fChartYPos, false, false, true);
            mousePt.X = iXCoordRel; mousePt.Y = iYCoordRel;
            // A little detail: this function expects pixel coords with respect to the black data area of the control
            // so you would need to subtract the rectangle (0, 0, LDC3.pego.ClientRectangle.X, LDC3.pego.ClientRectangle.Y)
            // so just subtract LDC3.pego.ClientRectangle.X, LDC3.pego.ClientRectangle.Y
        }

        /// <summary>
        /// Compute the Min and Max Y values of the ChannelData
        /// </summary>
        /// <param name="fMinYVal"></param>
        /// <param name="fMaxYVal"></param>
        /// <param name="fVerticalScaleFactor"></param>
        private static void DrawChannelLines_ComputeMinMaxY_I(Pesgo pesg, ref float fMinYVal, ref float fMaxYVal, float fVerticalScaleFactor)
        {
            // The starting values are max 0 and min 1. With automatic scaling only the maximum is
            // searched, so the minimum stays 1, and all-negative data leaves the maximum at 0.
            fMaxYVal = 0.0f;
            fMinYVal = 1.0f;

            // Under Max-only scaling the minimum stays at its starting value of 1 and the data is
            // not scanned.
            if (pesg.PeGrid.Configure.ManualScaleControlY == ManualScaleControl.Max)
            {
                fMaxYVal = (float)pesg.PeGrid.Configure.ManualMaxY;
            }
            else if (pesg.PeGrid.Configure.ManualScaleControlY == ManualScaleControl.MinMax)
            {
                fMinYVal = (float)pesg.PeGrid.Configure.ManualMinY;
                fMaxYVal = (float)pesg.PeGrid.Configure.ManualMaxY;
            }
            else
            {
                for (int iSubset = 0; iSubset < pesg.PeData.Subsets; iSubset++)
                {
                    for (int iPoint = 0; iPoint < pesg.PeData.Points; iPoint++)
                    {
                        if (pesg.PeData.Y[iSubset, iPoint] > fMaxYVal)
                            fMaxYVal = (float)pesg.PeData.Y[iSubset, iPoint];
                    }
                }
            }

            // The scale factor multiplies only the maximum. For example, a max of 200 with factor
            // 1.5 gives 300, and the minimum is left unscaled.
            fMaxYVal = (fMaxYVal) * fVerticalScaleFactor;

        }// End DrawChannelLines_ComputeMinMaxY_I

        /// <summary>
        /// Update the row of data as the raw data is aligned via Adjust Raw Offset and rescaled
        /// so this allows for users to adjust so they can see softer signal
        /// </summary>
        /// <param name="eChartingMode"></param>
        /// <param name="fSliderScalingFactor"></param>
        /// <param name="fMaxValRawDataWhenRescalingHeatmap"></param>
        /// <param name="afScanRow"></param>
        /// <param name="iPointsPerScan"></param>
        public static void RescaleScanRowForHeatmapChartF(CalvaTro.ChartingMode eChartingMode, float fSliderScalingFactor,
           float fMaxValRawDataWhenRescalingHeatmap, ref float[] afScanRow, int iPointsPerScan)
        {
            //
            // The scan passed in is raw float [0,255] data
            // designed to be re-scaled
            //
            double dpVal = 0;
            float fCurMaxVal;
            // fScaleHere starts at 255 and is only overwritten in the Heatmap, MaxHold and History
            // cases.
            float fScaleHere = 255.0f;
            float fScaleToHeat = 1;
            float fScaleScanToHeatmap;   //0-255 -> 0-255

            switch (eChartingMode)
            {
                // Any mode without a case, including the simple spectrum, leaves the row
                // unchanged.
                default:

                    // Simple Spectrum: keep the same as it was previously
                    break;

                case CalvaTro.ChartingMode.Heatmap:

                    //
                    //raw data to heatmap so scaling factor matches SpectrumView_Heat
                    //
                    fScaleHere = fMaxValRawDataWhenRescalingHeatmap;
                    // A recorded maximum below 10 is replaced by 255. Without this, a zero maximum
                    // would make the scale infinite, and a very small one would push every point
                    // to the clamp.
                    if (fScaleHere < 10.0f)
                    {
                        fScaleHere = 255.0f;
                    }
                    // fMaxValRawDataWhenRescalingHeatmap = 255 afScanRow[] is raw data from above
                    fScaleToHeat = (float)MAX_VAL_HEATMAP / fScaleHere;
                    // The slider factor multiplies the base scale. At slider 2 and fScaleHere 255,
                    // a raw value of 128 becomes 128 * 2 * 60 / 255, about 60.2, and is then
                    // clamped to 60.
                    fScaleScanToHeatmap = fSliderScalingFactor * fScaleToHeat;
                    // The loop rewrites afScanRow in place, so the caller's array is changed.
                    // iPointsPerScan must not exceed afScanRow.Length, or the index throws.
                    for (int px = 0; px < iPointsPerScan; px++)
                    {
                        dpVal = afScanRow[px];
                        // this step is new as the fSliderScalingFactor value may have changed between scans
                        dpVal *= (double)fScaleScanToHeatmap;
                        afScanRow[px] = (float)dpVal;

                        // Each point is clamped to MIN_VAL_HEATMAP..MAX_VAL_HEATMAP (0..60) after
                        // scaling. Max is applied first and Min second, so every result ends up
                        // inside the range.
                        afScanRow[px] = (float)Math.Max(MIN_VAL_HEATMAP, afScanRow[px]);
                        afScanRow[px] = (float)Math.Min(MAX_VAL_HEATMAP, afScanRow[px]);
                    }
                    break;

                case CalvaTro.ChartingMode.MaxHold:

                    //
                    //raw data to heatmap so scaling factor matches SpectrumView_Heat
                    //
                    fScaleHere = fMaxValRawDataWhenRescalingHeatmap;
                    // The same rule as Heatmap applies here. A recorded maximum below 10 falls
                    // back to 255, which keeps the divisor away from zero.
                    if (fScaleHere < 10.0f)
                    {
                        fScaleHere = 255.0f;
                    }
                    // fMaxValRawDataWhenRescalingHeatmap = 255 afScanRow[] is raw data from above
                    fScaleToHeat = (float)MAX_VAL_HEATMAP / fScaleHere;
                    fScaleScanToHeatmap = fSliderScalingFactor * fScaleToHeat;
                    for (int px = 0; px < iPointsPerScan; px++)
                    {
                        dpVal = afScanRow[px];
                        // this step is new as the fSliderScalingFactor value may have changed between scans
                        dpVal *= (double)fScaleScanToHeatmap;
                        afScanRow[px] = (float)dpVal;
                        
                        afScanRow[px] = (float)Math.Max(MIN_VAL_HEATMAP, afScanRow[px]);
                        afScanRow[px] = (float)Math.Min(MAX_VAL_HEATMAP, afScanRow[px]);
                    }


                    break;

                case CalvaTro.ChartingMode.Waterfall:
                case CalvaTro.ChartingMode.Delta:

                    //
                    //raw data to heatmap so scaling factor matches SpectrumView_3D
                    //
                    fCurMaxVal = 100.0f;
                    // Waterfall and Delta ignore both the slider and the recorded maximum and use
                    // a fixed divisor of 100. The scale is 60 / 100 = 0.6, so a raw 50 becomes 30
                    // and anything at or above 100 clamps to 60.
                    fScaleToHeat = (float)MAX_VAL_HEATMAP / fCurMaxVal;
                    fScaleScanToHeatmap = 1.0f * fScaleToHeat;
                    for (int px = 0; px < iPointsPerScan; px++)
                    {
                        // so different cscales for Spectum vs Heatmap do same as above
                        dpVal = afScanRow[px];
                        dpVal *= (double)fScaleScanToHeatmap;
                        afScanRow[px] = (float)dpVal;

                        afScanRow[px] = (float)Math.Max(MIN_VAL_HEATMAP, afScanRow[px]);
                        afScanRow[px] = (float)Math.Min(MAX_VAL_HEATMAP, afScanRow[px]);
                    }

                    break;

                case CalvaTro.ChartingMode.Marker:

                    //
                    //raw data to heatmap so scaling factor matches History->Heat
                    //
                    fCurMaxVal = 100.0f;
                    // Marker uses the same fixed 0.6 scale as Waterfall and Delta. It is
                    // independent of fSliderScalingFactor and fMaxValRawDataWhenRescalingHeatmap.
                    fScaleToHeat = (float)MAX_VAL_HEATMAP / fCurMaxVal;
                    fScaleScanToHeatmap = 1.0f * fScaleToHeat;
                    for (int px = 0; px < iPointsPerScan; px++)
                    {
                        // so different cscales for Spectum vs Heatmap do same as above
                        dpVal = afScanRow[px];
                        dpVal *= (double)fScaleScanToHeatmap;
                        afScanRow[px] = (float)dpVal;

                        afScanRow[px] = (float)Math.Max(MIN_VAL_HEATMAP, afScanRow[px]);
                        afScanRow[px] = (float)Math.Min(MAX_VAL_HEATMAP, afScanRow[px]);
                    }

                    break;

                case CalvaTro.ChartingMode.Vanish:

                    // do nothing, Heat Val has been 0
                    for (int px = 0; px < iPointsPerScan; px++)
                    {
                        // Vanish discards the scan and writes 0 into the first iPointsPerScan
                        // entries.
                        afScanRow[px] = 0.0f;
                    }
                    break;

                case CalvaTro.ChartingMode.Percent:

                    int iScaleStart = -115;
                    int iscaleStop = -30;
                    int iHeatStart = 0;
                    int iHeatStop = MAX_VAL_HEATMAP;

                    for (int px = 0; px < iPointsPerScan; px++)
                    {

                        // Percent mode maps the range -115..-30 linearly onto 0..MAX_VAL_HEATMAP.
                        // For example, an input of -72.5 gives bb = 42.5 / 85 = 0.5 and a heat
                        // value of 30. Inputs below -115 or above -30 fall outside 0..1 and are
                        // clamped by the two lines that follow.
                        double yy = (double)afScanRow[px] - (double)iScaleStart;
                        double zz = (double)(iscaleStop - iScaleStart);
                        double bb = yy / zz;
                        // This is a linear interpolation between iHeatStart and iHeatStop. Because
                        // iHeatStart is 0, the result reduces to iHeatStop * bb.
                        dpVal = (iHeatStart * (1.0 - bb) + iHeatStop * (bb));
                        afScanRow[px] = (float)dpVal;
                        afScanRow[px] = (float)Math.Max(MIN_VAL_HEATMAP, afScanRow[px]);
                        afScanRow[px] = (float)Math.Min(MAX_VAL_HEATMAP, afScanRow[px]);
                    }
                    break;

                case CalvaTro.ChartingMode.History:

                    //
                    // We set and lock to fMaxValRawDataWhenRescalingHeatmap = 255.0f
                    // Scale to Heatmap
                    //
                    fScaleHere = 255.0f;
                    fScaleToHeat = (float)MAX_VAL_HEATMAP / fScaleHere;
                    fScaleScanToHeatmap = fSliderScalingFactor * fScaleToHeat;
                    // same as above, scale from raw to heatmap
                    for (int px = 0; px < iPointsPerScan; px++)
                    {
                        dpVal = afScanRow[px];
                        dpVal *= (double)fScaleScanToHeatmap;
                        afScanRow[px] = (float)dpVal;

                        afScanRow[px] = (float)Math.Max(MIN_VAL_HEATMAP, afScanRow[px]);
                        afScanRow[px] = (float)Math.Min(MAX_VAL_HEATMAP, afScanRow[px]);
                    }

                    break;


            }// End switch


        }// End RescaleScanRowForHeatmapChartF

    }
}
