using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCode()]
internal sealed class Resources2
{
    // Fields
    private static System.Resources.ResourceManager resourceMan;
    private static System.Globalization.CultureInfo resourceCulture;

    // Methods
    internal Resources2()
    {
    }

    internal static System.Resources.ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(Resources2.resourceMan, null))
        {
            ResourceManager manager = new ResourceManager("FENVEZO.Container", typeof(Resources2).Assembly);
            Resources2.resourceMan = manager;
        }
        return Resources2.resourceMan;
    }

    internal static CultureInfo GetResourceCulture()
    {
        return Resources2.resourceCulture;
    }

    internal static void SetResourceCulture(CultureInfo value)
    {
        Resources2.resourceCulture = value;
    }

    internal static Bitmap GetBitmap1()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("ArrowKeysDisabled", Resources2.resourceCulture);
    }

    internal static Bitmap GetBitmap2()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("ArrowKeysEnabled", Resources2.resourceCulture);
    }

    internal static Bitmap GetBitmap3()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("CloseFolder", Resources2.resourceCulture);
    }

    internal static Bitmap GetBitmap4()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("Copy", Resources2.resourceCulture);
    }

    internal static Bitmap GetBitmap5()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("Cut", Resources2.resourceCulture);
    }

    internal static Bitmap GetBitmap6()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("Disable_Stop", Resources2.resourceCulture);
    }

    internal static Bitmap GetBitmap7()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("MessagesAlert", Resources2.resourceCulture);
    }

    internal static Bitmap GetBitmap8()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("OpenFolder", Resources2.resourceCulture);
    }

    internal static Bitmap GetBitmap9()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("Paste", Resources2.resourceCulture);
    }

    internal static Bitmap GetBitmap10()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("Redo", Resources2.resourceCulture);
    }

    internal static Bitmap GetBitmap11()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("Run", Resources2.resourceCulture);
    }

    internal static Bitmap GetBitmap12()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("FENVEZO", Resources2.resourceCulture);
    }

    internal static Icon GetIcon()
    {
        return (Icon)Resources2.GetResourceManager().GetObject("Icon", Resources2.resourceCulture);
    }
}
