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

    internal static Bitmap GetArrowKeysDisabled()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("ArrowKeysDisabled", Resources2.resourceCulture);
    }

    internal static Bitmap GetArrowKeysEnabled()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("ArrowKeysEnabled", Resources2.resourceCulture);
    }

    internal static Bitmap GetCloseFolder()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("CloseFolder", Resources2.resourceCulture);
    }

    internal static Bitmap GetCopy()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("Copy", Resources2.resourceCulture);
    }

    internal static Bitmap GetCut()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("Cut", Resources2.resourceCulture);
    }

    internal static Bitmap GetDisableStop()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("Disable_Stop", Resources2.resourceCulture);
    }

    internal static Bitmap GetMessagesAlert()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("MessagesAlert", Resources2.resourceCulture);
    }

    internal static Bitmap GetOpenFolder()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("OpenFolder", Resources2.resourceCulture);
    }

    internal static Bitmap GetPaste()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("Paste", Resources2.resourceCulture);
    }

    internal static Bitmap GetRedo()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("Redo", Resources2.resourceCulture);
    }

    internal static Bitmap GetRun()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("Run", Resources2.resourceCulture);
    }

    internal static Bitmap GetFENVEZO()
    {
        return (Bitmap)Resources2.GetResourceManager().GetObject("FENVEZO", Resources2.resourceCulture);
    }

    internal static Icon GetIcon()
    {
        return (Icon)Resources2.GetResourceManager().GetObject("Icon", Resources2.resourceCulture);
    }
}
