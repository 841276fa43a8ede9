/*
 * Paints the list view through an off-screen buffer to reduce flicker.
 */
using System.Windows.Forms;

public sealed class DoubleBufferedListView : ListView
{
    // Methods
    public DoubleBufferedListView()
    {
        base.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
    }
}
