using System.IO;

/// <summary>
/// File operations for the profile editor.
/// </summary>
public sealed class EmptyTypeThree
{
    // Methods
    public EmptyTypeThree()
    {
    }

    public static void DeleteFile(string FilePath)
    {
        File.Delete(FilePath);
    }
}
