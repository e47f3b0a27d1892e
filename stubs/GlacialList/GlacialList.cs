// Stand-in for GlacialList (namespace GridCtrl), a multi-column list control with per-row colours and check
// boxes: here a details-view ListView whose rows mirror the GLItems kept in Items.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GridCtrl
{
    public class GlacialList : ListView
    {
        /// <summary>
        /// Back colour of every second row whose item sets none.
        /// </summary>
        public Color AlternateBackground { get; set; }

        public new GLItemCollection Items { get; private set; }

        public GlacialList()
        {
            View = View.Details;
            FullRowSelect = true;
            Items = new GLItemCollection(this);
        }

        internal ListViewItemCollection Rows
        {
            get { return base.Items; }
        }

        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            // A click on a row's check box sets its first sub-item
            GLItem oItem = e.Item.Tag as GLItem;
            if (oItem != null && oItem.SubItems.Count > 0)
            {
                oItem.SubItems[0].m_bChecked = e.Item.Checked;
            }
            base.OnItemChecked(e);
        }
    }

    public class GLItemCollection
    {
        private readonly GlacialList m_oList;
        private readonly List<GLItem> m_aoItems = new List<GLItem>();

        internal GLItemCollection(GlacialList oList)
        {
            m_oList = oList;
        }

        public int Count
        {
            get { return m_aoItems.Count; }
        }

        public GLItem this[int iIndex]
        {
            get { return m_aoItems[iIndex]; }
        }

        public GLItem Add(GLItem oItem)
        {
            m_aoItems.Add(oItem);
            // Columns grow to hold the widest row
            while (m_oList.Columns.Count < oItem.SubItems.Count)
            {
                m_oList.Columns.Add("", 120);
            }
            if (oItem.SubItems.Count > 0 && oItem.SubItems[0].Checked)
            {
                m_oList.CheckBoxes = true;
            }
            oItem.m_oList = m_oList;
            oItem.m_oRow = m_oList.Rows.Add(new ListViewItem { Tag = oItem });
            oItem.Fill();
            return oItem;
        }

        public void Clear()
        {
            foreach (GLItem oItem in m_aoItems)
            {
                oItem.m_oRow = null;
            }
            m_aoItems.Clear();
            m_oList.Rows.Clear();
        }
    }

    public class GLItem
    {
        internal GlacialList m_oList;
        internal ListViewItem m_oRow;
        private Color m_clrBack = Color.Empty;
        private Color m_clrFore = Color.Empty;

        public GLSubItemCollection SubItems { get; private set; }

        public GLItem()
        {
            SubItems = new GLSubItemCollection(this);
        }

        public Color BackColor
        {
            get { return m_clrBack; }
            set { m_clrBack = value; Fill(); }
        }

        public Color ForeColor
        {
            get { return m_clrFore; }
            set { m_clrFore = value; Fill(); }
        }

        public bool Selected
        {
            get { return m_oRow != null && m_oRow.Selected; }
        }

        /// <summary>
        /// Copies texts, check and colours to the row shown in the list.
        /// </summary>
        internal void Fill()
        {
            if (m_oRow == null)
            {
                return;
            }
            while (m_oRow.SubItems.Count < SubItems.Count)
            {
                m_oRow.SubItems.Add("");
            }
            for (int i = 0; i < m_oRow.SubItems.Count; i++)
            {
                m_oRow.SubItems[i].Text = i < SubItems.Count ? SubItems[i].Text : "";
            }
            m_oRow.Checked = SubItems.Count > 0 && SubItems[0].Checked;

            Color clrBack = m_clrBack;
            if (clrBack.IsEmpty && m_oRow.Index % 2 == 1)
            {
                clrBack = m_oList.AlternateBackground;
            }
            m_oRow.BackColor = clrBack.IsEmpty ? m_oList.BackColor : clrBack;
            m_oRow.ForeColor = m_clrFore.IsEmpty ? m_oList.ForeColor : m_clrFore;
        }
    }

    public class GLSubItemCollection
    {
        private readonly GLItem m_oItem;
        private readonly List<GLSubItem> m_aoSubItems = new List<GLSubItem>();

        internal GLSubItemCollection(GLItem oItem)
        {
            m_oItem = oItem;
        }

        public int Count
        {
            get { return m_aoSubItems.Count; }
        }

        public GLSubItem this[int iIndex]
        {
            get { return m_aoSubItems[iIndex]; }
        }

        public GLSubItem Add(GLSubItem oSubItem)
        {
            m_aoSubItems.Add(oSubItem);
            oSubItem.m_oItem = m_oItem;
            m_oItem.Fill();
            return oSubItem;
        }

        public void Clear()
        {
            m_aoSubItems.Clear();
            m_oItem.Fill();
        }
    }

    public class GLSubItem
    {
        internal GLItem m_oItem;
        internal bool m_bChecked;
        private string m_strText = "";

        public string Text
        {
            get { return m_strText; }
            set { m_strText = value ?? ""; if (m_oItem != null) { m_oItem.Fill(); } }
        }

        public bool Checked
        {
            get { return m_bChecked; }
            set { m_bChecked = value; if (m_oItem != null) { m_oItem.Fill(); } }
        }
    }
}
