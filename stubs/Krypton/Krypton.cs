// Stand-in for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), which no registry here serves.
// Each control is its WinForms counterpart with the few Krypton-only members that the project uses.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public enum PaletteMode { Office2010Black, SparkleOrange }

    public enum PaletteModeManager { Office2007Black }

    public enum PaletteBackStyle { FormMain }

    // Content values of a label or button: Text is the control's text.
    public class KryptonContentValues
    {
        private readonly Control m_Owner;

        public KryptonContentValues(Control owner)
        {
            m_Owner = owner;
        }

        public string Text
        {
            get { return m_Owner.Text; }
            set { m_Owner.Text = value; }
        }
    }

    // Normal-state palette: ShortText.Color1 is the control's fore colour.
    public class KryptonPaletteState
    {
        public KryptonPaletteState(Control owner)
        {
            ShortText = new KryptonPaletteText(owner);
        }

        public KryptonPaletteText ShortText { get; private set; }
    }

    public class KryptonPaletteText
    {
        private readonly Control m_Owner;

        public KryptonPaletteText(Control owner)
        {
            m_Owner = owner;
        }

        public Color Color1
        {
            get { return m_Owner.ForeColor; }
            set { m_Owner.ForeColor = value; }
        }
    }

    public class KryptonForm : Form
    {
        public PaletteMode PaletteMode { get; set; }
    }

    public class KryptonPanel : Panel, ISupportInitialize
    {
        public PaletteBackStyle PanelBackStyle { get; set; }

        // The designer brackets its settings with these; the panel defers nothing
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class KryptonLabel : Label
    {
        public KryptonLabel()
        {
            AutoSize = true;
            Values = new KryptonContentValues(this);
            StateNormal = new KryptonPaletteState(this);
        }

        public PaletteMode PaletteMode { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public KryptonContentValues Values { get; private set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public KryptonPaletteState StateNormal { get; private set; }
    }

    public class KryptonButton : Button
    {
        public KryptonButton()
        {
            Values = new KryptonContentValues(this);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public KryptonContentValues Values { get; private set; }
    }

    public class KryptonRichTextBox : RichTextBox
    {
    }

    public class KryptonDataGridView : DataGridView
    {
        public PaletteMode PaletteMode { get; set; }
    }

    public class KryptonManager : Component
    {
        public KryptonManager(IContainer container)
        {
            container.Add(this);
        }

        public bool GlobalAllowFormChrome { get; set; }

        public PaletteModeManager GlobalPaletteMode { get; set; }
    }

    public static class KryptonMessageBox
    {
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
