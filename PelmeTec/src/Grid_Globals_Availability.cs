/*
 * Shared grid declarations: an enum whose values select a grid's setup when passed to
 * ConstructorHelper_I, and delegate types for DataGridView event callbacks.
 */
using System.Windows.Forms;

namespace PelmeTec
{
    /// <summary>
    /// Explicit values 101 to 109, one per grid kind. The live and playback variants of a view get
    /// adjacent numbers.
    /// </summary>
    public enum TelraLia
    {
        Survey_Main = 101,
        Survey_Playback = 102,
        Eagle_Main = 103,
        Eagle_Playback = 104,
        Gauge_Main = 105,
        Gauge_Playback = 106,
        BestChannel = 107,
        NetStress = 108,
        NetSurveyor24X = 109
    }

    //Event-Handling Prototypes Hooked Up To Instances Of DataGridViews
    public delegate void GridDelegate_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e);
    /// <summary>
    /// Each signature matches the DataGridView event of the same name, so a handler can be
    /// forwarded unchanged.
    /// </summary>
    public delegate void GridDelegate_CellContentClick(object sender, DataGridViewCellEventArgs e);
    public delegate void GridDelegate_ColumnSortModeChanged(object sender, DataGridViewColumnEventArgs e);
    public delegate void GridDelegate_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e);
    public delegate void GridDelegate_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e);
    public delegate void GridDelegate_CellValueChanged(object sender, DataGridViewCellEventArgs e);
    public delegate void GridDelegate_CellClick(object sender, DataGridViewCellEventArgs e);
    public delegate void GridDelegate_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e);
}
