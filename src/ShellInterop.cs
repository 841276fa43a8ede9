using System;
using System.Runtime.InteropServices;

/// <summary>
/// Shell32 imports for creating and freeing item ID lists and for opening a folder window with
/// items selected.
/// </summary>
public sealed class ShellInterop
{
    [DllImport("shell32.dll", CharSet=CharSet.Auto)]
    private static extern IntPtr ILCreateFromPathW(string pszPath);
    [DllImport("shell32.dll")]
    private static extern int SHOpenFolderAndSelectItems(IntPtr pidlFolder, int cidl, IntPtr apidl, int dwFlags);
    [DllImport("shell32.dll", SetLastError=false, CharSet=CharSet.Auto)]
    private static extern void ILFree(IntPtr pidlList);

    /// <summary>
    /// Opens the folder that holds the path, with that item selected. The item ID list is always
    /// freed.
    /// </summary>
    public static void OpenFolderAndSelect(string path)
    {
        IntPtr pidl = ILCreateFromPathW(path);
        try
        {
            SHOpenFolderAndSelectItems(pidl, 0, IntPtr.Zero, 0);
        }
        finally
        {
            ILFree(pidl);
        }
    }
}
