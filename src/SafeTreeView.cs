/*
 * A tree view that passes message 0x203 on only when label editing is allowed and the cursor is
 * over a node label. It also adds an extended window style bit at creation.
 */
using System;
using System.Windows.Forms;

public sealed class SafeTreeView : TreeView
{
    // Fields
    public bool AllowLabelEdit;

    // Methods
    public SafeTreeView()
    {
        this.AllowLabelEdit = true;
    }

    protected override void WndProc(ref Message m)
    {
        // In every other case this message is given a zero result and never reaches the base
        // control.
        if (m.Msg == 0x203)
        {
            if (this.AllowLabelEdit)
            {
                if (base.HitTest(base.PointToClient(Cursor.Position)).Location == TreeViewHitTestLocations.Label)
                {
                    base.WndProc(ref m);
                }
                else
                {
                    m.Result = IntPtr.Zero;
                }
            }
            else
            {
                m.Result = IntPtr.Zero;
            }
        }
        else
        {
            base.WndProc(ref m);
        }
    }

    protected override CreateParams CreateParams
    {
        get
        {
            CreateParams createParams = base.CreateParams;
            createParams.ExStyle |= 0x2000000;
            return createParams;
        }
    }
}
