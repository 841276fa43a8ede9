/*
 * Supplies a blue palette to the Windows Forms professional tool strip renderer by overriding
 * ProfessionalColorTable properties with three colours. Each override returns one of the three
 * fields, so recolouring the menus means changing a field value rather than the properties. Where
 * a gradient's begin and end return the same field, that area is drawn flat.
 */
using System.Drawing;
using System.Windows.Forms;

internal sealed class BlueColorTable : ProfessionalColorTable
{
    /// <summary>
    /// Border colour, also reused for the check mark background.
    /// </summary>
    private Color customBorder = Color.SteelBlue;
    /// <summary>
    /// Mid shade. Because MenuStripGradientBegin and MenuStripGradientEnd both return it, the menu
    /// strip background shows no visible gradient.
    /// </summary>
    private Color customMenuBegin = Color.LightBlue;
    /// <summary>
    /// Lightest shade. It is used for drop-down backgrounds, for the whole image margin (begin,
    /// middle and end alike, so the margin is solid) and for the end of hovered and pressed item
    /// gradients.
    /// </summary>
    private Color customItemSelected = Color.AliceBlue;

    public override Color MenuStripGradientBegin
    {
        get
        {
            return this.customMenuBegin;
        }
    }

    public override Color MenuStripGradientEnd
    {
        get
        {
            return this.customMenuBegin;
        }
    }

    public override Color MenuBorder
    {
        get
        {
            return this.customBorder;
        }
    }

    public override Color MenuItemSelectedGradientBegin
    {
        get
        {
            return this.customMenuBegin;
        }
    }

    public override Color MenuItemSelectedGradientEnd
    {
        get
        {
            return this.customItemSelected;
        }
    }

    public override Color MenuItemBorder
    {
        get
        {
            return this.customItemSelected;
        }
    }

    public override Color MenuItemPressedGradientBegin
    {
        get
        {
            return this.customMenuBegin;
        }
    }

    public override Color MenuItemPressedGradientEnd
    {
        get
        {
            return this.customItemSelected;
        }
    }

    public override Color MenuItemSelected
    {
        get
        {
            return this.customMenuBegin;
        }
    }

    public override Color ToolStripDropDownBackground
    {
        get
        {
            return this.customItemSelected;
        }
    }

    public override Color SeparatorLight
    {
        get
        {
            return this.customItemSelected;
        }
    }

    public override Color SeparatorDark
    {
        get
        {
            return this.customMenuBegin;
        }
    }

    public override Color ImageMarginGradientBegin
    {
        get
        {
            return this.customItemSelected;
        }
    }

    public override Color ImageMarginGradientMiddle
    {
        get
        {
            return this.customItemSelected;
        }
    }

    public override Color ImageMarginGradientEnd
    {
        get
        {
            return this.customItemSelected;
        }
    }

    public override Color CheckBackground
    {
        get
        {
            return this.customBorder;
        }
    }

    public override Color CheckPressedBackground
    {
        get
        {
            return this.customMenuBegin;
        }
    }

    public override Color CheckSelectedBackground
    {
        get
        {
            return this.customMenuBegin;
        }
    }
}
