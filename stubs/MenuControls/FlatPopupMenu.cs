// Stand-in for MenuControls (FlatPopupMenu, FlatMenuItem, GradientColor), a flat gradient-painted pop-up menu:
// here a ContextMenuStrip whose renderer paints with the colours set on it.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MenuControls
{
    public class GradientColor
    {
        public Color StartColor { get; private set; }
        public Color EndColor { get; private set; }
        public LinearGradientMode Mode { get; private set; }

        public GradientColor(Color clr) : this(clr, clr, LinearGradientMode.Vertical)
        {
        }

        public GradientColor(Color clrStart, Color clrEnd, LinearGradientMode eMode)
        {
            StartColor = clrStart;
            EndColor = clrEnd;
            Mode = eMode;
        }

        public void Fill(Graphics g, Rectangle rc)
        {
            if (rc.Width <= 0 || rc.Height <= 0)
            {
                return;
            }
            using (LinearGradientBrush br = new LinearGradientBrush(rc, StartColor, EndColor, Mode))
            {
                g.FillRectangle(br, rc);
            }
        }
    }

    /// <summary>
    /// A menu item that carries the object it was built for.
    /// </summary>
    public class FlatMenuItem : ToolStripMenuItem
    {
        public object Sender { get; set; }
    }

    public class FlatMenuItemCollection
    {
        private readonly ToolStripItemCollection m_oItems;

        internal FlatMenuItemCollection(ToolStripItemCollection oItems)
        {
            m_oItems = oItems;
        }

        public void Add(FlatMenuItem oItem)
        {
            m_oItems.Add(oItem);
        }

        public void AddSeparator()
        {
            m_oItems.Add(new ToolStripSeparator());
        }
    }

    public class FlatPopupMenu : ContextMenuStrip
    {
        public GradientColor BackGradientColor { get; set; }
        public GradientColor HoverBackGradientColor { get; set; }
        public Color BorderColor { get; set; }
        public Color TextColor { get; set; }
        public Color HoverTextColor { get; set; }
        public Color HoverBorderColor { get; set; }
        public bool EnableBorderDrawing { get; set; }
        public bool EnableHoverBackDrawing { get; set; }
        public FlatMenuItemCollection MenuItems { get; private set; }

        public FlatPopupMenu()
        {
            BackGradientColor = new GradientColor(SystemColors.Menu);
            HoverBackGradientColor = new GradientColor(SystemColors.Highlight);
            BorderColor = SystemColors.ControlDark;
            TextColor = SystemColors.MenuText;
            HoverTextColor = SystemColors.HighlightText;
            HoverBorderColor = SystemColors.Highlight;
            EnableBorderDrawing = true;
            EnableHoverBackDrawing = true;
            MenuItems = new FlatMenuItemCollection(Items);
            Renderer = new FlatRenderer(this);
        }

        /// <summary>
        /// Shows the menu at screen point (x, y) for the parent control.
        /// </summary>
        public void TrackPopupMenu(Control parent, int x, int y)
        {
            Show(parent, parent.PointToClient(new Point(x, y)));
        }

        private class FlatRenderer : ToolStripProfessionalRenderer
        {
            private readonly FlatPopupMenu m_oMenu;

            public FlatRenderer(FlatPopupMenu oMenu)
            {
                m_oMenu = oMenu;
            }

            protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
            {
                m_oMenu.BackGradientColor.Fill(e.Graphics, e.AffectedBounds);
            }

            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
            {
                using (Pen pen = new Pen(m_oMenu.BorderColor))
                {
                    e.Graphics.DrawRectangle(pen, 0, 0, e.ToolStrip.Width - 1, e.ToolStrip.Height - 1);
                }
            }

            protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
            {
                if (!e.Item.Selected)
                {
                    return;
                }
                Rectangle rc = new Rectangle(Point.Empty, e.Item.Size);
                if (m_oMenu.EnableHoverBackDrawing)
                {
                    m_oMenu.HoverBackGradientColor.Fill(e.Graphics, rc);
                }
                if (m_oMenu.EnableBorderDrawing)
                {
                    using (Pen pen = new Pen(m_oMenu.HoverBorderColor))
                    {
                        e.Graphics.DrawRectangle(pen, 0, 0, rc.Width - 1, rc.Height - 1);
                    }
                }
            }

            protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
            {
                e.TextColor = e.Item.Selected ? m_oMenu.HoverTextColor : m_oMenu.TextColor;
                base.OnRenderItemText(e);
            }
        }
    }
}
