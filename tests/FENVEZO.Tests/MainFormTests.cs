/*
 * Drives MainForm as TestSupport.OpenMainWindow opens it, calling its private click handlers by
 * name. After a run starts, messages are pumped until the status label or the processor shows that
 * the run has ended. Profiles are saved to a fresh data folder, and the selected one is set on
 * Program.Config before the window opens. Runs go over files written into a fresh folder.
 * StartLongRun fills one with 3000 files, so a run can be stopped or interrupted by closing the
 * window. Dispose closes leftover forms, then deletes both folders.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// The main window as the program starts it, and the parts it starts.
/// </summary>
public class MainFormTests : IDisposable
{
    private readonly string data = TestSupport.NewData();
    private readonly string folder = TestSupport.NewFolder();

    public void Dispose()
    {
        TestSupport.DisposeForms();
        TestSupport.DeleteFolder(this.data);
        TestSupport.DeleteFolder(this.folder);
    }

    private static string Status(MainForm window)
    {
        return TestSupport.Field<Label>(window, "statusLabel").Text;
    }

    private string Write(string name, string text)
    {
        string path = Path.Combine(this.folder, name);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void StartListsSavedProfilesSelectsTheSavedOneAndBothComeBackAfterRestart()
    {
        TestSupport.SaveProfiles(new Item("alpha"), new Item("beta"));
        Program.Config.SetSelectedProfile("beta");

        MainForm window = TestSupport.OpenMainWindow();
        ComboBox profiles = TestSupport.Field<ComboBox>(window, "profileComboBox");

        // The names are sorted before comparing, because only the set of names is checked, not
        // their order in the box.
        Assert.Equal(new[] { "alpha", "beta" }, profiles.Items.Cast<string>().OrderBy(name => name));
        Assert.Equal("beta", profiles.SelectedItem);
        Assert.Equal(2, Program.Profiles.Count);

        profiles.SelectedItem = "alpha";
        window.Bounds = new Rectangle(30, 40, 640, 420);
        // Closing the window stores the selection and the bounds. A new Settings object then reads
        // them back from disk, so nothing carries over in memory.
        window.Close();
        Program.Config = new Settings();
        Program.Config.LoadSettings();
        window = TestSupport.OpenMainWindow();

        Assert.Equal("alpha", TestSupport.Field<ComboBox>(window, "profileComboBox").SelectedItem);
        Assert.Equal(new Rectangle(30, 40, 640, 420), window.Bounds);
    }

    [Fact]
    public void RunAppliesTheSelectedProfileToFoldersAndListedFiles()
    {
        Item profile = TestSupport.Profile("code", new[] { ".txt" }, "old", "new");
        profile.SetSkipReadOnly(true);
        TestSupport.SaveProfiles(profile);
        Program.Config.SetSelectedProfile("code");
        string inFolder = this.Write(Path.Combine("dir", "a.txt"), "old text");
        string unchanged = this.Write(Path.Combine("dir", "b.txt"), "nothing");
        string readOnly = this.Write(Path.Combine("dir", "r.txt"), "old");
        File.SetAttributes(readOnly, FileAttributes.ReadOnly);
        string other = this.Write(Path.Combine("dir", "c.md"), "old");
        string listed = this.Write("listed.txt", "old\nold");

        MainForm window = TestSupport.OpenMainWindow();
        ListBox targets = TestSupport.Field<ListBox>(window, "targetsListBox");
        targets.Items.Add(Path.Combine(this.folder, "dir"));
        targets.Items.Add(listed);
        TestSupport.Call(window, "RunButton_Click", null, EventArgs.Empty);
        // The click returns while the run goes on, so messages are pumped until the status reads
        // Finished.
        TestSupport.PumpUntil(() => Status(window) == "Finished.");

        Assert.Equal("new text", File.ReadAllText(inFolder));
        Assert.Equal("new" + Environment.NewLine + "new", File.ReadAllText(listed));
        // r.txt holds "old" but is skipped as read-only, and c.md matches no extension.
        Assert.Equal("old", File.ReadAllText(readOnly));
        Assert.Equal("old", File.ReadAllText(other));
        TreeNodeCollection groups = TestSupport.Field<SafeTreeView>(window, "resultsTreeView").Nodes;
        Assert.Equal(6, groups.Count);
        // The listed file comes first, although the folder was added to the targets first.
        Assert.Equal(new[] { listed, inFolder }, groups[0].Nodes.Cast<TreeNode>().Select(node => node.Text));
        Assert.Equal(new[] { unchanged }, groups[1].Nodes.Cast<TreeNode>().Select(node => node.Text));
        Assert.Equal(new[] { readOnly }, groups[2].Nodes.Cast<TreeNode>().Select(node => node.Text));
        // There are six groups. c.md is in none of them, so the counts add up to four of the five
        // files written.
        Assert.Equal(new[] { 2, 1, 1, 0, 0, 0 }, groups.Cast<TreeNode>().Select(node => node.Nodes.Count));
    }

    [Fact]
    public void RunWithoutProfileOrTargetOnlyShowsTheMessage()
    {
        string listed = this.Write("listed.txt", "old");
        MainForm window = TestSupport.OpenMainWindow();
        TestSupport.Field<ListBox>(window, "targetsListBox").Items.Add(listed);

        TestSupport.Call(window, "RunButton_Click", null, EventArgs.Empty);

        // No profile was saved, so none is selected; the click creates no processor and only sets
        // the status text.
        Assert.Null(TestSupport.Field<FileProcessor>(window, "processor"));
        Assert.StartsWith("Select a profile", Status(window));
    }

    /// <summary>
    /// Enough files that the run is still going when the next call stops it or closes the window.
    /// </summary>
    private const int LongRunFiles = 3000;

    /// <summary>
    /// Starts a run over a folder of many files, long enough to be stopped midway.
    /// </summary>
    private MainForm StartLongRun()
    {
        TestSupport.SaveProfiles(TestSupport.Profile("many", new[] { ".txt" }, "old", "new"));
        Program.Config.SetSelectedProfile("many");
        for (int index = 0; index < LongRunFiles; index++)
        {
            // Every file holds the find text, so each processed file lands in ModifiedFiles, and
            // that count shows how far a run got.
            this.Write(Path.Combine("many", index + ".txt"), "old");
        }
        MainForm window = TestSupport.OpenMainWindow();
        TestSupport.Field<ListBox>(window, "targetsListBox").Items.Add(Path.Combine(this.folder, "many"));
        TestSupport.Call(window, "RunButton_Click", null, EventArgs.Empty);
        return window;
    }

    [Fact]
    public void StopEndsALongRunEarly()
    {
        MainForm window = this.StartLongRun();
        // The stop comes right after the run starts, with no message pumping in between.
        TestSupport.Call(window, "StopButton_Click", null, EventArgs.Empty);
        FileProcessor processor = TestSupport.Field<FileProcessor>(window, "processor");
        TestSupport.PumpUntil(() => !processor.IsRunning());

        Assert.Equal("Stopped.", Status(window));
        // Fewer than 3000 modified files show the stop took effect before the run reached the end.
        Assert.True(processor.ModifiedFiles.Count < LongRunFiles);
    }

    /// <summary>
    /// dup and dup2 from libc let the test swap standard output, descriptor 1, for a file and then
    /// back.
    /// </summary>
    [DllImport("libc")]
    private static extern int dup(int fd);

    [DllImport("libc")]
    private static extern int dup2(int fd, int target);

    [Fact]
    public void DoubleClickOnAResultOpensItsFolderWithItSelected()
    {
        string path = this.Write("found.txt", "x");
        MainForm window = TestSupport.OpenMainWindow();
        // A group node and a result node under it are added by hand, so no run is needed before
        // the double-click.
        TreeNode node = TestSupport.Field<SafeTreeView>(window, "resultsTreeView").Nodes.Add("Modified (1)").Nodes.Add(path);
        string output = Path.Combine(this.folder, "stdout.txt");

        // The shell stand-in reports on standard output, which is caught in a file meanwhile.
        using (FileStream stream = new FileStream(output, FileMode.Create))
        {
            // dup keeps a second descriptor for the real standard output. The finally block puts
            // it back on 1 even if the handler throws.
            int saved = dup(1);
            // From here on, anything written to descriptor 1 goes into stdout.txt.
            dup2((int)stream.SafeFileHandle.DangerousGetHandle(), 1);
            try
            {
                TestSupport.Call(window, "ResultsTreeView_NodeMouseDoubleClick", null, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
            }
            finally
            {
                dup2(saved, 1);
            }
        }

        // The folder is given in full and the file only by its name, each on its own line.
        Assert.Equal("open folder: " + this.folder + "\nselect: found.txt\n", File.ReadAllText(output));
    }

    [Fact]
    public void AboutBoxLinksReachTheBrowserCall()
    {
        MainForm window = TestSupport.OpenMainWindow();
        // Exceptions are collected instead of thrown, so all four handlers run and are checked
        // only once the dialog has closed.
        List<Exception> errors = new List<Exception>();
        TestSupport.ModalAction about = TestSupport.OnDialog<AboutForm>(form =>
        {
            Assert.NotNull(form.Icon);
            foreach (string handler in new[] { "OnForumLinkClicked", "OnWebsiteLinkClicked", "OnUpdateButtonClick" })
            {
                // Record.Exception returns null when a handler throws nothing, and the type check
                // below would then fail.
                errors.Add(Record.Exception(() => TestSupport.Call(form, handler, null, null)));
            }
            errors.Add(Record.Exception(() => TestSupport.Call(form, "OnInfoTextLinkClicked", null, new LinkClickedEventArgs("https://example.org/info"))));
            // Closing the dialog lets AboutButton_Click return.
            form.Close();
        });

        TestSupport.Call(window, "AboutButton_Click", null, EventArgs.Empty);
        about.Rethrow();

        // Opening a browser fails under this Mono; the trace shows the call went out.
        Assert.Equal(4, errors.Count);
        Assert.All(errors, error =>
        {
            Assert.IsType<System.ComponentModel.Win32Exception>(error);
            Assert.Contains("WebLinks.OpenLink", error.StackTrace);
        });
    }

    [Fact]
    public void ClosingDuringARunAsksCancelKeepsTheWindowAndOkStopsAndCloses()
    {
        MainForm window = this.StartLongRun();
        TestSupport.ModalAction cancel = TestSupport.OnDialog<MessageForm>(form => TestSupport.Field<Button>(form, "cancelButton").PerformClick());

        window.Close();
        cancel.Rethrow();

        // Cancel on the confirm leaves the window visible.
        Assert.True(window.Visible);
        bool asked = false;
        TestSupport.ModalAction ok = TestSupport.OnDialog<MessageForm>(form =>
        {
            asked = true;
            TestSupport.Field<Button>(form, "okButton").PerformClick();
        });

        window.Close();
        ok.Rethrow();

        // The run was aborted: no more files change.
        FileProcessor processor = TestSupport.Field<FileProcessor>(window, "processor");
        // The first pause lets the abort settle. If the count changed during the second pause,
        // files would still be processed.
        System.Threading.Thread.Sleep(100);
        int modified = processor.ModifiedFiles.Count;
        System.Threading.Thread.Sleep(300);
        Assert.True(asked);
        Assert.Equal(modified, processor.ModifiedFiles.Count);
        // The count stopped short of 3000, so the run was cut off rather than finished.
        Assert.True(modified < LongRunFiles);
        Assert.False(window.Visible);
        // Closing leaves exactly one file in the settings folder.
        Assert.Single(Directory.GetFiles(Settings.SettingsFolder));
    }
}
