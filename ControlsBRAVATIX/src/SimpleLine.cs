using System.Drawing;
using System.Windows.Forms;

namespace ControlsBRAVATIX
{
    /// <summary>
    /// A line along the control's longer side (horizontal when Width >= Height), LineWidth pixels thick; 0 draws nothing.
    /// </summary>
    public class SimpleLine : Control
    {
        private float m_fLineWidth = 1;

        public SimpleLine()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Transparent;
            ForeColor = Color.Red;
        }

        public float LineWidth
        {
            get { return m_fLineWidth; }
            set { m_fLineWidth = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_fLineWidth <= 0)
            {
                return;
            }
            using (Pen pen = new Pen(Enabled ? ForeColor : SystemColors.GrayText, m_fLineWidth))
            {
                if (Width >= Height)
                {
                    e.Graphics.DrawLine(pen, 0, Height / 2, Width, Height / 2);
                }
                else
                {
                    e.Graphics.DrawLine(pen, Width / 2, 0, Width / 2, Height);
                }
            }
        }
    }
}
