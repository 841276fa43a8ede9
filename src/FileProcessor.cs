using System;
using System.IO;
using System.Collections.Generic;

// Performing the primary function of the application
internal sealed class FileProcessor : WorkerBase
{
    // Fields
    public List<string> ModifiedFiles;
    public List<string> SkippedFiles;
    public List<string> ErrorMessages;
    public List<string> ReadOnlyFiles;
    public List<string> HiddenFiles;
    public List<string> OversizedFiles;
    private List<string> FileList;
    private List<string> SearchList;
    private Item FindReplceObject;
    private string DSC;
    private char[] sChars;
    private int isCharsCount;

    // Methods
    public FileProcessor(List<string> FileList, List<string> SearchList, Item FileObject)
    {
        this.ModifiedFiles = new List<string>();
        this.SkippedFiles = new List<string>();
        this.ErrorMessages = new List<string>();
        this.ReadOnlyFiles = new List<string>();
        this.HiddenFiles = new List<string>();
        this.OversizedFiles = new List<string>();
        this.DSC = Path.DirectorySeparatorChar.ToString();

        this.FileList = FileList;
        this.SearchList = SearchList;
        this.FindReplceObject = FileObject;
    }

    /// <summary>
    /// Returns true when the character at strIndex is NOT a separator, meaning the match touches
    /// another word and must be skipped.
    /// </summary>
    private bool CharCompare(string str, int strIndex)
    {
        for (int i = 0; i < this.isCharsCount; i++)
        {
            if (str[strIndex].Equals(this.sChars[i]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Only the first matching extension counts. A file that matches none appears in no result
    /// list.
    /// </summary>
    private void FileOrDirSearch(string File)
    {
        bool chang = false;
        foreach (string pattern in this.FindReplceObject.Extensions)
        {
            // Extensions are compared ordinally, ignoring case.
            if (File.EndsWith(pattern, Settings.Comparison))
            {
                FileAttributes attributes = System.IO.File.GetAttributes(File);
                bool isReadOnly = (attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                bool isHidden = (attributes & FileAttributes.Hidden) == FileAttributes.Hidden;

                // A file skipped for both reasons is listed in both ReadOnlyFiles and HiddenFiles.
                if (this.FindReplceObject.GetSkipReadOnly() & isReadOnly)
                {
                    this.ReadOnlyFiles.Add(File);
                    if (this.FindReplceObject.GetSkipHidden() & isHidden) this.HiddenFiles.Add(File);
                    return;
                }

                if (this.FindReplceObject.GetSkipHidden() & isHidden)
                {
                    this.HiddenFiles.Add(File);
                    if (this.FindReplceObject.GetSkipReadOnly() & isReadOnly) this.ReadOnlyFiles.Add(File);
                    return;
                }

                List<string> contentsList = new List<string>();
                int contentsCount;
                // Open or read errors propagate to the caller, which lists them and goes on with
                // the next file.
                StreamReader reader = new StreamReader(new FileStream(File, FileMode.Open, FileAccess.Read, FileShare.None), this.FindReplceObject.GetEncoding());
                
                try
                {
                    if (this.FindReplceObject.GetLimitSize())
                    {
                        // This is the raw byte length of the stream, not a character count.
                        long lengthDelta = reader.BaseStream.Length;
                        if (lengthDelta > 500000)
                        {   // only files up to 500000 bytes are processed
                            this.OversizedFiles.Add(File);
                            return;
                        }

                        while (!reader.EndOfStream)
                        {
                            string strDelta = reader.ReadLine();
                            // One line over 250 characters also marks the whole file as oversized.
                            if (strDelta.Length > 250)
                            {
                                this.OversizedFiles.Add(File);
                                return;
                            }

                            contentsList.Add(strDelta);
                        }
                    }
                    else while (!reader.EndOfStream) contentsList.Add(reader.ReadLine());
                }
                finally
                {
                    reader.Close();
                    ((IDisposable)reader).Dispose();
                }

                contentsCount = contentsList.Count;

                // Rules run in list order, each on the text left by the previous ones.
                if (this.FindReplceObject.GetWholeWord())
                {
                    int currIndex, searchListLength, foundIndex, replceEnd;
                    foreach (ReplacementRule findReplce in this.FindReplceObject.Rules)
                    {   // Search and Replace in the file content
                        // An empty find string would match at every position, so it is skipped.
                        if (findReplce.GetFind() != string.Empty)
                        {
                            searchListLength = findReplce.GetFind().Length;

                            for (int i = 0; i < contentsCount; i++)
                            {
                                currIndex = contentsList[i].Length;
                                foundIndex = 0;
                                // The search resumes after the inserted text, so a replacement is
                                // never rescanned. Keeping foundIndex below the line length keeps
                                // the start index valid for IndexOf.
                                while (foundIndex < currIndex && (foundIndex = contentsList[i].IndexOf(findReplce.GetFind(), foundIndex)) > -1)
                                {
                                    replceEnd = foundIndex + searchListLength;

                                    // The start of a line counts as a boundary. Example with
                                    // separators " " plus "/": find "cat" in "cat/concat" replaces
                                    // the match at 0 and skips the one at 7, which follows 'n'.
                                    if (foundIndex > 0 && CharCompare(contentsList[i], foundIndex - 1))
                                    {
                                        foundIndex = replceEnd;
                                    }
                                    else if (replceEnd < currIndex && CharCompare(contentsList[i], replceEnd))
                                    {
                                        foundIndex = replceEnd;
                                    }
                                    else
                                    {
                                        contentsList[i] = contentsList[i].Remove(foundIndex, searchListLength).Insert(foundIndex, findReplce.GetReplacement());
                                        // The line length changes with each replacement, so the
                                        // bound is refreshed.
                                        currIndex = contentsList[i].Length;
                                        foundIndex += findReplce.GetReplacement().Length;
                                        chang = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    foreach (ReplacementRule fReplce in this.FindReplceObject.Rules)
                    {   // Search and Replace in the file content
                        if (fReplce.GetFind() != string.Empty)
                        {
                            // Plain mode uses ordinal, case-sensitive matching and replaces every
                            // occurrence in the line.
                            for (int j = 0; j < contentsCount; j++)
                            {
                                if (contentsList[j].Contains(fReplce.GetFind()))
                                {
                                    contentsList[j] = contentsList[j].Replace(fReplce.GetFind(), fReplce.GetReplacement());
                                    chang = true;
                                }
                            }
                        }
                    }
                }

                if (chang)
                {
                    // The new text goes to a temporary file in the same folder first. If writing
                    // fails, the original is left untouched.
                    string fileName = Path.GetDirectoryName(File) + this.DSC + ".nxz#C$" + Path.GetFileName(File) + ".UwV&l7&KMx";
                    StreamWriter writer = new StreamWriter(new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None), this.FindReplceObject.GetEncoding());

                    // changed is set only after a line was modified, so there is at least one line
                    // and the index is never negative.
                    int Index = contentsCount - 1;

                    try
                    {
                        for (int n = 0; n < Index; n++)
                        {
                            // Every line break is written as the writer's NewLine, whatever the
                            // file used before.
                            writer.WriteLine(contentsList[n]);
                        }

                        writer.Write(contentsList[Index]); // no line break after the last line
                    }
                    finally
                    {
                        writer.Close();
                        ((IDisposable)writer).Dispose();
                    }

                    // A read-only file must be made writable before it can be deleted.
                    if (isReadOnly)
                    {
                        System.IO.File.SetAttributes(File, FileAttributes.Normal);
                    }

                    System.IO.File.Delete(File);
                    System.IO.File.Move(fileName, File);
                    // The original attributes are put back on the replacing file.
                    if (isReadOnly | isHidden)
                    {
                        System.IO.File.SetAttributes(File, attributes);
                    }

                    this.ModifiedFiles.Add(File);
                    return;
                }

                // The extension matched but no rule changed anything.
                this.SkippedFiles.Add(File);
                return;
            }
        }
    }

    private void DirSearch(string sDir)
    {
        // The status text is limited to 50 characters plus "...".
        if (sDir.Length > 50) this.GetState().SetMessage(sDir.Substring(0, 50) + "...");
        else this.GetState().SetMessage(sDir);

        try
        {
            foreach (string file in Directory.GetFiles(sDir))
            {
                // Setting Done stops the scan between files and between folders.
                if (this.IsDone()) return;
                try { this.FileOrDirSearch(file); }
                catch (Exception error) { this.ErrorMessages.Add(error.Message); }
            }

            foreach (string dir in Directory.GetDirectories(sDir))
            {
                if (this.IsDone()) return;
                this.DirSearch(dir);
            }
        }
        catch (Exception error)
        {
            this.ErrorMessages.Add(error.Message);
        }
    }

    protected override void Run(object Sender)
    {
        // "/" always counts as a separator besides the profile's own.
        this.sChars = this.FindReplceObject.GetSeparators().Insert(0, "/").ToCharArray();
        isCharsCount = this.sChars.Length;

        // Listed files are handled first, then each folder recursively.
        foreach (String item in this.FileList)
        {
            try { FileOrDirSearch(item); }
            catch (Exception error) { this.ErrorMessages.Add(error.Message); }
        }

        foreach (String item in this.SearchList) DirSearch(item);
    }
}
