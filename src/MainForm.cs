/*
 * Lets the user pick a profile and a list of files and folders, runs FileProcessor over them, and
 * shows the results grouped in a tree. The constructor starts a ProfileLoader, and the combo box
 * stays empty until its Finished handler stores the profiles in Program.Profiles and fills the
 * list. Run splits the targets into files and folders and builds a new FileProcessor with status
 * and finish handlers. It disables Run and Profiles until Processor_Finished turns them back on.
 * The Profiles button opens the editor modally, then starts a ProfileSaver over Program.Profiles.
 * The selected profile name and the window bounds live in Program.Config, which is saved when the
 * form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The main window: picks a profile and the files and folders to run it on, runs FileProcessor
/// and lists what it did.
/// </summary>
public sealed class MainForm : System.Windows.Forms.Form {
	private System.ComponentModel.IContainer components = null;
	private FlowLayoutPanel toolPanel;
	private Label profileLabel;
	private ComboBox profileComboBox;
	private Button profilesButton;
	private Button addFilesButton;
	private Button addFolderButton;
	private Button removeButton;
	private Button runButton;
	private Button stopButton;
	private Button aboutButton;
	private SplitContainer splitContainer;
	private ListBox targetsListBox;
	private SafeTreeView resultsTreeView;
	private Label statusLabel;
	private OpenFileDialog openFileDialog;
	private FolderBrowserDialog folderBrowserDialog;
	/// <summary>
	/// Kept in a field so Loader_Finished can read its Profiles once loading ends.
	/// </summary>
	private ProfileLoader loader;
	private ProfileSaver saver;
	/// <summary>
	/// Replaced on every run and null until the first one; Stop, the finish handler and FormClosing
	/// all act on the latest processor.
	/// </summary>
	private FileProcessor processor;
	
	public MainForm() {
		InitializeComponent();
		Icon = Resources2.GetIcon();
		// StartPosition is Manual (set in InitializeComponent), so the stored bounds are used as
		// given rather than replaced by a default position.
		Bounds = Program.Config.GetWindowBounds();
		loader = new ProfileLoader();
		loader.AddFinishedHandler(new FinishedHandler(Loader_Finished));
		// The finish handler is attached before Start, so it is in place whenever loading ends.
		loader.Start();
	}
	
	private void Loader_Finished(object sender, FinishedEventArgs e) {
		Program.Profiles = loader.Profiles;
		FillProfiles(Program.Config.GetSelectedProfile());
	}
	
	/// <summary>
	/// Lists the profiles by name and selects the given one when it is still there.
	/// </summary>
	private void FillProfiles(string selected) {
		profileComboBox.BeginUpdate();
		profileComboBox.Items.Clear();
		
		foreach (Item profile in Program.Profiles) {
			profileComboBox.Items.Add(profile.GetName());
		}
		
		// IndexOf gives -1 when the name is gone, for example after a rename or delete, which
		// leaves nothing selected; when the name is found, the change handler writes the same name
		// back to Program.Config.
		profileComboBox.SelectedIndex = profileComboBox.Items.IndexOf(selected);
		profileComboBox.EndUpdate();
	}
	
	private void ProfileComboBox_SelectedIndexChanged(object sender, EventArgs e) {
		// Stored by name rather than index, so the selection can be found again after the list is
		// rebuilt.
		Program.Config.SetSelectedProfile(profileComboBox.Text);
	}
	
	private void AddFilesButton_Click(object sender, EventArgs e) {
		if (openFileDialog.ShowDialog(this) == DialogResult.OK) {
			targetsListBox.Items.AddRange(openFileDialog.FileNames);
		}
	}
	
	private void AddFolderButton_Click(object sender, EventArgs e) {
		if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK) {
			targetsListBox.Items.Add(folderBrowserDialog.SelectedPath);
		}
	}
	
	private void RemoveButton_Click(object sender, EventArgs e) {
		// From the last selected entry back, so the indices still to remove do not shift.
		for (int index = targetsListBox.SelectedIndices.Count - 1; index >= 0; index--) {
			targetsListBox.Items.RemoveAt(targetsListBox.SelectedIndices[index]);
		}
	}
	
	private void TargetsListBox_DragEnter(object sender, DragEventArgs e) {
		// Only file drops are accepted; any other data shows the no-drop cursor.
		e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
	}
	
	private void TargetsListBox_DragDrop(object sender, DragEventArgs e) {
		targetsListBox.Items.AddRange((string[])e.Data.GetData(DataFormats.FileDrop));
	}
	
	private void RunButton_Click(object sender, EventArgs e) {
		// The profile is looked up through Program.Config by the stored name, not read from the
		// combo box.
		Item profile = Program.Config.FindSelectedProfile();
		
		if (profile == null || targetsListBox.Items.Count == 0) {
			statusLabel.Text = "Select a profile and add files or folders first.";
			return;
		}
		
		List<string> files = new List<string>();
		List<string> folders = new List<string>();
		
		foreach (string path in targetsListBox.Items) {
			// Each entry is sorted when Run is pressed; anything PathHelper.IsDirectory does not
			// report as a folder goes to the file list.
			if (PathHelper.IsDirectory(path)) {
				folders.Add(path);
			} else {
				files.Add(path);
			}
		}
		
		processor = new FileProcessor(files, folders, profile);
		processor.SetScanEnabled(true);
		processor.AddStatusHandler(new StatusHandler(Processor_Status));
		processor.AddFinishedHandler(new FinishedHandler(Processor_Finished));
		// Old results are cleared so the tree shows only this run.
		resultsTreeView.Nodes.Clear();
		// The editor must not change the profile while the run reads it.
		runButton.Enabled = profilesButton.Enabled = false;
		stopButton.Enabled = true;
		statusLabel.Text = "Running...";
		// Start comes last, so the buttons are already in their running state when status or
		// finish events arrive.
		processor.Start();
	}
	
	private void StopButton_Click(object sender, EventArgs e) {
		// Only sets the done flag; the buttons stay as they are until Processor_Finished runs.
		processor.SetDone(true);
	}
	
	private void Processor_Status(object sender, StatusEventArgs e) {
		statusLabel.Text = e.GetState().GetMessage();
	}
	
	private void Processor_Finished(object sender, FinishedEventArgs e) {
		resultsTreeView.BeginUpdate();
		AddResults("Modified", processor.ModifiedFiles);
		AddResults("Skipped (no change)", processor.SkippedFiles);
		AddResults("Read-only", processor.ReadOnlyFiles);
		AddResults("Hidden", processor.HiddenFiles);
		AddResults("Oversized", processor.OversizedFiles);
		AddResults("Errors", processor.ErrorMessages);
		resultsTreeView.EndUpdate();
		// The Finished flag is the Done state, which Stop sets.
		statusLabel.Text = e.IsCanceled() ? "Stopped." : "Finished.";
		runButton.Enabled = profilesButton.Enabled = true;
		stopButton.Enabled = false;
	}
	
	private void AddResults(string title, List<string> entries) {
		// The title carries the count, e.g. three modified files give "Modified (3)" with three
		// child nodes; an empty list still adds a group ending in "(0)".
		TreeNode group = resultsTreeView.Nodes.Add(title + " (" + entries.Count + ")");
		
		foreach (string entry in entries) {
			group.Nodes.Add(entry);
		}
	}
	
	/// <summary>
	/// Opens the folder of a result file with the file selected. Group titles and error messages
	/// are no files and are passed over.
	/// </summary>
	private void ResultsTreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
		// A node without a parent is a group title, and File.Exists filters out error messages,
		// which are not paths.
		if (e.Node.Parent != null && System.IO.File.Exists(e.Node.Text)) {
			ShellInterop.OpenFolderAndSelect(e.Node.Text);
		}
	}
	
	private void ProfilesButton_Click(object sender, EventArgs e) {
		using (ProfileEditorForm editor = new ProfileEditorForm()) {
			editor.ShowDialog(this);
		}
		
		// Runs after the modal editor returns, so it sees every change made there. Refilling with
		// the current text keeps the selection unless that profile was renamed or deleted.
		saver = new ProfileSaver(Program.Profiles);
		saver.Start();
		FillProfiles(profileComboBox.Text);
	}
	
	private void AboutButton_Click(object sender, EventArgs e) {
		using (AboutForm about = new AboutForm()) {
			about.ShowDialog(this);
		}
	}
	
	private void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
		// Cancelling keeps the form open and the run going.
		if (processor != null && processor.IsRunning()) {
			if (Program.ShowMessage("A run is still going. Stop it and quit?") != DialogResult.OK) {
				e.Cancel = true;
				return;
			}
			
			processor.Abort();
		}
		
		// When maximized or minimized, RestoreBounds keeps the normal bounds.
		Program.Config.SetWindowBounds((WindowState == FormWindowState.Normal) ? Bounds : RestoreBounds);
		// Saved after the bounds are set, so this close's bounds are included.
		Program.Config.SaveSettings();
	}
	
	protected override void Dispose(bool disposing) {
		if (disposing && (components != null)) {
			components.Dispose();
		}
		
		base.Dispose(disposing);
	}
	
	/// <summary>
	/// The Fill-docked split container is added before the top and bottom docked controls, so it
	/// takes only the space they leave.
	/// </summary>
	private void InitializeComponent() {
		components = new System.ComponentModel.Container();
		toolPanel = new FlowLayoutPanel();
		profileLabel = new Label();
		profileComboBox = new ComboBox();
		profilesButton = new Button();
		addFilesButton = new Button();
		addFolderButton = new Button();
		removeButton = new Button();
		runButton = new Button();
		stopButton = new Button();
		aboutButton = new Button();
		splitContainer = new SplitContainer();
		targetsListBox = new ListBox();
		resultsTreeView = new SafeTreeView();
		statusLabel = new Label();
		openFileDialog = new OpenFileDialog();
		folderBrowserDialog = new FolderBrowserDialog();
		toolPanel.SuspendLayout();
		splitContainer.Panel1.SuspendLayout();
		splitContainer.Panel2.SuspendLayout();
		splitContainer.SuspendLayout();
		this.SuspendLayout();
		toolPanel.AutoSize = true;
		toolPanel.BackColor = Color.LightBlue;
		toolPanel.Controls.AddRange(new Control[]{ profileLabel, profileComboBox, profilesButton, addFilesButton, addFolderButton, removeButton, runButton, stopButton, aboutButton });
		toolPanel.Dock = DockStyle.Top;
		toolPanel.Padding = new Padding(3);
		profileLabel.AutoSize = true;
		profileLabel.Margin = new Padding(3, 8, 0, 0);
		profileLabel.Text = "Profile:";
		profileComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		profileComboBox.Width = 180;
		profileComboBox.Margin = new Padding(3, 5, 3, 3);
		profileComboBox.SelectedIndexChanged += new System.EventHandler(ProfileComboBox_SelectedIndexChanged);
		profilesButton.AutoSize = true;
		profilesButton.Text = "Profiles...";
		profilesButton.Click += new System.EventHandler(ProfilesButton_Click);
		addFilesButton.AutoSize = true;
		addFilesButton.Text = "Add files...";
		addFilesButton.Click += new System.EventHandler(AddFilesButton_Click);
		addFolderButton.AutoSize = true;
		addFolderButton.Text = "Add folder...";
		addFolderButton.Click += new System.EventHandler(AddFolderButton_Click);
		removeButton.AutoSize = true;
		removeButton.Text = "Remove";
		removeButton.Click += new System.EventHandler(RemoveButton_Click);
		runButton.AutoSize = true;
		runButton.Text = "Run";
		runButton.Click += new System.EventHandler(RunButton_Click);
		stopButton.AutoSize = true;
		stopButton.Enabled = false;
		stopButton.Text = "Stop";
		stopButton.Click += new System.EventHandler(StopButton_Click);
		aboutButton.AutoSize = true;
		aboutButton.Text = "About...";
		aboutButton.Click += new System.EventHandler(AboutButton_Click);
		splitContainer.Dock = DockStyle.Fill;
		splitContainer.Orientation = Orientation.Horizontal;
		splitContainer.Panel1.Controls.Add(targetsListBox);
		splitContainer.Panel2.Controls.Add(resultsTreeView);
		splitContainer.SplitterWidth = 2;
		targetsListBox.AllowDrop = true;
		targetsListBox.Dock = DockStyle.Fill;
		targetsListBox.HorizontalScrollbar = true;
		targetsListBox.IntegralHeight = false;
		targetsListBox.SelectionMode = SelectionMode.MultiExtended;
		targetsListBox.DragEnter += new System.Windows.Forms.DragEventHandler(TargetsListBox_DragEnter);
		targetsListBox.DragDrop += new System.Windows.Forms.DragEventHandler(TargetsListBox_DragDrop);
		resultsTreeView.Dock = DockStyle.Fill;
		resultsTreeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(ResultsTreeView_NodeMouseDoubleClick);
		statusLabel.Dock = DockStyle.Bottom;
		statusLabel.Height = 20;
		statusLabel.TextAlign = ContentAlignment.MiddleLeft;
		openFileDialog.Multiselect = true;
		AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(splitContainer);
		this.Controls.Add(statusLabel);
		this.Controls.Add(toolPanel);
		MinimumSize = new System.Drawing.Size(500, 300);
		StartPosition = FormStartPosition.Manual;
		this.Text = "Find and Replace";
		FormClosing += new System.Windows.Forms.FormClosingEventHandler(MainForm_FormClosing);
		toolPanel.ResumeLayout(false);
		toolPanel.PerformLayout();
		splitContainer.Panel1.ResumeLayout(false);
		splitContainer.Panel2.ResumeLayout(false);
		splitContainer.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
