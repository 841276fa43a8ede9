/*
 * Holds the program's folder paths and window layout settings, and saves and loads them as one
 * binary file in the settings folder. The static constructor builds the data, settings and
 * profiles paths from the startup folder, each ending with a separator so file names can be
 * appended directly. Instance fields start at fixed defaults, which LoadSettings overwrites when a
 * saved file exists. The selected-profile lookups search Program.Profiles by exact name, so they
 * depend on the profiles having been loaded.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

internal sealed class Settings
{
    // Fields
    private static string DSC;
    private static string DataFolder;
    public static string SettingsFolder;
    public static string ProfilesFolder;
    /// <summary>
    /// Case-insensitive ordinal comparison, used when matching file extensions.
    /// </summary>
    public static StringComparison Comparison;
    private static string NewLine;
    private bool sortable;
    private bool showMenuStrip;
    private bool editorMaximized;
    private Rectangle windowBounds;
    private Size editorSize;
    private int profileListWidth;
    private int topPanelHeight;
    private int searchFormHeight;
    private Font editorFont;
    private string selectedProfile;
    /// <summary>
    /// Converts the editor font to and from a string for the settings file.
    /// </summary>
    private TypeConverter converter;

    static Settings()
    {
        DSC = Path.DirectorySeparatorChar.ToString();
        // For example, a startup folder C:\App gives C:\App\Data\Settings\ and
        // C:\App\Data\Profiles\.
        DataFolder = Application.StartupPath + DSC + "Data" + DSC;
        SettingsFolder = DataFolder + "Settings" + DSC;
        ProfilesFolder = DataFolder + "Profiles" + DSC;
        Comparison = StringComparison.OrdinalIgnoreCase;
        NewLine = Environment.NewLine;
    }

    /// <summary>
    /// Defaults used when no settings file exists: window at 200,100 sized 500 by 350, editor 600
    /// by 450, font Courier New 8.25.
    /// </summary>
    public Settings()
    {
        this.windowBounds = new Rectangle(200, 100, 500, 350);
        this.editorSize = new Size(600, 450);
        this.profileListWidth = 250;
        this.topPanelHeight = 90;
        this.searchFormHeight = 200;
        this.editorFont = new Font("Courier New", 8.25f);
        this.selectedProfile = string.Empty;
        this.converter = TypeDescriptor.GetConverter(typeof(Font));
    }

    #region Attributes

    public Font GetEditorFont()
    {
        return this.editorFont;
    }

    public void SetEditorFont(Font value)
    {
        this.editorFont = value;
    }

    public bool GetSortable()
    {
        return this.sortable;
    }

    public void SetSortable(bool value)
    {
        this.sortable = value;
    }

    public bool GetFlagSecond()
    {
        return this.showMenuStrip;
    }

    public void SetFlagSecond(bool value)
    {
        this.showMenuStrip = value;
    }

    public bool GetEditorMaximized()
    {
        return this.editorMaximized;
    }

    public void SetEditorMaximized(bool value)
    {
        this.editorMaximized = value;
    }

    public Rectangle GetWindowBounds()
    {
        return this.windowBounds;
    }

    public void SetWindowBounds(Rectangle value)
    {
        this.windowBounds = value;
    }

    public Size GetEditorSize()
    {
        return this.editorSize;
    }

    public void SetEditorSize(Size value)
    {
        this.editorSize = value;
    }

    public int GetProfileListWidth()
    {
        return this.profileListWidth;
    }

    public void SetProfileListWidth(int value)
    {
        this.profileListWidth = value;
    }

    public int GetTopPanelHeight()
    {
        return this.topPanelHeight;
    }

    public void SetTopPanelHeight(int value)
    {
        this.topPanelHeight = value;
    }

    public int GetSearchFormHeight()
    {
        return this.searchFormHeight;
    }

    public void SetSearchFormHeight(int value)
    {
        this.searchFormHeight = value;
    }

    public string GetSelectedProfile()
    {
        return this.selectedProfile;
    }

    public void SetSelectedProfile(string value)
    {
        this.selectedProfile = value;
    }

    /// <summary>
    /// Returns the encoding of the first profile whose name equals the selected name, or
    /// Encoding.Default when none matches.
    /// </summary>
    public Encoding GetSelectedEncoding()
    {
        foreach (Item item in Program.Profiles)
        {
            if (item.GetName() == GetSelectedProfile())
            {
                return item.GetEncoding();
            }
        }

        return Encoding.Default;
    }

    public bool HasSelectedProfile()
    {
        foreach (Item item in Program.Profiles)
        {
            if (item.GetName() == GetSelectedProfile())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the same name match as GetSelectedEncoding and returns null when no profile has the
    /// selected name.
    /// </summary>
    public Item FindSelectedProfile()
    {
        foreach (Item item in Program.Profiles)
        {
            if (item.GetName() == GetSelectedProfile())
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Exact, case-sensitive name match that returns the first hit or null.
    /// </summary>
    public Item FindProfile(string name)
    {
        foreach (Item item in Program.Profiles)
        {
            if (item.GetName() == name)
            {
                return item;
            }
        }
        return null;
    }

    #endregion

    /// <summary>
    /// Layout: a flags byte (bit 0 GetFlagSecond, bit 1 GetEditorMaximized, bit 2 GetSortable,
    /// bit 3 profile present), the font string, X and Y as Int32, seven UInt16 sizes, then an
    /// optional code page and profile name.
    /// </summary>
    public void SaveSettings()
    {
        try
        {
            if (!Directory.Exists(SettingsFolder))
            {
                Directory.CreateDirectory(SettingsFolder);
            }

            // Decided once, so the flag bit and the optional trailing fields agree.
            bool hasProfile = HasSelectedProfile();

            // FileMode.Create replaces any earlier file. The file name is the product name plus
            // the fixed extension that LoadSettings looks for.
            BinaryWriter writer = new BinaryWriter(new FileStream(SettingsFolder + Application.ProductName + ".uAc01", FileMode.Create, FileAccess.Write, FileShare.None));
            
            try
            {
                // Packs four flags low bit first. For example, with the editor maximized and a
                // profile present the byte is 0x0A.
                BitArray array = new BitArray(new bool[] { GetFlagSecond(), GetEditorMaximized(), GetSortable(), hasProfile });
                byte[] buffer = new byte[1];
                array.CopyTo(buffer, 0);
                writer.Write(buffer);

                // The font string is stored with a one-byte length, so Convert.ToByte throws if it
                // exceeds 255 bytes, and the error is then shown.
                buffer = Encoding.ASCII.GetBytes(this.converter.ConvertToString(GetEditorFont()));    // Font Name (Latin characters only)
                writer.Write(Convert.ToByte(buffer.Length));
                writer.Write(buffer);

                // X and Y stay Int32 so negative screen positions survive. The sizes go through
                // Convert.ToUInt16, which throws for values below 0 or above 65535.
                writer.Write(GetWindowBounds().X);
                writer.Write(GetWindowBounds().Y);
                writer.Write(Convert.ToUInt16(GetWindowBounds().Width));
                writer.Write(Convert.ToUInt16(GetWindowBounds().Height));
                writer.Write(Convert.ToUInt16(GetEditorSize().Width));
                writer.Write(Convert.ToUInt16(GetEditorSize().Height));
                writer.Write(Convert.ToUInt16(GetProfileListWidth()));
                writer.Write(Convert.ToUInt16(GetTopPanelHeight()));
                writer.Write(Convert.ToUInt16(GetSearchFormHeight()));

                if (hasProfile)
                {
                    // The code page is written before the name so that LoadSettings can decode the
                    // name with it.
                    Encoding enc = GetSelectedEncoding();
                    writer.Write(enc.CodePage);

                    buffer = enc.GetBytes(GetSelectedProfile());
                    writer.Write(Convert.ToByte(buffer.Length));    // Name of selected profile
                    writer.Write(buffer);
                }
            }
            finally
            {
                writer.Close();
                writer.Dispose();
            }
        }
        catch (Exception exception)
        {
            MessageBox.Show(exception.Message, "حصل خطأ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    public void LoadSettings()
    {
        try
        {
            // If the folder or the file is missing, the constructor defaults stay in effect.
            if (Directory.Exists(SettingsFolder))
            {
                string settingsPath = SettingsFolder + Application.ProductName;

                if (File.Exists(settingsPath + ".uAc01"))
                {
                    BinaryReader reader = new BinaryReader(new FileStream(settingsPath + ".uAc01", FileMode.Open, FileAccess.Read, FileShare.None));
                    
                    try
                    {
                        // Fields are read in exactly the order SaveSettings writes them, so
                        // changing either side requires changing both.
                        BitArray array = new BitArray(reader.ReadBytes(1));
                        SetFlagSecond(array[0]);
                        SetEditorMaximized(array[1]);
                        SetSortable(array[2]);
                        bool hasProfile = array[3];

                        SetEditorFont((Font)this.converter.ConvertFromString(Encoding.ASCII.GetString(reader.ReadBytes(reader.ReadByte()))));

                        // Arguments are evaluated left to right, so the reads yield X, Y, width
                        // and height in file order.
                        SetWindowBounds(new Rectangle(reader.ReadInt32(), reader.ReadInt32(), reader.ReadUInt16(), reader.ReadUInt16()));
                        SetEditorSize(new Size(reader.ReadUInt16(), reader.ReadUInt16()));
                        SetProfileListWidth(reader.ReadUInt16());
                        SetTopPanelHeight(reader.ReadUInt16());
                        SetSearchFormHeight(reader.ReadUInt16());

                        if (hasProfile)
                        {
                            // Only the profile name is restored, decoded with the code page read
                            // just before it.
                            Encoding enc = Encoding.GetEncoding(reader.ReadInt32());
                            SetSelectedProfile(enc.GetString(reader.ReadBytes(reader.ReadByte())));
                        }
                    }
                    finally
                    {
                        reader.Close();
                        reader.Dispose();
                    }
                }
            }
        }
        catch (Exception exception)
        {
            MessageBox.Show(exception.Message, "حصل خطأ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
}
