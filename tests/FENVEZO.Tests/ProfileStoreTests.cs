/*
 * Checks that profiles written by ProfileSaver come back intact through ProfileLoader, and that
 * the choice between one-byte and two-byte lengths follows the byte count in each profile's own
 * encoding. Each test gets a fresh temporary data folder from TestSupport.NewData, which also
 * resets Program.Profiles and Program.Config, and Dispose deletes that folder afterwards. The
 * saver and the loader are workers, so RunToEnd pumps the message loop until each one raises
 * Finished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

/// <summary>
/// Profiles written by ProfileSaver and read back by ProfileLoader (.syn files).
/// </summary>
public class ProfileStoreTests : IDisposable
{
    private readonly string data = TestSupport.NewData();

    public void Dispose()
    {
        TestSupport.DeleteFolder(this.data);
    }

    [Fact]
    public void ModifiedProfilesRoundTripWithOneAndTwoByteLengths()
    {
        // 300 characters go past the 255 bytes that a one-byte length can hold, so alpha's rules
        // need the two-byte form while beta's one-letter rules stay in one byte.
        string longText = new string('x', 300);
        // The pairs are ("é", longText) and ("", "empty find"), so an empty find text and a
        // non-ASCII character in code page 1252 must both survive the round trip.
        Item alpha = TestSupport.Profile("alpha", new[] { ".txt", ".cs" }, "é", longText, "", "empty find");
        alpha.SetEncoding(Encoding.GetEncoding(1252));
        alpha.SetSeparators(" ;-");
        alpha.SetWholeWord(true);
        alpha.SetSkipHidden(true);
        alpha.SetModified(true);
        Item beta = TestSupport.Profile("beta", new[] { ".md" }, "a", "b");
        beta.SetSkipReadOnly(true);
        beta.SetLimitSize(true);
        beta.SetModified(true);
        Item gamma = TestSupport.Profile("gamma", new[] { ".txt" }, "c", "d");
        // gamma is never marked modified, and no gamma.syn is found afterwards, so the saver
        // writes only modified profiles and clears the flag on the ones it writes.
        TestSupport.RunToEnd(new ProfileSaver(new List<Item> { alpha, beta, gamma }));
        // Only names ending in ".syn" are read.
        File.WriteAllText(Settings.ProfilesFolder + "notes.txt", "x");
        // delta.SYN is missing from the loaded names, so the ".syn" suffix match is
        // case-sensitive.
        File.Copy(Settings.ProfilesFolder + "beta.syn", Settings.ProfilesFolder + "delta.SYN");

        ProfileLoader loader = new ProfileLoader();
        TestSupport.RunToEnd(loader);

        Assert.False(alpha.IsModified());
        Assert.False(File.Exists(Settings.ProfilesFolder + "gamma.syn"));
        // The test does not rely on the loader's order, so the names are sorted before they are
        // compared.
        Assert.Equal(new[] { "alpha", "beta" }, loader.Profiles.Select(p => p.GetName()).OrderBy(n => n));
        Item read = loader.Profiles.Find(p => p.GetName() == "alpha");
        Assert.Equal(1252, read.GetEncoding().CodePage);
        Assert.Equal(new[] { ".txt", ".cs" }, read.Extensions);
        Assert.Equal(" ;-", read.GetSeparators());
        // The flags are read in the order WholeWord, SkipReadOnly, SkipHidden, LimitSize; alpha
        // sets the first and third and beta the other two, so each flag is checked both set and
        // clear.
        Assert.Equal(new bool[] { true, false, true, false }, new[] { read.GetWholeWord(), read.GetSkipReadOnly(), read.GetSkipHidden(), read.GetLimitSize() });
        Assert.Equal(new[] { "é", longText, "", "empty find" }, Rules(read));
        Assert.False(read.IsModified());
        read = loader.Profiles.Find(p => p.GetName() == "beta");
        Assert.Equal(new bool[] { false, true, false, true }, new[] { read.GetWholeWord(), read.GetSkipReadOnly(), read.GetSkipHidden(), read.GetLimitSize() });
        Assert.Equal(new[] { "a", "b" }, Rules(read));
    }

    [Fact]
    public void TwoByteLengthsOnlyPastTwoHundredFiftyFiveBytesInTheProfileEncoding()
    {
        // 128 two-byte characters take 256 bytes in UTF-8 but 128 in Latin-1.
        string text = new string('é', 128);
        Item wide = TestSupport.Profile("wide", new string[0], text, "");
        wide.SetEncoding(Encoding.UTF8);
        // The 255 y's sit exactly on the limit, so narrow still has no long rule.
        Item narrow = TestSupport.Profile("narrow", new string[0], text, new string('y', 255));
        narrow.SetEncoding(Encoding.GetEncoding(1252));

        Assert.True(wide.HasLongRules());
        Assert.False(narrow.HasLongRules());
    }

    /// <summary>
    /// Flattens the rules into find, replacement, find, ... in rule order, the same layout that
    /// TestSupport.Profile takes.
    /// </summary>
    private static string[] Rules(Item profile)
    {
        List<string> texts = new List<string>();
        foreach (ReplacementRule rule in profile.Rules)
        {
            texts.Add(rule.GetFind());
            texts.Add(rule.GetReplacement());
        }
        return texts.ToArray();
    }
}
