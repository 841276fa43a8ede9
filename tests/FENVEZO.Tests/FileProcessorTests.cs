/*
 * Runs FileProcessor over files written into a fresh folder, then checks the files' contents and
 * the lists the processor fills. Each test builds a profile with TestSupport.Profile from a name,
 * its extensions and find/replacement pairs, then sets options on it. Listed files and folders
 * reach the constructor as two separate lists. Run drives the processor to its end before any
 * assertion, and Dispose removes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

/// <summary>
/// The rules a run rests on, through FileProcessor as MainForm starts it.
/// </summary>
public class FileProcessorTests : IDisposable
{
    private readonly string folder = TestSupport.NewFolder();

    public void Dispose()
    {
        TestSupport.DeleteFolder(this.folder);
    }

    private string Write(string name, string text)
    {
        string path = Path.Combine(this.folder, name);
        File.WriteAllText(path, text);
        return path;
    }

    private FileProcessor Run(Item profile, params string[] files)
    {
        // Only listed files are passed here; the second list, for folders, stays empty.
        FileProcessor processor = new FileProcessor(new List<string>(files), new List<string>(), profile);
        TestSupport.RunToEnd(processor);
        return processor;
    }

    [Fact]
    public void WholeWordReplacesOnlyBetweenSeparatorsAndRulesRunInOrder()
    {
        Item profile = TestSupport.Profile("words", new[] { ".txt" }, "cat", "dog", "dog", "fox");
        profile.SetWholeWord(true);
        profile.SetSeparators(" ");
        // The name a.TXT still matches ".txt", so the case of the extension does not matter.
        string path = this.Write("a.TXT", "cat/concat cat.cat\ncat cat\n");

        // On line one, the leading cat becomes dog and then fox under the second rule. The cat
        // inside concat has no boundary before it, and both cats around the dot touch a character
        // that is not a separator. On line two, both cats become fox. The trailing newline is
        // dropped.
        FileProcessor processor = this.Run(profile, path);

        // "/" always separates and the start of a line is a boundary; "." is no separator here.
        Assert.Equal("fox/concat cat.cat" + Environment.NewLine + "fox fox", File.ReadAllText(path));
        Assert.Equal(new[] { path }, processor.ModifiedFiles);
    }

    [Fact]
    public void PlainModeReplacesEveryOccurrenceCaseSensitively()
    {
        Item profile = TestSupport.Profile("plain", new[] { ".txt" }, "a", "b", "b", "c");
        string path = this.Write("p.txt", "aAb\nxyz");
        string other = this.Write("p.md", "a");

        // The text aAb becomes bAb under the first rule and cAc under the second; the capital A
        // never matches.
        FileProcessor processor = this.Run(profile, path, other);

        Assert.Equal("cAc" + Environment.NewLine + "xyz", File.ReadAllText(path));
        Assert.Equal("a", File.ReadAllText(other));
        Assert.Equal(new[] { path }, processor.ModifiedFiles);
        // p.md matches no extension, so it is neither changed nor listed as skipped. SkippedFiles
        // here holds only matching files that were left unchanged.
        Assert.Empty(processor.SkippedFiles);
    }

    [Fact]
    public void SkipOptionsListReadOnlyAndHiddenFilesUntouched()
    {
        Item profile = TestSupport.Profile("skip", new[] { ".txt" }, "a", "b");
        profile.SetSkipReadOnly(true);
        profile.SetSkipHidden(true);
        string readOnly = this.Write("r.txt", "a");
        File.SetAttributes(readOnly, FileAttributes.ReadOnly);
        // The leading dot gives this file the hidden attribute on a Unix file system.
        string hidden = this.Write(".h.txt", "a");

        FileProcessor processor = this.Run(profile, readOnly, hidden);

        Assert.Equal(new[] { readOnly }, processor.ReadOnlyFiles);
        Assert.Equal(new[] { hidden }, processor.HiddenFiles);
        Assert.Equal("a", File.ReadAllText(readOnly));
        Assert.Equal("a", File.ReadAllText(hidden));
        Assert.Empty(processor.ModifiedFiles);
    }

    [Fact]
    public void ReadOnlyFileIsProcessedWhenNotSkippedAndKeepsItsAttribute()
    {
        Item profile = TestSupport.Profile("noskip", new[] { ".txt" }, "a", "b");
        string readOnly = this.Write("r.txt", "a");
        File.SetAttributes(readOnly, FileAttributes.ReadOnly);

        FileProcessor processor = this.Run(profile, readOnly);

        Assert.Equal(new[] { readOnly }, processor.ModifiedFiles);
        Assert.Equal("b", File.ReadAllText(readOnly));
        // The file is rewritten, yet its read-only flag is still set when the run ends.
        Assert.True((File.GetAttributes(readOnly) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly);
    }

    [Fact]
    public void SizeLimitTakesFilesUpTo500000BytesWithLinesUpTo250Characters()
    {
        Item profile = TestSupport.Profile("limit", new[] { ".txt" }, "a", "b");
        profile.SetLimitSize(true);
        string line = new string('a', 250) + "\n";
        string small = this.Write("small.txt", "a");
        // Fifty lines of 250 characters plus a newline make 12,550 bytes, which is within both
        // limits.
        string fits = this.Write("fits.txt", string.Concat(System.Linq.Enumerable.Repeat(line, 50)));
        // The same lines plus one of 251 characters, so this file fails on line length alone.
        string longLine = this.Write("long.txt", string.Concat(System.Linq.Enumerable.Repeat(line, 50)) + "a" + line);
        // 250,001 copies of "a\n" make 500,002 bytes: short lines, but two bytes past the size
        // limit.
        string big = this.Write("big.txt", string.Concat(System.Linq.Enumerable.Repeat("a\n", 250001)));

        FileProcessor processor = this.Run(profile, small, fits, longLine, big);

        Assert.Equal(new[] { small, fits }, processor.ModifiedFiles);
        Assert.Equal(new[] { longLine, big }, processor.OversizedFiles);
    }

    [Fact]
    public void FoldersAreSearchedRecursivelyAndErrorsAndUntouchedFilesListed()
    {
        Item profile = TestSupport.Profile("folders", new[] { ".txt" }, "old", "new");
        Directory.CreateDirectory(Path.Combine(this.folder, "sub"));
        string nested = this.Write(Path.Combine("sub", "n.txt"), "old");
        string untouched = this.Write("u.txt", "nothing");
        string missing = Path.Combine(this.folder, "missing");
        string gone = Path.Combine(this.folder, "gone.txt");
        // gone.txt was never written and the missing folder was never created.
        FileProcessor processor = new FileProcessor(new List<string> { gone }, new List<string> { this.folder, missing }, profile);
        FinishedEventArgs finished;

        // A listed file that is gone and a file that another program holds open are listed as
        // errors, and the run goes on.
        using (new FileStream(this.Write("locked.txt", "old"), FileMode.Open, FileAccess.Read, FileShare.None))
        {
            finished = TestSupport.RunToEnd(processor);
        }

        Assert.False(finished.IsCanceled());
        // n.txt sits in a subfolder, so its change shows that the folder search goes into
        // subfolders.
        Assert.Equal("new", File.ReadAllText(nested));
        Assert.Equal(new[] { nested }, processor.ModifiedFiles);
        Assert.Equal(new[] { untouched }, processor.SkippedFiles);
        // The three errors come from gone.txt, the missing folder and locked.txt.
        Assert.Equal(3, processor.ErrorMessages.Count);
    }

    [Fact]
    public void ProfileEncodingIsUsedToReadAndWrite()
    {
        Encoding latin = Encoding.GetEncoding(1252);
        Item profile = TestSupport.Profile("latin", new[] { ".txt" }, "é", "è");
        profile.SetEncoding(latin);
        string path = Path.Combine(this.folder, "l.txt");
        File.WriteAllBytes(path, latin.GetBytes("café"));

        this.Run(profile, path);

        // Read as code page 1252, é is a single byte the rule can match. The output bytes must
        // also be 1252, where è takes one byte as well.
        Assert.Equal(latin.GetBytes("cafè"), File.ReadAllBytes(path));
    }
}
