/*
 * Shows a search window that lists the current profile's replacement rules whose find or
 * replacement text contains the typed text, ignoring case and surrounding spaces. Each keystroke
 * restarts a 500 ms timer, and only its tick rebuilds the results. Each result row stores its
 * rule's index, so selecting results selects and scrolls to the same rows in the caller's grid.
 * The selectionSyncEnabled flag is cleared during a rebuild so that clearing and adding rows does
 * not change the caller's selection.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
public sealed class SearchForm : Form {
    private System.Windows.Forms.DataGridView targetGrid;
    private int profileIndex;
    private bool selectionSyncEnabled;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.DataGridView resultsGrid;
    private System.Windows.Forms.TextBox searchBox;
    private System.Windows.Forms.Label separator;
    private System.Windows.Forms.Timer searchTimer;
    private System.Windows.Forms.DataGridViewTextBoxColumn findColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn replacementColumn;
    public SearchForm(Form owner, DataGridView grid, int profileIndex) {
        InitializeComponent();
        targetGrid = grid;
        this.profileIndex = profileIndex;
        searchBox.Font = Program.Config.GetEditorFont();
        resultsGrid.DefaultCellStyle.Font = Program.Config.GetEditorFont();
        // The saved height is capped at the owner's height minus the top panel and 100, and the
        // cap is saved too. For example, an owner 800 high with a 120 top panel caps it at 580.
        int maxHeight = owner.Height - Program.Config.GetTopPanelHeight() - 100;
        if (Program.Config.GetSearchFormHeight() > maxHeight) {
            Program.Config.SetSearchFormHeight(maxHeight);
        }
        this.Size = new Size(owner.Width, Program.Config.GetSearchFormHeight());
        // Aligns the form's bottom edge with the owner's bottom edge.
        Location = new Point(owner.Location.X, owner.Location.Y + (owner.Height - this.Height));
    }
    private void OnShown(object sender, EventArgs e) {
        searchBox.Focus();
    }
    private void OnSearchTextChanged(object sender, EventArgs e) {
        // Turning the timer off and on restarts its countdown, so the search runs only after
        // typing pauses.
        if (searchTimer.Enabled) {
            searchTimer.Enabled = false;
            searchTimer.Enabled = true;
            return;
        }
        searchTimer.Enabled = true;
    }
    private void OnSearchTimerTick(object sender, EventArgs e) {
        searchTimer.Enabled = false;
        selectionSyncEnabled = false;
        resultsGrid.SuspendLayout();
        resultsGrid.Rows.Clear();
        if (searchBox.Text.Trim() != string.Empty) {
            string query = searchBox.Text.Trim().ToLower();
            int rowIndex = 0;
            {
                int count = Program.Profiles[profileIndex].Rules.Count;
                ReplacementRule rule;
                int i = 0;
                for (; i < count; i++) {
                    rule = Program.Profiles[profileIndex].Rules[i];
                    if (rule.GetFind().ToLower().Contains(query) || rule.GetReplacement().ToLower().Contains(query)) {
                        resultsGrid.Rows.Add(new object[]{rule.GetFind(), rule.GetReplacement()});
                        // The row's Tag holds the rule index i, because filtered rows no longer
                        // line up with rule positions.
                        resultsGrid.Rows[rowIndex++].Tag = i;
                    }
                }
            }
            resultsGrid.ClearSelection();
        }
        resultsGrid.ResumeLayout();
        selectionSyncEnabled = true;
    }
    private void OnResultsSelectionChanged(object sender, EventArgs e) {
        if (selectionSyncEnabled && resultsGrid.SelectedRows.Count > 0) {
            targetGrid.ClearSelection();
            foreach (DataGridViewRow row in resultsGrid.SelectedRows) {
                // This assumes the target grid's rows follow the same order as the profile's
                // rules.
                targetGrid.Rows[(int)row.Tag].Selected = true;
            }
            targetGrid.FirstDisplayedScrollingRowIndex = (int)resultsGrid.SelectedRows[0].Tag;
        }
    }
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// The timer is created in components, so Dispose frees it.
    /// </summary>
    private void InitializeComponent() {
        components = new System.ComponentModel.Container();
        resultsGrid = new DataGridView();
        findColumn = new DataGridViewTextBoxColumn();
        replacementColumn = new DataGridViewTextBoxColumn();
        searchBox = new TextBox();
        separator = new Label();
        searchTimer = new Timer(components);
        ((System.ComponentModel.ISupportInitialize)resultsGrid).BeginInit();
        this.SuspendLayout();
        resultsGrid.AllowUserToAddRows = false;
        resultsGrid.AllowUserToDeleteRows = false;
        resultsGrid.AllowUserToResizeRows = false;
        resultsGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
        resultsGrid.BackgroundColor = Color.LightBlue;
        resultsGrid.BorderStyle = BorderStyle.None;
        resultsGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
        resultsGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        resultsGrid.Columns.AddRange(new DataGridViewColumn[]{findColumn, replacementColumn});
        resultsGrid.Dock = DockStyle.Fill;
        resultsGrid.GridColor = Color.Gainsboro;
        resultsGrid.Location = new Point(0, 22);
        resultsGrid.Name = StringLoader.GetString(-1458912646);
        resultsGrid.ReadOnly = true;
        resultsGrid.RowHeadersVisible = false;
        resultsGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        resultsGrid.Size = new Size(584, 139);
        resultsGrid.TabIndex = 1;
        resultsGrid.SelectionChanged += new EventHandler(OnResultsSelectionChanged);
        findColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        findColumn.HeaderText = StringLoader.GetString(-1458912693);
        findColumn.Name = StringLoader.GetString(-1458912679);
        findColumn.ReadOnly = true;
        findColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
        replacementColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        replacementColumn.HeaderText = StringLoader.GetString(-1458912728);
        replacementColumn.Name = StringLoader.GetString(-1458912715);
        replacementColumn.ReadOnly = true;
        replacementColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
        searchBox.BackColor = Color.GhostWhite;
        searchBox.BorderStyle = BorderStyle.FixedSingle;
        searchBox.Dock = DockStyle.Top;
        searchBox.ForeColor = Color.Black;
        searchBox.Location = new Point(0, 1);
        searchBox.Name = StringLoader.GetString(-1458912765);
        searchBox.Size = new Size(584, 20);
        searchBox.TabIndex = 2;
        searchBox.TextChanged += new EventHandler(OnSearchTextChanged);
        separator.BackColor = Color.LightBlue;
        separator.Dock = DockStyle.Top;
        separator.Location = new Point(0, 21);
        separator.Name = StringLoader.GetString(-1458912752);
        separator.Size = new Size(584, 1);
        separator.TabIndex = 3;
        searchTimer.Interval = 500;
        searchTimer.Tick += new EventHandler(OnSearchTimerTick);
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.LightBlue;
        ClientSize = new Size(584, 161);
        this.Controls.Add(resultsGrid);
        this.Controls.Add(separator);
        this.Controls.Add(searchBox);
        this.ForeColor = Color.Black;
        MaximizeBox = false;
        MinimizeBox = false;
        this.MinimumSize = new Size(600, 100);
        this.Name = StringLoader.GetString(-1458912737);
        this.Padding = new Padding(0, 1, 0, 0);
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.Manual;
        this.Text = StringLoader.GetString(-1458912276);
        Shown += new EventHandler(OnShown);
        ((System.ComponentModel.ISupportInitialize)resultsGrid).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
