// Stand-in for the ProEssentials charting library (Gigasoft.ProEssentials), which no registry here serves.
// The chart controls are UserControls that keep their settings and data and paint their titles only.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Gigasoft.ProEssentials.Enums;
using Gigasoft.ProEssentials.EventArg;

namespace Gigasoft.ProEssentials
{
    // Groups and behaviour shared by the chart controls; PeSpecial.HObject finds the control for Api.
    public abstract class PeControl : UserControl
    {
        private static readonly Dictionary<int, PeControl> s_oControls = new Dictionary<int, PeControl>();
        private static int s_iLastHObject;

        protected PeControl()
        {
            int hObject = Interlocked.Increment(ref s_iLastHObject);
            lock (s_oControls) s_oControls[hObject] = this;
            PeSpecial = new PeSpecialGroup(hObject);
            PeString = new PeStringGroup();
            PeData = new PeDataGroup(PeString);
            PeFunction = new PeFunctionGroup(this);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public PeDataGroup PeData { get; private set; }
        public PeStringGroup PeString { get; private set; }
        public PeColorGroup PeColor { get; } = new PeColorGroup();
        public PeLegendGroup PeLegend { get; } = new PeLegendGroup();
        public PeGridGroup PeGrid { get; } = new PeGridGroup();
        public PeUserInterfaceGroup PeUserInterface { get; } = new PeUserInterfaceGroup();
        public PeSpecialGroup PeSpecial { get; private set; }
        public PeFunctionGroup PeFunction { get; private set; }
        public PeFontGroup PeFont { get; } = new PeFontGroup();
        public PeConfigureGroup PeConfigure { get; } = new PeConfigureGroup();

        internal static PeControl FromHObject(int hObject)
        {
            PeControl oControl;
            lock (s_oControls) s_oControls.TryGetValue(hObject, out oControl);
            return oControl;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            PeUserInterface.Cursor.LastMouseMove = e.Location;
            base.OnMouseMove(e);
        }

        // Paints the main title and the subtitle, centred at the top.
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            float fY = 4;
            fY = DrawTitle(e.Graphics, PeString.MainTitle, PeFont.MainTitle, Font.Size * 1.3f, fY);
            DrawTitle(e.Graphics, PeString.SubTitle, PeFont.SubTitle, Font.Size, fY);
        }

        private float DrawTitle(Graphics g, string strTitle, PeTitleFont oFont, float fSize, float fY)
        {
            if (string.IsNullOrEmpty(strTitle)) return fY;
            using (Font font = new Font(oFont.Font ?? Font.FontFamily.Name, fSize, oFont.Bold ? FontStyle.Bold : FontStyle.Regular))
            using (Brush brush = new SolidBrush(ForeColor))
            {
                SizeF size = g.MeasureString(strTitle, font);
                g.DrawString(strTitle, font, brush, (ClientSize.Width - size.Width) / 2, fY);
                return fY + size.Height;
            }
        }

        protected override void Dispose(bool disposing)
        {
            lock (s_oControls) s_oControls.Remove(PeSpecial.HObject);
            base.Dispose(disposing);
        }
    }

    // Charts over point indices (bars, lines, high-low-close).
    public class Pego : PeControl
    {
        public PePlotGroup<GraphPlottingMethod> PePlot { get; } = new PePlotGroup<GraphPlottingMethod>();
        public PeAnnotationGroup<GraphTALocation, GraphTAAxisLocation> PeAnnotation { get; } =
            new PeAnnotationGroup<GraphTALocation, GraphTAAxisLocation>();
    }

    // Charts over X values (traces, heatmaps, contours).
    public class Pesgo : PeControl
    {
        public delegate void CustomGridNumberEventHandler(object sender, CustomGridNumberEventArgs e);

        // Declared for the callers; the stand-in draws no grid numbers, so it is not raised.
        public event CustomGridNumberEventHandler PeCustomGridNumber;

        public PePlotGroup<SGraphPlottingMethod> PePlot { get; } = new PePlotGroup<SGraphPlottingMethod>();
        public PeAnnotationGroup<SGraphTALocation, SGraphTAAxisLocation> PeAnnotation { get; } =
            new PeAnnotationGroup<SGraphTALocation, SGraphTAAxisLocation>();
    }

    // 3-D charts.
    public class Pe3do : PeControl
    {
        public PePlotGroup<ThreeDGraphPlottingMethod> PePlot { get; } = new PePlotGroup<ThreeDGraphPlottingMethod>();
        public PeAnnotationGroup<SGraphTALocation, SGraphTAAxisLocation> PeAnnotation { get; } =
            new PeAnnotationGroup<SGraphTALocation, SGraphTAAxisLocation>();
    }

    // Pie charts.
    public class Pepco : PeControl
    {
        public PePlotGroup<GraphPlottingMethod> PePlot { get; } = new PePlotGroup<GraphPlottingMethod>();
    }

    // Used by the code only through PeSpecial.HObject.
    public class Pepso : PeControl
    {
    }

    public class PeFunctionGroup
    {
        private readonly PeControl m_oOwner;

        internal PeFunctionGroup(PeControl oOwner)
        {
            m_oOwner = oOwner;
        }

        public void Reinitialize()
        {
            m_oOwner.Invalidate();
        }

        public void ReinitializeResetImage()
        {
            m_oOwner.Invalidate();
        }

        public void DrawTable(int iTable)
        {
            m_oOwner.Invalidate();
        }

        public MemoryStream SaveObjectToStream()
        {
            return m_oOwner.PeData.Save();
        }

        public void LoadObjectFromStream(MemoryStream stream)
        {
            m_oOwner.PeData.Load(stream);
        }

        // Maps a client pixel to graph units (or back, when bGraphToPixel) over the control's area, with
        // X from ManualMinX..ManualMaxX (or point indices) and Y from the working axis' ManualMinY..ManualMaxY.
        public void ConvPixelToGraph(ref int iAxis, ref int iX, ref int iY, ref double dX, ref double dY,
                                     bool bRightAxis, bool bTopAxis, bool bGraphToPixel)
        {
            ConfigureGridItems cfg = m_oOwner.PeGrid.Configure;
            double dMinX = cfg.ManualMinX, dMaxX = cfg.ManualMaxX;
            if (dMaxX <= dMinX)
            {
                dMinX = 0;
                dMaxX = Math.Max(m_oOwner.PeData.Points - 1, 1);
            }
            double dMinY = cfg.ManualMinY, dMaxY = cfg.ManualMaxY;
            if (dMaxY <= dMinY) dMaxY = dMinY + 1;
            double dW = Math.Max(m_oOwner.ClientSize.Width - 1, 1), dH = Math.Max(m_oOwner.ClientSize.Height - 1, 1);
            if (bGraphToPixel)
            {
                iX = (int)Math.Round((dX - dMinX) / (dMaxX - dMinX) * dW);
                iY = (int)Math.Round((dMaxY - dY) / (dMaxY - dMinY) * dH);
            }
            else
            {
                dX = dMinX + iX / dW * (dMaxX - dMinX);
                dY = dMaxY - iY / dH * (dMaxY - dMinY);
            }
        }
    }
}

namespace Gigasoft.ProEssentials.EventArg
{
    public class CustomGridNumberEventArgs : EventArgs
    {
    }
}
