/*
 * Reads every .syn profile file in the profiles folder on a worker thread and collects the decoded
 * profiles in Profiles. Each file holds one profile, named after the file name without extension,
 * in the binary layout ProfileSaver writes. A file that fails to parse or has an unknown version
 * byte is reported in a message box and left out, and loading goes on with the next file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

internal sealed class ProfileLoader : WorkerBase
{
    // Fields
    private string DSC;
    /// <summary>
    /// Filled by Run, in the order the folder listing returns the files.
    /// </summary>
    public List<Item> Profiles;

    // Methods
    public ProfileLoader()
    {
        this.DSC = Path.DirectorySeparatorChar.ToString();
        this.Profiles = new List<Item>();
    }

    private void LoadProfile(string FilePath)
    {
        try
        {
            bool longRules;
            ReplacementRule rule;
            // The profile is added to Profiles only after the whole file has been read, so a file
            // that fails partway adds nothing.
            Item item = new Item(Path.GetFileNameWithoutExtension(FilePath));
            BinaryReader reader = new BinaryReader(new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.None));

            try
            {
                // Only version 0 is understood. Any other value shows a warning and skips the
                // file, and the finally block still closes the reader.
                byte version = reader.ReadByte();
                if (version == 0)
                {
                    // One flags byte, low bit first: bit 0 selects two-byte rule lengths, then
                    // come whole word, skip read-only, skip hidden and size limit.
                    BitArray array = new BitArray(reader.ReadBytes(1));
                    longRules = array[0];
                    item.SetWholeWord(array[1]);
                    item.SetSkipReadOnly(array[2]);
                    item.SetSkipHidden(array[3]);
                    item.SetLimitSize(array[4]);
                    // The code page is read before any text, because every later string is decoded
                    // with this encoding.
                    item.SetEncoding(Encoding.GetEncoding(reader.ReadInt32()));

                    int count = reader.ReadByte();
                    for (int i = 0; i < count; i++)
                    {   // File name extensions list
                        // Each extension is a length byte followed by that many bytes. It is
                        // stored without its dot, which is added back here.
                        item.Extensions.Add("." + item.GetEncoding().GetString(reader.ReadBytes(reader.ReadByte())));
                    }

                    item.SetSeparators(item.GetEncoding().GetString(reader.ReadBytes(reader.ReadByte())));

                    // The rule count is a UInt16. Each find and replacement string has a length
                    // prefix whose width is set by flag bit 0.
                    count = reader.ReadUInt16();
                    if (longRules)
                    {
                        for (int j = 0; j < count; j++)
                        {   // Find and Replace list with lengths stored in two bytes
                            rule = new ReplacementRule();
                            rule.SetFind(item.GetEncoding().GetString(reader.ReadBytes(reader.ReadUInt16())));
                            rule.SetReplacement(item.GetEncoding().GetString(reader.ReadBytes(reader.ReadUInt16())));
                            item.Rules.Add(rule);
                        }
                    }
                    else
                    {
                        for (int k = 0; k < count; k++)
                        {   // Find and Replace list with lengths stored in one byte
                            rule = new ReplacementRule();
                            rule.SetFind(item.GetEncoding().GetString(reader.ReadBytes(reader.ReadByte())));
                            rule.SetReplacement(item.GetEncoding().GetString(reader.ReadBytes(reader.ReadByte())));
                            item.Rules.Add(rule);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Some syntax files were encoded with another version of application, and cannot be used now." + Environment.NewLine + FilePath, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            finally
            {
                reader.Close();
                reader.Dispose();
            }

            this.Profiles.Add(item);
        }
        catch (Exception exception)
        {
            MessageBox.Show(exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    protected override void Run(object Sender)
    {
        try
        {
            if (Directory.Exists(Settings.ProfilesFolder))
            {
                foreach (string str in Directory.GetFiles(Settings.ProfilesFolder))
                {
                    // The suffix check is case-sensitive, and other files in the folder are
                    // ignored.
                    if (str.EndsWith(".syn"))
                    {
                        this.LoadProfile(str);
                    }
                }
            }
        }
        catch (Exception exception)
        {
            MessageBox.Show(exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
}
