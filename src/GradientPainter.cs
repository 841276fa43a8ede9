using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

/// <summary>
/// Paints controls with a gradient background.
/// </summary>
public sealed class GradientPainter
{
    // Methods
    public GradientPainter()
    {
    }

    /// <summary>
    /// Fills the control's client area with a linear gradient from the first to the second colour
    /// at the given angle in degrees.
    /// </summary>
    public static void PaintGradient(Control Target, Color First, Color Second, float Angle, PaintEventArgs e)
    {
        using (LinearGradientBrush brush = new LinearGradientBrush(Target.ClientRectangle, First, Second, Angle))
        {
            e.Graphics.FillRectangle(brush, Target.ClientRectangle);
        }
    }
}
