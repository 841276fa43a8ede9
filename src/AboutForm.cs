/*
 * Defines two dialogs. AboutForm shows three read-only rich text tabs, a forum link, a website
 * link and an update button. The links and the update button pass their clicks to WebLinks, and OK
 * closes the dialog through its DialogResult. MessageForm shows a caller-supplied message with OK
 * and Cancel, which return their DialogResult. Both forms build their controls in
 * InitializeComponent, then set the icon from Resources2. They look up control names, texts and
 * fonts through StringLoader.GetString by integer id.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


// Form che visualizza il modulo versioni, info e aggiorn.
public sealed class AboutForm : Form
{

    /// <summary>
    /// Owns the ToolTip, which is created with this container, so Dispose releases it with the
    /// form.
    /// </summary>
    private IContainer components;

    // Modulo versioni: pulsante principale
    private Button okButton;

    // Panel di base del modulo versioni
    private Panel basePanel;

    // Link sul modulo informazioni a forum
    private LinkLabel forumLink;

    // Link sul modulo informazioni a sito web
    private LinkLabel websiteLink;

    // ToolTip del modulo versioni
    private ToolTip toolTip;

    // TabControl del modulo versioni
    private TabControl tabControl;

    // Tab informazioni del modulo versioni
    private TabPage infoTabPage;

    // Altre tab del modulo versioni
    private TabPage detailsTabPage;
    private TabPage notesTabPage;

    // Testi delle tab
    private RichTextBox infoTextBox;
    /// <summary>
    /// All three text boxes are read-only. Their LinkClicked handlers send the clicked link text to
    /// WebLinks.OpenLink.
    /// </summary>
    private RichTextBox notesTextBox;
    private RichTextBox detailsTextBox;

    // Modulo versioni: pulsante di aggiornamento
    private Button updateButton;

    public AboutForm()
    {
      this.InitializeComponent();
      // The icon comes from Resources2 and not from the designer resources, so it is set after the
      // controls exist.
      this.Icon = Resources2.GetIcon();
    }

    // Attivata quando viene visualizzato il modulo versioni, imposta il
    // focus sul panel di base
    private void OnFormShown(object sender, EventArgs e) => this.basePanel.Focus();

    // Attivata quando si fa clic sul link del forum nel modulo informazioni.
    // Vado sul forum.
    private void OnForumLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) => WebLinks.OpenForum(true);

    // Attivata quando si fa clic sul link del sito web nel modulo informazioni.
    // Vado sul sito.
    private void OnWebsiteLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) => WebLinks.OpenWebsite(true);

    // Attivata quando ci si sposta usando un link negli altri moduli
    private void OnInfoTextLinkClicked(object sender, LinkClickedEventArgs e) => WebLinks.OpenLink(e.LinkText, true);

    // Attivata quando ci si sposta usando un link negli altri moduli
    private void OnDetailsTextLinkClicked(object sender, LinkClickedEventArgs e) => WebLinks.OpenLink(e.LinkText, true);

    // Attivata quando ci si sposta usando un link negli altri moduli
    private void OnNotesTextLinkClicked(object sender, LinkClickedEventArgs e) => WebLinks.OpenLink(e.LinkText, true);

    // Evento Click del pulsante di aggiornamento del modulo versioni.
    // Visualizza la schermata di aggiornamento.
    private void OnUpdateButtonClick(object sender, EventArgs e) => WebLinks.ShowUpdate(true);
    /// <summary>
    /// Only the components container is released here. The base Form disposes the child controls it
    /// holds in Controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Layout is suspended on the panel, the tab control, the pages and the form while properties
    /// are set, and resumed at the end, so docking and anchoring are applied once. Every GetString
    /// call here goes through the StringLoader cache on the first display. The notes and details
    /// texts come from the form's resources, under keys that StringLoader also supplies.
    /// </summary>
    private void InitializeComponent()
    {
      // Creo tutti i controlli del modulo

      this.components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(AboutForm));
      this.okButton = new Button();
      this.basePanel = new Panel();
      this.updateButton = new Button();
      this.tabControl = new TabControl();
      this.infoTabPage = new TabPage();
      this.infoTextBox = new RichTextBox();
      this.forumLink = new LinkLabel();
      this.websiteLink = new LinkLabel();
      this.notesTabPage = new TabPage();
      this.notesTextBox = new RichTextBox();
      this.detailsTabPage = new TabPage();
      this.detailsTextBox = new RichTextBox();
      this.toolTip = new ToolTip(this.components);
      this.basePanel.SuspendLayout();
      this.tabControl.SuspendLayout();
      this.infoTabPage.SuspendLayout();
      this.notesTabPage.SuspendLayout();
      this.detailsTabPage.SuspendLayout();
      this.SuspendLayout();
      this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.okButton.DialogResult = DialogResult.OK;
      this.okButton.Location = new Point(374, 282);
      this.okButton.Name = StringLoader.GetString(-1458911265);
      this.okButton.Size = new Size(120, 26);
      this.okButton.TabIndex = 0;
      this.okButton.Text = StringLoader.GetString(-1458911317);
      this.okButton.UseVisualStyleBackColor = true;
      this.basePanel.BackColor = Color.LightBlue;
      this.basePanel.Controls.Add(this.updateButton);
      this.basePanel.Controls.Add(this.okButton);
      this.basePanel.Controls.Add(this.tabControl);
      this.basePanel.Dock = DockStyle.Fill;
      this.basePanel.ForeColor = Color.Black;
      this.basePanel.Location = new Point(0, 1);
      this.basePanel.Name = StringLoader.GetString(-1458911310);
      this.basePanel.Size = new Size(504, 320);
      this.basePanel.TabIndex = 1;
      this.updateButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.updateButton.Image = Resources2.GetArrowKeysDisabled();
      this.updateButton.ImageAlign = ContentAlignment.MiddleLeft;
      this.updateButton.Location = new Point(7, 282);
      this.updateButton.Name = StringLoader.GetString(-1458911357);
      this.updateButton.Size = new Size(120, 26);
      this.updateButton.TabIndex = 18;
      this.updateButton.Text = StringLoader.GetString(-1458911341);
      this.toolTip.SetToolTip(this.updateButton, StringLoader.GetString(-1458911330));
      this.updateButton.UseVisualStyleBackColor = true;
      this.updateButton.Click += new EventHandler(OnUpdateButtonClick);
      this.tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.tabControl.Controls.Add(this.infoTabPage);
      this.tabControl.Controls.Add(this.notesTabPage);
      this.tabControl.Controls.Add(this.detailsTabPage);
      this.tabControl.Location = new Point(3, 3);
      this.tabControl.Name = StringLoader.GetString(-1458911414);
      this.tabControl.Padding = new Point(26, 10);
      this.tabControl.SelectedIndex = 0;
      this.tabControl.Size = new Size(498, 273);
      this.tabControl.TabIndex = 10;
      this.infoTabPage.BackColor = Color.White;
      this.infoTabPage.Controls.Add(this.infoTextBox);
      this.infoTabPage.Controls.Add(this.forumLink);
      this.infoTabPage.Controls.Add(this.websiteLink);
      this.infoTabPage.ForeColor = Color.Black;
      this.infoTabPage.Location = new Point(4, 36);
      this.infoTabPage.Name = StringLoader.GetString(-1458911397);
      this.infoTabPage.Padding = new Padding(3);
      this.infoTabPage.Size = new Size(490, 233);
      this.infoTabPage.TabIndex = 0;
      this.infoTabPage.Text = StringLoader.GetString(-1458911445);
      this.infoTextBox.BackColor = Color.White;
      this.infoTextBox.BorderStyle = BorderStyle.None;
      this.infoTextBox.Dock = DockStyle.Fill;
      this.infoTextBox.Font = new Font(StringLoader.GetString(-1458911433), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.infoTextBox.ForeColor = Color.Black;
      this.infoTextBox.Location = new Point(3, 3);
      this.infoTextBox.Name = StringLoader.GetString(-1458911486);
      this.infoTextBox.ReadOnly = true;
      this.infoTextBox.Size = new Size(484, 171);
      this.infoTextBox.TabIndex = 0;
      this.infoTextBox.Text = StringLoader.GetString(-1458911467);
      this.infoTextBox.LinkClicked += new LinkClickedEventHandler(OnInfoTextLinkClicked);
      this.forumLink.Dock = DockStyle.Bottom;
      this.forumLink.Font = new Font(StringLoader.GetString(-1458912187), 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.forumLink.LinkBehavior = LinkBehavior.HoverUnderline;
      this.forumLink.LinkColor = Color.Blue;
      this.forumLink.Location = new Point(3, 174);
      this.forumLink.Name = StringLoader.GetString(-1458912173);
      this.forumLink.Size = new Size(484, 28);
      this.forumLink.TabIndex = 3;
      this.forumLink.TabStop = true;
      this.forumLink.Text = StringLoader.GetString(-1458912223);
      this.forumLink.TextAlign = ContentAlignment.MiddleLeft;
      this.toolTip.SetToolTip(this.forumLink, StringLoader.GetString(-1458912193));
      this.forumLink.LinkClicked += new LinkLabelLinkClickedEventHandler(OnForumLinkClicked);
      this.websiteLink.Dock = DockStyle.Bottom;
      this.websiteLink.Font = new Font(StringLoader.GetString(-1458912187), 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.websiteLink.LinkBehavior = LinkBehavior.HoverUnderline;
      this.websiteLink.LinkColor = Color.Blue;
      this.websiteLink.Location = new Point(3, 202);
      this.websiteLink.Name = StringLoader.GetString(-1458911773);
      this.websiteLink.Size = new Size(484, 28);
      this.websiteLink.TabIndex = 4;
      this.websiteLink.TabStop = true;
      this.websiteLink.Text = StringLoader.GetString(-1458911760);
      this.websiteLink.TextAlign = ContentAlignment.MiddleLeft;
      this.toolTip.SetToolTip(this.websiteLink, StringLoader.GetString(-1458911795));
      this.websiteLink.LinkClicked += new LinkLabelLinkClickedEventHandler(OnWebsiteLinkClicked);
      this.notesTabPage.BackColor = Color.White;
      this.notesTabPage.Controls.Add(this.notesTextBox);
      this.notesTabPage.Location = new Point(4, 36);
      this.notesTabPage.Name = StringLoader.GetString(-1458911820);
      this.notesTabPage.Padding = new Padding(3);
      this.notesTabPage.Size = new Size(490, 233);
      this.notesTabPage.TabIndex = 2;
      this.notesTabPage.Text = StringLoader.GetString(-1458911866);
      this.notesTextBox.BackColor = Color.White;
      this.notesTextBox.BorderStyle = BorderStyle.None;
      this.notesTextBox.Dock = DockStyle.Fill;
      this.notesTextBox.Font = new Font(StringLoader.GetString(-1458911433), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.notesTextBox.ForeColor = Color.Black;
      this.notesTextBox.Location = new Point(3, 3);
      this.notesTextBox.Name = StringLoader.GetString(-1458911852);
      this.notesTextBox.ReadOnly = true;
      this.notesTextBox.Size = new Size(484, 227);
      this.notesTextBox.TabIndex = 1;
      this.notesTextBox.Text = resources.GetString(StringLoader.GetString(-1458911895));
      this.notesTextBox.LinkClicked += new LinkClickedEventHandler(OnNotesTextLinkClicked);
      this.detailsTabPage.BackColor = Color.White;
      this.detailsTabPage.Controls.Add(this.detailsTextBox);
      this.detailsTabPage.ForeColor = Color.Black;
      this.detailsTabPage.Location = new Point(4, 36);
      this.detailsTabPage.Name = StringLoader.GetString(-1458911935);
      this.detailsTabPage.Padding = new Padding(3);
      this.detailsTabPage.Size = new Size(490, 233);
      this.detailsTabPage.TabIndex = 1;
      this.detailsTabPage.Text = StringLoader.GetString(-1458911917);
      this.detailsTextBox.BackColor = Color.White;
      this.detailsTextBox.BorderStyle = BorderStyle.None;
      this.detailsTextBox.Dock = DockStyle.Fill;
      this.detailsTextBox.Font = new Font(StringLoader.GetString(-1458911433), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.detailsTextBox.ForeColor = Color.Black;
      this.detailsTextBox.Location = new Point(3, 3);
      this.detailsTextBox.Name = StringLoader.GetString(-1458911967);
      this.detailsTextBox.ReadOnly = true;
      this.detailsTextBox.Size = new Size(484, 227);
      this.detailsTextBox.TabIndex = 1;
      this.detailsTextBox.Text = resources.GetString(StringLoader.GetString(-1458911950));
      this.detailsTextBox.LinkClicked += new LinkClickedEventHandler(OnDetailsTextLinkClicked);
      this.BackColor = Color.SteelBlue;
      this.ClientSize = new Size(504, 321);
      this.Controls.Add(this.basePanel);
      this.ForeColor = Color.Black;
      this.MinimizeBox = false;
      this.MinimumSize = new Size(520, 360);
      this.Name = StringLoader.GetString(-1458911990);
      this.Padding = new Padding(0, 1, 0, 0);
      this.ShowInTaskbar = false;
      this.SizeGripStyle = SizeGripStyle.Hide;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = StringLoader.GetString(-1458911974);
      this.Shown += new EventHandler(OnFormShown);
      this.basePanel.ResumeLayout(false);
      this.tabControl.ResumeLayout(false);
      this.infoTabPage.ResumeLayout(false);
      this.notesTabPage.ResumeLayout(false);
      this.detailsTabPage.ResumeLayout(false);
      this.ResumeLayout(false);
    }
}


// Form dei messaggi
public sealed class MessageForm : Form
{

    private IContainer components;

    // Modulo visualizzazione messaggio: Pulsante OK
    private Button okButton;

    // Modulo visualizzazione messaggio: Pulsante ANNULLA
    private Button cancelButton;

    // Modulo visualizzazione messaggio: Label del messaggio
    private Label messageLabel;

    // Panel di base sul modulo visualizzazione messaggio
    private Panel basePanel;

    // Panel inferiore sul modulo visualizzazione messaggio
    private Panel bottomPanel;

    /// <summary>
    /// The text passed in is shown as the message. The caller reads the user's choice from the
    /// DialogResult that ShowDialog returns.
    /// </summary>
    public MessageForm(string QuitMessage)
    {
      this.InitializeComponent();
      this.Icon = Resources2.GetIcon();
      // This must follow InitializeComponent, which sets a placeholder text on the label.
      this.messageLabel.Text = QuitMessage;
    }

    // Attivata alla visualizzazione del modulo, imposta il focus

    private void OnFormShown(object sender, EventArgs e) => this.messageLabel.Focus();

    // Attivata quando la GUI viene ripaintata.
    // Applica le colore al panel di base del modulo visualizzazione messaggio
    private void OnBasePanelPaint(object sender, PaintEventArgs e) => GradientPainter.PaintGradient(this.basePanel, Color.AliceBlue, Color.LightBlue, 90f, e);
    /// <summary>
    /// Unlike AboutForm, components is never assigned, so only the base disposal runs here.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// MinimumSize and MaximumSize are equal, so the window stays 400 by 150. The base panel
        /// repaints with a vertical gradient on every Paint.
        /// </summary>
        private void InitializeComponent()
        {
        // Creo tutti i controlli del modulo

            this.okButton = new Button();
            this.cancelButton = new Button();
            this.messageLabel = new Label();
            this.basePanel = new Panel();
            this.bottomPanel = new Panel();
            this.basePanel.SuspendLayout();
            this.SuspendLayout();
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.BackColor = Color.Transparent;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(166, 70);
            this.okButton.Name = StringLoader.GetString(-1458911265);
            this.okButton.Size = new Size(100, 30);
            this.okButton.TabIndex = 1;
            this.okButton.Text = StringLoader.GetString(-1458911317);
            this.okButton.UseVisualStyleBackColor = true;
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.BackColor = Color.Transparent;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(272, 70);
            this.cancelButton.Name = StringLoader.GetString(-1458912521);
            this.cancelButton.Size = new Size(100, 30);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = StringLoader.GetString(-1458912569);
            this.cancelButton.UseVisualStyleBackColor = true;
            this.messageLabel.AutoSize = true;
            this.messageLabel.BackColor = Color.Transparent;
            this.messageLabel.Font = new Font(StringLoader.GetString(-1458912558), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
            this.messageLabel.Location = new Point(10, 10);
            this.messageLabel.Name = StringLoader.GetString(-1458912601);
            this.messageLabel.Size = new Size(18, 18);
            this.messageLabel.TabIndex = 3;
            this.messageLabel.Text = StringLoader.GetString(-1458912586);
            this.basePanel.BackColor = Color.LightBlue;
            this.basePanel.Controls.Add(this.okButton);
            this.basePanel.Controls.Add(this.cancelButton);
            this.basePanel.Controls.Add(this.messageLabel);
            this.basePanel.Controls.Add(this.bottomPanel);
            this.basePanel.Dock = DockStyle.Fill;
            this.basePanel.Location = new Point(0, 1);
            this.basePanel.Name = StringLoader.GetString(-1458912639);
            this.basePanel.Size = new Size(384, 110);
            this.basePanel.TabIndex = 4;
            this.basePanel.Paint += new PaintEventHandler(OnBasePanelPaint);
            this.bottomPanel.BackgroundImageLayout = ImageLayout.None;
            this.bottomPanel.Dock = DockStyle.Bottom;
            this.bottomPanel.Location = new Point(0, 62);
            this.bottomPanel.Name = StringLoader.GetString(-1458912628);
            this.bottomPanel.Size = new Size(384, 48);
            this.bottomPanel.TabIndex = 4;
            this.BackColor = Color.SteelBlue;
            this.ClientSize = new Size(384, 111);
            this.Controls.Add(this.basePanel);
            this.ForeColor = Color.Black;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new Size(400, 150);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 150);
            this.Name = StringLoader.GetString(-1458912616);
            this.Padding = new Padding(0, 1, 0, 0);
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
      this.Text = StringLoader.GetString(-1458912662);
            this.Shown += new EventHandler(OnFormShown);
      this.basePanel.ResumeLayout(false);
      this.basePanel.PerformLayout();
      this.ResumeLayout(false);
    }
}
