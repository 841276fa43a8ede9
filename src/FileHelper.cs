using System.IO;

/// <summary>
/// File operations for the profile editor.
/// </summary>
public sealed class FileHelper
{
    // Methods
    public FileHelper()
    {
    }

    public static void DeleteFile(string FilePath)
    {
        File.Delete(FilePath);
    }
}
