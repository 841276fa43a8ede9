/// <summary>
/// Holds one find string and its replacement, both empty by default. FileProcessor ignores rules
/// whose find string is empty.
/// </summary>
internal sealed class ReplacementRule
{
    // Fields
    private string find = string.Empty;
    private string replacement = string.Empty;

    // Methods
    public string GetFind()
    {
        return this.find;
    }

    public void SetFind(string value)
    {
        this.find = value;
    }

    public string GetReplacement()
    {
        return this.replacement;
    }

    public void SetReplacement(string value)
    {
        this.replacement = value;
    }
}
