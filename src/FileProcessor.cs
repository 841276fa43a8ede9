/*
 * Runs on a worker thread and applies a profile's find-and-replace rules to files. Run first
 * builds the separator set, then processes each listed file, then walks each listed folder
 * recursively. For a path whose extension matches the profile, FileOrDirSearch checks attributes
 * and size limits, reads all lines and applies every rule in order. If any line changed, it
 * rewrites the file through a temporary file in the same folder. Each matching file is recorded in
 * the public result lists, or its error message goes to ErrorMessages, and the stop flag from
 * WorkerBase ends the folder walk early.
 */
using System;
using System.IO;
using System.Collections.Generic;

// Performing the primary function of the application
internal sealed class FileProcessor : WorkerBase
{
    // Fields
    public List<string> ModifiedFiles;
    /// <summary>
    /// Files that matched an extension but where no rule changed any line. A matching file lands in
    /// exactly one of ModifiedFiles, SkippedFiles or OversizedFiles, unless it was skipped for its
    /// attributes.
    /// </summary>
    public List<string> SkippedFiles;
    public List<string> ErrorMessages;
    /// <summary>
    /// A file skipped for its attributes can land in both ReadOnlyFiles and HiddenFiles when both
    /// skip options apply.
    /// </summary>
    public List<string> ReadOnlyFiles;
    public List<string> HiddenFiles;
    /// <summary>
    /// Files over 500000 bytes, or with a line over 250 characters, when the profile limits size.
    /// These files are left unchanged.
    /// </summary>
    public List<string> OversizedFiles;
    private List<string> FileList;
    private List<string> SearchList;
    private Item Profile;
    private string DSC;
    /// <summary>
    /// Holds the profile separators plus '/'. Run builds it before any file is read, and IsWordChar
    /// treats every other character as part of a word.
    /// </summary>
    private char[] separators;
    private int separatorCount;

