using System.Text;
using System.Windows.Forms;

public sealed class EncodingComboBox : ComboBox
{
    // Fields
    private Encoding EncodingObject;

    // Methods
    public EncodingComboBox()
    {
        // The drop-down list style lets the user pick only listed entries, never type new ones.
        base.DropDownStyle = ComboBoxStyle.DropDownList;
        base.Sorted = true;
        base.DisplayMember = "Name";
        this.EncodingObject = Encoding.Default;
    }

    /// <summary>
    /// Lists the encodings the system offers, then selects the given one.
    /// </summary>
    public void FillEncodings(Encoding Selected)
    {
        base.BeginUpdate();
        base.Items.Clear();
        base.Items.AddRange(Encoding.GetEncodings());
        base.EndUpdate();
        this.SetSelectedEncoding(Selected);
    }

    /// <summary>
    /// Selects the entry with the encoding's code page; null, or a code page not listed, selects
    /// none.
    /// </summary>
    public void SetSelectedEncoding(Encoding value)
    {
        this.EncodingObject = value;
        base.SelectedIndex = -1;
        if (value != null)
        {
            foreach (EncodingInfo info in base.Items)
            {
                if (info.CodePage == value.CodePage)
                {
                    base.SelectedItem = info;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The selected entry's encoding, or the one last set when no entry is selected.
    /// </summary>
    public Encoding GetSelectedEncoding()
    {
        EncodingInfo info = base.SelectedItem as EncodingInfo;
        return (info == null) ? this.EncodingObject : info.GetEncoding();
    }
}
