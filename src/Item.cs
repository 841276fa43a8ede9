using System.Collections.Generic;
using System.Text;

/// <summary>
/// A profile: the encoding, file extensions, options and ordered rules that FileProcessor applies.
/// Setters do not mark the profile modified; the editor does that.
/// </summary>
internal sealed class Item
{
    // Fields
    public List<string> Extensions;
    public List<ReplacementRule> Rules;
    private string name;
    private Encoding encoding;
    private string separators;
    private bool wholeWord;
    private bool skipReadOnly;
    private bool skipHidden;
    private bool limitSize;
    private bool modified;

    // Methods
    public Item(string name)
    {
        this.name = name;
        this.encoding = Encoding.Default;
        this.separators = string.Empty;
        this.Extensions = new List<string>();
        this.Rules = new List<ReplacementRule>();
    }

    public string GetName()
    {
        return this.name;
    }

    public void SetName(string value)
    {
        this.name = value;
    }

    public Encoding GetEncoding()
    {
        return this.encoding;
    }

    public void SetEncoding(Encoding value)
    {
        this.encoding = value;
    }

    public string GetSeparators()
    {
        return this.separators;
    }

    public void SetSeparators(string value)
    {
        this.separators = value;
    }

    public bool GetWholeWord()
    {
        return this.wholeWord;
    }

    public void SetWholeWord(bool value)
    {
        this.wholeWord = value;
    }

    public bool GetSkipReadOnly()
    {
        return this.skipReadOnly;
    }

    public void SetSkipReadOnly(bool value)
    {
        this.skipReadOnly = value;
    }

    public bool GetSkipHidden()
    {
        return this.skipHidden;
    }

    public void SetSkipHidden(bool value)
    {
        this.skipHidden = value;
    }

    public bool GetLimitSize()
    {
        return this.limitSize;
    }

    public void SetLimitSize(bool value)
    {
        this.limitSize = value;
    }

    public bool IsModified()
    {
        return this.modified;
    }

    public void SetModified(bool value)
    {
        this.modified = value;
    }

    /// <summary>
    /// True when a find or replacement string takes more than 255 bytes in the profile's
    /// encoding, so the .syn file needs two-byte length prefixes for the rules.
    /// </summary>
    public bool HasLongRules()
    {
        foreach (ReplacementRule rule in this.Rules)
        {
            if (this.encoding.GetByteCount(rule.GetFind()) > 255 || this.encoding.GetByteCount(rule.GetReplacement()) > 255)
            {
                return true;
            }
        }
        return false;
    }
}