    // Methods
    public FileProcessor(List<string> FileList, List<string> SearchList, Item Profile)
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
        this.Profile = Profile;
    }

    /// <summary>
    /// Returns false when the character at strIndex is one of the separators, and true otherwise.
    /// The whole-word search calls it on the characters just before and just after a match.
    /// </summary>
    private bool IsWordChar(string str, int strIndex)
    {
        for (int i = 0; i < this.separatorCount; i++)
        {
            if (str[strIndex].Equals(this.separators[i]))
            {
                return false;
            }
        }
        return true;
    }

    private void FileOrDirSearch(string File)
    {
        bool changed = false;
        // The extension test ignores case, so 'FILE.TXT' matches '.txt'. Only the first matching
        // extension is acted on, because every path through the match body returns.
        foreach (string pattern in this.Profile.Extensions)
        {
            if (File.EndsWith(pattern, Settings.Comparison))
            {
                FileAttributes attributes = System.IO.File.GetAttributes(File);
                bool isReadOnly = (attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                bool isHidden = (attributes & FileAttributes.Hidden) == FileAttributes.Hidden;

                // The read-only check comes first. If the file is also hidden and hidden files are
                // skipped, it is listed under both.
                if (this.Profile.GetSkipReadOnly() & isReadOnly)
                {
                    this.ReadOnlyFiles.Add(File);
                    if (this.Profile.GetSkipHidden() & isHidden) this.HiddenFiles.Add(File);
                    return;
                }

                if (this.Profile.GetSkipHidden() & isHidden)
                {
                    this.HiddenFiles.Add(File);
                    if (this.Profile.GetSkipReadOnly() & isReadOnly) this.ReadOnlyFiles.Add(File);
                    return;
                }

                List<string> contentsList = new List<string>();
                int contentsCount;
                // Open or read errors propagate to the caller, which lists them and goes on with
                // the next file.
                StreamReader reader = new StreamReader(new FileStream(File, FileMode.Open, FileAccess.Read, FileShare.None), this.Profile.GetEncoding());
                
                try
                {
                    // With the size limit on, reading stops at the first oversized condition and
                    // the file is recorded unchanged; the finally block still closes the reader.
                    if (this.Profile.GetLimitSize())
                    {
                        long byteLength = reader.BaseStream.Length;
                        if (byteLength > 500000)
                        {   // only files up to 500000 bytes are processed
                            this.OversizedFiles.Add(File);
                            return;
                        }

                        while (!reader.EndOfStream)
                        {
                            string line = reader.ReadLine();
                            if (line.Length > 250)
                            {
                                this.OversizedFiles.Add(File);
                                return;
                            }

                            contentsList.Add(line);
                        }
                    }
                    else while (!reader.EndOfStream) contentsList.Add(reader.ReadLine());
                }
                finally
                {
                    reader.Close();
                    reader.Dispose();
                }

                contentsCount = contentsList.Count;

                if (this.Profile.GetWholeWord())
                {
                    int lineLength, findLength, foundIndex, matchEnd;
                    foreach (ReplacementRule rule in this.Profile.Rules)
                    {   // Search and Replace in the file content
                        if (rule.GetFind() != string.Empty)
                        {
                            findLength = rule.GetFind().Length;

                            // Each rule runs over every line in turn, so a later rule also sees
                            // text produced by an earlier one.
                            for (int i = 0; i < contentsCount; i++)
                            {
                                lineLength = contentsList[i].Length;
                                foundIndex = 0;
                                // Scans left to right, and the length guard ends the loop once the
                                // search position reaches the line's end after a replacement. A
                                // match counts only when the characters before and after it are
                                // separators or the line's edges. Example with space and comma as
                                // separators and the rule cat to dog: in 'a cat, cats' the match
                                // at 2 becomes 'a dog, cats' and the search resumes at 5. The next
                                // match at 7 is followed by 's', so the position jumps to 10, and
                                // IndexOf then returns -1.
                                while (foundIndex < lineLength && (foundIndex = contentsList[i].IndexOf(rule.GetFind(), foundIndex)) > -1)
                                {
                                    matchEnd = foundIndex + findLength;

                                    if (foundIndex > 0 && IsWordChar(contentsList[i], foundIndex - 1))
                                    {
                                        foundIndex = matchEnd;
                                    }
                                    else if (matchEnd < lineLength && IsWordChar(contentsList[i], matchEnd))
                                    {
                                        foundIndex = matchEnd;
                                    }
                                    else
                                    {
                                        contentsList[i] = contentsList[i].Remove(foundIndex, findLength).Insert(foundIndex, rule.GetReplacement());
                                        lineLength = contentsList[i].Length;
                                        // Resumes after the inserted text, so a replacement that
                                        // contains the find string is not matched again.
                                        foundIndex += rule.GetReplacement().Length;
                                        changed = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    foreach (ReplacementRule rule in this.Profile.Rules)
                    {   // Search and Replace in the file content
                        if (rule.GetFind() != string.Empty)
                        {
                            for (int j = 0; j < contentsCount; j++)
                            {
                                // Plain mode uses a case-sensitive substring match, and Replace
                                // swaps every occurrence in the line at once.
                                if (contentsList[j].Contains(rule.GetFind()))
                                {
                                    contentsList[j] = contentsList[j].Replace(rule.GetFind(), rule.GetReplacement());
                                    changed = true;
                                }
                            }
                        }
                    }
                }

                // changed is set only after a line was replaced, so contentsCount is at least 1
                // here and Index below is never negative.
                if (changed)
                {
                    // The new contents go to a temporary file beside the original, named by a
                    // fixed prefix and suffix around the file name. The original is replaced only
                    // after the write has finished.
                    string fileName = Path.GetDirectoryName(File) + this.DSC + ".nxz#C$" + Path.GetFileName(File) + ".UwV&l7&KMx";
                    StreamWriter writer = new StreamWriter(new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None), this.Profile.GetEncoding());

                    int Index = contentsCount - 1;

                    try
                    {
                        for (int n = 0; n < Index; n++)
                        {
                            writer.WriteLine(contentsList[n]);
                        }

                        writer.Write(contentsList[Index]); // no line break after the last line
                    }
                    finally
                    {
                        writer.Close();
                        writer.Dispose();
                    }

                    // File.Delete fails on a read-only file, so the attribute is cleared first.
                    // The original attributes are restored after the move.
                    if (isReadOnly)
                    {
                        System.IO.File.SetAttributes(File, FileAttributes.Normal);
                    }

                    System.IO.File.Delete(File);
                    System.IO.File.Move(fileName, File);
                    if (isReadOnly | isHidden)
                    {
                        System.IO.File.SetAttributes(File, attributes);
                    }

                    this.ModifiedFiles.Add(File);
                    return;
                }

                this.SkippedFiles.Add(File);
                return;
            }
        }
    }

    private void DirSearch(string sDir)
    {
        // The status message shows at most the first 50 characters of the folder path, followed by
        // '...'.
        if (sDir.Length > 50) this.GetState().SetMessage(sDir.Substring(0, 50) + "...");
        else this.GetState().SetMessage(sDir);

        try
        {
            // Files in a folder are handled before its subfolders. An error on one file is
            // recorded and the loop goes on.
            foreach (string file in Directory.GetFiles(sDir))
            {
                // IsDone is checked before each file and each subfolder, so a stop request made
                // through SetDone ends the walk promptly.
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
            // An error while listing a folder, such as denied access, is recorded, and the rest of
            // that folder and its subfolders is skipped.
            this.ErrorMessages.Add(error.Message);
        }
    }

    protected override void Run(object Sender)
    {
        // '/' is always a separator, in addition to the profile's own list. This must run before
        // any search, because IsWordChar reads these fields.
        this.separators = this.Profile.GetSeparators().Insert(0, "/").ToCharArray();
        separatorCount = this.separators.Length;

        // Listed files are processed directly, still subject to the extension filter, before any
        // folder is walked.
        foreach (String item in this.FileList)
        {
            try { FileOrDirSearch(item); }
            catch (Exception error) { this.ErrorMessages.Add(error.Message); }
        }

        foreach (String item in this.SearchList) DirSearch(item);
    }
}
