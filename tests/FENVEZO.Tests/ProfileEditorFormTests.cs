/*
 * Drives ProfileEditorForm and SearchForm through their private controls and handlers, fetched by
 * name, and reads the results from Program.Profiles. OpenEditor adds profiles to Program.Profiles
 * before the form is created, so the editor lists them when it is shown. Tests that edit the rules
 * grid deselect with Select(editor, null) before reading a profile's rules. Dispose closes
 * leftover forms and deletes the data folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// The profile editor (ProfileEditorForm) and its search (SearchForm).
/// </summary>
public class ProfileEditorFormTests : IDisposable
{
    private readonly string data = TestSupport.NewData();

    public void Dispose()
    {
        TestSupport.DisposeForms();
        TestSupport.DeleteFolder(this.data);
    }

    private static T Control<T>(Form form, string name)
    {
        return TestSupport.Field<T>(form, name);
    }

    private static void Select(ProfileEditorForm editor, string name)
    {
        ListView list = Control<ListView>(editor, "profilesListView");
        // Deselects first, so that only the named profile ends up selected, or none when name is
        // null.
        list.SelectedItems.Cast<ListViewItem>().ToList().ForEach(item => item.Selected = false);
        if (name != null) list.Items.Cast<ListViewItem>().First(item => item.Text == name).Selected = true;
    }

    private static string[] Rules(Item profile)
    {
        // Flattens each rule into its find and replacement, so the rules compare as one array of
        // pairs.
        return profile.Rules.SelectMany(rule => new[] { rule.GetFind(), rule.GetReplacement() }).ToArray();
    }

    private static ProfileEditorForm OpenEditor(params Item[] profiles)
    {
        Program.Profiles.AddRange(profiles);
        ProfileEditorForm editor = new ProfileEditorForm();
        editor.Show();
        return editor;
    }

    [Fact]
    public void ProfileEditedInTheEditorIsSavedAndComesBackAfterRestart()
    {
        TestSupport.SaveProfiles(TestSupport.Profile("alpha", new[] { ".txt" }, "kept", "rule"), TestSupport.Profile("beta", new[] { ".md" }));
        MainForm window = TestSupport.OpenMainWindow();
        string longFind = new string('x', 300);
        TestSupport.ModalAction edit = TestSupport.OnDialog<ProfileEditorForm>(editor =>
        {
            // As a click on the list would, this takes the focus off a grid cell in edit mode.
            Control<ListView>(editor, "profilesListView").Focus();
            Select(editor, "alpha");
            Control<EncodingComboBox>(editor, "encodingComboBox").SetSelectedEncoding(Encoding.GetEncoding(1252));
            // The three boxes checked here come back below as SkipReadOnly, LimitSize and
            // WholeWord, with SkipHidden left false.
            Control<CheckBox>(editor, "optionOneCheckBox").Checked = true;
            Control<CheckBox>(editor, "optionThreeCheckBox").Checked = true;
            Control<CheckBox>(editor, "extraCheckBox").Checked = true;
            Control<TextBox>(editor, "extraTextBox").Text = ";-";
            DataGridView grid = Control<DataGridView>(editor, "rulesGrid");
            grid.Rows.Add("a", "b");
            // 300 one-byte characters go past 255 bytes, so this rule makes the profile need
            // two-byte length prefixes when saved.
            grid.Rows.Add(longFind, "c");
            // An empty replacement has to come back from the save as an empty string.
            grid.Rows.Add("é", "");
            editor.Close();
        });

        TestSupport.Call(window, "ProfilesButton_Click", null, EventArgs.Empty);
        edit.Rethrow();
        // The window is closed only once the saver has finished, so the file on disk is complete
        // before the reload.
        TestSupport.PumpUntil(() => !TestSupport.Field<ProfileSaver>(window, "saver").IsRunning());
        window.Close();
        // Emptying the list makes the profiles come from disk when the window opens again.
        Program.Profiles = new List<Item>();
        TestSupport.OpenMainWindow();

        Item alpha = Program.Profiles.First(p => p.GetName() == "alpha");
        Assert.Equal(1252, alpha.GetEncoding().CodePage);
        Assert.Equal(new[] { true, false, true, true }, new[] { alpha.GetSkipReadOnly(), alpha.GetSkipHidden(), alpha.GetLimitSize(), alpha.GetWholeWord() });
        Assert.Equal(";-", alpha.GetSeparators());
        // The new rows follow the rules the profile already had.
        Assert.Equal(new[] { "kept", "rule", "a", "b", longFind, "c", "é", "" }, Rules(alpha));
    }

    [Fact]
    public void NewProfileIsAddedAndMarkedModified()
    {
        ProfileEditorForm editor = OpenEditor(new Item("alpha"));

        TestSupport.Call(editor, "NewProfileMenuItem_Click", null, EventArgs.Empty);

        Assert.Equal(2, Program.Profiles.Count);
        Assert.True(Program.Profiles[1].IsModified());
        Assert.Equal(Program.Profiles[1].GetName(), Control<ListView>(editor, "profilesListView").Items[1].Text);
        // A new profile starts with three extensions.
        Assert.Equal(3, Program.Profiles[1].Extensions.Count);
    }

    /// <summary>
    /// Selects rows as a click (or a shift-click for a block) does: the last clicked row holds
    /// the grid's current cell.
    /// </summary>
    private static void Click(DataGridView grid, int first, int last)
    {
        // The current cell goes on the last row of the block, where a shift-click would leave it.
        grid.CurrentCell = grid.Rows[last].Cells[0];
        for (int row = first; row <= last; row++) grid.Rows[row].Selected = true;
    }

    [Fact]
    public void RowsAreMovedInsertedAndDeletedAndWrittenBackOnSelectionChange()
    {
        ProfileEditorForm editor = OpenEditor(TestSupport.Profile("alpha", new[] { ".txt" }, "0", "r0", "1", "r1", "2", "r2", "3", "r3"));
        Select(editor, "alpha");
        DataGridView grid = Control<DataGridView>(editor, "rulesGrid");

        Click(grid, 2, 2);
        TestSupport.Call(editor, "MoveRowsUp");            // 0 2 1 3
        TestSupport.Call(editor, "MoveRowsUp");            // 2 0 1 3
        TestSupport.Call(editor, "MoveRowsUp");            // the first row cannot move up
        TestSupport.Call(editor, "MoveRowsDown");          // 0 2 1 3
        Click(grid, 1, 2);
        TestSupport.Call(editor, "MoveRowsDown");          // 0 3 2 1
        TestSupport.Call(editor, "MoveRowsDown");          // the last rule cannot move down
        TestSupport.Call(editor, "InsertRow");             // 0 3 _ 2 1
        Click(grid, 0, 0);
        TestSupport.Call(editor, "DeleteRows");            // 3 _ 2 1
        // The rules are read from the profile only after it has been deselected.
        Select(editor, null);

        // The row added by InsertRow comes back as a rule with an empty find and an empty
        // replacement.
        Assert.Equal(new[] { "3", "r3", "", "", "2", "r2", "1", "r1" }, Rules(Program.Profiles[0]));
        Assert.True(Program.Profiles[0].IsModified());
    }

    [Fact]
    public void SelectedRulesMoveToAnotherProfileAndBothAreMarkedModified()
    {
        Item beta = new Item("beta");
        ProfileEditorForm editor = OpenEditor(TestSupport.Profile("alpha", new[] { ".txt" }, "0", "r0", "1", "r1"), beta, new Item("gamma"));
        Select(editor, "alpha");
        DataGridView grid = Control<DataGridView>(editor, "rulesGrid");
        Click(grid, 0, 0);
        // Cleared here, so the check at the end shows that the move itself marks alpha modified.
        Program.Profiles[0].SetModified(false);

        Control<ContextMenuStrip>(editor, "rulesMenu").Show(grid, new System.Drawing.Point(5, 5));
        ToolStripItemCollection targets = Control<ToolStripMenuItem>(editor, "moveToProfileMenuItem").DropDownItems;
        // The submenu lists the other profiles, not alpha itself.
        Assert.Equal(new[] { "beta", "gamma" }, targets.Cast<ToolStripItem>().Select(item => item.Text));
        // Under Mono a click on a submenu entry raises its menu's ItemClicked.
        TestSupport.Call(Control<ContextMenuStrip>(editor, "profilesDropDown"), "OnItemClicked", new ToolStripItemClickedEventArgs(targets[0]));
        Select(editor, null);

        // Only the selected first rule moves; alpha keeps the second.
        Assert.Equal(new[] { "0", "r0" }, Rules(beta));
        Assert.Equal(new[] { "1", "r1" }, Rules(Program.Profiles[0]));
        Assert.True(beta.IsModified());
        Assert.True(Program.Profiles[0].IsModified());
    }

    [Fact]
    public void SortableToggleSwitchesColumnSortingAndTheSetting()
    {
        ProfileEditorForm editor = OpenEditor();
        DataGridView grid = Control<DataGridView>(editor, "rulesGrid");

        TestSupport.Call(editor, "SortableMenuItem_Click", null, EventArgs.Empty);
        Assert.True(Program.Config.GetSortable());
        // One click makes every column sortable and stores true in the settings; a second click
        // undoes both.
        Assert.All(grid.Columns.Cast<DataGridViewColumn>(), column => Assert.Equal(DataGridViewColumnSortMode.Automatic, column.SortMode));

        TestSupport.Call(editor, "SortableMenuItem_Click", null, EventArgs.Empty);
        Assert.False(Program.Config.GetSortable());
        Assert.All(grid.Columns.Cast<DataGridViewColumn>(), column => Assert.Equal(DataGridViewColumnSortMode.NotSortable, column.SortMode));
    }

    [Fact]
    public void SearchFindsRulesIgnoringCaseSelectsTheRowAndCapsItsHeight()
    {
        ProfileEditorForm editor = OpenEditor(TestSupport.Profile("alpha", new[] { ".txt" }, "Alpha", "x", "gamma", "z", "beta", "ALPHABET"));
        Select(editor, "alpha");
        DataGridView grid = Control<DataGridView>(editor, "rulesGrid");
        // A stored height far above the editor's own, to show that the search form caps it.
        Program.Config.SetSearchFormHeight(5000);

        using (SearchForm search = new SearchForm(editor, grid, 0))
        {
            search.Show();
            Control<TextBox>(search, "searchBox").Text = " alpha ";
            // The tick handler is called directly, so the search runs without waiting for the
            // timer.
            TestSupport.Call(search, "OnSearchTimerTick", null, EventArgs.Empty);
            DataGridView results = Control<DataGridView>(search, "resultsGrid");
            results.Rows[1].Selected = true;

            // The spaces around " alpha " are dropped and case is ignored. Row 0 matches on its
            // find, Alpha, and row 2 on its replacement, ALPHABET, so both columns are searched.
            // Each result's Tag holds its row index in the rules grid.
            Assert.Equal(new object[] { 0, 2 }, results.Rows.Cast<DataGridViewRow>().Select(row => row.Tag));
            // Result row 1 carries Tag 2, so selecting it selects rule row 2.
            Assert.Equal(new[] { 2 }, grid.SelectedRows.Cast<DataGridViewRow>().Select(row => row.Index));
            // The stored 5000 is cut down to the editor height, minus the top panel height, minus
            // 100.
            Assert.Equal(editor.Height - Program.Config.GetTopPanelHeight() - 100, Program.Config.GetSearchFormHeight());
        }
    }
}
