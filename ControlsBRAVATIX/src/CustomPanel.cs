using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ControlsBRAVATIX
{
    /// <summary>
    /// A panel with rounded corners (Curvature, in pixels), an optional border (BorderWidth) and a vertical
    /// gradient from BackColor to BackColor2 (when set).
    /// </summary>
    public class CustomPanel : Panel
    {
        private int m_iCurvature;
        private int m_iBorderWidth = 1;
        private Color m_clrBackColor2 = Color.Empty;

        public Color BackColor2
        {
            get { return m_clrBackColor2; }
            set { m_clrBackColor2 = value; Invalidate(); }
        }

        public int Curvature
        {
            get { return m_iCurvature; }
            set { m_iCurvature = value; Invalidate(); }
        }

        public int BorderWidth
        {
            get { return m_iBorderWidth; }
            set { m_iBorderWidth = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (m_clrBackColor2.IsEmpty || Width <= 0 || Height <= 0)
            {
                base.OnPaintBackground(e);
                return;
            }
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, BackColor, m_clrBackColor2, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_iBorderWidth <= 0 || Width <= m_iBorderWidth || Height <= m_iBorderWidth)
            {
                return;
            }
            int iDiameter = System.Math.Max(1, m_iCurvature * 2);
            Rectangle rect = new Rectangle(0, 0, Width - m_iBorderWidth, Height - m_iBorderWidth);
            using (GraphicsPath path = new GraphicsPath())
            using (Pen pen = new Pen(SystemColors.ControlDark, m_iBorderWidth))
            {
                path.AddArc(rect.X, rect.Y, iDiameter, iDiameter, 180, 90);
                path.AddArc(rect.Right - iDiameter, rect.Y, iDiameter, iDiameter, 270, 90);
                path.AddArc(rect.Right - iDiameter, rect.Bottom - iDiameter, iDiameter, iDiameter, 0, 90);
                path.AddArc(rect.X, rect.Bottom - iDiameter, iDiameter, iDiameter, 90, 90);
                path.CloseFigure();
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.DrawPath(pen, path);
            }
        }
    }
}
