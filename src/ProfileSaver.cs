/*
 * Writes each modified profile to its own .syn file in the profiles folder on a worker thread, in
 * the layout ProfileLoader reads. Each profile is serialised into a memory stream and then written
 * to disk in one call. On success its modified flag is cleared; on failure the error is shown and
 * the next profile is tried. Unmodified profiles are not touched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

internal sealed class ProfileSaver : WorkerBase
{
    private string DSC;
    private List<Item> Profiles;

    public ProfileSaver(List<Item> Profiles)
    {
        this.DSC = Path.DirectorySeparatorChar.ToString();
        this.Profiles = Profiles;
    }

    protected override void Run(object Sender)
    {
        try
        {
            // Creates the profiles folder on first save. If this fails, the outer handler catches
            // it and nothing is saved.
            if (!Directory.Exists(Settings.ProfilesFolder)) Directory.CreateDirectory(Settings.ProfilesFolder);

            bool longRules;
            byte[] buffer;
            foreach (Item item in this.Profiles)
            {
                if (item.IsModified())
                {
                    // HasLongRules decides whether rule lengths are written as UInt16 or as single
                    // bytes. The same choice is stored as flag bit 0, so the loader reads matching
                    // widths.
                    longRules = item.HasLongRules();

                    try
                    {
                        // The profile is built in memory and the file is written only when that
                        // succeeds, so a failed write leaves the old file as it was.
                        MemoryStream stream = new MemoryStream();
                        BinaryWriter writer = new BinaryWriter(stream);

                        try
                        {
                            writer.Write(Convert.ToByte(0)); // Version Number

                            // Packs five flags into one byte, low bit first. For example, with
                            // only whole word on the byte is 0x02.
                            BitArray array = new BitArray(new bool[] { longRules, item.GetWholeWord(), item.GetSkipReadOnly(), item.GetSkipHidden(), item.GetLimitSize() });
                            buffer = new byte[1];
                            array.CopyTo(buffer, 0);
                            writer.Write(buffer);

                            writer.Write(item.GetEncoding().CodePage);   // Encoding

                            // Counts and lengths written as a byte go through Convert.ToByte,
                            // which throws OverflowException above 255. That profile is then
                            // reported and stays marked as modified.
                            writer.Write(Convert.ToByte(item.Extensions.Count));

                            foreach (string Extension in item.Extensions)
                            {   // File name extensions list
                                // The leading dot is dropped on save and restored by the loader.
                                buffer = item.GetEncoding().GetBytes(Extension.Substring(1));
                                writer.Write(Convert.ToByte(buffer.Length));
                                writer.Write(buffer);
                            }

                            // Separators use the same one-byte length prefix, so their encoded
                            // form is limited to 255 bytes.
                            buffer = item.GetEncoding().GetBytes(item.GetSeparators());
                            writer.Write(Convert.ToByte(buffer.Length));
                            writer.Write(buffer);

                            writer.Write(Convert.ToUInt16(item.Rules.Count));  // Quantity of Search & Replace objects.

                            if (longRules)
                            {
                                foreach (ReplacementRule rule in item.Rules)
                                {   // Search and Replace with lengths stored in two bytes
                                    buffer = item.GetEncoding().GetBytes(rule.GetFind());
                                    writer.Write(Convert.ToUInt16(buffer.Length));
                                    writer.Write(buffer);

                                    buffer = item.GetEncoding().GetBytes(rule.GetReplacement());
                                    writer.Write(Convert.ToUInt16(buffer.Length));
                                    writer.Write(buffer);
                                }
                            }
                            else
                            {
                                foreach (ReplacementRule rule in item.Rules)
                                {   // Search and Replace with lengths stored in one byte
                                    buffer = item.GetEncoding().GetBytes(rule.GetFind());
                                    writer.Write(Convert.ToByte(buffer.Length));
                                    writer.Write(buffer);

                                    buffer = item.GetEncoding().GetBytes(rule.GetReplacement());
                                    writer.Write(Convert.ToByte(buffer.Length));
                                    writer.Write(buffer);
                                }
                            }
                        }
                        finally
                        {
                            writer.Close();
                            writer.Dispose();
                        }

                        // The file name comes from the profile name, and ProfilesFolder already
                        // ends with a separator.
                        File.WriteAllBytes(Settings.ProfilesFolder + item.GetName() + ".syn", stream.ToArray());
                        // Cleared only after the write succeeds, so a failed profile is written
                        // again on the next save.
                        item.SetModified(false);
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show(exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }
        catch (Exception exception2)
        {
            MessageBox.Show(exception2.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
}
