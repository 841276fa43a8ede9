/*
 * Provides two path checks: whether a string can serve as a file name, and whether a path names an
 * existing directory.
 */
using System;
using System.IO;

public sealed class PathHelper
{
    // Methods
    public static bool IsValidFileName(string FileName)
    {
        // Null, empty or whitespace-only names are rejected before the character scan.
        if (string.IsNullOrEmpty(FileName) || string.IsNullOrEmpty(FileName.Trim())) 
            return false;

        foreach (char invalidChar in Path.GetInvalidFileNameChars())
        {
            foreach (char chars in FileName)
            {
                if (chars == invalidChar)
                {
                    return false;
                }
            }
        }

        return true;
    }

    public static bool IsDirectory(string path)
    {
        try
        {
            // Any failure while reading attributes, such as a missing path, yields false.
            FileAttributes attributes = File.GetAttributes(path);
            return ((attributes & FileAttributes.Directory) == FileAttributes.Directory);
        }
        catch
        {
            return false;
        }
    }
}
