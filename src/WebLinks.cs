using System.Diagnostics;

/// <summary>
/// Opens the program's web pages and clicked links in the browser.
/// </summary>
public sealed class WebLinks
{
    // Fields
    // The real addresses are not in the code; these are placeholders.
    private const string SiteAddress = "https://example.org/";

    // Methods
    public WebLinks()
    {
    }

    public static void OpenLink(string Url, bool UseShellExecute)
    {
        ProcessStartInfo startInfo = new ProcessStartInfo(Url);
        startInfo.UseShellExecute = UseShellExecute;
        Process.Start(startInfo);
    }

    /// <summary>
    /// Opens the forum.
    /// </summary>
    public static void OpenForum(bool UseShellExecute)
    {
        OpenLink(SiteAddress + "forum", UseShellExecute);
    }

    public static void OpenWebsite(bool UseShellExecute)
    {
        OpenLink(SiteAddress, UseShellExecute);
    }

    /// <summary>
    /// Opens the download page.
    /// </summary>
    public static void ShowUpdate(bool UseShellExecute)
    {
        OpenLink(SiteAddress + "download", UseShellExecute);
    }
}
