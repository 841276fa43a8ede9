/*
 * Checks PathHelper on names and paths. Also checks that an encoding picked in EncodingComboBox
 * survives saving a profile and loading it again with ProfileLoader. Dispose removes the fresh
 * data folder.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

/// <summary>
/// Path checks, and the encoding choice of the profile editor.
/// </summary>
public class PathAndEncodingTests : IDisposable
{
    private readonly string data = TestSupport.NewData();

    public void Dispose()
    {
        TestSupport.DeleteFolder(this.data);
    }

    [Fact]
    public void FileNamesAndDirectoriesAreTold()
    {
        Assert.False(PathHelper.IsValidFileName(null));
        // Blank names and names with a directory separator are refused, while a space inside a
        // name is allowed.
        Assert.False(PathHelper.IsValidFileName("   "));
        Assert.False(PathHelper.IsValidFileName("a" + Path.DirectorySeparatorChar + "b"));
        Assert.True(PathHelper.IsValidFileName("profile one"));

        string file = Path.Combine(this.data, "file.txt");
        File.WriteAllText(file, "x");
        Assert.True(PathHelper.IsDirectory(this.data));
        Assert.False(PathHelper.IsDirectory(file));
        // A path that does not exist is not a directory either.
        Assert.False(PathHelper.IsDirectory(Path.Combine(this.data, "missing")));
    }

    [Fact]
    public void ChosenEncodingComesBackAndSurvivesAProfileSaveAndLoad()
    {
        using (EncodingComboBox box = new EncodingComboBox())
        {
            box.FillEncodings(Encoding.Default);
            Assert.Equal(Encoding.Default.CodePage, ((EncodingInfo)box.SelectedItem).CodePage);

            // Null clears the selection and leaves index -1.
            box.SetSelectedEncoding(null);
            Assert.Equal(-1, box.SelectedIndex);

            box.SetSelectedEncoding(Encoding.GetEncoding(1252));
            Assert.Equal(1252, ((EncodingInfo)box.SelectedItem).CodePage);
            Item profile = new Item("latin");
            profile.SetEncoding(box.GetSelectedEncoding());
            TestSupport.SaveProfiles(profile);
            ProfileLoader loader = new ProfileLoader();
            TestSupport.RunToEnd(loader);

            // The fresh data folder holds only this profile, so it is the first one loaded.
            Assert.Equal(1252, loader.Profiles[0].GetEncoding().CodePage);
        }
    }
}
