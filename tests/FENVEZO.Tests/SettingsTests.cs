/*
 * Checks that Settings writes its window layout, editor font and selected profile, and that a new
 * Settings instance reads them back with LoadSettings. Each test first adds a profile named
 * "alpha" to Program.Profiles, because loading keeps a selected profile only when a loaded profile
 * has that name. A fresh temporary data folder per test keeps settings from other tests out.
 */
using System;
using System.Drawing;
using Xunit;

/// <summary>
/// Window layout, editor font and the selected profile, saved and loaded by Settings.
/// </summary>
public class SettingsTests : IDisposable
{
    private readonly string data = TestSupport.NewData();

    public void Dispose()
    {
        TestSupport.DeleteFolder(this.data);
    }

    [Fact]
    public void SavedSettingsLoadBack()
    {
        Program.Profiles.Add(new Item("alpha"));
        Settings saved = new Settings();
        saved.SetSortable(true);
        saved.SetEditorMaximized(true);
        saved.SetEditorFont(new Font(FontFamily.GenericSansSerif, 11f));
        // A negative X checks that a position partly off screen is loaded back unchanged.
        saved.SetWindowBounds(new Rectangle(-5, 40, 700, 500));
        saved.SetEditorSize(new Size(640, 480));
        saved.SetProfileListWidth(111);
        saved.SetTopPanelHeight(122);
        saved.SetSearchFormHeight(133);
        saved.SetSelectedProfile("alpha");
        saved.SaveSettings();

        Settings loaded = new Settings();
        loaded.LoadSettings();

        // GetFlagSecond is never set, so it must read back false between the two flags that are
        // set.
        Assert.Equal(new[] { true, false, true }, new[] { loaded.GetSortable(), loaded.GetFlagSecond(), loaded.GetEditorMaximized() });
        // Fonts are compared by name and size, since the loaded Font is a new object.
        Assert.Equal(saved.GetEditorFont().Name, loaded.GetEditorFont().Name);
        Assert.Equal(11f, loaded.GetEditorFont().Size);
        Assert.Equal(new Rectangle(-5, 40, 700, 500), loaded.GetWindowBounds());
        Assert.Equal(new Size(640, 480), loaded.GetEditorSize());
        Assert.Equal(new[] { 111, 122, 133 }, new[] { loaded.GetProfileListWidth(), loaded.GetTopPanelHeight(), loaded.GetSearchFormHeight() });
        Assert.Equal("alpha", loaded.GetSelectedProfile());
    }

    [Fact]
    public void SelectedProfileThatIsNotLoadedIsDropped()
    {
        Program.Profiles.Add(new Item("alpha"));
        Settings saved = new Settings();
        saved.SetSelectedProfile("ghost");
        saved.SetProfileListWidth(77);
        saved.SaveSettings();

        Settings loaded = new Settings();
        loaded.LoadSettings();

        // "ghost" is not in Program.Profiles, so the selection falls back to the empty string,
        // while the other saved values, such as the width of 77, still load.
        Assert.Equal(string.Empty, loaded.GetSelectedProfile());
        Assert.Equal(77, loaded.GetProfileListWidth());
    }
}
