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
        this.EncodingObject = Encoding.Default;
    }
}
