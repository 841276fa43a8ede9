/*
 * Edits Program.Profiles in place through three areas: a list of profile names, the selected
 * profile's options (encoding, masks, three check boxes, an extra check box and text box), and a
 * grid of find/replace rules. The controls hold only one profile at a time.
 * ProfilesListView_SelectedIndexChanged writes them back to Program.Profiles[currentIndex] before
 * loading the newly selected profile, and closing clears the selection so the last edits are
 * written back too. Change handlers call MarkModified to flag the open profile. Renaming and
 * deleting move or delete profile files in Settings.ProfilesFolder at once, while profile contents
 * are written after the dialog closes by MainForm's ProfileSaver. Splitter positions, size, font
 * and the sort setting are read from and saved to Program.Config.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public sealed class ProfileEditorForm : System.Windows.Forms.Form {
	/// <summary>
	/// Name held before a label edit starts; AfterLabelEdit uses it to find the file to move on
	/// rename.
	/// </summary>
	private string oldProfileName = null;
	private System.ComponentModel.IContainer components = null;
	private FlowLayoutPanel optionsPanel = null;
	private EncodingComboBox encodingComboBox = null;
	private CheckBox optionThreeCheckBox;
	private System.Windows.Forms.CheckBox optionTwoCheckBox;
	private CheckBox optionOneCheckBox;
	private System.Windows.Forms.SplitContainer listSplitContainer;
	private System.Windows.Forms.SplitContainer mainSplitContainer;
	private System.Windows.Forms.ToolTip toolTip;
	private TextBox masksTextBox;
	private System.Windows.Forms.Label encodingLabel;
	private System.Windows.Forms.Label masksLabel;
	private System.Windows.Forms.DataGridView rulesGrid;
	private System.Windows.Forms.ContextMenuStrip rulesMenu;
	private System.Windows.Forms.ToolStripMenuItem insertRowMenuItem;
	private System.Windows.Forms.ToolStripMenuItem deleteRowsMenuItem;
	private System.Windows.Forms.ToolStripSeparator rulesSeparator1;
	private System.Windows.Forms.ToolStripMenuItem moveUpMenuItem;
	private System.Windows.Forms.ToolStripMenuItem moveDownMenuItem;
	private System.Windows.Forms.ContextMenuStrip profilesMenu;
	private System.Windows.Forms.ToolStripMenuItem newProfileMenuItem;
	private System.Windows.Forms.ToolStripSeparator profilesSeparator;
	private System.Windows.Forms.ToolStripMenuItem renameProfileMenuItem;
	private System.Windows.Forms.ToolStripMenuItem deleteProfileMenuItem;
	private DoubleBufferedListView profilesListView;
	private System.Windows.Forms.ColumnHeader profileColumn;
	private System.Windows.Forms.Timer clearTimer;
	private System.Windows.Forms.ToolStripSeparator rulesSeparator2;
	private System.Windows.Forms.ToolStripMenuItem moveToProfileMenuItem;
	private System.Windows.Forms.ToolStripSeparator rulesSeparator3;
	private System.Windows.Forms.ToolStripMenuItem searchMenuItem;
	private System.Windows.Forms.ContextMenuStrip profilesDropDown;
	private System.Windows.Forms.ToolStripMenuItem viewMenuItem;
	private System.Windows.Forms.ToolStripMenuItem sortableMenuItem;
	private System.Windows.Forms.ToolStripSeparator viewSeparator;
	private System.Windows.Forms.ToolStripMenuItem fontMenuItem;
	private System.Windows.Forms.FontDialog fontDialog;
	private System.Windows.Forms.ToolStripSeparator rulesSeparator4;
	private CheckBox extraCheckBox;
	private TextBox extraTextBox;
	private System.Windows.Forms.DataGridViewTextBoxColumn findColumn;
	private System.Windows.Forms.DataGridViewTextBoxColumn replaceColumn;
	/// <summary>
	/// Index of the profile whose values are in the controls, or -1 when none. It lags the list
	/// selection inside SelectedIndexChanged so the previous profile can still be written back.
	/// </summary>
	private int currentIndex = -1;
	
	public ProfileEditorForm() {
		InitializeComponent();
		Icon = Resources2.GetIcon();
		Size = Program.Config.GetEditorSize();
		
		if (Program.Config.GetEditorMaximized()) {
			WindowState = FormWindowState.Maximized;
		}
		
		listSplitContainer.SplitterDistance = Program.Config.GetProfileListWidth();
		mainSplitContainer.SplitterDistance = Program.Config.GetTopPanelHeight();
		profilesListView.BeginUpdate();
		
		// Items are added in Program.Profiles order, so a list index is also a profile index;
		// every handler here relies on that match, and add and delete keep both lists in step.
		foreach (Item dataItem in Program.Profiles) {
			profilesListView.Items.Add(dataItem.GetName());
		}
		
		profilesListView.EndUpdate();
		sortableMenuItem.Checked = Program.Config.GetSortable();
		UpdateSortMode();
		rulesGrid.DefaultCellStyle.Font = profilesListView.Font = Program.Config.GetEditorFont();
		encodingComboBox.FillEncodings(System.Text.Encoding.Default);
		BlueColorTable colorTable;
		// One colour table is shared by all three menu renderers.
		profilesMenu.Renderer = new ToolStripProfessionalRenderer(colorTable = new BlueColorTable());
		rulesMenu.Renderer = new ToolStripProfessionalRenderer(colorTable);
		profilesDropDown.Renderer = new ToolStripProfessionalRenderer(colorTable);
	}
	
	/// <summary>
	/// KeyPreview is on, so these Ctrl shortcuts reach the form whatever control has focus; Handled
	/// keeps the key from also reaching that control.
	/// </summary>
	private void ProfileEditorForm_KeyDown(object sender, KeyEventArgs e) {
		if (e.Control) {
			switch (e.KeyCode) {
				case Keys.I:
					InsertRow();
					e.Handled = true;
					break;
				case Keys.U:
					MoveRowsUp();
					e.Handled = true;
					break;
				case Keys.D:
					MoveRowsDown();
					e.Handled = true;
					break;
				case Keys.F:
					ShowSearch();
					e.Handled = true;
					break;
			}
		}
	}
	
	private void ProfileEditorForm_FormClosing(object sender, FormClosingEventArgs e) {
		e.Cancel = true;
		Program.Config.SetProfileListWidth(listSplitContainer.SplitterDistance);
		Program.Config.SetTopPanelHeight(mainSplitContainer.SplitterDistance);
		Program.Config.SetEditorMaximized(WindowState == FormWindowState.Maximized);
		
		if (WindowState != FormWindowState.Normal) {
			// When maximized or minimized, Bounds is not the normal size. RestoreBounds keeps it
			// so the window reopens at that size.
			Program.Config.SetEditorSize(RestoreBounds.Size);
		} else {
			Program.Config.SetEditorSize(Bounds.Size);
		}
		
		// Moving focus off the grid ends a cell edit still in progress before the values are read.
		if (rulesGrid.ContainsFocus) {
			profilesListView.Focus();
		}
		
		if (profilesListView.SelectedIndices.Count > 0) {
			// Deselecting raises SelectedIndexChanged, which writes the open profile back into
			// Program.Profiles before the dialog closes.
			profilesListView.SelectedItems[0].Selected = false;
		}
		
		e.Cancel = false;
	}
	
	private void ShowSearch() {
		int selectedCount;
		
		if ((selectedCount = profilesListView.SelectedIndices.Count) > 0) {
			SearchForm searchForm;
			
			// The search form works on the grid and gets the selected profile's index; its height
			// is saved after the modal dialog returns.
			using (searchForm = new SearchForm(this, rulesGrid, profilesListView.SelectedIndices[0])) {
				searchForm.ShowDialog();
				Program.Config.SetSearchFormHeight(searchForm.Height);
			}
		}
	}
	
	/// <summary>
	/// Column sorting is on only when the sortable setting is on. Otherwise rule order stays as
	/// the user arranged it.
	/// </summary>
	private void UpdateSortMode() {
		DataGridViewColumnSortMode sortMode = DataGridViewColumnSortMode.NotSortable;
		
		if (Program.Config.GetSortable()) {
			sortMode = DataGridViewColumnSortMode.Automatic;
		}
		
		foreach (DataGridViewColumn column in rulesGrid.Columns) {
			column.SortMode = sortMode;
		}
	}
	
	/// <summary>
	/// Adds one empty row above the first selected row, however many are selected; with rows 2 and
	/// 4 selected, the new row takes index 2 and the rest shift down.
	/// </summary>
	private void InsertRow() {
		int selectedCount;
		
		if ((selectedCount = rulesGrid.SelectedRows.Count) > 0) {
			rulesGrid.SuspendLayout();
			for (int rowCount = rulesGrid.Rows.Count, row = 0; row < rowCount; row++) {
				if (rulesGrid.Rows[row].Selected) {
					rulesGrid.Rows.Insert(row, 1);
					break;
				}
			}
			rulesGrid.ResumeLayout();
		}
	}
	
	private void MoveRowsUp() {
		int rowCount = rulesGrid.Rows.Count;
		
		// The last grid row is the placeholder for a new rule, which is why rule counts elsewhere
		// use Rows.Count - 1; a selection on it or on row 0 blocks the move.
		if ((rulesGrid.SelectedRows.Count > 0) && !rulesGrid.Rows[0].Selected && !rulesGrid.Rows[rowCount - 1].Selected) {
			rulesGrid.SuspendLayout();
			// Scanning top down lets a block move one step: with rows 2 and 3 selected, row 2 goes
			// to 1, then row 3 goes to 2, and the old row 1 ends below them at 3.
			for (int row = 0; row < rowCount; row++) {
				if (rulesGrid.Rows[row].Selected) {
					DataGridViewRow gridRow = rulesGrid.Rows[row - 1];
					// The selected row stays and the row above it moves below it: under Mono,
					// removing the row that holds the current cell clears the selection and
					// selects the next row. Example: row 3 is selected, a copy of row 2 goes to 4
					// and row 2 is removed, so the selected row ends up at 2.
					rulesGrid.Rows.Insert(row + 1, new object[]{ gridRow.Cells[0].Value, gridRow.Cells[1].Value });
					rulesGrid.Rows.RemoveAt(row - 1);
				}
			}
			rulesGrid.ResumeLayout();
		}
	}
	
	private void MoveRowsDown() {
		int rowCount = rulesGrid.Rows.Count;
		
		// The placeholder row and the row just above it must both be unselected, since a row can
		// move down only onto a real rule.
		if ((rulesGrid.SelectedRows.Count > 0) && !rulesGrid.Rows[rowCount - 1].Selected && !rulesGrid.Rows[rowCount - 2].Selected) {
			rulesGrid.SuspendLayout();
			// Scanning bottom up mirrors MoveRowsUp: with rows 2 and 3 selected, row 3 moves to 4
			// first, then row 2 to 3, and the old row 4 ends above them at 2.
			for (int row = rowCount - 1; row >= 0; row--) {
				if (rulesGrid.Rows[row].Selected) {
					DataGridViewRow gridRow = rulesGrid.Rows[row + 1];
					// As in MoveRowsUp the selected row stays: a copy of the row below it is
					// inserted above it and the original below is removed. Example: row 2 is
					// selected, a copy of row 3 goes to 2, the selected row shifts to 3 and row 4
					// is removed.
					rulesGrid.Rows.Insert(row, new object[]{ gridRow.Cells[0].Value, gridRow.Cells[1].Value });
					rulesGrid.Rows.RemoveAt(row + 2);
				}
			}
			rulesGrid.ResumeLayout();
		}
	}
	
	private void DeleteRows() {
		rulesGrid.SuspendLayout();
		foreach (DataGridViewRow gridRow in rulesGrid.SelectedRows) {
			// The placeholder row cannot be removed and is skipped; each removal raises
			// RowsRemoved and so marks the profile modified.
			if (!gridRow.IsNewRow) {
				rulesGrid.Rows.Remove(gridRow);
			}
		}
		rulesGrid.ResumeLayout();
	}
	
	/// <summary>
	/// Cells of fresh or cleared rows can hold null, so rule text is stored as an empty string
	/// instead.
	/// </summary>
	private string EmptyIfNull(string value) {
		string result;
		
		if (string.IsNullOrEmpty(value)) {
			result = string.Empty;
		} else {
			result = value;
		}
		
		return result;
	}
	
	/// <summary>
	/// When an entry still has the name a new profile gets, that entry is opened for renaming
	/// instead of adding a second entry with the same name.
	/// </summary>
	private bool EditExistingNewProfile() {
		bool result = false;
		
		for (int itemCount = profilesListView.Items.Count, index = 0; index < itemCount; index++) {
			if (profilesListView.Items[index].Text.Equals(StringLoader.GetString(-1458912263), Settings.Comparison)) {
				profilesListView.Items[index].BeginEdit();
				result = true;
				break;
			}
		}
		
		return result;
	}
	
	private bool NameExists(string name, int excludedIndex) {
		bool result = false;
		
		for (int itemCount = profilesListView.Items.Count, index = 0; index < itemCount; index++) {
			// The edited item itself is skipped, so keeping an unchanged name is not reported as a
			// duplicate.
			if (index != excludedIndex && profilesListView.Items[index].Text.Equals(name, Settings.Comparison)) {
				result = true;
				break;
			}
		}
		
		return result;
	}
	
	private void ProfilesListView_SelectedIndexChanged(object sender, EventArgs e) {
		int newIndex;
		
		if (currentIndex > -1) {
			Program.Profiles[currentIndex].SetEncoding(encodingComboBox.GetSelectedEncoding());
			Program.Profiles[currentIndex].Extensions.Clear();
			int ruleCount;
			foreach (string mask in masksTextBox.Text.Replace((StringLoader.GetString(-1458912314)), (string.Empty)).Split(new string[]{ (StringLoader.GetString(-1458912306)) }, System.StringSplitOptions.RemoveEmptyEntries)) {
				Program.Profiles[currentIndex].Extensions.Add((StringLoader.GetString(-1458912306)) + mask);
			}
			
			Program.Profiles[currentIndex].SetSkipReadOnly(optionOneCheckBox.Checked);
			Program.Profiles[currentIndex].SetSkipHidden(optionTwoCheckBox.Checked);
			Program.Profiles[currentIndex].SetLimitSize(optionThreeCheckBox.Checked);
			Program.Profiles[currentIndex].SetWholeWord(extraCheckBox.Checked);
			Program.Profiles[currentIndex].SetSeparators(extraTextBox.Text.Replace((StringLoader.GetString(-1458912314)), (string.Empty)));
			// Rules are rebuilt from scratch in grid order, so moves and sorting in the grid
			// become the stored rule order.
			Program.Profiles[currentIndex].Rules.Clear();
			// The placeholder row is left out: a grid with 4 rows gives 3 rules.
			ruleCount = rulesGrid.Rows.Count - 1;
			for (int row = 0; row < ruleCount; row++) {
				ReplacementRule rule = new ReplacementRule();
				rule.SetFind(EmptyIfNull((string)rulesGrid.Rows[row].Cells[0].Value));
				rule.SetReplacement(EmptyIfNull((string)rulesGrid.Rows[row].Cells[1].Value));
				Program.Profiles[currentIndex].Rules.Add(rule);
			}
		}
		
		newIndex = -1;
		
		if (profilesListView.SelectedIndices.Count > 0) {
			optionsPanel.Enabled = mainSplitContainer.Panel2.Enabled = true;
			newIndex = profilesListView.SelectedIndices[0];
			encodingComboBox.SetSelectedEncoding(Program.Profiles[newIndex].GetEncoding());
			masksTextBox.Text = (string.Empty);
			
			// Each stored mask already starts with its separator, so appending them one after
			// another rebuilds the text without adding anything.
			foreach (string mask in Program.Profiles[newIndex].Extensions) {
				masksTextBox.AppendText(mask);
			}
			
			optionOneCheckBox.Checked = Program.Profiles[newIndex].GetSkipReadOnly();
			optionTwoCheckBox.Checked = Program.Profiles[newIndex].GetSkipHidden();
			optionThreeCheckBox.Checked = Program.Profiles[newIndex].GetLimitSize();
			extraCheckBox.Checked = Program.Profiles[newIndex].GetWholeWord();
			extraTextBox.Text = (Program.Profiles[newIndex].GetSeparators());
			rulesGrid.SuspendLayout();
			rulesGrid.Rows.Clear();
			
			foreach (ReplacementRule rule in Program.Profiles[newIndex].Rules) {
				rulesGrid.Rows.Add((object[])(new string[]{ rule.GetFind(), rule.GetReplacement() }));
			}
			
			// Under Mono the first added row starts an edit before its values are set, and that
			// empty edit would later be written over the first rule; it is dropped here.
			rulesGrid.CancelEdit();
			rulesGrid.ClearSelection();
			rulesGrid.ResumeLayout();
		} else {
			// When switching items, the list can briefly report an empty selection. The timer
			// defers the reset, and its Tick handler clears only if nothing is selected by then,
			// so the editor is not blanked and disabled while switching.
			clearTimer.Enabled = true;
		}
		
		// Updated only after the old profile is written back and the new one is loaded.
		currentIndex = newIndex;
	}
	
	private void ProfilesListView_BeforeLabelEdit(object sender, LabelEditEventArgs e) {
		oldProfileName = (profilesListView.Items[e.Item].Text);
	}
	
	private void ProfilesListView_AfterLabelEdit(object sender, LabelEditEventArgs e) {
		// Label is null when the edit ends with no new text, and then nothing changes.
		if (e.Label != null) {
			if (NameExists(e.Label, e.Item) || !PathHelper.IsValidFileName(e.Label)) {
				e.CancelEdit = true;
				// A duplicate or invalid name is rejected and the edit reopens at once, so the
				// user has to enter a different name.
				profilesListView.Items[e.Item].BeginEdit();
			} else {
				try {
					string oldPath = Settings.ProfilesFolder + oldProfileName + (StringLoader.GetString(-1458912298));
					if (System.IO.File.Exists(oldPath)) {
						// The file is moved before the name is set; if the move throws, SetName is
						// skipped and the cancelled edit keeps the old text.
						System.IO.File.Move(oldPath, (Settings.ProfilesFolder + e.Label) + (StringLoader.GetString(-1458912298)));
					}
					Program.Profiles[e.Item].SetName(e.Label);
				} catch (Exception ex) {
					System.Windows.Forms.MessageBox.Show(ex.Message, (StringLoader.GetString(-1458911277)), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					e.CancelEdit = true;
				}
			}
		}
	}
	
	private void ProfilesListView_SizeChanged(object sender, EventArgs e) {
		int width = profilesListView.Width;
		// Ends with the column 25 pixels narrower than the list, e.g. 225 for a 250-pixel list.
		profileColumn.Width = width - 20;
		profileColumn.Width = width - 25;
	}
	
	private void ClearTimer_Tick(object sender, EventArgs e) {
		// Runs once per start because it disables itself first.
		clearTimer.Enabled = false;
		
		if (profilesListView.SelectedIndices.Count == 0) {
			optionsPanel.Enabled = mainSplitContainer.Panel2.Enabled = false;
			encodingComboBox.SetSelectedEncoding(System.Text.Encoding.Default);
			extraTextBox.Text = masksTextBox.Text = (string.Empty);
			extraCheckBox.Checked = optionTwoCheckBox.Checked = optionThreeCheckBox.Checked = optionOneCheckBox.Checked = false;
			rulesGrid.Rows.Clear();
		}
	}
	
	private void ProfilesMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
		// Rename and delete need a selected profile; New is always available.
		deleteProfileMenuItem.Enabled = renameProfileMenuItem.Enabled = (profilesListView.SelectedIndices.Count > 0);
	}
	
	private void NewProfileMenuItem_Click(object sender, EventArgs e) {
		if (!EditExistingNewProfile()) {
			// The new profile gets three default masks and is flagged modified. It is appended to
			// both Program.Profiles and the list at the same index, then opened for renaming; as
			// no file has that name yet, AfterLabelEdit only sets the name.
			Item profile;
			(profile = new Item((StringLoader.GetString(-1458912263)))).Extensions = new System.Collections.Generic.List<string>((new string[]{ (StringLoader.GetString(-1458912349)), (StringLoader.GetString(-1458912340)), (StringLoader.GetString(-1458912327)) }));
			profile.SetModified(true);
			Program.Profiles.Add(profile);
			profilesListView.Items.Add(StringLoader.GetString(-1458912263));
			profilesListView.Items[profilesListView.Items.Count - 1].BeginEdit();
		}
	}
	
	private void RenameProfileMenuItem_Click(object sender, EventArgs e) {
		profilesListView.SelectedItems[0].BeginEdit();
	}
	
	private void DeleteProfileMenuItem_Click(object sender, EventArgs e) {
		try {
			Item profile = Program.Profiles[profilesListView.SelectedIndices[0]];
			// The confirmation shows the rule count and the name; with any other answer nothing is
			// deleted.
			if ((System.Windows.Forms.MessageBox.Show(StringLoader.GetString(-1458912382) + profile.Rules.Count + StringLoader.GetString(-1458912355) + System.Environment.NewLine + StringLoader.GetString(-1458912403) + profile.GetName() + StringLoader.GetString(-1458912385), (StringLoader.GetString(-1458912435)), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question)) == System.Windows.Forms.DialogResult.Yes) {
				if (System.IO.File.Exists((Settings.ProfilesFolder + profile.GetName()) + (StringLoader.GetString(-1458912298)))) {
					FileHelper.DeleteFile((Settings.ProfilesFolder + profile.GetName()) + (StringLoader.GetString(-1458912298)));
				}
				// Removing from both the list and Program.Profiles keeps their indices matched. An
				// exception, including one from deleting the file, skips the rest and is shown in
				// the message box.
				profilesListView.Items.RemoveAt(profilesListView.SelectedIndices[0]);
				Program.Profiles.Remove(profile);
			}
		} catch (Exception ex) {
			System.Windows.Forms.MessageBox.Show(ex.Message, (StringLoader.GetString(-1458911277)), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
		}
	}
	
	private void RulesMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
		bool hasSelection = (rulesGrid.SelectedRows.Count > 0);
		int rowCount = rulesGrid.Rows.Count;
		insertRowMenuItem.Enabled = deleteRowsMenuItem.Enabled = hasSelection;
		// Mono opens a submenu only when it already has entries, so it is filled here.
		ProfilesDropDown_Opening(sender, e);
		
		if (hasSelection) {
			// Uses the same conditions as the guards in MoveRowsUp and MoveRowsDown, so a menu
			// entry is enabled only when its action would run.
			moveUpMenuItem.Enabled = !rulesGrid.Rows[0].Selected && !rulesGrid.Rows[rowCount - 1].Selected;
			moveDownMenuItem.Enabled = !rulesGrid.Rows[rowCount - 1].Selected && !rulesGrid.Rows[rowCount - 2].Selected;
		} else {
			moveUpMenuItem.Enabled = moveDownMenuItem.Enabled = false;
		}
	}
	
	private void ProfilesDropDown_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
		profilesDropDown.SuspendLayout();
		profilesDropDown.Items.Clear();
		
		if (profilesListView.SelectedIndices.Count > 0) {
			foreach (Item profile in Program.Profiles) {
				// Every profile except the selected one, compared by name; the submenu is empty
				// when nothing is selected.
				if (profile.GetName() != profilesListView.SelectedItems[0].Text) {
					profilesDropDown.Items.Add(profile.GetName());
				}
			}
		}
		
		profilesDropDown.ResumeLayout();
	}
	
	private void ProfilesDropDown_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
		if (currentIndex > -1) {
			// The target is found by name through Program.Config and marked modified, since its
			// rules change here.
			Item target = Program.Config.FindProfile(e.ClickedItem.Text);
			target.SetModified(true);
			rulesGrid.SuspendLayout();
			
			// Each real selected row is copied to the end of the target's rules and removed here.
			// Removal marks the open profile modified, and its own rules are rewritten when it is
			// deselected.
			foreach (DataGridViewRow gridRow in rulesGrid.SelectedRows) {
				if (gridRow.IsNewRow) {
					continue;
				}
				ReplacementRule rule = new ReplacementRule();
				rule.SetFind(EmptyIfNull((string)gridRow.Cells[0].Value));
				rule.SetReplacement(EmptyIfNull((string)gridRow.Cells[1].Value));
				target.Rules.Add(rule);
				rulesGrid.Rows.Remove(gridRow);
			}
			rulesGrid.ResumeLayout();
		}
	}
	
	private void InsertRowMenuItem_Click(object sender, EventArgs e) {
		InsertRow();
	}
	
	private void MoveUpMenuItem_Click(object sender, EventArgs e) {
		MoveRowsUp();
	}
	
	private void MoveDownMenuItem_Click(object sender, EventArgs e) {
		MoveRowsDown();
	}
	
	private void DeleteRowsMenuItem_Click(object sender, EventArgs e) {
		DeleteRows();
	}
	
	private void SearchMenuItem_Click(object sender, EventArgs e) {
		ShowSearch();
	}
	
	private void SortableMenuItem_Click(object sender, EventArgs e) {
		Program.Config.SetSortable(!Program.Config.GetSortable());
		// The check mark is read back from Program.Config after the toggle, so menu and setting
		// stay the same.
		sortableMenuItem.Checked = Program.Config.GetSortable();
		UpdateSortMode();
	}
	
	private void FontMenuItem_Click(object sender, EventArgs e) {
		fontDialog.Font = profilesListView.Font;
		System.Drawing.Font font;
		
		if ((fontDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)) {
			// Only OK stores the font in Program.Config; a font shown through Apply and then
			// cancelled stays on screen but is not stored.
			Program.Config.SetEditorFont(font = fontDialog.Font);
			rulesGrid.DefaultCellStyle.Font = profilesListView.Font = font;
		}
	}
	
	private void FontDialog_Apply(object sender, EventArgs e) {
		rulesGrid.DefaultCellStyle.Font = (profilesListView.Font = fontDialog.Font);
	}
	
	/// <summary>
	/// Loading a newly selected profile into the controls runs before currentIndex points at it,
	/// so the changes it raises mark nothing.
	/// </summary>
	private void MarkModified() {
		if (currentIndex > -1 && profilesListView.SelectedIndices.Count > 0) {
			Program.Profiles[profilesListView.SelectedIndices[0]].SetModified(true);
		}
	}
	
	private void EncodingComboBox_SelectionChangeCommitted(object sender, EventArgs e) {
		MarkModified();
	}
	
	private void MasksTextBox_TextChanged(object sender, EventArgs e) {
		// Only typing by the user counts; text set by loading or clearing the controls does not
		// mark the profile.
		if (masksTextBox.Focused) {
			MarkModified();
		}
	}
	
	/// <summary>
	/// Click fires for user clicks, not when Checked is set in code, so loading a profile does not
	/// mark it.
	/// </summary>
	private void OptionOneCheckBox_Click(object sender, EventArgs e) {
		MarkModified();
	}
	
	private void OptionTwoCheckBox_Click(object sender, EventArgs e) {
		MarkModified();
	}
	
	private void OptionThreeCheckBox_Click(object sender, EventArgs e) {
		MarkModified();
	}
	
	private void ExtraCheckBox_Click(object sender, EventArgs e) {
		MarkModified();
	}
	
	private void ExtraTextBox_TextChanged(object sender, EventArgs e) {
		MarkModified();
	}
	
	private void RulesGrid_CellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e) {
		MarkModified();
	}
	
	private void RulesGrid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e) {
		MarkModified();
	}
	
	private void RulesGrid_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e) {
		MarkModified();
	}
	
	protected override void Dispose(bool disposing) {
		if (disposing && (components != null)) {
			components.Dispose();
		}
		
		base.Dispose(disposing);
	}
	
	/// <summary>
	/// Both option panels start disabled until a profile is selected. Panel1 of the main split is
	/// fixed, so resizing the window grows only the rules grid. FullRowSelect makes SelectedRows
	/// match what the user has selected.
	/// </summary>
	private void InitializeComponent() {
		components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfileEditorForm));
		optionsPanel = new FlowLayoutPanel();
		encodingLabel = new Label();
		encodingComboBox = new EncodingComboBox();
		masksLabel = new Label();
		masksTextBox = new TextBox();
		optionOneCheckBox = new CheckBox();
		optionTwoCheckBox = new CheckBox();
		optionThreeCheckBox = new CheckBox();
		extraCheckBox = new System.Windows.Forms.CheckBox();
		extraTextBox = new System.Windows.Forms.TextBox();
		listSplitContainer = new SplitContainer();
		profilesListView = new DoubleBufferedListView();
		profileColumn = new System.Windows.Forms.ColumnHeader();
		profilesMenu = new System.Windows.Forms.ContextMenuStrip(components);
		newProfileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		renameProfileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		profilesSeparator = new System.Windows.Forms.ToolStripSeparator();
		deleteProfileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		mainSplitContainer = new System.Windows.Forms.SplitContainer();
		rulesGrid = new System.Windows.Forms.DataGridView();
		findColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
		replaceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
		rulesMenu = new System.Windows.Forms.ContextMenuStrip(components);
		insertRowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		rulesSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		moveUpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		moveDownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		rulesSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		searchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		moveToProfileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		profilesDropDown = new System.Windows.Forms.ContextMenuStrip(components);
		rulesSeparator3 = new System.Windows.Forms.ToolStripSeparator();
		deleteRowsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		rulesSeparator4 = new System.Windows.Forms.ToolStripSeparator();
		viewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		sortableMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		viewSeparator = new System.Windows.Forms.ToolStripSeparator();
		fontMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolTip = new System.Windows.Forms.ToolTip(components);
		clearTimer = new System.Windows.Forms.Timer(components);
		fontDialog = new System.Windows.Forms.FontDialog();
		optionsPanel.SuspendLayout();
		listSplitContainer.Panel1.SuspendLayout();
		listSplitContainer.Panel2.SuspendLayout();
		listSplitContainer.SuspendLayout();
		profilesMenu.SuspendLayout();
		mainSplitContainer.Panel1.SuspendLayout();
		mainSplitContainer.Panel2.SuspendLayout();
		mainSplitContainer.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.rulesGrid)).BeginInit();
		rulesMenu.SuspendLayout();
		this.SuspendLayout();
		optionsPanel.AutoScroll = true;
		optionsPanel.BackColor = Color.LightBlue;
		optionsPanel.Controls.Add(encodingLabel);
		optionsPanel.Controls.Add(encodingComboBox);
		optionsPanel.Controls.Add(masksLabel);
		optionsPanel.Controls.Add(masksTextBox);
		optionsPanel.Controls.Add(optionOneCheckBox);
		optionsPanel.Controls.Add(optionTwoCheckBox);
		optionsPanel.Controls.Add(optionThreeCheckBox);
		optionsPanel.Controls.Add(extraCheckBox);
		optionsPanel.Controls.Add(extraTextBox);
		optionsPanel.Dock = DockStyle.Fill;
		optionsPanel.Enabled = false;
		optionsPanel.Location = new System.Drawing.Point(0, 0);
		optionsPanel.Name = StringLoader.GetString(-1458912471);
		optionsPanel.Padding = new Padding(5);
		optionsPanel.Size = new Size(332, 90);
		optionsPanel.TabIndex = 0;
		encodingLabel.AutoSize = true;
		encodingLabel.ForeColor = Color.Black;
		encodingLabel.Location = new System.Drawing.Point(5, 10);
		encodingLabel.Margin = new Padding(0, 5, 0, 0);
		encodingLabel.Name = StringLoader.GetString(-1458912455);
		encodingLabel.Size = new Size(55, 13);
		encodingLabel.TabIndex = 5;
		encodingLabel.Text = StringLoader.GetString(-1458912508);
		encodingComboBox.BackColor = Color.White;
		encodingComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		encodingComboBox.DropDownWidth = 270;
		optionsPanel.SetFlowBreak(encodingComboBox, true);
		encodingComboBox.ForeColor = Color.Black;
		encodingComboBox.FormattingEnabled = true;
		encodingComboBox.Location = new System.Drawing.Point(60, 7);
		encodingComboBox.Margin = new Padding(0, 2, 0, 5);
		encodingComboBox.Name = StringLoader.GetString(-1458912492);
		encodingComboBox.SetSelectedEncoding(((System.Text.Encoding)(resources.GetObject(StringLoader.GetString(-1458913051)))));
		encodingComboBox.Size = new Size(250, 21);
		encodingComboBox.Sorted = true;
		encodingComboBox.TabIndex = 0;
		toolTip.SetToolTip(encodingComboBox, StringLoader.GetString(-1458913083));
		encodingComboBox.SelectionChangeCommitted += new System.EventHandler(EncodingComboBox_SelectionChangeCommitted);
		masksLabel.AutoSize = true;
		masksLabel.ForeColor = Color.Black;
		masksLabel.Location = new System.Drawing.Point(5, 38);
		masksLabel.Margin = new Padding(0, 5, 0, 0);
		masksLabel.Name = StringLoader.GetString(-1458913058);
		masksLabel.Size = new Size(54, 13);
		masksLabel.TabIndex = 6;
		masksLabel.Text = StringLoader.GetString(-1458913105);
		masksTextBox.BackColor = Color.White;
		masksTextBox.BorderStyle = BorderStyle.FixedSingle;
		masksTextBox.Font = new System.Drawing.Font((StringLoader.GetString(-1458913151)), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
		masksTextBox.ForeColor = Color.Black;
		masksTextBox.Location = new System.Drawing.Point(60, 36);
		masksTextBox.Margin = new Padding(1, 3, 0, 5);
		masksTextBox.Name = StringLoader.GetString(-1458913138);
		masksTextBox.Size = new Size(200, 20);
		masksTextBox.TabIndex = 4;
		toolTip.SetToolTip(masksTextBox, StringLoader.GetString(-1458913122));
		masksTextBox.TextChanged += new System.EventHandler(MasksTextBox_TextChanged);
		optionOneCheckBox.AutoSize = true;
		optionOneCheckBox.ForeColor = Color.Black;
		optionOneCheckBox.Location = new System.Drawing.Point(263, 39);
		optionOneCheckBox.Margin = new Padding(3, 6, 0, 0);
		optionOneCheckBox.Name = StringLoader.GetString(-1458913205);
		optionOneCheckBox.Size = new Size(15, 14);
		optionOneCheckBox.TabIndex = 3;
		toolTip.SetToolTip(optionOneCheckBox, StringLoader.GetString(-1458913185));
		optionOneCheckBox.UseVisualStyleBackColor = true;
		optionOneCheckBox.Click += new System.EventHandler(OptionOneCheckBox_Click);
		optionTwoCheckBox.AutoSize = true;
		optionTwoCheckBox.ForeColor = Color.Black;
		optionTwoCheckBox.Location = new System.Drawing.Point(278, 39);
		optionTwoCheckBox.Margin = new Padding(0, 6, 0, 0);
		optionTwoCheckBox.Name = StringLoader.GetString(-1458913273);
		optionTwoCheckBox.Size = new Size(15, 14);
		optionTwoCheckBox.TabIndex = 2;
		toolTip.SetToolTip(optionTwoCheckBox, StringLoader.GetString(-1458913253));
		optionTwoCheckBox.UseVisualStyleBackColor = true;
		optionTwoCheckBox.Click += new System.EventHandler(OptionTwoCheckBox_Click);
		optionThreeCheckBox.AutoSize = true;
		optionsPanel.SetFlowBreak(optionThreeCheckBox, true);
		optionThreeCheckBox.ForeColor = Color.Black;
		optionThreeCheckBox.Location = new System.Drawing.Point(293, 39);
		optionThreeCheckBox.Margin = new Padding(0, 6, 0, 0);
		optionThreeCheckBox.Name = StringLoader.GetString(-1458912775);
		optionThreeCheckBox.Size = new Size(15, 14);
		optionThreeCheckBox.TabIndex = 1;
		toolTip.SetToolTip(optionThreeCheckBox, StringLoader.GetString(-1458912821));
		optionThreeCheckBox.UseVisualStyleBackColor = true;
		optionThreeCheckBox.Click += new System.EventHandler(OptionThreeCheckBox_Click);
		extraCheckBox.AutoSize = true;
		extraCheckBox.CheckAlign = ContentAlignment.MiddleRight;
		extraCheckBox.ForeColor = Color.Black;
		extraCheckBox.Location = new System.Drawing.Point(5, 65);
		extraCheckBox.Margin = new Padding(0, 4, 2, 0);
		extraCheckBox.Name = StringLoader.GetString(-1458912860);
		extraCheckBox.Size = new Size(113, 17);
		extraCheckBox.TabIndex = 9;
		extraCheckBox.Text = StringLoader.GetString(-1458912841);
		toolTip.SetToolTip(extraCheckBox, StringLoader.GetString(-1458912881));
		extraCheckBox.UseVisualStyleBackColor = true;
		extraCheckBox.Click += new System.EventHandler(ExtraCheckBox_Click);
		extraTextBox.BackColor = Color.White;
		extraTextBox.BorderStyle = BorderStyle.FixedSingle;
		extraTextBox.Font = new System.Drawing.Font((StringLoader.GetString(-1458913151)), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
		extraTextBox.ForeColor = Color.Black;
		extraTextBox.Location = new System.Drawing.Point(120, 63);
		extraTextBox.Margin = new Padding(0, 2, 0, 0);
		extraTextBox.Name = StringLoader.GetString(-1458912916);
		extraTextBox.Size = new Size(140, 20);
		extraTextBox.TabIndex = 10;
		toolTip.SetToolTip(extraTextBox, StringLoader.GetString(-1458912900));
		extraTextBox.TextChanged += new System.EventHandler(ExtraTextBox_TextChanged);
		listSplitContainer.Dock = DockStyle.Fill;
		listSplitContainer.Location = new System.Drawing.Point(0, 0);
		listSplitContainer.Name = StringLoader.GetString(-1458913018);
		listSplitContainer.Panel1.BackColor = Color.White;
		listSplitContainer.Panel1.Controls.Add(profilesListView);
		listSplitContainer.Panel1.Padding = new Padding(0, 2, 0, 2);
		listSplitContainer.Panel1MinSize = 150;
		listSplitContainer.Panel2.Controls.Add(optionsPanel);
		listSplitContainer.Panel2MinSize = 100;
		listSplitContainer.Size = new Size(584, 90);
		listSplitContainer.SplitterDistance = 250;
		listSplitContainer.SplitterWidth = 2;
		listSplitContainer.TabIndex = 1;
		profilesListView.BackColor = Color.White;
		profilesListView.BorderStyle = BorderStyle.None;
		profilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]{profileColumn});
		profilesListView.ContextMenuStrip = profilesMenu;
		profilesListView.Dock = DockStyle.Fill;
		profilesListView.ForeColor = Color.Black;
		profilesListView.FullRowSelect = true;
		profilesListView.HeaderStyle = ColumnHeaderStyle.None;
		profilesListView.HideSelection = false;
		profilesListView.LabelEdit = true;
		profilesListView.LabelWrap = false;
		profilesListView.Location = new System.Drawing.Point(0, 2);
		profilesListView.MultiSelect = false;
		profilesListView.Name = StringLoader.GetString(-1458913002);
		profilesListView.ShowGroups = false;
		profilesListView.Size = new Size(250, 86);
		profilesListView.TabIndex = 0;
		profilesListView.UseCompatibleStateImageBehavior = false;
		profilesListView.View = View.Details;
		profilesListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(ProfilesListView_AfterLabelEdit);
		profilesListView.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(ProfilesListView_BeforeLabelEdit);
		profilesListView.SelectedIndexChanged += new System.EventHandler(ProfilesListView_SelectedIndexChanged);
		profilesListView.SizeChanged += new System.EventHandler(ProfilesListView_SizeChanged);
		profileColumn.Text = StringLoader.GetString(-1458909468);
		profileColumn.Width = 220;
		profilesMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[]{newProfileMenuItem, renameProfileMenuItem, profilesSeparator, deleteProfileMenuItem});
		profilesMenu.Name = StringLoader.GetString(-1458909456);
		profilesMenu.Size = new Size(118, 76);
		profilesMenu.Opening += new System.ComponentModel.CancelEventHandler(ProfilesMenu_Opening);
		newProfileMenuItem.Image = Resources2.GetPaste();
		newProfileMenuItem.Name = StringLoader.GetString(-1458909503);
		newProfileMenuItem.Size = new Size(117, 22);
		newProfileMenuItem.Text = StringLoader.GetString(-1458909488);
		newProfileMenuItem.ToolTipText = StringLoader.GetString(-1458909478);
		newProfileMenuItem.Click += new System.EventHandler(NewProfileMenuItem_Click);
		renameProfileMenuItem.Name = StringLoader.GetString(-1458909518);
		renameProfileMenuItem.Size = new Size(117, 22);
		renameProfileMenuItem.Text = StringLoader.GetString(-1458909562);
		renameProfileMenuItem.ToolTipText = StringLoader.GetString(-1458909547);
		renameProfileMenuItem.Click += new System.EventHandler(RenameProfileMenuItem_Click);
		profilesSeparator.Name = StringLoader.GetString(-1458909586);
		profilesSeparator.Size = new Size(114, 6);
		deleteProfileMenuItem.Image = Resources2.GetRun();
		deleteProfileMenuItem.Name = StringLoader.GetString(-1458909573);
		deleteProfileMenuItem.Size = new Size(117, 22);
		deleteProfileMenuItem.Text = StringLoader.GetString(-1458909620);
		deleteProfileMenuItem.ToolTipText = StringLoader.GetString(-1458909608);
		deleteProfileMenuItem.Click += new System.EventHandler(DeleteProfileMenuItem_Click);
		mainSplitContainer.Dock = DockStyle.Fill;
		mainSplitContainer.FixedPanel = FixedPanel.Panel1;
		mainSplitContainer.Location = new System.Drawing.Point(0, 1);
		mainSplitContainer.Name = StringLoader.GetString(-1458909205);
		mainSplitContainer.Orientation = Orientation.Horizontal;
		mainSplitContainer.Panel1.Controls.Add(listSplitContainer);
		mainSplitContainer.Panel1MinSize = 50;
		mainSplitContainer.Panel2.Controls.Add(rulesGrid);
		mainSplitContainer.Panel2.Enabled = false;
		mainSplitContainer.Size = new Size(584, 410);
		mainSplitContainer.SplitterDistance = 90;
		mainSplitContainer.SplitterWidth = 2;
		mainSplitContainer.TabIndex = 2;
		rulesGrid.AllowUserToResizeRows = false;
		rulesGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
		rulesGrid.BackgroundColor = Color.LightBlue;
		rulesGrid.BorderStyle = BorderStyle.None;
		rulesGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
		rulesGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		rulesGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[]{findColumn, replaceColumn});
		rulesGrid.ContextMenuStrip = rulesMenu;
		rulesGrid.Dock = DockStyle.Fill;
		rulesGrid.EditMode = DataGridViewEditMode.EditOnEnter;
		rulesGrid.GridColor = Color.Gainsboro;
		rulesGrid.Location = new System.Drawing.Point(0, 0);
		rulesGrid.Name = StringLoader.GetString(-1458909189);
		rulesGrid.RowHeadersVisible = false;
		rulesGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		rulesGrid.Size = new Size(584, 318);
		rulesGrid.TabIndex = 0;
		rulesGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(RulesGrid_CellValueChanged);
		rulesGrid.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(RulesGrid_RowsAdded);
		rulesGrid.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(RulesGrid_RowsRemoved);
		findColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		findColumn.HeaderText = StringLoader.GetString(-1458912693);
		findColumn.Name = StringLoader.GetString(-1458912679);
		findColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
		findColumn.ToolTipText = StringLoader.GetString(-1458909240);
		replaceColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		replaceColumn.HeaderText = StringLoader.GetString(-1458912728);
		replaceColumn.Name = StringLoader.GetString(-1458912715);
		replaceColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
		rulesMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[]{insertRowMenuItem, rulesSeparator1, moveUpMenuItem, moveDownMenuItem, rulesSeparator2, searchMenuItem, moveToProfileMenuItem, rulesSeparator3, deleteRowsMenuItem, rulesSeparator4, viewMenuItem});
		rulesMenu.Name = StringLoader.GetString(-1458909456);
		rulesMenu.Size = new Size(180, 182);
		rulesMenu.Opening += new System.ComponentModel.CancelEventHandler(RulesMenu_Opening);
		insertRowMenuItem.Image = Resources2.GetPaste();
		insertRowMenuItem.Name = StringLoader.GetString(-1458909261);
		insertRowMenuItem.ShortcutKeys = (((Keys)((Keys.I | Keys.Control))));
		insertRowMenuItem.Size = new Size(179, 22);
		insertRowMenuItem.Text = StringLoader.GetString(-1458909308);
		insertRowMenuItem.Click += new System.EventHandler(InsertRowMenuItem_Click);
		rulesSeparator1.Name = StringLoader.GetString(-1458909289);
		rulesSeparator1.Size = new Size(176, 6);
		moveUpMenuItem.Image = Resources2.GetFENVEZO();
		moveUpMenuItem.Name = StringLoader.GetString(-1458909344);
		moveUpMenuItem.ShortcutKeys = (((Keys)((Keys.U | Keys.Control))));
		moveUpMenuItem.Size = new Size(179, 22);
		moveUpMenuItem.Text = StringLoader.GetString(-1458909324);
		moveUpMenuItem.Click += new System.EventHandler(MoveUpMenuItem_Click);
		moveDownMenuItem.Image = Resources2.GetArrowKeysEnabled();
		moveDownMenuItem.Name = StringLoader.GetString(-1458909374);
		moveDownMenuItem.ShortcutKeys = (((Keys)((Keys.D | Keys.Control))));
		moveDownMenuItem.Size = new Size(179, 22);
		moveDownMenuItem.Text = StringLoader.GetString(-1458909352);
		moveDownMenuItem.Click += new System.EventHandler(MoveDownMenuItem_Click);
		rulesSeparator2.Name = StringLoader.GetString(-1458909400);
		rulesSeparator2.Size = new Size(176, 6);
		searchMenuItem.Name = StringLoader.GetString(-1458909387);
		searchMenuItem.ShortcutKeys = (((Keys)((Keys.F | Keys.Control))));
		searchMenuItem.Size = new Size(179, 22);
		searchMenuItem.Text = StringLoader.GetString(-1458912276);
		searchMenuItem.Click += new System.EventHandler(SearchMenuItem_Click);
		moveToProfileMenuItem.DropDown = profilesDropDown;
		moveToProfileMenuItem.Name = StringLoader.GetString(-1458909433);
		moveToProfileMenuItem.Size = new Size(179, 22);
		moveToProfileMenuItem.Text = StringLoader.GetString(-1458909413);
		moveToProfileMenuItem.ToolTipText = StringLoader.GetString(-1458909973);
		profilesDropDown.Name = StringLoader.GetString(-1458909456);
		profilesDropDown.OwnerItem = moveToProfileMenuItem;
		profilesDropDown.Size = new Size(61, 4);
		profilesDropDown.Opening += new System.ComponentModel.CancelEventHandler(ProfilesDropDown_Opening);
		profilesDropDown.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(ProfilesDropDown_ItemClicked);
		rulesSeparator3.Name = StringLoader.GetString(-1458909998);
		rulesSeparator3.Size = new Size(176, 6);
		deleteRowsMenuItem.Image = Resources2.GetRun();
		deleteRowsMenuItem.Name = StringLoader.GetString(-1458909985);
		deleteRowsMenuItem.Size = new Size(179, 22);
		deleteRowsMenuItem.Text = StringLoader.GetString(-1458910029);
		deleteRowsMenuItem.Click += new System.EventHandler(DeleteRowsMenuItem_Click);
		rulesSeparator4.Name = StringLoader.GetString(-1458910071);
		rulesSeparator4.Size = new Size(176, 6);
		viewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]{sortableMenuItem, viewSeparator, fontMenuItem});
		viewMenuItem.Name = StringLoader.GetString(-1458910062);
		viewMenuItem.Size = new Size(179, 22);
		viewMenuItem.Text = StringLoader.GetString(-1458910099);
		sortableMenuItem.Name = StringLoader.GetString(-1458910086);
		sortableMenuItem.Size = new Size(162, 22);
		sortableMenuItem.Text = StringLoader.GetString(-1458910125);
		sortableMenuItem.ToolTipText = StringLoader.GetString(-1458910170);
		sortableMenuItem.Click += new System.EventHandler(SortableMenuItem_Click);
		viewSeparator.Name = StringLoader.GetString(-1458909727);
		viewSeparator.Size = new Size(159, 6);
		fontMenuItem.Name = StringLoader.GetString(-1458909718);
		fontMenuItem.Size = new Size(162, 22);
		fontMenuItem.Text = StringLoader.GetString(-1458909698);
		fontMenuItem.Click += new System.EventHandler(FontMenuItem_Click);
		clearTimer.Tick += new System.EventHandler(ClearTimer_Tick);
		fontDialog.ShowApply = true;
		fontDialog.ShowEffects = false;
		fontDialog.Apply += new System.EventHandler(FontDialog_Apply);
		AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		AutoScaleMode = AutoScaleMode.Font;
		this.BackColor = Color.SteelBlue;
		ClientSize = new System.Drawing.Size(584, 411);
		this.Controls.Add(mainSplitContainer);
		this.DoubleBuffered = true;
		this.ForeColor = Color.Black;
		KeyPreview = true;
		MinimizeBox = false;
		MinimumSize = new System.Drawing.Size(600, 450);
		this.Name = StringLoader.GetString(-1458909737);
		this.Padding = new Padding(0, 1, 0, 0);
		StartPosition = FormStartPosition.CenterParent;
		this.Text = StringLoader.GetString(-1458909785);
		FormClosing += new System.Windows.Forms.FormClosingEventHandler(ProfileEditorForm_FormClosing);
		this.KeyDown += new System.Windows.Forms.KeyEventHandler(ProfileEditorForm_KeyDown);
		optionsPanel.ResumeLayout(false);
		optionsPanel.PerformLayout();
		listSplitContainer.Panel1.ResumeLayout(false);
		listSplitContainer.Panel2.ResumeLayout(false);
		listSplitContainer.ResumeLayout(false);
		profilesMenu.ResumeLayout(false);
		mainSplitContainer.Panel1.ResumeLayout(false);
		mainSplitContainer.Panel2.ResumeLayout(false);
		mainSplitContainer.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.rulesGrid)).EndInit();
		rulesMenu.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
