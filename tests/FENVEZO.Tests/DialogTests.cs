/*
 * Checks the confirm dialog that Program.ShowMessage opens, the gradient its panel paints, and the
 * texts the forms show when no string table is loaded. Each dialog's buttons are pressed by a
 * handler set up with TestSupport.OnDialog before the call that opens the dialog. Each ModalAction
 * is rethrown after that call returns, so a failed assertion inside the dialog fails the test.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// The confirm dialog, and the forms' texts without the string table.
/// </summary>
public class DialogTests
{
    [Fact]
    public void ConfirmDialogShowsTheMessageAndGivesOkOrCancel()
    {
        // Set inside the dialog handler and checked only after ShowMessage has returned.
        string shown = null;
        TestSupport.ModalAction ok = TestSupport.OnDialog<MessageForm>(form =>
        {
            shown = TestSupport.Field<Label>(form, "messageLabel").Text;
            TestSupport.Field<Button>(form, "okButton").PerformClick();
        });
        Assert.Equal(DialogResult.OK, Program.ShowMessage("Quit now?"));
        ok.Rethrow();
        Assert.Equal("Quit now?", shown);

        // A second round checks that the cancel button gives DialogResult.Cancel.
        TestSupport.ModalAction cancel = TestSupport.OnDialog<MessageForm>(form => TestSupport.Field<Button>(form, "cancelButton").PerformClick());
        Assert.Equal(DialogResult.Cancel, Program.ShowMessage("Quit now?"));
        cancel.Rethrow();
    }

    [Fact]
    public void ConfirmDialogPanelIsPaintedWithAVerticalGradient()
    {
        using (MessageForm form = new MessageForm("m"))
        {
            Panel panel = TestSupport.Field<Panel>(form, "basePanel");
            panel.Size = new Size(100, 100);
            using (Bitmap bitmap = new Bitmap(100, 100))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // The paint handler is called directly on a 100 by 100 bitmap, so its pixels can
                // be read back afterwards.
                TestSupport.Call(form, "OnBasePanelPaint", panel, new PaintEventArgs(graphics, panel.ClientRectangle));

                // AliceBlue at the top, fading to LightBlue at the bottom; rows stay even.
                Assert.Equal(Color.AliceBlue.ToArgb(), bitmap.GetPixel(50, 0).ToArgb());
                Assert.Equal(bitmap.GetPixel(0, 50), bitmap.GetPixel(99, 50));
                // The bottom row must be clearly darker in red than AliceBlue, which shows the
                // fade reaches the lower edge.
                Assert.True(bitmap.GetPixel(50, 99).R < Color.AliceBlue.R - 50);
            }
        }
    }

    [Fact]
    public void FormsOpenWithoutTheStringTableAndShowIds()
    {
        // With no table loaded, an id comes back as its own digits, so 12345 gives "12345". The
        // titles and button text checked below are expected in that same form.
        Assert.Equal("12345", StringLoader.GetString(12345));
        using (AboutForm about = new AboutForm())
        using (MessageForm message = new MessageForm("m"))
        using (ProfileEditorForm editor = new ProfileEditorForm())
        {
            about.Show();
            message.Show();
            editor.Show();
            Application.DoEvents();

            Assert.Equal("-1458911974", about.Text);
            Assert.Equal("-1458912662", message.Text);
            Assert.Equal("-1458912569", TestSupport.Field<Button>(message, "cancelButton").Text);
            Assert.Equal("-1458909785", editor.Text);
            Assert.NotNull(editor.Icon);
        }
    }
}
